using UnityEngine;
using System.Collections.Generic;

public class CreepSpawn : MonoBehaviour {
	
	public int maxCreepsPerCell;
	
	Vector3 pos;
	GameObject creep;
	public Vector3[][] pickRandom=new Vector3[3][];
	
	int randomWaypointsArray;
	int randomWaypoint;
	// One generator for the spawner: generators made in the same frame share a time seed.
	System.Random rd = new System.Random();
	
	public List<Vector3> DoNotSpawnAtSamePosition=new List<Vector3>();
	
	//------ extra zombies generate--- //
	
	public int[] ExtraCreepsOnFwdWidth3 = new int[5]; 
	
	public bool[] SpawnExtraCreepOrNot = new bool[5]; //initialy it is false for all
	
	/// <summary>
	/// Always returns null; spawned creeps are kept on cell.creepsOnIndividualCell instead.
	/// </summary>
	public List<GameObject> SpawnCreeps(cCell cell, int nCreeps)
	{
		//add creepspawns here
		if(cell.spawnZombieOrNot)
		{
			int nExtra = 0;
			
			// The waypoint lists are rebuilt for every creep, though they are the same each time.
			for(int i = 0; i<nCreeps;i++)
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
				
				
				// Forward cells of width 3 spawn only the extra count, chosen by the first enabled
				// flag; with flag 0 the count applies only to phase-0 cells. nExtra is not reset,
				// so a value carries to later iterations.
				if(cell.cellTypeInfo["CellOrientation"]==1 && cell.cellTypeInfo["CellWidth"] == 3)
				{
					if(SpawnExtraCreepOrNot[0])
					{
						if(cell.phaseOfThisCell == 0)
							nExtra = ExtraCreepsOnFwdWidth3[0];
					}
					else if(SpawnExtraCreepOrNot[1])
					{
						nExtra = ExtraCreepsOnFwdWidth3[1];
					}
					else if(SpawnExtraCreepOrNot[2])
					{
						nExtra = ExtraCreepsOnFwdWidth3[2];
					}
					else if(SpawnExtraCreepOrNot[3])
					{
						nExtra = ExtraCreepsOnFwdWidth3[3];
					}
					else if(SpawnExtraCreepOrNot[4])
					{
						nExtra = ExtraCreepsOnFwdWidth3[4];
					}
	
					for(int j=0;j<nExtra;j++)
					{
						cell.creepsOnIndividualCell.Add(SpawnCreepsforMe(pickRandomFilledUpTo,pickRandom));
					}
					
				}
				else if(cell.cellTypeInfo["CellOrientation"]==0 || (cell.cellTypeInfo["CellOrientation"] == 2 && cell.cellTypeInfo["CellWidth"] != 4 && cell.cellTypeInfo["CellWidth"] != 5)) //case for back or sideways , 4 & 5 width platforms
				{
					cell.creepsOnIndividualCell.Add(SpawnCreepsforMe(pickRandomFilledUpTo,pickRandom));
				}
				else if(cell.cellTypeInfo["CellOrientation"]==1  && cell.cellTypeInfo["CellWidth"] != 4 && cell.cellTypeInfo["CellWidth"] != 5)
				{
					// The spawn points are filled once a cell, not once a creep.
					if(i == 0)
						SpawnCreepsForForward(cell);
				
					cell.creepsOnIndividualCell.Add(SpawnCreepsforMe(pickRandomFilledUpTo,pickRandom));
				}
				
			}
			
			return null;
			
		}
		return null;
	}
	
	GameObject SpawnCreepsforMe(int pickRandomFilledUpTo, Vector3[][] pickRandom)
	{
		// pickRandomFilledUpTo is the last filled index and the int upper bound is exclusive, so
		// the lane count is pickRandomFilledUpTo + 1.
		randomWaypointsArray = Random.Range(0,pickRandomFilledUpTo + 1);
		// Picks one of the first five waypoints of the lane.
		randomWaypoint = Random.Range(0,5);
		
		float[] sign = new float[]{0.01f,-0.01f};
		
		// x offset from -0.10 to 0.10 in steps of 0.01; z offset from 0 to 0.20 in steps of 0.02.
		float x_randomness = Random.Range(0, 11)*sign[rd.Next(0,2)];
		float z_randomness = Random.Range(0,11)*0.01f*2;
		
		pos = new Vector3(pickRandom[randomWaypointsArray][randomWaypoint].x + x_randomness,pickRandom[randomWaypointsArray][randomWaypoint].y -0.0475f,pickRandom[randomWaypointsArray][randomWaypoint].z + z_randomness);
	
		// On a clash the creep of the retry is the one spawned.
		if(DoNotSpawnAtSamePosition.Contains(pos))
		{
				return SpawnCreepsforMe(pickRandomFilledUpTo,pickRandom);
		}

			creep = (GameObject)Instantiate(gameObject.GetComponent<CreepPhase>().selectCreepAccordingToPhase(), pos, Quaternion.Euler(0,-180,0));
		
		GameScore.zombieSpawned++;
		
		// Positions accumulate here and are never cleared.
		DoNotSpawnAtSamePosition.Add(pos);
		
		return creep;
	}
	
	/// <summary>
	/// Each forward spawn point gets a creep with a one-in-two chance; x_randomness is unused.
	/// </summary>
	void SpawnCreepsForForward(cCell cell)
	{
		float x_randomness = Random.Range(1, 11);
		
		foreach(Vector3 pos in cell.spawnPointsInCaseOfForward)
		{
			int x = Random.Range(0, 2); //will create a something between 0,1
			if(x>0)
			{
				creep = (GameObject)Instantiate(gameObject.GetComponent<CreepPhase>().selectCreepAccordingToPhase(), pos, Quaternion.Euler(0,-180,0));
				
				GameScore.zombieSpawned++;
				
				cell.creepsOnIndividualCell.Add(creep);
			}
			
		}
		
	}
}
