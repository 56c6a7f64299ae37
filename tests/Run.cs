using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene as the example does, on a fresh start (every static of the engine
/// and the game back to its first value), with only the given saved value and a seeded random.
/// </summary>
public static class Run
{
	// The opening cutscene's bed clip lasts 3 s: 105 frames.
	public const int CutsceneFrames = 106;

	public static void FreshStart()
	{
		ResetStatics(typeof(Engine).Assembly);
		ResetStatics(typeof(CharacterScript2).Assembly);
		PlayerPrefs.DeleteAll();
	}

	public static Scene Start(int seed = 1, string savedKey = null, int savedValue = 0)
	{
		FreshStart();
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

	static void ResetStatics(Assembly assembly)
	{
		foreach(System.Type type in assembly.GetTypes())
		{
			if(type.ContainsGenericParameters)
			{
				continue;
			}
			foreach(FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if(!f.IsLiteral && !f.IsInitOnly)
				{
					f.SetValue(null, f.FieldType.IsValueType ? System.Activator.CreateInstance(f.FieldType) : null);
				}
			}
			if(type.TypeInitializer != null)
			{
				// Reflection will not run a type initializer twice, a direct call will.
				DynamicMethod rerun = new DynamicMethod("Rerun", null, null, type.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
	}
}
