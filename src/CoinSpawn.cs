/*
 * Lays a row of coins along one waypoint lane of a cell and adds each coin to the cell's coin list
 * and to GameScore.coinsSpawned. A static index shared by every instance picks the lane: slot 0 on
 * the first call, then slot 1 or 2 at random, then slot 0 again. Coins step 0.15 forward in z from
 * the lane's first waypoint while z is still short of the fifth waypoint's z, up to the cell's
 * coin count.
 */
using UnityEngine;

public class CoinSpawn : MonoBehaviour {
	
	public GameObject coinPrefab;
	public Vector3[][] pickRandom=new Vector3[3][];
	
	static int randomWayPointsArray;
	// Use this for initialization
	void Start () {
		
		// Start resets the shared index, so the next call uses slot 0.
		randomWayPointsArray=-1;
		
	}
	
	public void CreateCoins(cCell cell)
	{
		int pickRandomFilledUpTo=-1;
		
		if(cell.fixedWaypoints!=null)
		{
			pickRandom[++pickRandomFilledUpTo] = cell.fixedWaypoints;
		}
		if(cell.fixedWaypointsL!=null)
		{
			pickRandom[++pickRandomFilledUpTo] = cell.fixedWaypointsL;
		}
		if(cell.fixedWaypointsR!=null)
		{
			pickRandom[++pickRandomFilledUpTo] = cell.fixedWaypointsR;
		}
		
		if(randomWayPointsArray==-1)
		{
			randomWayPointsArray = 0;
		}
		else if(randomWayPointsArray==0)
		{
			randomWayPointsArray = Random.Range(1,3);
		}
		else
		{
			randomWayPointsArray = 0;
		}
		
		// Coins start slightly below the lane's first waypoint.
		Vector3 onePosition = new Vector3(pickRandom[randomWayPointsArray][0].x,pickRandom[randomWayPointsArray][0].y-0.10f,pickRandom[randomWayPointsArray][0].z);
		
		for(int looper=0;looper<cell.numberOfCoinsPerObstacle;looper++){
			
			
			// The z step comes before the skip checks, so a skipped iteration still leaves a gap.
			// For example, on lane 1 with drawer value 0, iterations 3 and 4 leave an empty 0.3
			// stretch.
			if(onePosition.z<pickRandom[randomWayPointsArray][4].z)
			{
				onePosition.z+=0.15f;
				
				if(randomWayPointsArray == 1)
				{
					
					if(cell.morgueDrawers[0]==0)
					{
						if(looper == 3 || looper == 4)
						{
							continue;
						}
					} 
					else if(cell.morgueDrawers[0]==1)
					{	  
						if(looper==6 || looper==7)
						{
							continue;
						}
					}
					
				}
				
				else if(randomWayPointsArray == 2)
				{
					
					if(cell.morgueDrawers[1]==3)
					{
						if(looper == 4 || looper == 5)
						{
							continue;
						}
					} 
					else if(cell.morgueDrawers[1]==4)
					{	  
						if(looper==7 || looper == 8)
						{
							continue;
						}
					}
					else if(cell.morgueDrawers[1]==5)
					{	  
						if(looper==2 || looper==3)
						{
							continue;
						}
					}  
				}
				
				
				cell.coinsOnIndividualCell.Add((GameObject)Instantiate(coinPrefab, onePosition, Quaternion.identity));
				GameScore.coinsSpawned++;
				
				
				
			}
		}		
		
	}
	
}
