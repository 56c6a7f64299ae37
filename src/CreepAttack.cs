/*
 * Handles a creep's attack collider hitting the Cart. If the player's speed moves are on or the
 * platform has CellOrientation 2, the creep takes full-health damage, plays a collision death and
 * shows a splash. Otherwise the player takes damageAmount and the creep is destroyed after 3 s.
 * AttackDelay deals the same damage after 0.1 s, using the health reference stored by the last
 * hit.
 */
using UnityEngine;
using System.Collections;

public class CreepAttack : MonoBehaviour {


	public enum enZombieType{
		Creep,
		SuperCreep,
	}
	
	
	private CharacterHealth playerHealthReference;
	
	public enZombieType zombieType;
	public GameObject creepAttackEffect_Prefab;
	public float targetDistanceMin = 2.0f;
	public float creepBuildTime = 1.0f;
	public float damageRadius = 5.0f;
	public int damageAmount = 40;
	
	void OnTriggerEnter(Collider collider)
	{
		
		
		if(collider.transform.tag == "Cart")	
		{
			
			// Health sits on the collider's parent and CharacterScript2 on its grandparent, so the
			// Cart collider must sit two levels below the player.
			playerHealthReference = collider.transform.parent.GetComponent<CharacterHealth>();
			
			CharacterScript2 player = collider.transform.parent.parent.GetComponent<CharacterScript2>();
			
			if(player.speedMoves.bSpeedMoves || player.motor.curPlatform.cellTypeInfo["CellOrientation"] == 2)
			{
				transform.parent.GetComponent<Health>().OnDamage(transform.parent.GetComponent<Health>().maxHealth);
				transform.parent.GetComponent<CreepStates>().currCreepAnimState = CreepAnimStates.CollisionDeath;
				HUDUpdation.bShowZombieSplash = true;
			}
			else
			{
				HUDUpdation.damageHit = true;
				playerHealthReference.OnDamage(damageAmount);
				Destroy(transform.parent.gameObject,3f);
				
			}
			
		}
		else	
		{
			Debug.Log(collider.transform.name);
		}
	}
	
	
	void Start () {
	
		
		
		
		if(transform.tag == "CreepAttackFoot")
		{
			zombieType = enZombieType.Creep;
		}
		
		if(transform.tag == "SuperCreepAttackFoot")
		{
			zombieType = enZombieType.SuperCreep;
		}
		
	}
	
	IEnumerator AttackDelay()
	{
		yield return new WaitForSeconds(0.1f);
		
		HUDUpdation.damageHit = true;
		playerHealthReference.OnDamage(damageAmount);
	}
}
