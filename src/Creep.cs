/*
 * Turns a creep to face the Cart-tagged object and drives its CharacterMotor toward it once it is
 * closer than TriggerDistance. Awake sets that distance to 3.2 for all instances, and OnEnable
 * refills health and clears the dead flag.
 */
using UnityEngine;

public class Creep : MonoBehaviour {
	CharacterController character;
	GameObject player;
	
	Vector3 moveDirection;
	public static float TriggerDistance;
	public CharacterMotor motor;
	
	Vector3 playerPosition = Vector3.zero;

	void OnEnable () 
	{ 
		GetComponent<Health>().health = GetComponent<Health>().maxHealth;
		GetComponent<Health>().dead = false;
		
	}
	
	void Start () {
	
			
		player = GameObject.FindGameObjectWithTag ("Cart");
		
		character = transform.GetComponent<CharacterController>();
		
		motor = transform.GetComponent<CharacterMotor>();
	
		motor.inputMoveDirection = Vector3.zero;
		
	}
	
	void Awake(){
		
		TriggerDistance = 3.2f;
		
	}
	
	// Update is called once per frame
	void Update () {
		
				if(player!=null)
				{
				playerPosition =	player.transform.position;
				}
		
				if(Vector3.Distance(playerPosition, transform.position) < TriggerDistance)
				{
					moveDirection = playerPosition - transform.position;
					transform.rotation = Quaternion.LookRotation(moveDirection);
				
					// The direction is normalised, then scaled by the distance clamped to 1 and
					// squared: 0.5 away gives length 0.25, and 2 away gives 1.
					float distance = moveDirection.magnitude;
				
					moveDirection = moveDirection / distance;
				
					distance = Mathf.Min(1,distance);
				
					distance = distance * distance;
				
					moveDirection = moveDirection * distance;
					
					motor.inputMoveDirection = moveDirection;
				}
		}
	
}
