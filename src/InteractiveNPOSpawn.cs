using UnityEngine;

public class InteractiveNPOSpawn : MonoBehaviour
{
	public GameObject interactiveNPOPrefab;
	
	/// <summary>
	/// Places an interactive object on the middle of the cell's middle lane; it goes with the cell.
	/// </summary>
	public void CreateInteractiveNPO(cCell cell)
	{
		cell.interactiveNPOOnThisCell = (GameObject)Instantiate(interactiveNPOPrefab, cell.fixedWaypoints[2], Quaternion.identity);
	}
}
