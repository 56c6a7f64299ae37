using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the placeholder scene, then reads one command a line from standard input and
/// feeds it to the game as the engine would (see README.md), printing a status line after loading
/// and after each command.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene scene = Scene.Load();
		Scene.Frames(1);
		System.Console.WriteLine(Status(scene));
		string line;
		while((line = System.Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
			{
				continue;
			}
			switch(words[0])
			{
				case "play":
					if(!Shown(scene.cutscene.cutsceneMenu, "Play"))
					{
						continue;
					}
					scene.cutscene.OnPlayClick();
					break;
				case "wait":
					Scene.Frames(int.Parse(words[1]));
					break;
				case "left":
				case "right":
					Input.keyUp = words[0] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow;
					Scene.Frames(1);
					break;
				case "swipe":
					Touch touch = new Touch();
					touch.position = new Vector2(Screen.width / 2, Screen.height / 2);
					Input.touches.Add(touch);
					Scene.Frames(1);
					touch.phase = TouchPhase.Moved;
					touch.position.x += Number(words[1]);
					Input.touches.Add(touch);
					Scene.Frames(1);
					break;
				case "tilt":
					Input.acceleration = new Vector3(Number(words[1]), 0f, 0f);
					Scene.Frames(1);
					break;
				case "fire":
					Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
					Input.mouseButtonDown = 0;
					Scene.Frames(1);
					break;
				case "pause":
					if(!Shown(scene.cutscene.HUD, "pause"))
					{
						continue;
					}
					scene.pause.OnClick();
					break;
				case "continue":
					if(!Shown(scene.cutscene.gameOverMenu, "continue"))
					{
						continue;
					}
					scene.gameOver.playerHealth.ContinueGame();
					break;
				case "quit":
					scene.player.AppQuit();
					System.Console.WriteLine(Status(scene));
					return;
				default:
					System.Console.Error.WriteLine("unknown command: " + words[0]);
					continue;
			}
			System.Console.WriteLine(Status(scene));
		}
	}

	/// <summary>
	/// A button can be pressed only while the menu or HUD that holds it is shown.
	/// </summary>
	static bool Shown(GameObject holder, string button)
	{
		if(!holder.activeSelf)
		{
			System.Console.Error.WriteLine("the " + button + " button is not shown");
		}
		return holder.activeSelf;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static string F(float value)
	{
		return value.ToString("0.000", CultureInfo.InvariantCulture);
	}

	static string YesNo(bool value)
	{
		return value ? "yes" : "no";
	}

	/// <summary>
	/// One line of key=value pairs; creeps counts the live ones, and view lists the screen points
	/// of those in the player's view, where a shot would hit them.
	/// </summary>
	public static string Status(Scene scene)
	{
		CharacterScript2 player = scene.player;
		CharacterMovement motor = scene.movement;
		CharacterHealth health = scene.gameOver.playerHealth;
		int creeps = 0;
		List<string> view = new List<string>();
		foreach(cCell cell in player.aCells)
		{
			foreach(GameObject creep in cell.creepsOnIndividualCell)
			{
				if(creep != null && !creep.GetComponent<Health>().dead)
				{
					creeps++;
					Vector3 p = player.mainCamera.WorldToScreenPoint(creep.transform.position + Scene.CreepBodyCenter);
					if(p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height)
					{
						view.Add((int)p.x + "," + (int)p.y);
					}
				}
			}
		}
		return "t=" + F(Time.time) + " cell=" + player.aCells.IndexOf(motor.curPlatform) + " type=" + (motor.curPlatform != null ? motor.curPlatform.type.ToString() : "-")
			+ " lane=" + motor.nDirIdx + " x=" + F(motor.transform.position.x) + " speed=" + F(motor.SpeedFwd) + " dist=" + F(motor.fCDistance)
			+ " phase=" + player.nCurPhase + " health=" + (health != null ? health.health.ToString() : "-") + " coins=" + GameScore.coinsCollected
			+ " kills=" + GameScore.zombieKilled + " spawned=" + GameScore.zombieSpawned + " creeps=" + creeps
			+ " gameover=" + YesNo(scene.cutscene.gameOverMenu.activeSelf) + " paused=" + YesNo(GamePause.isPaused) + " view=" + string.Join(";", view);
	}
}
