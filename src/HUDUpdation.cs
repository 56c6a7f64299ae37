using UnityEngine;

/// <summary>
/// Flags that the HUD shows: a hit on the player and a zombie splash.
/// </summary>
public class HUDUpdation : MonoBehaviour
{
	public static bool damageHit;
	public static bool bShowZombieSplash;
}
