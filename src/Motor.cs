/*
 * Holds the movement state that CharacterMovement reads and writes: waypoint positions and index,
 * lane index, lane-change target and rotations, forward speed and its limits, distance counters
 * and input latches.
 */
using UnityEngine;
using System.Linq;

public class Motor : MonoBehaviour
{
    public Vector3 curWayP = Vector3.zero;
    public Vector3 nextWayP = Vector3.zero;
    public float fAppTime;
    public Vector2 swipeStart;      // pos of touch at start, in pixels from bottom left
    public Vector2 swipeEnd;        // pos of touch at finish
    public Vector3 swipeP = Vector3.zero;
    public Quaternion pRotX = new Quaternion();
    public Quaternion pRotY = new Quaternion();
    public bool SwipeORTilt;
    public float t;
    public bool bCollided;
    public bool bHoriz;
    public int curWayPIdx;
    /// <summary>
    /// Lane index: -1 left, 0 middle, 1 right.
    /// </summary>
    public int nDirIdx;
    public cCell curPlatform;
    public cCell nextPlatform;
    public float SpeedFwd;
    public float SpeedHoriz;
    public float SpeedFwdTmp;
    public float SpeedFwdLimitUp;
    public float SpeedFwdLimitDown;
    public float fCDistance;
    public bool bTouch;
    public Vector2 touchDeltaPosition;
    public bool doSwipe;
    public bool takeAccelerometerInput;
    public float touchDelay;
    public bool isMovedLeft;
    public bool isMovedRight;
    public Vector3 accelerationValue;
    public float endOfFrameAccVal;

    public Vector3 vCDistance = new Vector3();
    public Vector3 vCPosition = new Vector3();
    /// <summary>
    /// Slots 0–4 hold the current cell's waypoints and slots 5–9 the next cell's; the R and L
    /// arrays follow the same layout.
    /// </summary>
    public Vector3[] limitedWaypoints = new Vector3[10];
    public Vector3[] limitedWaypointsR = new Vector3[10];
    public Vector3[] limitedWaypointsL = new Vector3[10];
    /// <summary>
    /// Points to one of the three lane arrays rather than holding its own values.
    /// </summary>
    public Vector3[] currentWaypoints = new Vector3[10];
}
