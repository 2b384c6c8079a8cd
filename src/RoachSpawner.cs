/*
 * Once at start, spawns roachesToSpawn copies of the prefab, each at 0.02 height with random yaw.
 * They are scattered over a rectangle that reaches from this object's position by spawnSize in x
 * and z.
 */
using UnityEngine;

public class RoachSpawner : MonoBehaviour {
    public	Cockroach	roachPrefab;
    public	int			roachesToSpawn = 100;
    public	Vector3		spawnSize = Vector3.zero;

    // Use this for initialization
    void Start () {
        Vector3			position;
        Quaternion		rotation;
        
        for (int i = roachesToSpawn; i > 0; i--) {
            position = new Vector3(transform.position.x + UnityEngine.Random.Range(0, spawnSize.x),
                                   0.02f,
                                   transform.position.z + UnityEngine.Random.Range(0, spawnSize.z));
            rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0f, 360f),0);
            Instantiate(roachPrefab, position, rotation);
        }
    }
}
