/*
 * Checks how the bed runs: forward motion, speed and camera easing toward the targets of each
 * cell's slope, the timer's speed-up, lane changes from keys, swipes and tilt, and phase rises
 * with distance. Tests start with Run.Play so the cutscene is over, step frames with Scene.Frames
 * and compare CharacterMovement and CharacterScript2 fields with expected numbers. Swipe and Key
 * write the engine's Input fields for one or two frames, and Target sets one cell type on all
 * cells, then returns the speed one frame later so a test can compare it with the value it just
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunTests
{
	// Every cell gets the type, so the run may move on to the next cell meanwhile.
	static float Target(Scene scene, eCelltype type)
	{
		foreach(cCell cell in scene.player.aCells)
		{
			cell.type = type;
		}
		Scene.Frames(1);
		return scene.movement.SpeedFwd;
	}

	[Fact]
	public void TheBedRunsForwardOnItsLaneAndSpeedsUpToThePhaseSpeed()
	{
		Scene scene = Run.Play();
		CharacterMovement motor = scene.movement;
		float z = motor.transform.position.z;

		Scene.Frames(70);

		// After 70 frames, about 2 s, the bed has moved over 0.5 along z and stayed on the middle
		// lane.
		Assert.True(motor.transform.position.z > z + 0.5f);
		Assert.Equal(0f, motor.transform.position.x, 3);
		Assert.True(motor.fCDistance > 0.5f);
		Assert.InRange(motor.SpeedFwd, 0.6f, 0.8f);
	}

	[Fact]
	public void SpeedAndCameraEaseTowardTheTargetsOfTheCellsSlope()
	{
		Scene scene = Run.Play();
		CharacterMovement motor = scene.movement;
		Scene.Frames(70);
		motor.SpeedFwd = 0.8f;

		Assert.True(Target(scene, eCelltype.eUp3) < 0.8f);
		Assert.Equal(0.56f, motor.SpeedFwdLimitDown, 3);
		Scene.Frames(15);
		// Fifteen frames on an uphill cell tilt the camera.
		Assert.True(scene.player.mainCamera.transform.rotation.x < -0.03f);

		motor.SpeedFwd = 0.8f;
		Assert.True(Target(scene, eCelltype.eDown3) > 0.8f);

		motor.SpeedFwd = 0.8f;
		Assert.True(Target(scene, eCelltype.eSpecial_Morgue) > 0.8f);
		Scene.Frames(20);
		// The morgue eases the speed to 1.2 and widens the field of view past 110.
		Assert.Equal(1.2f, motor.SpeedFwd, 2);
		Assert.True(scene.player.mainCamera.fieldOfView > 110f);

		motor.SpeedFwd = 1f;
		Assert.True(Target(scene, eCelltype.eForward3) < 1f);
		Scene.Frames(20);
		// A forward cell narrows the field of view again.
		Assert.True(scene.player.mainCamera.fieldOfView < 103f);
	}

	[Fact]
	public void TheTimerRaisesTheBaseSpeedFromTickTwentyOn()
	{
		Scene scene = Run.Play();
		CharacterMovement motor = scene.movement;

		CharacterMovement.nHitTimer = 10;
		Scene.Frames(1);
		Assert.Equal(0.8f, motor.SpeedFwdTmp, 3);

		CharacterMovement.nHitTimer = 20;
		Scene.Frames(1);
		// From tick 20 the base speed is 0.8 × 1.2 = 0.96, with the limits at twice and half of
		// it: 1.92 and 0.48.
		Assert.Equal(0.96f, motor.SpeedFwdTmp, 3);
		Assert.Equal(1.92f, motor.SpeedFwdLimitUp, 3);
		Assert.Equal(0.48f, motor.SpeedFwdLimitDown, 3);
	}

	static void Swipe(float dx)
	{
		Touch touch = new Touch();
		// A press at (160, 240) on one frame, then the same touch moved by dx on the next.
		touch.position = new Vector2(160f, 240f);
		Input.touches.Add(touch);
		Scene.Frames(1);
		touch.phase = TouchPhase.Moved;
		touch.position.x += dx;
		Input.touches.Add(touch);
		Scene.Frames(1);
	}

	static void Key(KeyCode key)
	{
		// keyUp is set for one frame, so the game reads it as a key release.
		Input.keyUp = key;
		Scene.Frames(1);
	}

	[Fact]
	public void ArrowKeysAndSwipesMoveOneLaneAndTheBedSlidesThere()
	{
		Scene scene = Run.Play();
		CharacterMovement motor = scene.movement;
		Scene.Frames(14);

		Key(KeyCode.LeftArrow);
		Assert.Equal(-1, motor.nDirIdx);
		// Twelve frames let the slide reach the left lane.
		Scene.Frames(12);
		Assert.Equal(-Scene.LaneWidth, motor.transform.position.x, 2);

		Key(KeyCode.RightArrow);
		// Two right presses go from -1 through 0 to 1.
		Key(KeyCode.RightArrow);
		Assert.Equal(1, motor.nDirIdx);
		Scene.Frames(20);
		Assert.Equal(Scene.LaneWidth, motor.transform.position.x, 2);

		Swipe(-60f);
		Assert.Equal(0, motor.nDirIdx);
		Assert.True(scene.player.bedAnim.IsPlaying("bed@Strafe_Left"));
		Scene.Frames(20);
		Assert.Equal(0f, motor.transform.position.x, 2);
	}

	[Fact]
	public void ShortSwipesAndLanesThatTheCellLacksChangeNothing()
	{
		Scene scene = Run.Play();
		CharacterMovement motor = scene.movement;
		Scene.Frames(14);

		// Swipes of 45 are too short to change lanes, while the 60 used elsewhere are long enough.
		Swipe(-45f);
		Swipe(45f);
		Assert.Equal(0, motor.nDirIdx);

		// With no left lane on the current cell, both the key and the swipe are refused and the
		// bed stays at x 0.
		motor.curPlatform.fixedWaypointsL = null;
		Key(KeyCode.LeftArrow);
		Swipe(-60f);
		Assert.Equal(0, motor.nDirIdx);
		Scene.Frames(10);
		Assert.Equal(0f, motor.transform.position.x, 3);
	}

	[Fact]
	public void AHeldTiltMovesOneLaneWhenTiltIsChosen()
	{
		// A saved SwipeORTilt of 0 selects tilt control.
		Scene scene = Run.Play(1, "SwipeORTilt", 0);
		CharacterMovement motor = scene.movement;
		Scene.Frames(14);

		Input.acceleration = new Vector3(-0.5f, 0f, 0f);
		Scene.Frames(1);
		Assert.Equal(-1, motor.nDirIdx);
		Scene.Frames(10);
		// Holding the tilt does not move the bed further.
		Assert.Equal(-1, motor.nDirIdx);

		Input.acceleration = Vector3.zero;
		// Going level first lets the next tilt, to the right, move the bed back to 0.
		Scene.Frames(1);
		Input.acceleration = new Vector3(0.5f, 0f, 0f);
		Scene.Frames(1);
		Assert.Equal(0, motor.nDirIdx);

		// With swipe chosen the tilt is not read.
		Scene swipeScene = Run.Play();
		Input.acceleration = new Vector3(-0.5f, 0f, 0f);
		Scene.Frames(3);
		Assert.Equal(0, swipeScene.movement.nDirIdx);
	}

	[Fact]
	public void PhasesRiseWithDistanceAndBringAMorgueThenAParkingLotThenWidthThree()
	{
		Scene scene = Run.Play();
		CharacterScript2 player = scene.player;
		scene.gameOver.playerHealth.invincible = true;
		// Raising phase 1's threshold to 1000 keeps the run in phase 1 long enough to watch its
		// cells.
		player.aPhases[1].nDistanceThreshold = 1000;

		for(int frame = 0; frame < 1000 && player.nCurPhase == 0; frame++)
		{
			Scene.Frames(1);
		}
		Assert.Equal(1, player.nCurPhase);
		Assert.True(scene.movement.fCDistance >= 10f);
		Assert.Equal(1.0f, scene.movement.SpeedFwdTmp, 3);
		Assert.Equal(2.0f, scene.movement.SpeedFwdLimitUp, 3);
		Assert.Equal(0.7f, scene.movement.SpeedFwdLimitDown, 3);
		Assert.Equal(0.45f, CreepStates.creepSpeed, 3);

		// The widths of the cells built after the phase change, one entry a run of equal widths.
		List<int> widths = new List<int>();
		cCell last = (cCell)player.aCells[player.aCells.Count - 1];
		// Stops once an entry after a width 5 has been recorded, or after 3000 frames.
		for(int frame = 0; frame < 3000 && !(widths.Count > 1 && widths[widths.Count - 2] == 5); frame++)
		{
			Scene.Frames(1);
			// Only cells added since the last frame's final cell are read.
			for(int i = player.aCells.IndexOf(last) + 1; i < player.aCells.Count; i++)
			{
				int width = ((cCell)player.aCells[i]).cellTypeInfo["CellWidth"];
				if(widths.Count == 0 || widths[widths.Count - 1] != width)
				{
					widths.Add(width);
				}
			}
			last = (cCell)player.aCells[player.aCells.Count - 1];
		}

		// The first runs of widths after the phase change must be 4, then 5, then 3.
		Assert.Equal(new int[] { 4, 5, 3 }, widths.GetRange(0, 3).ToArray());
		// The repetition limit must be taken from phase 1's setting.
		Assert.Equal(player.aPhases[1].nSamePlatfromRepetitonFwd, player.nSamePlatfromRepeatedLimitFwd);
	}
}
