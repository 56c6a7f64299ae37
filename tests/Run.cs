using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene as the example does, with only the given saved value and a seeded
/// random.
/// </summary>
public static class Run
{
	// The opening cutscene's bed clip lasts 3 s: 105 frames.
	public const int CutsceneFrames = 106;

	public static Scene Start(int seed = 1, string savedKey = null, int savedValue = 0)
	{
		PlayerPrefs.DeleteAll();
		if(savedKey != null)
		{
			PlayerPrefs.SetInt(savedKey, savedValue);
		}
		Scene scene = Scene.Load();
		Random.InitState(seed);
		Scene.Frames(1);
		return scene;
	}

	public static Scene Play(int seed = 1, string savedKey = null, int savedValue = 0)
	{
		Scene scene = Start(seed, savedKey, savedValue);
		scene.cutscene.OnPlayClick();
		Scene.Frames(CutsceneFrames);
		return scene;
	}
}
