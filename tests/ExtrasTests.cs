/*
 * Checks the parts of the game around the run itself, from the opening cutscene and sound states
 * to coins, cell extras, the kill cheer, the crosshair, quitting and the console example's button
 * handling. Each test starts with Run.Start or Run.Play, so statics, saved values and the seeded
 * random are fresh, then steps frames with Scene.Frames and reads component state or GameScore
 * counters. Morgue builds a bare three-lane cell one cell length long with chosen drawer values,
 * so CoinSpawn can be fed without running the game. The console test swaps the standard streams
 * around Program.Main and counts the lines written to each.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExtrasTests
{
	[Fact]
	public void TheOpeningCutsceneStartsTheRunAfterTheBedClip()
	{
		Scene scene = Run.Start();
		Assert.False(scene.movement.enabled);
		Assert.Equal("Opening", scene.sound.musicSource.clip.name);

		// Clicking Play creates the weapon, ties the bed's CharacterHealth to the game-over
		// health, starts the bed clip and hides the menu, all at once.
		scene.cutscene.OnPlayClick();
		Assert.NotNull(scene.player.weapon);
		Assert.True(scene.player.bed.GetComponent<CharacterHealth>() == scene.gameOver.playerHealth);
		Assert.True(scene.cutscene.BedAnimRef.IsPlaying("B@Move"));
		Assert.False(scene.cutscene.cutsceneMenu.activeSelf);
		// After 100 frames the in-game music plays but movement still waits; 6 more, 106 in all,
		// end the 3 s bed clip.
		Scene.Frames(100);
		Assert.Equal("InGame", scene.sound.musicSource.clip.name);
		Assert.False(scene.movement.enabled);
		Assert.Equal(0f, scene.movement.fCDistance);

		Scene.Frames(6);
		Assert.True(scene.movement.enabled);
		Assert.True(scene.player.mainCamera.enabled);
		Assert.True(scene.cutscene.HUD.activeSelf);
		Assert.False(scene.cutscene.cutsceneObjRef.activeSelf);
		// The start line follows 5 s after Play.
		Scene.Frames(68);
		// 106 + 68 = 174 frames stays just short of 5 s at 35 frames a second, so no dialog yet; 4
		// more frames pass it.
		Assert.Null(scene.sound.dialogSource.clip);
		Scene.Frames(4);
		Assert.Equal("GameStart", scene.sound.dialogSource.clip.name);
	}

	[Fact]
	public void SoundsPlayWhatTheStatesAskForOnce()
	{
		Scene scene = Run.Start();
		// The new music state alone does not switch the clip; once bPlaySoundOnce is cleared the
		// next frame plays both the music and the player's clip, and the player state goes back to
		// None.
		SoundManager.bgmCurrState = BGMSoundTypes.InGame;
		Scene.Frames(1);
		Assert.Equal("Opening", scene.sound.musicSource.clip.name);
		SoundManager.bPlaySoundOnce = false;
		SoundManager.playerCurrState = PlayerSoundState.Dead;
		Scene.Frames(1);
		Assert.Equal("InGame", scene.sound.musicSource.clip.name);
		Assert.Equal("Dead", scene.sound.playerSource.clip.name);
		Assert.Equal(PlayerSoundState.None, SoundManager.playerCurrState);
	}

	[Fact]
	public void TheMorguesCoinLineIsCollectedByTheCart()
	{
		Scene scene = Run.Play();
		scene.gameOver.playerHealth.invincible = true;
		// One phase change is expected to bring the morgue, whose coin line this test follows;
		// invincibility keeps the run alive for the long wait.
		scene.player.ChangePhase(true);
		List<GameObject> coins = null;
		// Runs up to 1500 frames until the first coin is collected, keeping a copy of the first
		// non-empty coin list seen.
		for(int frame = 0; frame < 1500 && GameScore.coinsCollected == 0; frame++)
		{
			Scene.Frames(1);
			foreach(cCell cell in scene.player.aCells)
			{
				if(coins == null && cell.coinsOnIndividualCell.Count > 0)
				{
					coins = new List<GameObject>(cell.coinsOnIndividualCell);
				}
			}
		}

		int spawned = 0;
		foreach(cCell cell in scene.player.aCells)
		{
			spawned += cell.coinsOnIndividualCell.Count;
		}
		// The coin lists of all current cells must add up to the spawn counter.
		Assert.Equal(GameScore.coinsSpawned, spawned);
		Assert.All(coins, c => Assert.Equal(0f, c.transform.position.x));
		// The first coin of the line is gone, with the spark clip and the pickup sound as signs of
		// the pickup.
		Assert.True(coins[0] == null);
		Assert.True(GameObject.Find("CoinSpark").animation.IsPlaying("CoinSpark@Play"));
		Assert.Equal("CoinPickup", scene.sound.playerSource.clip.name);
		Scene.Frames(40);
		Assert.True(GameScore.coinsCollected > 1);
		// Every collected coin must be one of this line's, now destroyed.
		Assert.Equal(GameScore.coinsCollected, coins.FindAll(c => c == null).Count);
	}

	static cCell Morgue(float drawer)
	{
		cCell cell = new cCell();
		cell.fixedWaypoints = new Vector3[5];
		cell.fixedWaypointsL = new Vector3[5];
		cell.fixedWaypointsR = new Vector3[5];
		for(int k = 0; k < 5; k++)
		{
			// Five points per lane, a fifth of a cell length apart from z 50, on the middle, left
			// and right lanes.
			cell.fixedWaypoints[k] = new Vector3(0f, 0.12f, 50f + k * Scene.CellLength / 5f);
			cell.fixedWaypointsL[k] = new Vector3(-Scene.LaneWidth, 0.12f, 50f + k * Scene.CellLength / 5f);
			cell.fixedWaypointsR[k] = new Vector3(Scene.LaneWidth, 0.12f, 50f + k * Scene.CellLength / 5f);
		}
		// The x is the left lane's drawer and 3 the right lane's, as read by the comment in the
		// test below.
		cell.morgueDrawers = new Vector2(drawer, 3f);
		return cell;
	}

	[Fact]
	public void CoinLanesAlternateAndTheDrawersLeaveGaps()
	{
		Scene scene = Run.Start();
		CoinSpawn coins = scene.player.GetComponent<CoinSpawn>();
		cCell[] cells = { Morgue(0f), Morgue(0f), Morgue(0f) };
		foreach(cCell cell in cells)
		{
			coins.CreateCoins(cell);
		}

		// The three cells alternate middle, side, middle; the first gets all 8 coins on the middle
		// lane.
		Assert.Equal(8, cells[0].coinsOnIndividualCell.Count);
		Assert.All(cells[0].coinsOnIndividualCell, c => Assert.Equal(0f, c.transform.position.x));
		// Lane 1 (left) with drawer 0 skips coins 3 and 4, lane 2 (right) with drawer 3 coins 4 and 5.
		Assert.Equal(6, cells[1].coinsOnIndividualCell.Count);
		float x = cells[1].coinsOnIndividualCell[0].transform.position.x;
		// Either side lane passes, as long as every coin on the cell shares its x.
		Assert.Equal(Scene.LaneWidth, Mathf.Abs(x), 3);
		Assert.All(cells[1].coinsOnIndividualCell, c => Assert.Equal(x, c.transform.position.x));
		Assert.All(cells[2].coinsOnIndividualCell, c => Assert.Equal(0f, c.transform.position.x));
		// 8 + 6 + 8 = 22 coins spawned over the three cells.
		Assert.Equal(22, GameScore.coinsSpawned);
	}

	[Fact]
	public void AtExactlyTenKillsTheHurrayShowsAndFades()
	{
		Scene scene = Run.Play();
		GUIText hurray = scene.counter.textHurray;
		// Nine kills show nothing; exactly ten show the text, which then fades until it is fully
		// transparent about 112 frames later.
		GameScore.zombieKilled = 9;
		Scene.Frames(2);
		Assert.False(hurray.enabled);

		GameScore.zombieKilled = 10;
		Scene.Frames(2);
		Assert.True(hurray.enabled);
		float alpha = hurray.color.a;
		Assert.True(alpha < 1f);
		Scene.Frames(10);
		Assert.True(hurray.color.a < alpha);
		Scene.Frames(100);
		Assert.Equal(0f, hurray.color.a);
	}

	[Fact]
	public void TheCrosshairIsCentredOnThePointerWithYFlipped()
	{
		Scene scene = Run.Play();
		Input.mousePosition = new Vector3(100f, 300f, 0f);
		Scene.Frames(1);
		// The box is 32 wide and centred on the pointer: x = 100 − 16 = 84, while y is flipped
		// against a screen 480 high: 480 − 300 − 16 = 164.
		Assert.Equal(84f, GUI.lastBox.x);
		Assert.Equal(480f - 300f - 16f, GUI.lastBox.y);
		Assert.Equal(32f, GUI.lastBox.width);
	}

	[Fact]
	public void CellExtrasArePlacedOnCellsAndGoWithThem()
	{
		Scene scene = Run.Play();
		CharacterScript2 player = scene.player;
		scene.gameOver.playerHealth.invincible = true;
		// Two phase changes reach phase 2, from which obstacles appear.
		player.ChangePhase(true);
		player.ChangePhase(true);
		cCell[] cells = { (cCell)player.aCells[0], (cCell)player.aCells[1], (cCell)player.aCells[2] };
		player.GetComponent<PowerUpSpawn>().CreatePowerUp(cells[0]);
		player.GetComponent<SpawnZombieHead>().CreateZombieHead(cells[1]);
		player.GetComponent<InteractiveNPOSpawn>().CreateInteractiveNPO(cells[2]);
		List<GameObject> extras = new List<GameObject> { cells[0].powerUpOnThisCell, cells[1].ZombieHeadOnThisCell, cells[2].interactiveNPOOnThisCell };
		Assert.All(extras, e => Assert.True(e != null));
		// The zombie head stands on the middle lane's third waypoint.
		Assert.Equal(cells[1].fixedWaypoints[2], cells[1].ZombieHeadOnThisCell.transform.position);

		for(int frame = 0; frame < 500 && scene.movement.curPlatform != cells[1]; frame++)
		{
			Scene.Frames(1);
		}
		// From phase 2 on, one obstacle on the cell three ahead, at one of its waypoints.
		cCell ahead = (cCell)player.aCells[4];
		Assert.Single(ahead.ObstaclesOnIndividualCell);
		Vector3 obstacle = ahead.ObstaclesOnIndividualCell[0].transform.position;
		// The obstacle may stand on any of the three lanes' waypoints.
		Assert.Contains(obstacle, new List<Vector3>(ahead.fixedWaypoints).Concat(ahead.fixedWaypointsL).Concat(ahead.fixedWaypointsR));

		// Waits until the third cell has left the cell list; all three extras must be destroyed
		// with their cells.
		for(int frame = 0; frame < 500 && player.aCells.Contains(cells[2]); frame++)
		{
			Scene.Frames(1);
		}
		Assert.All(extras, e => Assert.True(e == null));

		cCell closed = (cCell)player.aCells[player.aCells.Count - 1];
		// A cell with spawnObstaclesOrNot false gets no obstacles even when 3 are asked for.
		closed.spawnObstaclesOrNot = false;
		player.GetComponent<Obstacles>().CreateObstacles(closed, 3);
		Assert.Empty(closed.ObstaclesOnIndividualCell);
	}

	[Fact]
	public void TheDancingZombiePlaysItsStatesClipInPortrait()
	{
		Scene scene = Run.Start();
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.True(scene.dancingZombie.zombie.animation.IsPlaying("z@dance_1"));
		scene.dancingZombie.sc_CurrCreepState = CreepAnimStates.DanceNightClub;
		Scene.Frames(1);
		Assert.True(scene.dancingZombie.zombie.animation.IsPlaying("z@injection_t"));
	}

	[Fact]
	public void QuitClearsCreepsObstaclesAndCells()
	{
		Scene scene = Run.Play();
		scene.player.ChangePhase(true);
		scene.player.ChangePhase(true);
		// 210 frames, about 6 s, are enough for creeps to appear on the cells.
		Scene.Frames(210);
		List<GameObject> objects = new List<GameObject>();
		foreach(cCell cell in scene.player.aCells)
		{
			objects.Add(cell.obj);
			objects.AddRange(cell.creepsOnIndividualCell);
			objects.AddRange(cell.ObstaclesOnIndividualCell);
		}
		Assert.Contains(objects, o => o.GetComponent<Creep>() != null);

		scene.player.AppQuit();

		Assert.Empty(scene.player.aCells);
		Assert.All(objects, o => Assert.True(o == null));
	}

	[Fact]
	public void TheExamplePressesOnlyButtonsThatAreShown()
	{
		Run.FreshStart();
		TextReader input = System.Console.In;
		TextWriter output = System.Console.Out;
		TextWriter error = System.Console.Error;
		StringWriter status = new StringWriter();
		StringWriter refusals = new StringWriter();
		// Pause and continue come before any game; the second play comes while the Play button is
		// already hidden.
		System.Console.SetIn(new StringReader("pause\ncontinue\nplay\nplay\nquit\n"));
		System.Console.SetOut(status);
		System.Console.SetError(refusals);
		// The finally block restores the real console streams even if Main throws, so later tests
		// still write to them.
		try
		{
			Program.Main();
		}
		finally
		{
			System.Console.SetIn(input);
			System.Console.SetOut(output);
			System.Console.SetError(error);
		}

		Assert.Equal(new[] { "the pause button is not shown", "the continue button is not shown", "the Play button is not shown" }, refusals.ToString().Split(System.Environment.NewLine, System.StringSplitOptions.RemoveEmptyEntries));
		// Loading, play and quit.
		Assert.Equal(3, status.ToString().Split(System.Environment.NewLine, System.StringSplitOptions.RemoveEmptyEntries).Length);
	}
}
