/*
 * Sets up a spawned creep and drives its Animation from currCreepAnimState. Start pushes the
 * inspector stats into the CreepAttack on child 3 and into Health. It disables Creep steering when
 * Movement is false, caps all motor speeds at the static creepSpeed, and randomises the start
 * state and, for Green creeps, body and texture. Update plays the current state's clip each frame;
 * CreepAttack, for one, sets CollisionDeath.
 */
using UnityEngine;

public class CreepStates : MonoBehaviour {
	
	public string name;
	
	
	public int hitPoints;
	public int damageAmount;
	public int health;
	
	public static float creepSpeed = 0.3f;

	public Animation CreepAnimRef;
	public CreepAnimStates currCreepAnimState;
	public BoxCollider creepFootColliderRef;
	
	public bool hasAnimPlayed = false;
	public bool bAnimOnce = false;
	public bool Movement = true;
	
	public Renderer maleZombieRenderer;	
	public Renderer femaleZombieRenderer;
	public Texture[] zombieTextures;
	
	private Health healthReference;
	
	public CreepTypes currCreep;
	
	
	public GameObject maleZombie;
	public GameObject femaleZombie;
	
	// Use this for initialization
	void Start () {
		
		hasAnimPlayed = false;
		bAnimOnce = false;
		transform.GetChild(3).GetComponent<CreepAttack>().damageAmount = damageAmount;
	
		healthReference = transform.GetComponent<Health>();
		
		healthReference.health = health;
		healthReference.hitPoints = hitPoints;
		
		if(!Movement)
		{
			transform.GetComponent<Creep>().enabled = false;
		}
		
		transform.GetComponent<CharacterMotor>().movement.maxForwardSpeed = creepSpeed;
		transform.GetComponent<CharacterMotor>().movement.maxBackwardsSpeed = creepSpeed;
		transform.GetComponent<CharacterMotor>().movement.maxSidewaysSpeed = creepSpeed;
		
		// Range(0,3) gives 0, 1 or 2: 0 starts Walk, 1 starts Run, and 2 keeps the state set in
		// the inspector.
		int randomAnimState = Random.Range(0,3);
		
		
		if(randomAnimState == 0)
		{
			currCreepAnimState = CreepAnimStates.Walk;
		}
		else if(randomAnimState == 1)
		{
			currCreepAnimState = CreepAnimStates.Run;
		}
		
		if(currCreep == CreepTypes.Green)
		{
			// A roll of 1 shows the male body with a random texture; 0 shows the female body with
			// its material untouched.
			int randomGender = Random.Range(0,2);
			
			if(randomGender == 1)
			{
				maleZombie.SetActive(true);
				femaleZombie.SetActive(false);
				
			// Range(0,7) gives 0 to 6, and a roll of 4 has no case, so it keeps the current
			// texture.
			int randomZombieNumber = Random.Range(0,7);
			
			// CreepAnimRef is set here only for Green creeps; other types keep the reference
			// assigned beforehand.
			CreepAnimRef = maleZombie.GetComponent<Animation>();
			if(maleZombieRenderer!=null)
			{
			   switch(randomZombieNumber)
				{
				case 0:
					maleZombieRenderer.material.mainTexture = zombieTextures[0];
					break;
				case 1:
					maleZombieRenderer.material.mainTexture = zombieTextures[1];
					break;
				case 2:
					maleZombieRenderer.material.mainTexture = zombieTextures[2];
					break;
				case 3:
					maleZombieRenderer.material.mainTexture = zombieTextures[3];
					break;
				case 5:
					maleZombieRenderer.material.mainTexture = zombieTextures[5];
					break;
				case 6:
					maleZombieRenderer.material.mainTexture = zombieTextures[6];
					break;	
				}
		 }
		}
			else
			{
				maleZombie.SetActive(false);
				femaleZombie.SetActive(true);
				
				CreepAnimRef = femaleZombie.GetComponent<Animation>();
			}
		}
		
	}

	// Update is called once per frame
	void Update () {
		
		switch(currCreepAnimState)
		{
		case CreepAnimStates.Activity :
			break;
		case CreepAnimStates.Attack :
			CreepAnimRef.Play("z@attack");
			break;
		case CreepAnimStates.Attack2 :
				
				CreepAnimRef.Play("z@attack1");
			
			break;
			
		case CreepAnimStates.CollisionDeath :
			// The clip is looked up first, as only bodies that hold it play a collision death.
			if(CreepAnimRef["doctor_zombie@collisiondeath"]!=null)
			{
					CreepAnimRef.Play("doctor_zombie@collisiondeath");	
			}
			
			break;
			
		case CreepAnimStates.Crawling :
			
			CreepAnimRef.Play("z@crawling");
			
			break;
			
		case CreepAnimStates.Dodge :
			// Dodge and SingleHit play a one-shot clip. bAnimOnce stops it restarting each frame,
			// and once it stops the state returns to Walk with both flags cleared.
			if(!bAnimOnce)
			{
				CreepAnimRef.Play("doctor_zombie@dodge");
				bAnimOnce = true;
			}
		
			if(bAnimOnce && !CreepAnimRef.IsPlaying("doctor_zombie@dodge"))
			hasAnimPlayed = true;
		
			if(hasAnimPlayed){
			currCreepAnimState = CreepAnimStates.Walk;
			hasAnimPlayed = false;
			bAnimOnce = false;
			}
			break;
			
		case CreepAnimStates.GunfireDeath :
				CreepAnimRef.Play("z@gun2_die");
			break;
			
		case CreepAnimStates.GunfireDeath2 :
				CreepAnimRef.Play("z@gun_die");
			break;
			
		// Run starts its clip and falls back to Walk at once, so the next frame plays the walk
		// clip.
		case CreepAnimStates.Run :
				CreepAnimRef.Play("z@run");
				currCreepAnimState = CreepAnimStates.Walk;
			break;
			
		case CreepAnimStates.Walk :
				CreepAnimRef.Play("z@walk");
			break;
			
		case CreepAnimStates.Reception :
				CreepAnimRef.Play("z@reception");
			break;
			
		case CreepAnimStates.SingleHit :
			if(!bAnimOnce)
			{
				CreepAnimRef.Play("z@hit_doug");
				bAnimOnce = true;
			}
		
		if(bAnimOnce && !CreepAnimRef.IsPlaying("z@hit_doug"))
		hasAnimPlayed = true;
		
		if(hasAnimPlayed){
		currCreepAnimState = CreepAnimStates.Walk;
		hasAnimPlayed = false;
		bAnimOnce = false;
		}
		break;
	
		case CreepAnimStates.Explosion :
							
				CreepAnimRef.Play("z@shiver_die");
		
			break;

		default:
			break;
		}
	}
}
