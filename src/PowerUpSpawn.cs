using UnityEngine;

public class PowerUpSpawn : MonoBehaviour
{
	public GameObject powerUpPrefab;
	
	/// <summary>
	/// Places a power-up on the middle of the cell's middle lane; it goes with the cell.
	/// </summary>
	public void CreatePowerUp(cCell cell)
	{
		cell.powerUpOnThisCell = (GameObject)Instantiate(powerUpPrefab, cell.fixedWaypoints[2], Quaternion.identity);
	}
}
