/*
 * Chooses the next creep prefab from the player's current phase and the kill count. Awake aliases
 * the five inspector arrays into selectPhase, so nCurPhase must be 0 to 4. The spawn counters are
 * static and shared by all instances.
 */
using UnityEngine;

public class CreepPhase : MonoBehaviour {

	private int currentPhase;
	
	public GameObject Characterreference;
	public GameObject NursePrefab;
	
	public int[] Phase1Threshold = new int[3]; //3 phase, checking thresholds (1)
	public int[] Phase2Threshold = new int[3]; //3 phase, checking thresholds (1)
	public int[] Phase3Threshold = new int[3]; //3 phase, checking thresholds (1)
	public int[] Phase4Threshold = new int[3]; //3 phase, checking thresholds (1)
	public int[] Phase5Threshold = new int[3]; //3 phase, checking thresholds (1)
	
	private int[][] selectPhase = new int[5][];
	
	public GameObject[] CreepsPrefab = new GameObject[4];

	
	public static int creepCount = 0;
	public static int superCreepCount = 0;
	public static int bossCreepCount = 0;
	public static int superbossCreepCount = 0;
	void Awake()
	{
		selectPhase[0] = Phase1Threshold;
		selectPhase[1] = Phase2Threshold;
		selectPhase[2] = Phase3Threshold;
		selectPhase[3] = Phase4Threshold;
		selectPhase[4] = Phase5Threshold;
	}
	
	public GameObject selectCreepAccordingToPhase()
	{
		
		currentPhase = Characterreference.GetComponent<CharacterScript2>().nCurPhase;
		
		// The first match wins. With thresholds {5,10,20} and 12 kills, two plain creeps in a row
		// give prefab 1 and reset the count. Failing that, the boss (prefab 2) comes if none has
		// yet, then the super creep (prefab 3).
		if(GameScore.zombieKilled >= selectPhase[currentPhase][0] && creepCount>=2)
		{
			creepCount = 0;
			return CreepsPrefab[1];
		}
		
		else if(GameScore.zombieKilled >= selectPhase[currentPhase][1] && bossCreepCount == 0)
		{
			bossCreepCount++;
			return CreepsPrefab[2]; // boss creep
		}
		
		else if(GameScore.zombieKilled >= selectPhase[currentPhase][2] && superCreepCount == 0)
		{
			superCreepCount++;
			return CreepsPrefab[3]; // super creep
		}
		
		creepCount++;
		return CreepsPrefab[0];
		
	}
}
