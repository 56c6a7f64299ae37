using UnityEngine;

public class GamePause : MonoBehaviour
{
	public static bool isPaused;
	
	public GameObject pauseMenu;
	
	/// <summary>
	/// The pause button: game time stands still while paused, and a second click resumes.
	/// </summary>
	public void OnClick()
	{
		isPaused = !isPaused;
		Time.timeScale = isPaused ? 0f : 1f;
		pauseMenu.SetActive(isPaused);
	}
}
