/*
 * Shows textHurray while GameScore.zombieKilled is exactly 10, using an alpha that FixedUpdate
 * eases from the text's current alpha toward zero.
 */
using UnityEngine;

public class CounterScript : MonoBehaviour {

	public static int zombieCount;
	public GUIText textHurray;
	
	
	private float changedAlpha;
	private bool stopChangingAlpha;
	
	// Use this for initialization
	void Start () {
		
		zombieCount = 0;
		stopChangingAlpha=false;
	}
	// Update is called once per frame
	void Update () {

		if(GameScore.zombieKilled == 10)
		{
			textHurray.enabled = true;
			textHurray.color = new Color(textHurray.color.r,textHurray.color.g,textHurray.color.b,changedAlpha);
			
		}
		
	}
	
	void FixedUpdate(){
		
		if(!stopChangingAlpha)
		changedAlpha = Mathf.Lerp(textHurray.color.a,0f,2.0f*Time.deltaTime);
		
		// Below 0.1 the alpha snaps to 0 and stops changing, so the fade ends fully transparent.
		if(changedAlpha <= 0.1)
		{
			changedAlpha = 0f;
			stopChangingAlpha = true;
		}
	}
}
