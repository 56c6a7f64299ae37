/*
 * Runs the opening and ending cutscenes. Start sets the opening music and disables the player's
 * motor. OnPlayClick switches to in-game music, sets up the player, plays the intro clips and
 * starts two timers: one restores control, camera and HUD after the B@Move clip's length, and the
 * other triggers the start dialog after five seconds. PlayEndCutScene swaps in the ending scene
 * and shows the game-over menu two seconds later; DisableEndingCutScene undoes that swap.
 */
using UnityEngine;
using System.Collections;

public class CutsceneManager : MonoBehaviour {

	public CharacterScript2 characterRef;
	public Camera playerCamera;
	public GameObject HUD;
	
	public Camera cutSceneCamera;
	public GameObject cutsceneObjRef;
	public GameObject cutsceneMenu;
	
	public Animation NiggaAnimRef;
	public Animation PatientAnimRef;
	public Animation BedAnimRef;
	public Animation cutsceneCameraAnim;
	
	public GamePause pauseRef;
	
	
	public GameObject EndCutSceneRef;
	public GameObject gameOverMenu;
	
	// Use this for initialization
	void Start () {
		
		SoundManager.bgmCurrState = BGMSoundTypes.Opening;
		SoundManager.bPlaySoundOnce = false;
		
		characterRef.motor.enabled = false;
		
	}
	
	public void OnPlayClick()
	{
		
		SoundManager.bgmCurrState = BGMSoundTypes.InGame;
		SoundManager.bPlaySoundOnce = false;
		
		//insantiate player stuff
		characterRef.InstantiatePlayerStuff();
		
		NiggaAnimRef.Play("N@Run");
		
		PatientAnimRef.Play("P@Run");
		
		BedAnimRef.Play("B@Move");
		
		cutsceneCameraAnim.Play();
		
		cutsceneMenu.SetActive(false);
		
		StartCoroutine(WaitTillTheAnimationComplete());
		StartCoroutine(CanNowPlaySound());
		
	}
	
	IEnumerator WaitTillTheAnimationComplete()
	{
		// The wait equals the bed clip's length, so control returns when that clip ends, whatever
		// the lengths of the other intro clips.
		yield return new WaitForSeconds(BedAnimRef["B@Move"].length);
		
		StaticVariables.bExitOnEscape = false;
		characterRef.motor.enabled = true;
		playerCamera.enabled = true;
		HUD.SetActive(true);
		
		cutsceneObjRef.SetActive(false);
	}
	
	IEnumerator CanNowPlaySound()
	{
		yield return new WaitForSeconds(5f);
		
		SoundManager.dialogCurrState = DialogSoundTypes.GameStart;
		
	}
	
	public void PlayEndCutScene()
	{
		cutsceneObjRef.SetActive(false);
		cutsceneMenu.SetActive(false);
		
		playerCamera.enabled = false;
		
		EndCutSceneRef.SetActive(true);
		
		StartCoroutine(DisplayGameOverMenu());
		
	}
	
	IEnumerator DisplayGameOverMenu()
	{
		yield return new WaitForSeconds(2.0f);
		
		gameOverMenu.SetActive(true);
	}
	
	public void DisableEndingCutScene()
	{
		cutsceneObjRef.SetActive(false);
		cutsceneMenu.SetActive(false);
		
		playerCamera.enabled = true;
		
		EndCutSceneRef.SetActive(false);
	}
	
}
