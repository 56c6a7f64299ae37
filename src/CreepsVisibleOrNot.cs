/*
 * Clears the linked Health's invincibility when any camera starts rendering this object.
 */
using UnityEngine;

public class CreepsVisibleOrNot : MonoBehaviour {

	public Health creepHealthreference;
	
	void OnBecameVisible(){
			creepHealthreference.invincible = false;
		
	}
}
