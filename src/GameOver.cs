using UnityEngine;

/// <summary>
/// Joins the player's death to the ending cutscene and its game-over menu.
/// </summary>
public class GameOver : MonoBehaviour
{
	public CutsceneManager cutsceneManager;
	
	/// <summary>
	/// The continue button's target.
	/// </summary>
	public CharacterHealth playerHealth;
	
	public void GetPlayerHealth()
	{
		playerHealth = StaticVariables.characterHealthReference;
	}
	
	/// <summary>
	/// Plays the ending; the game-over menu shows 2 seconds later.
	/// </summary>
	public void EnableGameOver()
	{
		cutsceneManager.PlayEndCutScene();
	}
	
	public void DisableGameOver()
	{
		cutsceneManager.gameOverMenu.SetActive(false);
		cutsceneManager.DisableEndingCutScene();
	}
}
