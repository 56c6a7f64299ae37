using UnityEngine;

public class BedManagerScript : MonoBehaviour
{
	/// <summary>
	/// The bed's animations, with the strafe clips that CharacterMovement plays.
	/// </summary>
	public Animation bedAnimRef;
}
