/*
 * Holds one level cell: its type, its position, the running distance used to find the cell under
 * the player, neighbour links, per-lane waypoints and the objects spawned on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class cCell
{
    public eCelltype type;
    public Vector3 vPos;
    /// <summary>
    /// Running distance where the cell starts. The cell list must be ordered by this value for the
    /// player's cell to be found.
    /// </summary>
    public float fMagDistance;
    public eCellDirection dir;
    public int arrayIndex;
    public cCell sNeightbourF;
    public cCell sNeighbourB;
    public bool bVisited;
    public GameObject obj;
    /// <summary>
    /// A null array means the cell has no such lane. When set, the first five entries are read.
    /// </summary>
    public Vector3[] fixedWaypoints = null;
    public Vector3[] fixedWaypointsR = null;
    public Vector3[] fixedWaypointsL = null;
    public GameObject AddedWallDoor;
    public GameObject Door;
    public int phaseOfThisCell;
    public GameObject powerUpOnThisCell = null;
    public GameObject interactiveNPOOnThisCell = null;
    public GameObject ZombieHeadOnThisCell = null;
    public int numberOfCoinsPerObstacle = 9;
    public SortedDictionary<string, int> cellTypeInfo = new SortedDictionary<string, int>();
    public List<GameObject> creepsOnIndividualCell = new List<GameObject>();    
    public List<GameObject> ObstaclesOnIndividualCell = new List<GameObject>();
    public List<GameObject> coinsOnIndividualCell = new List<GameObject>();
    public List<Vector3> spawnPointsInCaseOfForward = new List<Vector3>();
    public bool spawnZombieOrNot = true;
    public bool spawnObstaclesOrNot = true;
    public Vector3 receptionNurseSpawnPoint = new Vector3();
    public Vector2 morgueDrawers = new Vector2();
}
