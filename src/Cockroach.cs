using UnityEngine;

/// <summary>
/// RoachSpawner's prefab type.
/// </summary>
public class Cockroach : MonoBehaviour {
}
