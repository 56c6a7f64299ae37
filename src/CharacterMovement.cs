/*
 * Moves the runner along lane waypoints that come from the level cells under it. Update adds up
 * the distance travelled to find the current cell in controller.aCells. On entering a cell it
 * copies that cell's and the next cell's waypoints into three ten-slot lane arrays, and spawns
 * obstacles and creeps three cells ahead. It also raises speed over time through the static
 * nHitTimer, which CharacterHealth resets on some hits. It sets speed and camera by slope type and
 * turns touch, tilt and arrow keys into lane changes. LateUpdate then follows currentWaypoints
 * with Spline.MoveOnPath and slides sideways toward swipeP while a lane change runs.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class CharacterMovement : Motor
{
    #region Public Fiels
    public CharacterScript2 controller;
		
	/// <summary>
	/// Bonus fraction on the phase speed. It grows by 0.2 per step while below 2, and the
	/// multiplier is fTimerCount + 1.
	/// </summary>
	public static float fTimerCount;
    #endregion
			
	/// <summary>
	/// Ticks once every 0.8 seconds through Timer and is zeroed in Start and by CharacterHealth.
	/// </summary>
	public static int nHitTimer = 0;
	/// <summary>
	/// Endless loop that adds one tick every 0.8 seconds for as long as the component's coroutines
	/// run.
	/// </summary>
	IEnumerator Timer()
	{
		
				while (true)
				{
			yield return new WaitForSeconds(0.8f); //getting slowly effected;
					nHitTimer += 1;
				
		}
	}
		
		
    #region Built-In Function

    void Start()
    {
        // Read from the same object here, unlike CharacterHealth, which reads it from its parent.
        controller = GetComponent<CharacterScript2>();
        fAppTime = Time.realtimeSinceStartup;
        isMovedLeft = false;
        isMovedRight = false;
        accelerationValue = Vector3.zero;
        touchDelay = Time.time + 1f;
        vCPosition = transform.position;

        // Arrays are references, so currentWaypoints is the very array that Update refills when a
        // cell is entered.
        currentWaypoints = limitedWaypoints;

        // Needs at least two entries; the lane arrays hold ten.
        curWayP = currentWaypoints[0];
        nextWayP = currentWaypoints[1];
		
        SpeedFwdTmp = controller.aPhases[controller.nCurPhase].fFwdSpeed;
        SpeedFwdLimitUp = SpeedFwdTmp * 2f;
        SpeedFwdLimitDown = SpeedFwdTmp * 0.7f;
				
						//health effetecs
		nHitTimer = 0;
		fTimerCount = 0f;
		// Starts the tick counter that Update uses for the periodic speed-up.
		StartCoroutine(Timer());
    }

    /// <summary>
    /// Turns toward the next waypoint. It replaces the look rotation's x component with pRotX.x
    /// plus that x scaled by a random factor in [-1, 1], and takes y from pRotX. The turn rate
    /// scales with SpeedFwd.
    /// </summary>
    void LateUpdate()
    {
        Quaternion rotation = Quaternion.LookRotation(nextWayP - transform.position);
        //put random on xz
        rotation.y = 0;
        rotation.x = pRotX.x + rotation.x * Random.Range(-1f, 1f);
        rotation.y = pRotX.y;
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * (SpeedFwd));

        // During a lane change only x moves toward swipeP, since its y and z are copied from the
        // current position. Resetting vCPosition.x keeps this sideways shift out of the distance
        // that Update adds up.
        if (bHoriz)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, pRotY, Time.deltaTime * SpeedHoriz * 3f);						
			swipeP.z = transform.position.z;
			swipeP.y = transform.position.y;
            transform.position = Vector3.Lerp(transform.position, swipeP, Time.deltaTime * SpeedHoriz*10f);
            vCPosition.x = transform.position.x;
        }

        if (StaticVariables.takeMotorInput == true)
        {
            // t is passed by reference, so MoveOnPath updates it. Values above 0.46 are pulled
            // back to 0.45: 0.47 becomes 0.45.
            if (t > 0.46)
            {
                t = 0.45f;
            }
            // The fifth argument is 150 after a collision and 40 otherwise.
            transform.position = Spline.MoveOnPath(currentWaypoints, transform.position, ref t,SpeedFwd, bCollided ? 150f : 40f, EasingType.None, false, false);			

            vCPosition.x = transform.position.x;
			
        }
    }

    void Update()
    {
        // Adds this frame's displacement and path length, then moves the reference point so the
        // next frame measures only new movement.
        vCDistance += (transform.position - vCPosition);
        fCDistance += (transform.position - vCPosition).magnitude;
        vCPosition = transform.position;
        // Picks i with aCells[i].fMagDistance <= fCDistance < aCells[i+1].fMagDistance, which
        // relies on ascending distances. With cells at 0, 20 and 40, a distance of 25 gives i = 1.
        // If nothing matches, curPlatform stays as it was.
        for (int i = 0; i < controller.aCells.Count - 1; i++)
        {
            if (fCDistance >= ((controller.aCells[i] as cCell).fMagDistance) && fCDistance < ((controller.aCells[i + 1] as cCell).fMagDistance))
            {
                // Runs once per cell entered: it marks the cell visited, rebuilds the lane arrays
                // and spawns ahead.
                if (curPlatform != (controller.aCells[i] as cCell))
                {
                    curPlatform = (controller.aCells[i] as cCell);
                    curPlatform.bVisited = true;
                    nextPlatform = (controller.aCells[i + 1] as cCell);					
					// Slots 0–4 take the current cell's first five waypoints and slots 5–9 the
					// next cell's, for each lane. A null lane array leaves that lane's old slots
					// in place.
					for (int j = 0; j < 10; j++)
                    {
                        if (j < 5)
                        {
                            if (curPlatform.fixedWaypoints != null)
                                limitedWaypoints[j] = curPlatform.fixedWaypoints[j];
                            if (curPlatform.fixedWaypointsR != null)
                                limitedWaypointsR[j] = curPlatform.fixedWaypointsR[j];
                            if (curPlatform.fixedWaypointsL != null)
                                limitedWaypointsL[j] = curPlatform.fixedWaypointsL[j];
                        }
                        else if (j >= 5)
                        {
                            if (nextPlatform.fixedWaypoints != null)
                                limitedWaypoints[j] = nextPlatform.fixedWaypoints[j - 5];
                            if (nextPlatform.fixedWaypointsR != null)
                                limitedWaypointsR[j] = nextPlatform.fixedWaypointsR[j - 5];
                            if (nextPlatform.fixedWaypointsL != null)
                                limitedWaypointsL[j] = nextPlatform.fixedWaypointsL[j - 5];
                        }
                    }
                    // Spawns on the cell three ahead, so aCells must hold at least i + 4 entries.
                    // The counts come from the current phase.
                    GetComponent<Obstacles>().CreateObstacles((controller.aCells[i + 3] as cCell), controller.aPhases[controller.nCurPhase].nObstacles);
                    controller.creepSpawn.SpawnCreeps((controller.aCells[i + 3] as cCell),controller.aPhases[controller.nCurPhase].nZombieMin);
                }
                // Written every frame while the player stays in this cell.
                curPlatform.arrayIndex = i;
                break;
            }
        }

			// Integer division needs nHitTimer >= 20 and a multiple of 10, so this fires at ticks
			// 20, 30, 40 and so on: after 16 s, then every 8 s. The increment right after moves
			// the counter off that multiple, so the many frames between ticks don't fire again.
			if (nHitTimer / 10 > 1 && nHitTimer % 10 == 0)
			{
				nHitTimer += 1;
				if (fTimerCount < 2f)
				{
					fTimerCount += 0.2f;
				}
				// Example: with fTimerCount 0.2, the target is 1.2x base, the up limit 2.4x and
				// the down limit 0.6x. The down limit uses 0.5 here, where Start and
				// CharacterHealth use 0.7.
				SpeedFwdTmp = controller.aPhases[controller.nCurPhase].fFwdSpeed * (fTimerCount + 1f);
				SpeedFwdLimitUp = controller.aPhases[controller.nCurPhase].fFwdSpeed * 2f * (fTimerCount + 1f);	
				SpeedFwdLimitDown = controller.aPhases[controller.nCurPhase].fFwdSpeed * 0.5f * (fTimerCount + 1f);
			}
        // Uphill cell types tilt the motor 2°, ease speed down toward SpeedFwdLimitDown at the
        // phase's down factor, and tip the camera to 10° with FOV 100.
        if (curPlatform.type == eCelltype.eMiddleUpDD || curPlatform.type == eCelltype.eMiddleUpDR ||curPlatform.type == eCelltype.eLeftUpDD || curPlatform.type == eCelltype.eLeftUpDR ||
           curPlatform.type == eCelltype.eRightUpDD || curPlatform.type == eCelltype.eRightUpDR || curPlatform.type == eCelltype.eLeft2Up || curPlatform.type == eCelltype.eRight2Up ||
           curPlatform.type == eCelltype.eUp3)
        {
            pRotX = Quaternion.AngleAxis(2f, Vector3.left);

            // One-shot flag: snaps speed to SpeedFwdTmp once and clears itself. The same check
            // runs in every slope branch.
            if (StaticVariables.speedAfterSppedMoves)
            {
                SpeedFwd = SpeedFwdTmp;
                StaticVariables.speedAfterSppedMoves = false;
            }

            SpeedFwd = Mathf.Lerp(SpeedFwd, SpeedFwdLimitDown, Time.deltaTime * controller.aPhases[controller.nCurPhase].fFwdDownFactor);
            Quaternion new_rotation = Quaternion.AngleAxis(10f, Vector3.left);
            controller.mainCamera.transform.rotation = Quaternion.Lerp (controller.mainCamera.transform.rotation, new_rotation, Time.deltaTime * 5f);
            controller.mainCamera.fieldOfView = Mathf.Lerp(controller.mainCamera.fieldOfView, 100f, Time.deltaTime * 5f);
        }
        else if (curPlatform.type == eCelltype.eMiddleDownDD || curPlatform.type == eCelltype.eMiddleDownDR || curPlatform.type == eCelltype.eLeftDownDD ||
                curPlatform.type == eCelltype.eLeftDownDR || curPlatform.type == eCelltype.eRightDownDD || curPlatform.type == eCelltype.eRightDownDR ||
               curPlatform.type == eCelltype.eLeft2Down || curPlatform.type == eCelltype.eRight2Down || curPlatform.type == eCelltype.eDown3)
        {
            pRotX = Quaternion.AngleAxis(-2f, Vector3.left);

            if (StaticVariables.speedAfterSppedMoves)
            {
                SpeedFwd = SpeedFwdTmp;
                StaticVariables.speedAfterSppedMoves = false;
            }

            SpeedFwd = Mathf.Lerp(SpeedFwd, SpeedFwdLimitUp, Time.deltaTime * controller.aPhases[controller.nCurPhase].fFwdUpFactor);
            Quaternion new_rotation = Quaternion.AngleAxis(345f, Vector3.left);
            controller.mainCamera.transform.rotation = Quaternion.Lerp (controller.mainCamera.transform.rotation, new_rotation, Time.deltaTime * 5f);
            controller.mainCamera.fieldOfView = Mathf.Lerp(controller.mainCamera.fieldOfView, 100f, Time.deltaTime * 5f);
        }
        else if (curPlatform.type >= eCelltype.eSpeedBoost)
        {
            pRotX = Quaternion.AngleAxis(0f, Vector3.left);
            if (StaticVariables.speedAfterSppedMoves)
            {
                SpeedFwd = SpeedFwdTmp;
                StaticVariables.speedAfterSppedMoves = false;
            }
            SpeedFwd = Mathf.Lerp(SpeedFwd, 1.2f, Time.deltaTime * 10f);
            Quaternion new_rotation = Quaternion.AngleAxis(2f, Vector3.left);
            controller.mainCamera.transform.rotation = Quaternion.Lerp (controller.mainCamera.transform.rotation, new_rotation, Time.deltaTime * 5f);
            controller.mainCamera.fieldOfView = Mathf.Lerp(controller.mainCamera.fieldOfView, 115f, Time.deltaTime * 5f);            
        }
        else
        {
            // All other cells ease speed back toward SpeedFwdTmp at the phase's base factor.
            pRotX = Quaternion.AngleAxis(0f, Vector3.left);
            if (StaticVariables.speedAfterSppedMoves)
            {
                SpeedFwd = SpeedFwdTmp;
                StaticVariables.speedAfterSppedMoves = false;
            }

            SpeedFwd = Mathf.Lerp(SpeedFwd, SpeedFwdTmp, Time.deltaTime * controller.aPhases[controller.nCurPhase].fFwdTmpFactor);
            Quaternion new_rotation = Quaternion.AngleAxis(2f, Vector3.left);
            controller.mainCamera.transform.rotation = Quaternion.Lerp (controller.mainCamera.transform.rotation, new_rotation, Time.deltaTime * 5f);
            controller.mainCamera.fieldOfView = Mathf.Lerp(controller.mainCamera.fieldOfView, 100f, Time.deltaTime * 5f);
        }

        if (bHoriz)
        {

            // The lane change ends once x is within 0.001 of the target. This clears the collision
            // flag and turns motor input back on.
            if (Mathf.Abs(transform.position.x - swipeP.x) <= 0.001f)
            {
                bHoriz = false;
                pRotX.y = 0f;
                bCollided = false;
                StaticVariables.takeMotorInput = true;
            }
        }

        // Looks for the segment whose start waypoint is behind the player in z and whose end is
        // ahead.
        int i1 = 0;
        for (i1 = 0; i1 < (currentWaypoints.Count() - 1); i1++)
        {
					if (currentWaypoints[i1].z - transform.position.z < 0f)
					{
						if (currentWaypoints[i1 + 1].z - transform.position.z > 0f)
						{
							curWayPIdx = i1;
							curWayP = currentWaypoints[i1];
							nextWayP = currentWaypoints[i1 + 1];
							break;
						}
					}
        }
        // If no segment matched, i1 stops at Count - 1. Unless the index is already second to
        // last, it wraps: with 10 waypoints the current one becomes 9 and the next becomes 0.
        if ((i1 == (currentWaypoints.Count() - 1)) && curWayPIdx != (currentWaypoints.Count() - 2))
        {
            curWayPIdx = (currentWaypoints.Count() - 1);
            curWayP = currentWaypoints[curWayPIdx];
            nextWayP = currentWaypoints[0];
        }

        // A mouse press fires the weapon at the pointer position.
        if (Input.GetMouseButtonDown(0))
        {
			controller.WeaponPrefabRef.Fire(Input.mousePosition);
            bTouch = true;
						
        }

        if (Input.GetMouseButtonUp(0))
        {
            bTouch = false;
        }
        
        if (StaticVariables.takeMotorInput == true)
        {
            // SwipeORTilt true reads touch swipes; false reads the accelerometer.
            if (SwipeORTilt)
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        bTouch = true;
                        swipeStart = Input.GetTouch(0).position;
                    }

                    // Each Moved frame measures the whole drag from the start point. CheckSwiping
                    // clears bTouch once a threshold is passed, so one drag changes at most one
                    // lane.
                    if (bTouch)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Moved)
                        {
                            swipeEnd = Input.GetTouch(0).position;
                            StartCoroutine(CheckSwiping());
                        }
                    }
                }
            }
            else
            {
                accelerationValue = Input.acceleration;
                StartCoroutine(CheckAccelerometerInput(accelerationValue));
            }


            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                StartCoroutine(CheckLeftArrowInput());
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                StartCoroutine(CheckRightArrowInput());
            }
        }
    }

    #endregion

    #region Coroutines

    /// <summary>
    /// Tilt below -0.2 moves left and above 0.2 moves right, only while z &gt; -0.95. The
    /// isMovedLeft and isMovedRight latches allow one lane per tilt. Lanes are -1, 0 and 1 in
    /// nDirIdx, and moving out from the middle needs that side's waypoints on the current cell. The
    /// strafe animation plays even when no lane change happens.
    /// </summary>
    private IEnumerator CheckAccelerometerInput(Vector3 accelerationValue)
    {
        if (!isMovedLeft && accelerationValue.x < -0.2f && accelerationValue.z > -0.95f)
        {
            isMovedLeft = true;
            bTouch = false;
            doSwipe = false;
            if (nDirIdx == 0 && curPlatform.fixedWaypointsL != null)
            {
                nDirIdx = -1;
                currentWaypoints = limitedWaypointsL;
				swipeP.z = transform.position.z;
				swipeP.y = transform.position.y;
				// The target x is the new lane's waypoint at the current index, so the slide lines
				// up with that lane's path.
				swipeP.x = currentWaypoints[curWayPIdx].x;
				pRotY = Quaternion.AngleAxis(-2f, Vector3.up);
				bHoriz = true;
            }
            else if (nDirIdx == 1 && curPlatform.fixedWaypoints != null)
            {
                nDirIdx = 0;
                currentWaypoints = limitedWaypoints;
				swipeP.z = transform.position.z;
				swipeP.y = transform.position.y;
				swipeP.x = currentWaypoints[curWayPIdx].x;
				pRotY = Quaternion.AngleAxis(-2f, Vector3.up);
				bHoriz = true;
            }
            if (controller.bedAnim != null)
            {
                controller.bedAnim.Play("bed@Strafe_Left");
            }
        }
        else if (!isMovedRight && accelerationValue.x > 0.2f && accelerationValue.z > -0.95f)
        {
            isMovedRight = true;
            bTouch = false;
            doSwipe = false;
            if (nDirIdx == -1 && curPlatform.fixedWaypoints != null)
            {
                nDirIdx = 0;
                currentWaypoints = limitedWaypoints;
				swipeP.z = transform.position.z;
				swipeP.y = transform.position.y;
				swipeP.x = currentWaypoints[curWayPIdx].x;
				pRotY = Quaternion.AngleAxis(2f, Vector3.up);
				bHoriz = true;
            }
            else if (nDirIdx == 0 && curPlatform.fixedWaypointsR != null)
            {
                nDirIdx = 1;
                currentWaypoints = limitedWaypointsR;
				swipeP.z = transform.position.z;
				swipeP.y = transform.position.y;
				swipeP.x = currentWaypoints[curWayPIdx].x;
				pRotY = Quaternion.AngleAxis(2f, Vector3.up);
				bHoriz = true;
            }
            if (controller.bedAnim != null)
            {
                controller.bedAnim.Play("bed@Strafe_Right");
            }
        }

        // A latch clears once tilt drops back inside ±0.2: at x -0.3 the player moves left and
        // stays latched until x rises above -0.2.
        if (isMovedLeft && accelerationValue.x > -0.2f)
        {

            isMovedLeft = false;
        }
        else if (isMovedRight && accelerationValue.x < 0.2f)
        {
            isMovedRight = false;
        }
        // The body has no earlier yield, so all of it runs inside the StartCoroutine call.
        yield break;
    }

    /// <summary>
    /// Needs more than 45 pixels of horizontal drag: a start x of 300 and an end x of 240 give -60,
    /// a move to the left.
    /// </summary>
    private IEnumerator CheckSwiping()
    {
        touchDeltaPosition = swipeEnd - swipeStart;

        if (touchDeltaPosition.x < -45f)
        {
            bTouch = false;
            doSwipe = false;
            if (nDirIdx == 0 && curPlatform.fixedWaypointsL != null)
            {
                nDirIdx = -1;
                currentWaypoints = limitedWaypointsL;
				swipeP.z = transform.position.z;
				swipeP.y = transform.position.y;
				swipeP.x = currentWaypoints[curWayPIdx].x;
				pRotY = Quaternion.AngleAxis(-2f, Vector3.up);
				bHoriz = true;
            }
            else if (nDirIdx == 1 && curPlatform.fixedWaypoints != null)
            {
                nDirIdx = 0;
                currentWaypoints = limitedWaypoints;
				swipeP.z = transform.position.z;
				swipeP.y = transform.position.y;
				swipeP.x = currentWaypoints[curWayPIdx].x;
				pRotY = Quaternion.AngleAxis(-2f, Vector3.up);
				bHoriz = true;
            }
            if (controller.bedAnim != null)
            {
                controller.bedAnim.Play("bed@Strafe_Left");
            }				
        }
        if (touchDeltaPosition.x > 45f)
        {
            bTouch = false;
            doSwipe = false;
            if (nDirIdx == -1 && curPlatform.fixedWaypoints != null)
            {
                nDirIdx = 0;
                currentWaypoints = limitedWaypoints;
				swipeP.z = transform.position.z;
				swipeP.y = transform.position.y;
				swipeP.x = currentWaypoints[curWayPIdx].x;
				pRotY = Quaternion.AngleAxis(2f, Vector3.up);
				bHoriz = true;
            }
            else if (nDirIdx == 0 && curPlatform.fixedWaypointsR != null)
            {
                nDirIdx = 1;
                currentWaypoints = limitedWaypointsR;
				swipeP.z = transform.position.z;
				swipeP.y = transform.position.y;
				swipeP.x = currentWaypoints[curWayPIdx].x;
				pRotY = Quaternion.AngleAxis(2f, Vector3.up);
				bHoriz = true;
            }
            if (controller.bedAnim != null)
            {
                controller.bedAnim.Play("bed@Strafe_Right");
            }
        }

        yield break;
    }

    /// <summary>
    /// Same lane rules as a left swipe, with no threshold or latch.
    /// </summary>
    private IEnumerator CheckLeftArrowInput()
    {
        if (nDirIdx == 0 && curPlatform.fixedWaypointsL != null)
        {
            nDirIdx = -1;
            currentWaypoints = limitedWaypointsL;
			swipeP.z = transform.position.z;
			swipeP.y = transform.position.y;
			swipeP.x = currentWaypoints[curWayPIdx].x;
			pRotY = Quaternion.AngleAxis(-2f, Vector3.up);
			bHoriz = true;
        }
        else if (nDirIdx == 1 && curPlatform.fixedWaypoints != null)
        {
            nDirIdx = 0;
            currentWaypoints = limitedWaypoints;
			swipeP.z = transform.position.z;
			swipeP.y = transform.position.y;
			swipeP.x = currentWaypoints[curWayPIdx].x;
			pRotY = Quaternion.AngleAxis(-2f, Vector3.up);
			bHoriz = true;
        }
		if (controller.bedAnim != null)
		{
			controller.bedAnim.Play("bed@Strafe_Left");
		}			
        yield break;
    }

    /// <summary>
    /// Same lane rules as a right swipe, with no threshold or latch.
    /// </summary>
    private IEnumerator CheckRightArrowInput()
    {
        if (nDirIdx == -1 && curPlatform.fixedWaypoints != null)
        {
            nDirIdx = 0;
            currentWaypoints = limitedWaypoints;
			swipeP.z = transform.position.z;
			swipeP.y = transform.position.y;
			swipeP.x = currentWaypoints[curWayPIdx].x;
			pRotY = Quaternion.AngleAxis(2f, Vector3.up);
			bHoriz = true;
        }
        else if (nDirIdx == 0 && curPlatform.fixedWaypointsR != null)
        {
            nDirIdx = 1;
            currentWaypoints = limitedWaypointsR;
			swipeP.z = transform.position.z;
			swipeP.y = transform.position.y;
			swipeP.x = currentWaypoints[curWayPIdx].x;
			pRotY = Quaternion.AngleAxis(2f, Vector3.up);
			bHoriz = true;
      }
		if (controller.bedAnim != null)
		{
			controller.bedAnim.Play("bed@Strafe_Right");
		}			
        yield break;
    }

    #endregion
}
