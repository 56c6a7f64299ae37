/*
 * Drives creep spawning, creep prefab choice, creep movement, animation, cart collisions and
 * shooting through a loaded scene and checks the results against fixed numbers. Each test starts
 * from Run.Start, or Run.Play, which also clicks Play and waits out the opening cutscene, so
 * GameScore counters, statics and the seeded random begin fresh. The helpers build bare cCell
 * objects with three five-point lanes and optional spawn points, or instantiate the first creep
 * prefab at a chosen spot, so the spawner and creep scripts can be fed hand-made input.
 * Scene.Frames advances the game, and assertions read component state afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CreepTests
{
	static GameObject[] Prefabs(Scene scene)
	{
		// The prefab list is read from the CreepPhase component on the player's creep spawn
		// object; Place always uses entry 0.
		return scene.player.creepSpawn.GetComponent<CreepPhase>().CreepsPrefab;
	}

	static Vector3 Cart()
	{
		return GameObject.FindGameObjectWithTag("Cart").transform.position;
	}

	static GameObject Place(Scene scene, Vector3 position)
	{
		// A -180 degree turn about y points the creep's forward along -z, toward a cart placed at
		// lower z than the creep.
		return (GameObject)Object.Instantiate(Prefabs(scene)[0], position, Quaternion.Euler(0f, -180f, 0f));
	}

	static Vector3[] Lane(float x)
	{
		Vector3[] lane = new Vector3[5];
		for(int k = 0; k < 5; k++)
		{
			// Points start at z 100 and are 0.3 apart at height 0.12, so a lane at x 0 runs (0,
			// 0.12, 100), (0, 0.12, 100.3) … (0, 0.12, 101.2).
			lane[k] = new Vector3(x, 0.12f, 100f + k * 0.3f);
		}
		return lane;
	}

	static cCell Cell(int orientation, int width, int spawnPoints)
	{
		cCell cell = new cCell();
		cell.fixedWaypoints = Lane(0f);
		cell.fixedWaypointsL = Lane(-Scene.LaneWidth);
		cell.fixedWaypointsR = Lane(Scene.LaneWidth);
		// The spawner branches on these two keys; the tests below use orientations 0, 1 and 2 and
		// widths 1, 3 and 4.
		cell.cellTypeInfo.Add("CellOrientation", orientation);
		cell.cellTypeInfo.Add("CellWidth", width);
		for(int i = 0; i < spawnPoints; i++)
		{
			// Spawn points sit at x 0, 1, 2 … and z 120, beyond every lane point, so a creep on a
			// spawn point can be told apart by its z alone.
			cell.spawnPointsInCaseOfForward.Add(new Vector3(i, 0.07f, 120f));
		}
		return cell;
	}

	[Fact]
	public void EnteringACellSpawnsCreepsOnTheCellThreeAhead()
	{
		Scene scene = Run.Play();
		cCell second = (cCell)scene.player.aCells[1];
		cCell ahead = (cCell)scene.player.aCells[4];
		Assert.Empty(ahead.creepsOnIndividualCell);

		// The 500-frame cap stops the loop if the bed never reaches the second cell, and the
		// asserts below then fail instead of hanging.
		for(int frame = 0; frame < 500 && scene.movement.curPlatform != second; frame++)
		{
			Scene.Frames(1);
		}

		Assert.True(ahead.spawnZombieOrNot);
		Assert.NotEmpty(ahead.creepsOnIndividualCell);
		// zombieSpawned starts at zero after the fresh start, so equality means no other cell has
		// spawned creeps yet.
		Assert.Equal(GameScore.zombieSpawned, ahead.creepsOnIndividualCell.Count);
		// Each creep must lie between 0.77 before the cell's start and one cell length past it.
		Assert.All(ahead.creepsOnIndividualCell, c => Assert.InRange(c.transform.position.z, ahead.vPos.z - 0.77f, ahead.vPos.z + Scene.CellLength));
	}

	[Fact]
	public void TheCellDecidesHowManyCreepsItGets()
	{
		Scene scene = Run.Start();
		CreepSpawn spawn = scene.player.creepSpawn;

		cCell off = Cell(0, 1, 0);
		off.spawnZombieOrNot = false;
		spawn.SpawnCreeps(off, 2);
		Assert.Empty(off.creepsOnIndividualCell);

		cCell up = Cell(0, 1, 4);
		// Orientation 0 gets exactly the 2 creeps asked for; its 4 spawn points add none.
		spawn.SpawnCreeps(up, 2);
		Assert.Equal(2, up.creepsOnIndividualCell.Count);

		// Forward width 3: only the extra count of the first flag set (flag 1: 2 creeps).
		cCell wide = Cell(1, 3, 4);
		spawn.SpawnCreeps(wide, 1);
		Assert.Equal(2, wide.creepsOnIndividualCell.Count);

		// Other forward cells: the creeps asked for, and once a cell one at each spawn point one
		// time in two.
		cCell forward = Cell(1, 1, 20);
		spawn.SpawnCreeps(forward, 3);
		List<GameObject> atSpawnPoints = forward.creepsOnIndividualCell.FindAll(c => c.transform.position.z == 120f);
		// Twenty spawn points at one chance in two each give about 10 on average; 4 to 16 leaves
		// room for the seeded draw either way.
		Assert.InRange(atSpawnPoints.Count, 4, 16);
		Assert.Equal(atSpawnPoints.Count + 3, forward.creepsOnIndividualCell.Count);
		// A HashSet of the positions has one entry per distinct spot, so a smaller count would
		// mean two creeps share a spawn point.
		Assert.Equal(atSpawnPoints.Count, new HashSet<Vector3>(atSpawnPoints.ConvertAll(c => c.transform.position)).Count);

		cCell morgueDown = Cell(2, 4, 4);
		spawn.SpawnCreeps(morgueDown, 2);
		Assert.Empty(morgueDown.creepsOnIndividualCell);
	}

	[Fact]
	public void EveryLaneGetsCreepsAndAClashSpawnsOnlyTheRetrysCreep()
	{
		Scene scene = Run.Start();
		CreepSpawn spawn = scene.player.creepSpawn;

		cCell threeLanes = Cell(0, 1, 0);
		spawn.SpawnCreeps(threeLanes, 30);
		// With 30 creeps over three lanes at least one is expected to the right of the middle
		// lane.
		Assert.Contains(threeLanes.creepsOnIndividualCell, c => c.transform.position.x > 0.15f);

		// One lane: 150 creeps on about a thousand spots are bound to clash.
		cCell oneLane = Cell(0, 1, 0);
		// With both side lanes null only the middle lane's spots remain, which forces clashes.
		oneLane.fixedWaypointsL = null;
		oneLane.fixedWaypointsR = null;
		int before = GameScore.zombieSpawned;
		spawn.SpawnCreeps(oneLane, 150);
		Assert.Equal(150, oneLane.creepsOnIndividualCell.Count);
		// The counter must grow by exactly 150, so a clash and its retry still add just one creep.
		Assert.Equal(150, GameScore.zombieSpawned - before);
		HashSet<Vector3> spots = new HashSet<Vector3>();
		Assert.All(oneLane.creepsOnIndividualCell, c => Assert.True(spots.Add(c.transform.position)));
	}

	[Fact]
	public void CreepPhasePicksEveryThirdThenTheBossOnceThenTheSuperCreepOnce()
	{
		Scene scene = Run.Start();
		CreepPhase phase = scene.player.creepSpawn.GetComponent<CreepPhase>();
		List<int> picks = new List<int>();
		// pick sets the kill count, then records the CreepsPrefab index of each prefab chosen, -1
		// for one not in the list.
		System.Action<int, int> pick = (kills, count) =>
		{
			GameScore.zombieKilled = kills;
			for(int i = 0; i < count; i++)
			{
				picks.Add(System.Array.IndexOf(phase.CreepsPrefab, phase.selectCreepAccordingToPhase()));
			}
		};

		// Phase 0 thresholds in the scene: 2, 6 and 10 kills.
		pick(0, 3);
		pick(2, 4);
		pick(10, 6);

		// Index 1 falls on every third ordinary pick once 2 kills are reached; at 10 kills the
		// boss (2) and super creep (3) come once each and do not advance that count, so the third
		// ordinary pick after the last 1 is again 1.
		Assert.Equal(new int[] { 0, 0, 0, 1, 0, 0, 1, 2, 3, 0, 0, 1, 0 }, picks.ToArray());
	}

	[Fact]
	public void ACreepInReachWalksToTheCartSlowerTheCloserItIs()
	{
		Scene scene = Run.Play();
		Vector3 cart = Cart();
		Vector3[] offsets = { new Vector3(0f, 0f, 5f), new Vector3(0f, 0f, 2f), new Vector3(0.5f, 0f, 0f) };
		GameObject[] creeps = new GameObject[3];
		for(int i = 0; i < 3; i++)
		{
			creeps[i] = Place(scene, cart + offsets[i]);
		}

		Scene.Frames(1);

		// step is the distance a creep covers in one frame at full creep speed.
		float step = CreepStates.creepSpeed * Scene.FrameTime;
		// At 5 units the creep is out of reach and must not move at all.
		Assert.Equal(0f, (creeps[0].transform.position - cart - offsets[0]).magnitude, 5);
		Assert.Equal(2f - step, Vector3.Distance(creeps[1].transform.position, cart), 4);
		// At 0.5 units it walks only a quarter step, so its speed falls as it closes in.
		Assert.Equal(0.5f - step * 0.25f, Vector3.Distance(creeps[2].transform.position, cart), 4);
		Assert.True((creeps[1].transform.rotation * Vector3.forward).z < -0.99f);
	}

	[Fact]
	public void CreepStatesPlayTheirClipsAndOneShotsReturnToWalk()
	{
		Scene scene = Run.Start();
		GameObject creep = Place(scene, new Vector3(0f, 0f, 50f));
		Scene.Frames(1);
		CreepStates states = creep.GetComponent<CreepStates>();

		// Run is set for one frame: its clip plays and the state falls back to Walk, whose clip
		// then plays a frame later.
		states.currCreepAnimState = CreepAnimStates.Run;
		Scene.Frames(1);
		Assert.True(states.CreepAnimRef.IsPlaying("z@run"));
		Assert.Equal(CreepAnimStates.Walk, states.currCreepAnimState);
		Scene.Frames(1);
		Assert.True(states.CreepAnimRef.IsPlaying("z@walk"));

		foreach(CreepAnimStates oneShot in new CreepAnimStates[] { CreepAnimStates.SingleHit, CreepAnimStates.Dodge })
		{
			states.currCreepAnimState = oneShot;
			// Twenty frames into a one-shot the state holds; twenty more and it is back to Walk.
			Scene.Frames(20);
			Assert.Equal(oneShot, states.currCreepAnimState);
			Scene.Frames(20);
			Assert.Equal(CreepAnimStates.Walk, states.currCreepAnimState);
		}
	}

	[Fact]
	public void MaleGreenCreepsWearAnyOfTheirTextures()
	{
		Scene scene = Run.Start();
		List<CreepStates> creeps = new List<CreepStates>();
		for(int i = 0; i < 40; i++)
		{
			creeps.Add(Place(scene, new Vector3(i, 0f, 50f)).GetComponent<CreepStates>());
		}
		Scene.Frames(1);

		// Forty creeps under the seeded random should include one with the male model active
		// wearing a texture at index 3 or above.
		Assert.Contains(creeps, c => c.maleZombie.activeSelf && System.Array.IndexOf(c.zombieTextures, c.maleZombieRenderer.material.mainTexture) >= 3);
	}

	[Fact]
	public void ACreepMeetingTheCartHurtsThePlayerAndGoesThreeSecondsLater()
	{
		Scene scene = Run.Play();
		Scene.Frames(35);
		CharacterHealth health = scene.gameOver.playerHealth;
		GameObject creep = Place(scene, Cart() + new Vector3(0f, 0f, 0.6f));

		// Stops stepping as soon as the player's health falls below 100, or after 60 frames.
		for(int frame = 0; frame < 60 && health.health == 100; frame++)
		{
			Scene.Frames(1);
		}

		Assert.Equal(90, health.health);
		Assert.True(HUDUpdation.damageHit);
		Assert.False(creep.GetComponent<Health>().dead);
		// 106 frames is the count Run uses for 3 s; after it the creep object must be gone.
		Scene.Frames(106);
		Assert.True(creep == null);
	}

	[Fact]
	public void DuringSpeedMovesOrOnADownCellTheCreepDiesInstead()
	{
		// The same check runs on two fresh runs: first with speed moves on, then with the current
		// cell given orientation 2.
		for(int i = 0; i < 2; i++)
		{
			Scene scene = Run.Play();
			Scene.Frames(35);
			if(i == 0)
			{
				scene.player.speedMoves.bSpeedMoves = true;
			}
			else
			{
				scene.movement.curPlatform.cellTypeInfo["CellOrientation"] = 2;
			}
			GameObject creep = Place(scene, Cart() + new Vector3(0f, 0f, 0.6f));

			Scene.Frames(40);

			Assert.Equal(100, scene.gameOver.playerHealth.health);
			Assert.True(creep.GetComponent<Health>().dead);
			Assert.Equal(CreepAnimStates.CollisionDeath, creep.GetComponent<CreepStates>().currCreepAnimState);
			Assert.True(HUDUpdation.bShowZombieSplash);
			Assert.Equal(1, GameScore.zombieKilled);
		}
	}

	static void Click(Vector3 screenPoint)
	{
		// Sets the pointer and a press of button 0, then runs one frame so the game reads them.
		Input.mousePosition = screenPoint;
		Input.mouseButtonDown = 0;
		Scene.Frames(1);
	}

	[Fact]
	public void ShotsHurtASeenCreepUntilItDiesAndMissesChangeNothing()
	{
		Scene scene = Run.Play();
		Scene.Frames(35);
		Camera camera = scene.player.mainCamera;
		GameObject creep = Place(scene, Cart() + new Vector3(0f, 0.07f, 1.5f));
		Health health = creep.GetComponent<Health>();
		CreepStates states = creep.GetComponent<CreepStates>();

		// Fired at in the frame it appears: no camera has seen it yet.
		Click(camera.WorldToScreenPoint(creep.transform.position + Scene.CreepBodyCenter));
		Assert.Equal(100, health.health);

		// A point well away from the creep misses and must leave health untouched.
		Click(new Vector3(10f, 470f, 0f));
		Assert.Equal(100, health.health);

		Click(camera.WorldToScreenPoint(creep.transform.position + Scene.CreepBodyCenter));
		// One hit takes 50 of the 100, so the next shot kills.
		Assert.Equal(50, health.health);
		Assert.Equal(CreepAnimStates.SingleHit, states.currCreepAnimState);

		Click(camera.WorldToScreenPoint(creep.transform.position + Scene.CreepBodyCenter));
		Assert.True(health.dead);
		Assert.Equal(CreepAnimStates.GunfireDeath, states.currCreepAnimState);
		Assert.Equal(1, GameScore.zombieKilled);
		Scene.Frames(106);
		Assert.True(creep == null);
	}
}
