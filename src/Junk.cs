using UnityEngine;

/// <summary>
/// Something in the apartment that the player can trash or list for sale. Trashing it takes
/// willingness of sentiment*5; its money lowers what selling it takes.
/// </summary>
public class Junk : MonoBehaviour
{
	public	string		junkType;
	public	Texture2D	icon;
	public	int			sentiment;
	public	int			money;
	public	string		flavorText;
	public	bool		isSelling;
	public	bool		isDestroyed;
	
	/// <summary>
	/// Pays the player the given money and sentiment*100 points, then removes this junk.
	/// </summary>
	public	void	GetRidOfIt(int money) {
		PlayerController player = (PlayerController)FindObjectOfType(typeof(PlayerController));
		player.money += money;
		player.score += sentiment * 100;
		isDestroyed = true;
		Destroy(gameObject);
	}
}
