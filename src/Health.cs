using UnityEngine;

/// <summary>
/// A creep's health. It takes no damage while invincible (until a camera has seen it) or dead.
/// </summary>
public class Health : MonoBehaviour
{
	public int maxHealth;
	public int health;
	public int hitPoints;
	public bool dead;
	public bool invincible;
	
	/// <summary>
	/// At 0 or below the creep is dead, counted as killed, and removed 3 seconds later.
	/// </summary>
	public void OnDamage(int amount)
	{
		if(invincible || dead)
		{
			return;
		}
		
		health -= amount;
		
		if(health <= 0)
		{
			dead = true;
			GameScore.zombieKilled++;
			Destroy(gameObject, 3f);
		}
	}
}
