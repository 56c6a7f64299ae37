// Stand-in for the standard-assets CharacterMotor script (not served by any registry): only what
// Creep and CreepStates use. Each frame it moves the object's CharacterController by the input
// direction times the speed.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection = Vector3.zero;
	public CharacterMotorMovement movement = new CharacterMotorMovement();

	void Update()
	{
		GetComponent<CharacterController>().Move(inputMoveDirection * movement.maxForwardSpeed * Time.deltaTime);
	}
}

[System.Serializable]
public class CharacterMotorMovement
{
	public float maxForwardSpeed = 3f;
	public float maxBackwardsSpeed = 3f;
	public float maxSidewaysSpeed = 3f;
}
