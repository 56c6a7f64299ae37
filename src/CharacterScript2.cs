/*
 * Builds and maintains an endless chain of platform cells in front of the player, and sets up the
 * player's weapon, bed and control settings. Start seeds the list with the scene's first platform,
 * appends eight generated cells, primes the motor's ten-slot waypoint buffers and loads phase 0's
 * repetition limits. CreateCells chooses each cell's width, direction and orientation indices
 * under run-length limits, and CreateCell places the matching prefab relative to the last cell in
 * aCells and attaches doors, waypoints and spawn data. Update raises the phase by distance, trims
 * cells behind the player and appends eight more whenever the player passes the middle of the
 * list.
 */
using UnityEngine;
using System.Collections;


public class CharacterScript2 : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key holding the index into weaponPrefabs; a missing key reads as 0.
	/// </summary>
	public const string KEY_PLAYER_WEAPON = "PLAYER_ACTIVE_WEAPON";

	/// <summary>
	/// PlayerPrefs key holding the index into bedPrefabs; a missing key falls back to defaultKey.
	/// </summary>
	public const string KEY_PLAYER_BED = "PLAYER_ACTIVE_BED";
	
	#region ---------------------------------------------
	public CharacterHealth healthRef;
	public GameOver gameOverRef;
	public GamePause pauseScript;
	
	public Motor motor;
	public ModeSpeedMoves speedMoves;
	public int defaultKey;

	/// <summary>
	/// Heading in degrees, which sets each new cell's rotation and which axis CreateCell offsets
	/// along; only 0, 90, 180 and 270 move the position.
	/// </summary>
	public float fCurAngle;
	private float fCellSpacing;
	private Vector3 vLeftCellCorrection;

	/// <summary>
	/// Ordered cCell list, oldest first; CreateCell always builds from the last entry, so it must
	/// never be empty when CreateCells runs.
	/// </summary>
	public System.Collections.ArrayList aCells = new System.Collections.ArrayList();

	public Camera mainCamera;
	
	[HideInInspector] public CreepSpawn creepSpawn;
	public GameObject spawnManager;
	public GameObject[] prefabs;
	public GameObject[] doors;
	public GameObject[] weaponPrefabs;
	public GameObject[] bedPrefabs;
	public GameObject bladesOfGlory;
	public Material[] singleHallMaterials;
	public Material[] multipleHallMaterials;
	public Material[] intersectionMaterials;
	public Material[] InterDoorsMaterial;
	
	public float tTmp;
	
	public GameObject Muzzle;
	
	
	public int _curWeaponID;
	
	public GameObject weapon;
	public WeaponAttack WeaponPrefabRef;
	
	public GameObject bed;
	public BedManagerScript bedPrefabRef;
	public GameObject bedObject;
	
	public GameObject characterObject;
	public Transform cartObject;
	public Transform HUD;
    public Transform newPs;
    public GameObject p00;
	public GameObject SettingsPanel;
	public GameObject FirstSettingsPanel;
	public GameObject CheckSwipe;
	public GameObject CheckTilt;
	
	/// <summary>
	/// Index into aPhases, kept between 0 and 4 by ChangePhase.
	/// </summary>
	public int nCurPhase;
	/// <summary>
	/// The Cur/Last triples are width (1 to 5), direction and orientation (0 up, 1 forward, 2 down,
	/// by the p tables) of the cell being chosen and of the one before it.
	/// </summary>
	public int nCurIdx1;
	public int nLastIdx1;
	public int nCurIdx2;
	public int nLastIdx2;
	public int nCurIdx3;
	public int nLastIdx3;
	/// <summary>
	/// Run counters for how many cells in a row kept the same width, direction and orientation;
	/// each is compared with its matching limit below.
	/// </summary>
	public int nSameWidthPlatfromRepeated;
	public int nSameDirectionPlatfromRepeated;
	public int nSamePlatfromRepeated;
	/// <summary>
	/// Starting limits used until Start loads phase 0's values, so the first eight generated cells
	/// follow these defaults.
	/// </summary>
	public int nSameWidthPlatfromRepeatedLimit = 20;
	public int nSameDirectionPlatfromRepeatedLimit = 10;
	public int nSamePlatfromRepeatedLimit = 5;
	public int nSamePlatfromRepeatedLimitUp = 5;
	public int nSamePlatfromRepeatedLimitFwd = 5;
	public int nSamePlatfromRepeatedLimitDown = 5;
	
	public GameObject Pre_DoorBwWalls;
	public GameObject ThreeDoors;
	

	public bool placeRandomDoor = true;
	public int Idx;
	
	/// <summary>
	/// Lookup tables from the chosen indices to a cell type: p1 is [direction 0..2, orientation],
	/// p2 is [direction 0..1, orientation], and p3 to p5 are indexed by orientation only.
	/// </summary>
	eCelltype[] p5 = new eCelltype[]{ eCelltype.eSpecial_ParkingLot1 ,eCelltype.eSpecial_ParkingLot2 ,eCelltype.eSpecial_ParkingLot3 };
	eCelltype[] p4 = new eCelltype[]{ eCelltype.eSpecial_Morgue, eCelltype.eSpecial_Morgue, eCelltype.eSpecial_Morgue  };
	eCelltype[] p3 = new eCelltype[]{ eCelltype.eUp3, eCelltype.eForward3, eCelltype.eDown3 };
	eCelltype[,] p2 = new eCelltype[,] { { eCelltype.eLeft2Up, eCelltype.eLeft2Forward, eCelltype.eLeft2Down }, { eCelltype.eRight2Up, eCelltype.eRight2Forward, eCelltype.eRight2Down } };
	eCelltype[,] p1 = new eCelltype[,] { { eCelltype.eLeftUpDD, eCelltype.eLeft1Forward, eCelltype.eLeftDownDD },  { eCelltype.eMiddleUpDD, eCelltype.eMiddle1Forward, eCelltype.eMiddleDownDD },{ eCelltype.eRightUpDD, eCelltype.eRight1Forward, eCelltype.eRightDownDD } };
	
	private Vector3 tempReceptionPosition = new Vector3();
	#endregion
	
	public Animation bedAnim;
	public Texture door;
	/// <summary>
	/// Index into the hall and intersection material arrays; ChangePhase sets it to the current
	/// phase.
	/// </summary>
	public int matIdx;
	#region -----------Phase Settings----------------
	/// <summary>
	/// Five phases, one per nCurPhase; Update moves up when distance reaches nDistanceThreshold,
	/// and ChangePhase copies speed, repetition limits and creep trigger distance from the entry.
	/// </summary>
	public cPhase[] aPhases = new cPhase[]
	{
		//1
		new cPhase(			0,			//nIndex
									10,			//nDistanceThreshold
									0.8f,		//fFwdSpeed
									0.1f,		//fFwdUpFactor
									0.05f,		//fFwdDownFactor
									1.0f,		//fFwdTmpFactor
									0,			//nObstacles
									0.8f,		//fHealthLimit
									3,			//nZombieMax
									1,			//nZombieMin
									6,			//nSameWidthPlatfromRepetiton
									5,			//nSameDirectionPlatfromRepetiton
									4,			//nSamePlatfromRepetiton
									1,			//nSamePlatfromRepetitonUp
									5,			//nSamePlatfromRepetitonFwd
									1,			//nSamePlatfromRepetitonDown
									1,			//nCurIdx1Min
									1,			//nCurIdx1Max
									1,			//nCurIdx2Min
									1,			//nCurIdx2Max
									1,			//nCurIdx3Min
									2,			//nCurIdx3Max
									4.2f		//creepTriggerThreshold
									),
		
		//2
		new cPhase(						 1,
									30,
									1.0f,
									0.08f,
									0.06f,
									1.0f,
									0,
									0.7f,
									4,
									1,
									6,
									4,
									3,
									1,
									4,
									1,
									1,
									2,
									1,
									1,
									0,
									1,
									4.2f
									),
		
		//3
		new cPhase(						 2,
									60,
									1.2f,
									0.06f,
									0.07f,
									1.0f,
									1,
									0.6f,
									5,
									1,
									5,
									3,
									2,
									1,
									3,
									1,
									1,
									3,
									0,
									1,
									0,
									2,
									4.2f
									),
		
		//4
		new cPhase(						 3,
									100,
									1.5f,
									0.04f,
									0.08f,
									1.0f,
									1,
									0.5f,
									6,
									1,
									4,
									2,
									1,
									1,
									2,
									1,
									1,
									4,
									1,
									2,
									0,
									2,
									4.2f
									),
		
		//5
		new cPhase(						 4,
									150,
									1.8f,
									0.02f,
									0.09f,
									1.0f,
									1,
									0.4f,
									7,
									1,
									3,
									1,
									1,
									1,
									1,
									1,
									1,
									4,
									0,
									2,
									0,
									2,
									4.2f
									)
			
	};
	
	#endregion
	
	
	
	/// <summary>
	/// Wraps one turn only: 370 gives 10 and -90 gives 270, so inputs must lie in [-360, 720) to
	/// land in [0, 360).
	/// </summary>
	float ClampAngle(float nIn)
	{
		if(nIn >= 360 )
			nIn += -360;
		else if(nIn < 0 )
			nIn += 360;
		return nIn;
	}
	
	
	
	/// <summary>
	/// Each iteration picks indices for one cell, updates the run counters, maps the indices to a
	/// cell type and builds it, then stores the indices as the "last" values for the next pass.
	/// </summary>
	void CreateCells(int nCount)
	{
		for(int i=0; i < nCount; i++)
		{
			//--- Figure out the next platform.

			if(nSameWidthPlatfromRepeated < nSameWidthPlatfromRepeatedLimit)
			{
				//platform width same direction not exceeded, direction not exceeded
				if(nSameDirectionPlatfromRepeated < nSameDirectionPlatfromRepeatedLimit )
				{

					// Width and direction runs are within limits, so only orientation may change,
					// and only once its own run reaches the limit for the current orientation.
					if((nCurIdx3 == 0 && nSamePlatfromRepeated >= nSamePlatfromRepeatedLimitUp )||
						(nCurIdx3 == 1 && nSamePlatfromRepeated >= nSamePlatfromRepeatedLimitFwd )||
					   (nCurIdx3 == 2 && nSamePlatfromRepeated >= nSamePlatfromRepeatedLimitDown)	)
					{
						
						//get random orientation
					   	nCurIdx3 = Random.Range(aPhases[nCurPhase].nCurIdx3Min, aPhases[nCurPhase].nCurIdx3Max+1);

						// A new orientation gets two draws; if both equal the last one, the run
						// counter is not reset and keeps counting.
						if(nCurIdx3 != nLastIdx3 )
							nSamePlatfromRepeated = 0;
						else
						{
							//get random orientation
							nCurIdx3 = Random.Range(aPhases[nCurPhase].nCurIdx3Min, aPhases[nCurPhase].nCurIdx3Max+1);
							
							// Example in phase 0: Random.Range(1, 3) yields 1 or 2, so up (0)
							// cannot be chosen there.
							if(nCurIdx3 != nLastIdx3 )
								nSamePlatfromRepeated = 0;
						}
					}


				}
				//platform width same direction not exceeded, direction exceeded
				else
				{
					//platform is same, get 1 more option to break
					if(nLastIdx1 == 1 && nCurIdx1 == 1)
					{
						// Direction run is exhausted on a width-1 cell, so it widens to 2 and
						// keeps a direction that p2 can follow: last 0 gives 0, last 2 gives 1,
						// last 1 gives 0 or 1.
						nCurIdx1 = 2;

						// Width 2 has only two direction rows in p2, hence the remapping from
						// width 1's three.
						if(nLastIdx2 == 0)
							nCurIdx2 = 0;
						else if(nLastIdx2 == 1)
							nCurIdx2 = Random.Range(0, 2);
						else if(nLastIdx2 == 2)
							nCurIdx2 = 1;
					}
					// if current platform is 1, next platform ones
					else if(nCurIdx1 == 1)
					{
						// Random.Range with int bounds excludes the upper one, so this yields 0, 1
						// or 2, matching p1's three rows.
						nCurIdx2 = Random.Range(0, 3);
					}
					//2 platform can be direction left or straight
					else if(nCurIdx1 == 2)
					{
						// Width 2 allows directions 0 or 1 only.
						nCurIdx2 = Random.Range(0, 2);
					}
					//3 platform can be direction straight
					else if(nCurIdx1 == 3)
					{
						nCurIdx2 =0;
					}
					else if(nCurIdx1 == 4 || nCurIdx1 == 5)
					{
						nCurIdx2 = 0;
					}
					
					// Orientation is redrawn from the phase's range whenever the direction run is
					// broken.
					nCurIdx3 = Random.Range(aPhases[nCurPhase].nCurIdx3Min, aPhases[nCurPhase].nCurIdx3Max+1);
					
					//set direction counter to zero is next direction is different
					if(nCurIdx2 != nLastIdx2)
					{
						// A new direction also restarts the orientation run, because the previous
						// run belonged to another direction.
						nSameDirectionPlatfromRepeated = 0;
						nSamePlatfromRepeated = 0;
					}
					if(nCurIdx3 != nLastIdx3 )
						nSamePlatfromRepeated = 0;
				}
			}
			//platform width same direction exceeded
			else
			{
				//If prev platform is 1
				if(nLastIdx1 == 1)
				{
					// get random platfrom
					nCurIdx1 = Random.Range(2, 4);
					
					// width platform 2
					if(nCurIdx1 == 2)
					{
						// Width run is exhausted after a width-1 cell, and the new width is 2 or
						// 3; a width-2 cell maps the last direction into p2's two rows as above.
						if(nLastIdx2 == 0)
							nCurIdx2 = 0;
						else if(nLastIdx2 == 1)
							nCurIdx2 = Random.Range(0, 2);
						else if(nLastIdx2 == 2)
							nCurIdx2 = 1;
					}
					//3 platform can be direction straight
					else if(nCurIdx1 == 3)
					{
						nCurIdx2 =0;
					}
					else if(nCurIdx1 == 4 || nCurIdx1 == 5)
					{
						nCurIdx2 = 0;
					}
				}
				//if current platform is 2
				else if(nLastIdx1 == 2)
				{
					// get random platfrom
					nCurIdx1 = Random.Range(1, 4);
					
					// width platform 1
					if(nCurIdx1 == 1)
					{
						// Going from width 2 to width 1 shifts the direction up by 0 or 1, so last
						// direction 1 becomes 1 or 2, within p1's rows.
						nCurIdx2 = Random.Range(0, 2) + nLastIdx2;
					}
					// width platform 2
					else if(nCurIdx1 == 2)
					{
						nCurIdx2 = Random.Range(0, 2);
					}
					//3 platform can be direction straight
					else if(nCurIdx1 == 3)
					{
						nCurIdx2 =0;
					}
					else if(nCurIdx1 == 4 || nCurIdx1 == 5)
					{
						nCurIdx2 = 0;
					}
				}
				//if current platform is 3
				else if(nLastIdx1 == 3)
				{
					// get random platfrom
					nCurIdx1 = Random.Range(1, 4);
					
					// width platform 1
					if(nCurIdx1 == 1)
					{
						
						// From width 3 a width-1 cell may take any of p1's three directions.
						nCurIdx2 = Random.Range(0, 3);
					}
					// width platform 2
					else if(nCurIdx1 == 2)
					{
						nCurIdx2 = Random.Range(0, 2);
					}
					//3 platform can be direction straight
					else if(nCurIdx1 == 3)
					{
						nCurIdx2 =0;
					}
					else if(nCurIdx1 == 4 || nCurIdx1 == 5)
					{
						nCurIdx2 = 0;
					}
				}
				//if current platform is 4
				else if(nLastIdx1 == 4)
				{
					// Width 4 is always followed by width 5 once its run is exhausted.
					nCurIdx1 = 5;
					nCurIdx2 = 0;
				}
				//if current platform is 5
				else if(nLastIdx1 == 5)
				{
					// Width 5 leads back to width 3, closing the 4-to-5-to-3 sequence started by
					// ChangePhase.
					nCurIdx1 = 3;
					nCurIdx2 = 0;
					
					// Restores the phase's limits, which ChangePhase lowered to 1 while forcing
					// the width-4 sequence.
					nSamePlatfromRepeatedLimit 			= aPhases[nCurPhase].nSamePlatfromRepetiton;
					nSamePlatfromRepeatedLimitUp 		= aPhases[nCurPhase].nSamePlatfromRepetitonUp;
					nSamePlatfromRepeatedLimitFwd 		= aPhases[nCurPhase].nSamePlatfromRepetitonFwd;
					nSamePlatfromRepeatedLimitDown 	= aPhases[nCurPhase].nSamePlatfromRepetitonDown;
					
					nSameDirectionPlatfromRepeatedLimit = aPhases[nCurPhase].nSameDirectionPlatfromRepetiton;
					nSameWidthPlatfromRepeatedLimit 	= aPhases[nCurPhase].nSameWidthPlatfromRepetiton;}
				
				//get random orientation
				nCurIdx3 = Random.Range(aPhases[nCurPhase].nCurIdx3Min, aPhases[nCurPhase].nCurIdx3Max+1);

				//set width, dorect and orientation count to zero if platform letteral is different
				if(nCurIdx1 != nLastIdx1)
				{
					// A width change restarts all three runs and sets placeRandomDoor.
					nSameWidthPlatfromRepeated = 0;
					nSameDirectionPlatfromRepeated = 0;
					nSamePlatfromRepeated = 0;
					
					placeRandomDoor = true;
				}
				//direction platform different
				if(nCurIdx2 != nLastIdx2)
				{
					nSameDirectionPlatfromRepeated = 0;
					nSamePlatfromRepeated = 0;
				}
				//direction orientation 
				if(nCurIdx3 != nLastIdx3 )
					nSamePlatfromRepeated = 0;
			}
			

			// Increment the cell repetition values.
			if(nCurIdx1 == nLastIdx1)
				nSameWidthPlatfromRepeated++;

			// Runs grow only when an index equals its previous value; a changed index leaves its
			// counter as set above.
			if(nCurIdx2 == nLastIdx2)
				nSameDirectionPlatfromRepeated++;

			if(nCurIdx3 == nLastIdx3)
				nSamePlatfromRepeated++;

			//--- From the above platform variables, choose an enum for the instantiation.
				if(nCurIdx1 == 1)
				{
					// Converts the indices to a prefab index; for example width 1, direction 1,
					// orientation 1 selects p1[1,1], eMiddle1Forward.
					Idx = (int)(p1[nCurIdx2, nCurIdx3]);
				}
				else if(nCurIdx1 == 2)
				{
					Idx = (int)(p2[nCurIdx2, nCurIdx3]);
				}
				else if(nCurIdx1 == 3)
				{
					Idx = (int)(p3[nCurIdx3]);
				}
				else if(nCurIdx1 == 4)
				{
					Idx = (int)(p4[nCurIdx3]);
				}
				else if(nCurIdx1 == 5)
				{

					Idx = (int)(p5[nCurIdx3]);
				}
			
			//--- Create the platform. 
			CreateCell((eCelltype)Idx);

			nLastIdx1 = nCurIdx1;
			nLastIdx2 = nCurIdx2;
			nLastIdx3 = nCurIdx3;
		}
	
	}
	
	/// <summary>
	/// Places one cell after the last entry in aCells, copies its chosen indices into cellTypeInfo,
	/// adds doors, spawn points and waypoints, and appends it to aCells.
	/// </summary>
	void CreateCell(eCelltype type)
    {

        //--- save off this new cell as a reference to the previous
        Quaternion tmpRot = Quaternion.AngleAxis(fCurAngle, Vector3.up);


        // The heading is cast straight to the direction enum, so the enum's values are read as
        // degrees.
        eCellDirection tmpDir = (eCellDirection)(int)fCurAngle;
        // The previous cell is the reference for position, distance and door decisions.
        cCell cCellRef = (cCell)aCells[aCells.Count - 1];

        //--- calc pos of new cell, created where?
        Vector3 vTmpPos = cCellRef.vPos;

//--- X OFFSET
		if(fCurAngle == 270)
		{
			// Steps along the heading axis by the previous cell's z scale adjusted by fixed gaps;
			// a scale of 2 at angle 0 moves z by 2 - 0.06 + 0.5049 = 2.4449.
			vTmpPos.x += -cCellRef.obj.transform.localScale.z + 0.06f - 0.5049f;
		}
		else if(fCurAngle == 90)
		{
			vTmpPos.x += (cCellRef.obj.transform.localScale.z) - 0.06f + 0.5049f;
		}
		//--- Z OFFSET
		else if(fCurAngle == 0)
		{
			vTmpPos.z += (cCellRef.obj.transform.localScale.z) - 0.06f + 0.5049f;
		}
		else if(fCurAngle == 180)
		{
			vTmpPos.z += -cCellRef.obj.transform.localScale.z + 0.06f - 0.5049f;
		}

		// Cells that slope up or down shift the next cell's height, which depends on the previous
		// cell's type.
		if(cCellRef.type == eCelltype.eMiddleUpDD ||				//--- Y OFFSET
		   cCellRef.type == eCelltype.eMiddleUpDR ||
		   cCellRef.type == eCelltype.eLeftUpDD ||
		   cCellRef.type == eCelltype.eLeftUpDR ||
		   cCellRef.type == eCelltype.eRightUpDD ||
		   cCellRef.type == eCelltype.eRightUpDR ||
		   cCellRef.type == eCelltype.eLeft2Up ||
		   cCellRef.type == eCelltype.eRight2Up ||
		   cCellRef.type == eCelltype.eUp3 )
		{
			// A y scale of 1 raises the next cell by 0.5 - 0.11 = 0.39.
			vTmpPos.y += (cCellRef.obj.transform.localScale.y / 2) - 0.11f;
		}
		else if(cCellRef.type == eCelltype.eMiddleDownDD ||
				cCellRef.type == eCelltype.eMiddleDownDR ||
				cCellRef.type == eCelltype.eLeftDownDD ||
				cCellRef.type == eCelltype.eLeftDownDR ||
				cCellRef.type == eCelltype.eRightDownDD ||
				cCellRef.type == eCelltype.eRightDownDR ||
				cCellRef.type == eCelltype.eLeft2Down ||
				cCellRef.type == eCelltype.eRight2Down ||
				cCellRef.type == eCelltype.eDown3 )
		{
			// A y scale of 1 lowers the next cell by 0.5 - 0.0939 = 0.4061.
			vTmpPos.y += -(cCellRef.obj.transform.localScale.y / 2) + 0.0939f;
		}
	
		//--- instantiate the object
		GameObject tmpObj = (GameObject)Instantiate( prefabs[(int)type] , vTmpPos , tmpRot);
		// Generated cells go under newPs.
		tmpObj.transform.parent = newPs;	
		
		//--- create a new cell object	
		cCell cNew = new cCell();
        cNew.type = type;
        cNew.dir = tmpDir;
        cNew.vPos = vTmpPos;
        cNew.obj = tmpObj;
        // Running path length: the previous total plus the straight distance between the two cell
        // positions.
        cNew.fMagDistance = cCellRef.fMagDistance + (cNew.vPos - cCellRef.vPos).magnitude;

        // Other code reads a cell's indices from these keys, so the key names and values must stay
        // in step with CreateCells.
        cNew.cellTypeInfo.Add("CellOrientation", nCurIdx3);
        cNew.cellTypeInfo.Add("CellDirection", nCurIdx2);
        cNew.cellTypeInfo.Add("CellWidth", nCurIdx1);
        
		// Lets the prefab map back to its cCell through PlatformReference.
		cNew.phaseOfThisCell = nCurPhase;
		tmpObj.GetComponent<PlatformReference>().myCell = cNew;
		
		
		// Widths 4 and 5 keep their prefab materials; others take a phase material chosen by
		// matIdx.
		if(cNew.cellTypeInfo["CellWidth"] !=4 && cNew.cellTypeInfo["CellWidth"] !=5)
		{
			Renderer tempPlatformRenderer = tmpObj.GetComponent<PlatformReference>().platformRendererRef;
			
			if(tempPlatformRenderer != null)
			{
				tempPlatformRenderer.material.shader = Shader.Find("Mobile/Unlit");
				
				// Up and down cells use intersection materials; forward cells use single-hall for
				// width 1 and multiple-hall for widths 2 and 3.
				if (nCurIdx3 == 0 || nCurIdx3 == 2)
					tempPlatformRenderer.material = intersectionMaterials[matIdx];
            
				else if (nCurIdx3 == 1)
				{
					if(nCurIdx1 == 1)
					{
							tempPlatformRenderer.material = singleHallMaterials[matIdx];
					}
					else if(nCurIdx1 == 2 || nCurIdx1 == 3)
					{
							tempPlatformRenderer.material = multipleHallMaterials[matIdx];
					}
				}
			}
		}
		
       
        // A door is added when the width changes into 1, 2 or 3, or when width 2 continues with a
        // new direction; doors 0 to 2 are width 1 by direction, 3 and 4 are width 2, and 5 is
        // width 3.
        if (cNew.cellTypeInfo["CellWidth"] == 1 && cCellRef.cellTypeInfo["CellWidth"] != 1)
        {
            if (cNew.cellTypeInfo["CellDirection"] == 0)
            {
                cNew.Door = (GameObject)Instantiate(doors[0], vTmpPos, tmpRot);
            }
            else if (cNew.cellTypeInfo["CellDirection"] == 1)
            {
                cNew.Door = (GameObject)Instantiate(doors[1], vTmpPos, tmpRot);
            }
            else if (cNew.cellTypeInfo["CellDirection"] == 2)
            {
                cNew.Door = (GameObject)Instantiate(doors[2], vTmpPos, tmpRot);
            }
        }
        else if (cNew.cellTypeInfo["CellWidth"] == 2 && cCellRef.cellTypeInfo["CellWidth"] != 2)
        {
            if (cNew.cellTypeInfo["CellDirection"] == 0)
            {
                cNew.Door = (GameObject)Instantiate(doors[3], vTmpPos, tmpRot);
            }
            else if (cNew.cellTypeInfo["CellDirection"] == 1)
            {
                cNew.Door = (GameObject)Instantiate(doors[4], vTmpPos, tmpRot);
            }
        }
       else if(cNew.cellTypeInfo["CellWidth"] == 2 && cCellRef.cellTypeInfo["CellWidth"] == 2 &&  cNew.cellTypeInfo["CellDirection"] != cCellRef.cellTypeInfo["CellDirection"])
       {
         // Same width-2 door choice as above, here for a direction change within a width-2 run.
         if (cNew.cellTypeInfo["CellDirection"] == 0)
            {
                cNew.Door = (GameObject)Instantiate(doors[3], vTmpPos, tmpRot);
            }
            else if (cNew.cellTypeInfo["CellDirection"] == 1)
            {
                cNew.Door = (GameObject)Instantiate(doors[4], vTmpPos, tmpRot);
            }
       }
        else if (cNew.cellTypeInfo["CellWidth"] == 3 && cCellRef.cellTypeInfo["CellWidth"] != 3)
        {
            if (cNew.cellTypeInfo["CellDirection"] == 0)
            {
                cNew.Door = (GameObject)Instantiate(doors[5], vTmpPos, tmpRot);
            }
        }
		
		// Zombies are disabled on a cell unless both the width and direction runs have reached 2.
		if(nSameDirectionPlatfromRepeated < 2 || nSameWidthPlatfromRepeated < 2)
		{
			cNew.spawnZombieOrNot = false;
		}
		//--- find any predefined waypoints
		Transform WPs = tmpObj.transform.FindChild("Waypoints");
		Transform WPsR = tmpObj.transform.FindChild("WaypointsR");
		Transform WPsL = tmpObj.transform.FindChild("WaypointsL");
		
		
		// Only forward cells of widths 1 to 3 collect spawn points.
		if(cNew.cellTypeInfo["CellOrientation"] == 1 && cNew.cellTypeInfo["CellWidth"]!=4 && cNew.cellTypeInfo["CellWidth"]!=5)
		{
			// Iterating a Transform visits its direct children; the names are matched against the
			// prefab's spawn-point children.
			Transform spawnpoints = cNew.obj.transform.FindChild("SpawnPoints").GetComponentInChildren<Transform>();
			foreach (Transform childTransform in spawnpoints)
			{
				// Width-1 cells leave out the spawn point with this name and keep all others.
				if(cNew.cellTypeInfo["CellWidth"] == 1 &&( childTransform.name == "GreenDoorSpawnPoint1"))
				{
				}
				else
				{
					cNew.spawnPointsInCaseOfForward.Add(childTransform.position);
				}
			}
		
		}
		
		// The reception point is recorded only when the prefab has it and the width change fits
		// one of the listed pairs.
		if (aCells.Count > 1 )
		{
			if(cNew.obj.transform.FindChild("ReceptionSpawnPoint") != null)
			{
				if ((cNew.cellTypeInfo["CellWidth"] == 2 && cCellRef.cellTypeInfo["CellWidth"] == 3) ||
					(cNew.cellTypeInfo["CellWidth"] == 1 && cCellRef.cellTypeInfo["CellWidth"] == 3) ||
					(cCellRef.cellTypeInfo["CellWidth"] == 2))
				{
					cNew.receptionNurseSpawnPoint = cNew.obj.transform.FindChild("ReceptionSpawnPoint").position;
				}
			}
		}
		
		// On entering width 4 or 5, zombies are disabled and a wall-door piece is placed 1.27 back
		// on world z, chosen by whether the previous width was 3.
		if(cNew.cellTypeInfo["CellWidth"] == 4 && cCellRef.cellTypeInfo["CellWidth"] != 4)
		{
			Vector3 receptionPosition = vTmpPos;
			receptionPosition.z -= 1.27f;
			cNew.spawnZombieOrNot = false;
			cNew.AddedWallDoor = (GameObject)Instantiate(cCellRef.cellTypeInfo["CellWidth"] == 3 ? Pre_DoorBwWalls : ThreeDoors, receptionPosition, Quaternion.identity);

			// Width 4 additionally hides the eighth child of WallDrawers.
			cNew.obj.transform.FindChild("WallDrawers").GetChild(7).gameObject.SetActive(false);

			
		}
		else if(cNew.cellTypeInfo["CellWidth"] == 5 && cCellRef.cellTypeInfo["CellWidth"] != 5)
		{
			Vector3 receptionPosition = vTmpPos;
			receptionPosition.z -= 1.27f;
			cNew.spawnZombieOrNot = false;
			cNew.AddedWallDoor = (GameObject)Instantiate(cCellRef.cellTypeInfo["CellWidth"] == 3 ? Pre_DoorBwWalls : ThreeDoors, receptionPosition, Quaternion.identity);
		}
		
		
		
		// Copies exactly five waypoint positions from each group; the motor fills its buffers from
		// these arrays.
		if(WPs != null)
		{
			cNew.fixedWaypoints = new Vector3[5];
			
			for(int i=0; i<5; i++)
			{
				cNew.fixedWaypoints[i] = WPs.GetChild(i).position;
			}
		}
		
		if(WPsL != null)
		{
			cNew.fixedWaypointsL = new Vector3[5];
			
			for(int i=0; i<5; i++)
			{
				cNew.fixedWaypointsL[i] = WPsL.GetChild(i).position;
			}
		}
		
		if(WPsR != null)
		{
			cNew.fixedWaypointsR = new Vector3[5];
			
			for(int i=0; i<5; i++)
			{
				cNew.fixedWaypointsR[i] = WPsR.GetChild(i).position;	
			}
		}
		
		//--- add this new object to our list/array.
		
		aCells.Add(cNew);

		// Position in aCells when the cell was added.
		cNew.arrayIndex = aCells.Count - 1;
		
		if(cNew.cellTypeInfo["CellWidth"] == 4)
		{
			// Random.Range excludes the upper bound, so drawer 0 is 0 or 1 and drawer 1 is 3, 4 or
			// 5.
			cNew.morgueDrawers[0] = Random.Range(0,2);
			cNew.morgueDrawers[1] = Random.Range(3,6);
			GetComponent<CoinSpawn>().CreateCoins(cNew);
		}
		
		// Forward width-3 cells get an interactive object with a one-in-six chance.
		if(Random.Range(0,6) == 1&& cNew.cellTypeInfo["CellOrientation"] == 1 && cNew.cellTypeInfo["CellWidth"]==3)
		{
			GetComponent<InteractiveNPOSpawn>().CreateInteractiveNPO(cNew);
		}
	}

	/// <summary>
	/// Sets the player's start position; Start sets the same value again.
	/// </summary>
	void Awake()
    {
        transform.position = new Vector3(0f, 0.1204007f, -0.7671061f);
    }

	
	public void InstantiatePlayerStuff()
	{
		// The stored index must be within weaponPrefabs, or the lookup throws.
		int weaponId = PlayerPrefs.GetInt(KEY_PLAYER_WEAPON, 0);
		
		weapon = (GameObject)Instantiate(weaponPrefabs[weaponId], Vector3.zero, Quaternion.identity );
		weapon.transform.parent = this.transform;
		WeaponPrefabRef = weapon.GetComponent<WeaponAttack>();
		WeaponPrefabRef.muzzle = Muzzle;
		WeaponPrefabRef.mainCamera = mainCamera;
		
		int bedId = PlayerPrefs.GetInt(KEY_PLAYER_BED, defaultKey);
		
		// The bed is placed by undoing the start offset: from (0, 0.1204007, -0.7671061) this
		// gives (0, 0, 0).
		bed = (GameObject)Instantiate(bedPrefabs[bedId], new Vector3(transform.position.x, transform.position.y - 0.1204007f, transform.position.z + 0.7671061f), Quaternion.identity );
		bed.transform.parent = this.transform;
		bedPrefabRef = bed.GetComponent<BedManagerScript>();
		bedAnim = bedPrefabRef.bedAnimRef;
		
		healthRef = bed.GetComponent<CharacterHealth>();
		healthRef.pauseObject = pauseScript;
		
		// Publishes the bed's health component in a static field and links it to the pause and
		// game-over objects.
		StaticVariables.characterHealthReference = bed.GetComponent<CharacterHealth>();
		healthRef.gameOverRef = gameOverRef;
		
		
		
		gameOverRef.GetPlayerHealth();
	}
	
	/// <summary>
	/// Start must finish seeding aCells before CreateCells, because CreateCell reads the last
	/// entry.
	/// </summary>
	void Start()
	{
		transform.position = new Vector3(0f, 0.1204007f, -0.7671061f);
		#region ------------Activating chunks--------------
		
		motor = GetComponent<CharacterMovement>();
		
		//=-=-=-=-=-=-=-=-=-=-=-=-=-=-> CONTROLS
		
		int chk = PlayerPrefs.GetInt("SwipeORTilt", -1);
		
		// -1 means no saved choice: swipe is chosen, saved as 1, and the first settings panel is
		// shown; 0 is tilt, 1 is swipe, and any other value leaves the motor setting as it is.
		if(chk == -1)
		{
			motor.SwipeORTilt = true;
			PlayerPrefs.SetInt("SwipeORTilt", 1);
			
			CheckSwipe.GetComponent<UICheckbox>().startsChecked = true;
			CheckTilt.GetComponent<UICheckbox>().startsChecked = false;
			FirstSettingsPanel.SetActive(true);
		}
		else if(chk == 0)
		{
			motor.SwipeORTilt = false;
			
			CheckSwipe.GetComponent<UICheckbox>().startsChecked = false;
			CheckTilt.GetComponent<UICheckbox>().startsChecked = true;
		}
		else if(chk == 1)
		{
			motor.SwipeORTilt = true;
			
			CheckSwipe.GetComponent<UICheckbox>().startsChecked = true;
			CheckTilt.GetComponent<UICheckbox>().startsChecked = false;
		}
		
		//=-=-=-=-=-=-=-=-=-=-=-=-=-=->
		
		
		
		Application.targetFrameRate = 35;
		
		// Fixed aspect for the HUD camera.
		HUD.FindChild("Camera").camera.aspect = 0.675f;
		
		creepSpawn = spawnManager.GetComponent<CreepSpawn>();
		#endregion
		
		
		#region ------------Create stuff-----------------

		// The scene platform p00 becomes cell 0 with width, direction and orientation 1, the same
		// indices that p1 maps to eMiddle1Forward.
		if(aCells.Count == 0)
		{
			cCell cNew = new cCell();
			cNew.type = eCelltype.eMiddle1Forward;
			cNew.vPos = p00.transform.position;
			cNew.dir = eCellDirection.eNorth;
			cNew.obj = p00;
			cNew.fMagDistance = cNew.vPos.magnitude;

            cNew.cellTypeInfo.Add("CellOrientation", 1);
            cNew.cellTypeInfo.Add("CellDirection", 1);
            cNew.cellTypeInfo.Add("CellWidth", 1);

            cNew.phaseOfThisCell = 0;
            p00.GetComponent<PlatformReference>().myCell = cNew;
			
			aCells.Add(cNew);

			motor.curPlatform = cNew;

            // Seeding the last indices to match cell 0 makes the first generated cell continue its
            // runs.
            nLastIdx1 = nCurIdx1 = 1;
			nLastIdx2 = nCurIdx2 = 1;
			nLastIdx3 = nCurIdx3 = 1;

			Transform WPs = p00.transform.FindChild("Waypoints");
			Transform WPsR = p00.transform.FindChild("WaypointsR");
			Transform WPsL = p00.transform.FindChild("WaypointsL");
			
			if(WPs != null)
			{
				cNew.fixedWaypoints = new Vector3[5];
				
				for(int i=0; i<5; i++)
				{
					cNew.fixedWaypoints[i] = WPs.GetChild(i).position;
				}
				
				
			}
			
			
			if(WPsL != null)
			{
				cNew.fixedWaypointsL = new Vector3[5];
				
				for(int i=0; i<5; i++)
				{
					cNew.fixedWaypointsL[i] = WPsL.GetChild(i).position;
				}
			}
			
			if(WPsR != null)
			{
				cNew.fixedWaypointsR = new Vector3[5];
				
				for(int i=0; i<5; i++)
				{
					cNew.fixedWaypointsR[i] = WPsR.GetChild(i).position;
				}
				
			}
		}
		
		// Counters start at zero; the limits are still the field defaults here, because phase 0's
		// values are loaded only after this first batch.
		nSamePlatfromRepeated = nSameDirectionPlatfromRepeated = nSameWidthPlatfromRepeated = 0;
		
		CreateCells(8);
		
		// Needs at least two cells, which the seed plus eight generated cells ensure.
		motor.nextPlatform = (cCell)aCells[1];
		
		// Fills the motor's ten-slot buffers: slots 0 to 4 from the current platform and 5 to 9
		// from the next, skipping any group the platform lacks.
		for(int i = 0; i < 10; i++)
        {
            if(i < 5)
            {
                if(motor.curPlatform.fixedWaypoints != null)
                {
                    motor.limitedWaypoints[i] = motor.curPlatform.fixedWaypoints[i];
                }

                if(motor.curPlatform.fixedWaypointsR != null)
                {
                    motor.limitedWaypointsR[i] = motor.curPlatform.fixedWaypointsR[i];
                }

                if(motor.curPlatform.fixedWaypointsL != null)
                {
                    motor.limitedWaypointsL[i] = motor.curPlatform.fixedWaypointsL[i];
                }
            }
            else if(i >= 5 )
            {
                if(motor.nextPlatform.fixedWaypoints != null)
                {
                    motor.limitedWaypoints[i] =  motor.nextPlatform.fixedWaypoints[i-5];
                }

                if(motor.nextPlatform.fixedWaypointsR != null)
                {
                    motor.limitedWaypointsR[i] =  motor.nextPlatform.fixedWaypointsR[i-5];
                }

                if(motor.nextPlatform.fixedWaypointsL != null)
                {
                    motor.limitedWaypointsL[i] =  motor.nextPlatform.fixedWaypointsL[i-5];
                }
            }
        }
		
		
		
		#endregion
		
	
        nCurPhase = 0;
		nSamePlatfromRepeatedLimit			= aPhases[nCurPhase].nSamePlatfromRepetiton;
		nSamePlatfromRepeatedLimitUp 		= aPhases[nCurPhase].nSamePlatfromRepetitonUp;
		nSamePlatfromRepeatedLimitFwd   	= aPhases[nCurPhase].nSamePlatfromRepetitonFwd;
		nSamePlatfromRepeatedLimitDown   	= aPhases[nCurPhase].nSamePlatfromRepetitonDown;
		
		nSameDirectionPlatfromRepeatedLimit = aPhases[nCurPhase].nSameDirectionPlatfromRepetiton;
		nSameWidthPlatfromRepeatedLimit		= aPhases[nCurPhase].nSameWidthPlatfromRepetiton;
		
		
	}
	
	
	
	/// <summary>
	/// Moves the phase one step within 0 to 4, then applies that phase's speed, limits and creep
	/// settings and forces the next cell's width.
	/// </summary>
	public void ChangePhase(bool bUp)
	{
		if(bUp)
		{
			if(nCurPhase < 4)
			{
				nCurPhase++;
				
				// Creep speed changes only when the phase actually moves, so calls at the ends
				// leave it unchanged.
				CreepStates.creepSpeed += 0.15f;
			}
		}
		else
		{
			if(nCurPhase > 0)
			{
				nCurPhase--;
				CreepStates.creepSpeed -= 0.15f;
			}
		}
		
		Debug.Log("Phase :" + nCurPhase);
		CharacterMovement.fTimerCount = 0f;
		
		matIdx = nCurPhase;
		
		motor.SpeedFwd  			= aPhases[nCurPhase].fFwdSpeed;
		motor.SpeedFwdTmp 			= motor.SpeedFwd;
		// Speed bounds scale with the phase speed: at 1.0 they become 2.0 and 0.7.
		motor.SpeedFwdLimitUp 	= motor.SpeedFwd * 2f;
		motor.SpeedFwdLimitDown 	= motor.SpeedFwd * 0.7f;
		
		nSamePlatfromRepeatedLimit			= aPhases[nCurPhase].nSamePlatfromRepetiton;
		nSamePlatfromRepeatedLimitUp 		= aPhases[nCurPhase].nSamePlatfromRepetitonUp;
		nSamePlatfromRepeatedLimitFwd   	= aPhases[nCurPhase].nSamePlatfromRepetitonFwd;
		nSamePlatfromRepeatedLimitDown   	= aPhases[nCurPhase].nSamePlatfromRepetitonDown;
		
		nSameDirectionPlatfromRepeatedLimit = aPhases[nCurPhase].nSameDirectionPlatfromRepetiton;
		nSameWidthPlatfromRepeatedLimit		= aPhases[nCurPhase].nSameWidthPlatfromRepetiton;
		
		Creep.TriggerDistance = aPhases[nCurPhase].creepTriggerThreshold;
		
            // Phases 3 and 4 pick width 3 or 4; earlier phases always pick 4.
            if(nCurPhase >= 3)
            {
                nCurIdx1 = Random.Range(3,5);
            }
            else
            {
                nCurIdx1 = 4;
            }
        
        // Width 4 sets all orientation limits to 1 and zeroes the runs, so the morgue cell starts
        // at once; CreateCells later restores the limits after width 5.
        if(nCurIdx1 > 3)
        {
            Debug.Log("nCurIdx1 :" + nCurIdx1);
            nSamePlatfromRepeatedLimit 			= 1;
			nSamePlatfromRepeatedLimitUp 		= 1;
			nSamePlatfromRepeatedLimitFwd   	= 1;
			nSamePlatfromRepeatedLimitDown   	= 1;
			nSamePlatfromRepeated = nSameDirectionPlatfromRepeated = nSameWidthPlatfromRepeated = 0;
		}
		
	}
	
	


    /// <summary>
    /// Thresholds 10, 30, 60 and 100 raise the phase; phase 4's threshold is never checked.
    /// </summary>
    private void Update()
	{
		// The phase rises once the distance travelled reaches the current phase's threshold.
		if(nCurPhase < 4 && motor.fCDistance >= aPhases[nCurPhase].nDistanceThreshold)
		{
			ChangePhase(true);
		}
		
		// -1 if the current platform is not in the list, which stays below the midpoint test.
		int nCurIdx = aCells.IndexOf(motor.curPlatform);
		
		// Example: with 9 cells, index 4 reaches 9/2 = 4, so indices 2 to 0 go, leaving 6, then 8
		// are added for 14.
		if(nCurIdx >= aCells.Count/2)
		{
			// The coroutine runs to its yield straight away, so the removals finish before
			// CreateCells appends.
			StartCoroutine(DeleteCells(nCurIdx));
			CreateCells(8);
			
            if(Random.Range(0,6) == 3)
            {
                // Offsets 1 to 8 pick one of the eight cells just added.
                GetComponent<PowerUpSpawn> ().CreatePowerUp((cCell)aCells[aCells.Count - Random.Range(1,9)]);
            }
            
            if(Random.Range(0,15) == 5)
            {
                GetComponent<SpawnZombieHead>().CreateZombieHead((cCell)aCells[aCells.Count - Random.Range(1,9)]);
            }
		}
	}
	/// <summary>
	/// Destroys creeps and obstacles on every cell, then every cell object, and empties the list.
	/// </summary>
	public void AppQuit()
	{
		DeleteExistingCreeps();
		DeleteExistingObstacles();
		for(int i = 0; i < aCells.Count; i++)
		{
			Destroy(((cCell)aCells[i]).obj);
		}
		aCells.Clear();
	}
	public void DeleteExistingCreeps()
	{
		for(int i = 0; i < aCells.Count; i++)
		{
			for(int j = 0; j < ((cCell)aCells[i]).creepsOnIndividualCell.Count; j++)
			{
				Destroy(((cCell)aCells[i]).creepsOnIndividualCell[j]);
			}
		}
	}
	public void DeleteExistingObstacles()
	{
		for(int i = 0; i < aCells.Count; i++)
		{
			for(int j = 0; j < ((cCell)aCells[i]).ObstaclesOnIndividualCell.Count; j++)
			{
				Destroy(((cCell)aCells[i]).ObstaclesOnIndividualCell[j]);
			}
		}
	}
	
	/// <summary>
	/// Gates creep destruction in DeleteCells.
	/// </summary>
	private bool deleteCreeps = true;
	/// <summary>
	/// Deletes every cell from two before the current one down to index 0, along with the objects
	/// attached to it, so the cell just behind the player stays.
	/// </summary>
	IEnumerator DeleteCells(int nCurIdx)
	{
		// Walking backwards keeps the lower indices valid while RemoveAt shifts later entries.
		for(int i = nCurIdx - 2; i >=0; i--)
		{
			cCell deleteCell = (cCell)aCells[i];
			
			if(deleteCreeps)
			{
				for(int j = 0; j < deleteCell.creepsOnIndividualCell.Count; j++)
				{
					Destroy(deleteCell.creepsOnIndividualCell[j]);
				}
			}
			for(int j = 0; j < deleteCell.ObstaclesOnIndividualCell.Count; j++)
			{
				Destroy(deleteCell.ObstaclesOnIndividualCell[j]);
			}
			for(int j = 0; j < deleteCell.coinsOnIndividualCell.Count; j++)
			{
				Destroy(deleteCell.coinsOnIndividualCell[j]);
			}
			if(deleteCell.Door != null)
			{
				Destroy(deleteCell.Door);
			}
			if(deleteCell.AddedWallDoor != null)
			{
				Destroy(deleteCell.AddedWallDoor);
			}
			if(deleteCell.powerUpOnThisCell != null)
			{
				Destroy(deleteCell.powerUpOnThisCell);
			}
			if(deleteCell.interactiveNPOOnThisCell != null)
			{
				Destroy(deleteCell.interactiveNPOOnThisCell);
			}
			if(deleteCell.ZombieHeadOnThisCell != null)
			{
				Destroy(deleteCell.ZombieHeadOnThisCell);
			}
			Destroy(deleteCell.obj);
			aCells.RemoveAt(i);
		}
		// All deletion happens before this single yield.
		yield return null;
	}
}
