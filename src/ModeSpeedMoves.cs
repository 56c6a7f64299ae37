using UnityEngine;

public class ModeSpeedMoves : MonoBehaviour
{
	/// <summary>
	/// While set, a creep that meets the cart dies instead of hurting the player.
	/// </summary>
	public bool bSpeedMoves;
}
