/*
 * Checks player damage, death, continuing and pausing through CharacterHealth, GamePause and
 * values stored in PlayerPrefs. Runs start with Run.Play, some with one saved key preset, so high
 * score, coins and continue keys begin from known values. Die deals 100 damage to end a run from
 * full health, and the tests then step frames to see timed effects such as the game-over menu
 * about two seconds later.
 */
using UnityEngine;
using Xunit;

public class HealthTests
{
	[Fact]
	public void DamageTakesTheAmountOffAndAboveTheLimitResetsTheSpeedUp()
	{
		Scene scene = Run.Play();
		CharacterHealth health = scene.gameOver.playerHealth;
		// Tick 20 lifts the base speed to 0.96; a counted hit resets the timer to 0 and the speed
		// to 0.8.
		CharacterMovement.nHitTimer = 20;
		Scene.Frames(1);
		Assert.Equal(0.96f, scene.movement.SpeedFwdTmp, 3);

		health.OnDamage(10);
		Assert.Equal(90, health.health);
		// Either damage line may be chosen by the random.
		Assert.Contains(SoundManager.dialogCurrState, new DialogSoundTypes[] { DialogSoundTypes.Damage1, DialogSoundTypes.Damage2 });
		Assert.Equal(1, GameScore.hits);
		Assert.Equal(0, CharacterMovement.nHitTimer);
		Assert.Equal(0.8f, scene.movement.SpeedFwdTmp, 3);

		// Below maxHealth x fHealthLimit (80 in phase 0) a hit no longer counts.
		CharacterMovement.nHitTimer = 7;
		health.OnDamage(15);
		Assert.Equal(75, health.health);
		Assert.Equal(1, GameScore.hits);
		Assert.Equal(7, CharacterMovement.nHitTimer);

		// Negative damage does not heal, and damage while invincible is ignored: health stays at
		// 75.
		health.OnDamage(-5);
		health.invincible = true;
		health.OnDamage(5);
		Assert.Equal(75, health.health);
	}

	static void Die(Scene scene)
	{
		scene.gameOver.playerHealth.OnDamage(100);
	}

	[Fact]
	public void DeathSavesScoreAndCoinsClearsTheRunAndShowsTheMenuTwoSecondsLater()
	{
		// Saved coins start at 4, so 3 collected give 4 + 3 = 9; the expected high score of 5
		// equals the 2 kills plus 3 coins set here.
		Scene scene = Run.Play(1, "C_COINS", 4);
		Scene.Frames(210);
		Assert.True(GameScore.zombieSpawned > 0);
		GameScore.coinsCollected = 3;
		GameScore.zombieKilled = 2;

		Die(scene);

		Assert.True(scene.gameOver.playerHealth.dead);
		Assert.Equal(DialogSoundTypes.GameOver, SoundManager.dialogCurrState);
		Assert.Equal(5, PlayerPrefs.GetInt("C_HIGHSCORE"));
		Assert.Equal(9, PlayerPrefs.GetInt("C_COINS"));
		Assert.False(scene.movement.enabled);
		Assert.Equal(0f, scene.movement.SpeedFwd);
		Assert.True(scene.cutscene.EndCutSceneRef.activeSelf);
		Scene.Frames(1);
		foreach(cCell cell in scene.player.aCells)
		{
			Assert.All(cell.creepsOnIndividualCell, c => Assert.True(c == null));
		}
		Assert.False(scene.cutscene.gameOverMenu.activeSelf);
		// 1 + 70 = 71 frames, about 2 s at 35 frames a second, before the menu shows.
		Scene.Frames(70);
		Assert.True(scene.cutscene.gameOverMenu.activeSelf);
	}

	[Fact]
	public void ALowerScoreLeavesTheStoredHighScoreAlone()
	{
		// Seven kills score less than the stored 50, which must stay.
		Scene scene = Run.Play(1, "C_HIGHSCORE", 50);
		GameScore.zombieKilled = 7;
		Die(scene);
		Assert.Equal(50, PlayerPrefs.GetInt("C_HIGHSCORE"));
	}

	[Fact]
	public void ContinueWithoutAKeyRestoresNothing()
	{
		Scene scene = Run.Play();
		Scene.Frames(35);
		Die(scene);
		Scene.Frames(71);
		float distance = scene.movement.fCDistance;

		// No C_KEY is saved, so continuing must change nothing: still dead, still stopped, menu
		// still shown.
		scene.gameOver.playerHealth.ContinueGame();
		Scene.Frames(35);

		Assert.False(scene.movement.enabled);
		Assert.Equal(distance, scene.movement.fCDistance);
		Assert.True(scene.gameOver.playerHealth.dead);
		Assert.True(scene.cutscene.gameOverMenu.activeSelf);
	}

	[Fact]
	public void ContinueSpendsAKeyAndRestoresTheRun()
	{
		Scene scene = Run.Play(1, "C_KEY", 1);
		Scene.Frames(35);
		CharacterHealth health = scene.gameOver.playerHealth;
		// The limit is zeroed so its reset to nHitMax can be seen.
		health.nHitLimit = 0;
		float speed = scene.movement.SpeedFwd;
		Die(scene);
		Scene.Frames(71);
		// Pausing first checks that continuing also lifts the pause.
		scene.pause.OnClick();

		health.ContinueGame();

		Assert.Equal(0, PlayerPrefs.GetInt("C_KEY"));
		Assert.Equal(100, health.health);
		Assert.False(health.dead);
		Assert.Equal(health.nHitMax, health.nHitLimit);
		Assert.Equal(speed, scene.movement.SpeedFwd);
		Assert.False(GamePause.isPaused);
		Assert.False(scene.cutscene.gameOverMenu.activeSelf);
		Assert.False(scene.cutscene.EndCutSceneRef.activeSelf);
		float distance = scene.movement.fCDistance;
		Scene.Frames(35);
		Assert.True(scene.movement.fCDistance > distance);
	}

	[Fact]
	public void PauseStopsGameTimeUntilTheSecondClick()
	{
		Scene scene = Run.Play();
		scene.pause.OnClick();
		float time = Time.time;
		float distance = scene.movement.fCDistance;
		Scene.Frames(35);
		Assert.True(GamePause.isPaused);
		Assert.True(scene.pause.pauseMenu.activeSelf);
		// Game time stays frozen while paused, and so does the distance run.
		Assert.Equal(time, Time.time);
		Assert.Equal(distance, scene.movement.fCDistance);

		scene.pause.OnClick();
		Scene.Frames(35);
		Assert.False(scene.pause.pauseMenu.activeSelf);
		Assert.True(Time.time > time + 0.9f);
	}
}
