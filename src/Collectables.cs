/*
 * On touching a Coin-tagged trigger, plays the CoinSpark animation, sets the pickup sound state,
 * counts the coin and destroys it.
 */
using UnityEngine;

public class Collectables : MonoBehaviour {

	public Animation coinPickupAnim;
	
	void Start () {
		
		coinPickupAnim=GameObject.Find ("CoinSpark").animation;
		
	}
	

	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.tag=="Coin")
		{
			coinPickupAnim.Play();
			
			SoundManager.playerCurrState = PlayerSoundState.CoinPickup;
			
			GameScore.coinsCollected++;
			
			Destroy(collider.gameObject);
		}
	}
}
