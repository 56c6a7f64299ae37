using UnityEngine;

public class Obstacles : MonoBehaviour
{
	public GameObject obstaclePrefab;
	
	/// <summary>
	/// Places nObstacles obstacles at random waypoints of the cell's lanes, unless the cell has
	/// obstacles switched off.
	/// </summary>
	public void CreateObstacles(cCell cell, int nObstacles)
	{
		if(!cell.spawnObstaclesOrNot)
		{
			return;
		}
		
		Vector3[][] lanes = new Vector3[][] { cell.fixedWaypoints, cell.fixedWaypointsL, cell.fixedWaypointsR };
		
		for(int i = 0; i < nObstacles; i++)
		{
			Vector3[] lane = lanes[Random.Range(0, 3)];
			
			if(lane != null)
			{
				cell.ObstaclesOnIndividualCell.Add((GameObject)Instantiate(obstaclePrefab, lane[Random.Range(0, 5)], Quaternion.identity));
			}
		}
	}
}
