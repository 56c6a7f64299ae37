/*
 * Forces portrait orientation at start, then each frame plays the clip for sc_CurrCreepState on
 * one zombie object. Activity and DanceNightClub share z@injection_t, and states without a case
 * leave the current animation running.
 */
using UnityEngine;

public class ZombieAnimation : MonoBehaviour {

	public CreepAnimStates sc_CurrCreepState;
	
	public GameObject zombie;
	
	public Texture[] zombieTextures;
	
	public Renderer zombieRenderer;
	
	
	// Use this for initialization
	void Start () {
	
		Screen.orientation = ScreenOrientation.Portrait; 
	}
	
	// Update is called once per frame
	void Update () {
	
		switch (sc_CurrCreepState)
		{
		   case CreepAnimStates.Attack :
			     zombie.animation.Play("z@attack");
				break;
		
		   case CreepAnimStates.Attack2 :
				   zombie.animation.Play("z@attack1");
			 break;
			
		   case CreepAnimStates.Activity:
				zombie.animation.Play("z@injection_t");
				break;
			
		   // Dodge uses z@jump here, not the dodge clip that CreepStates plays.
		   case CreepAnimStates.Dodge :
				  zombie.animation.Play("z@jump");
				break;
			
		   case CreepAnimStates.Dance1 :
				  zombie.animation.Play("z@dance_1");
				break;
			
		   case CreepAnimStates.Doodle :
				  zombie.animation.Play("z@doodle");
				break;
			
		   case CreepAnimStates.DanceNightClub :
				  zombie.animation.Play("z@injection_t");
				break;
	
		}
	
	}
}
