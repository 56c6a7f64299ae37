using UnityEngine;

public class SpawnZombieHead : MonoBehaviour
{
	public GameObject zombieHeadPrefab;
	
	/// <summary>
	/// Places a zombie head on the middle of the cell's middle lane; it goes with the cell.
	/// </summary>
	public void CreateZombieHead(cCell cell)
	{
		cell.ZombieHeadOnThisCell = (GameObject)Instantiate(zombieHeadPrefab, cell.fixedWaypoints[2], Quaternion.identity);
	}
}
