using UnityEngine;

public class WeaponAttack : MonoBehaviour
{
	public GameObject muzzle;
	public Camera mainCamera;
	public int damage;
	
	/// <summary>
	/// Shoots along the ray from mainCamera through the screen point. A creep hit takes the
	/// damage and shows the gunfire death if that killed it, else the single hit.
	/// </summary>
	public void Fire(Vector3 screenPoint)
	{
		RaycastHit hit;
		
		if(Physics.Raycast(mainCamera.ScreenPointToRay(screenPoint), out hit))
		{
			Health creepHealth = hit.collider.GetComponent<Health>();
			
			if(creepHealth != null)
			{
				creepHealth.OnDamage(damage);
				hit.collider.GetComponent<CreepStates>().currCreepAnimState = creepHealth.dead ? CreepAnimStates.GunfireDeath : CreepAnimStates.SingleHit;
			}
		}
	}
}
