/// <summary>
/// Counts of the current run.
/// </summary>
public class GameScore
{
	public static int coinsCollected;
	public static int zombieKilled;
	public static int hits;
	public static int coinsSpawned;
	public static int zombieSpawned;

	/// <summary>
	/// The run's score: coins collected plus zombies killed.
	/// </summary>
	public static int CalculateScore()
	{
		return coinsCollected + zombieKilled;
	}
}
