/*
 * Builds each scene's objects in code and drives the engine from typed commands. Install fills
 * Engine.Scenes with builders in build order, and Engine.Frame calls the matching builder when it
 * loads a scene, so Install must run before any load. Run turns one command into keys, messages,
 * contacts, moves, settings or frames. Status reads Globals and the live objects back as one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static System.FormattableString;

/// <summary>
/// The host's part, for the example and the tests: builds each scene's objects in code, in build order, and plays
/// the typed commands through the engine.
/// </summary>
public static class Scenes
{
	public static void Install()
	{
		// Indices follow this order: Boot is 0, Game is 1, LevelSelect is 2, and L1 to L18 take 3
		// to 20. Each call makes a new list, which drops any scenes added since the last call.
		Engine.Scenes = new List<(string Name, Action Build)> { ("Boot", Boot), ("Game", () => Course("Endless")), ("LevelSelect", LevelSelect) };
		for (int level = 1; level <= 18; level++)
		{
			// A fresh local for each pass, because the for variable is shared by the whole loop:
			// lambdas that captured level would all read 19 and build "Level 19".
			string title = "Level " + level;
			Engine.Scenes.Add(("L" + level, () => Course(title)));
		}
	}

	public static void Boot()
	{
		new GameObject("Splash").AddComponent<BootScreen>();
	}

	public static void LevelSelect()
	{
		LevelSelectManager manager = new GameObject("LevelSelectManager").AddComponent<LevelSelectManager>();
		for (int level = 1; level <= 18; level++)
		{
			GameObject button = Ui("Button" + level, true);
			button.AddComponent<Image>();
			// GetField with a name finds public fields only, so the manager must declare Button1
			// to Button18 and ButtonOn2 to ButtonOn18 as public fields.
			typeof(LevelSelectManager).GetField("Button" + level).SetValue(manager, button);
			if (level > 1)
				typeof(LevelSelectManager).GetField("ButtonOn" + level).SetValue(manager, new Sprite { name = "ButtonOn" + level });
		}
	}

	/// <summary>
	/// The course of the endless game and of every level, with its title screen shown.
	/// </summary>
	public static void Course(string title)
	{
		// The zombie starts at x 0, and the end platform and flag stand at x 40, so the tests read
		// x 30 as "Distance: 75%".
		GameObject zombie = Place("Zombie", "Zombie", 0, 0);
		zombie.AddComponent<Rigidbody2D>();
		zombie.AddComponent<AudioSource>();
		ZombieControls controls = zombie.AddComponent<ZombieControls>();
		// Read through Angle, TiltLeft gives +30 degrees and TiltRight gives −30.
		controls.target = Place("TiltLeft", "Untagged", 0, 0).transform;
		controls.target.rotation = Quaternion.Euler(0, 0, 30);
		controls.targetRight = Place("TiltRight", "Untagged", 0, 0).transform;
		controls.targetRight.rotation = Quaternion.Euler(0, 0, -30);
		controls.speed = 100;
		controls.StartPlatform = Place("StartPlatform", "Untagged", 0, 0);
		controls.EndPlatform = Place("EndPlatform", "Untagged", 40, 0);
		GameObject camera = Place("Camera", "Untagged", 0, 0);
		controls.Cam = camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow2D>().target = zombie.transform;
		Place("Ground1", "Ground", 0, -2);
		Place("Ground2", "Ground", 20, 1);
		GameObject killFloor = Place("KillFloor", "KillFloor", 20, -10);
		killFloor.AddComponent<AudioSource>();
		killFloor.AddComponent<FallSound>();
		Place("Flag", "Flag", 40, 0);
		GameObject music = new GameObject("Music") { tag = "Music" };
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicLooper>();

		InGameManager manager = new GameObject("InGameManager").AddComponent<InGameManager>();
		manager.LevelText = Label("TitleImage", true);
		manager.LevelText.text = title;
		manager.TitleImage = manager.LevelText.gameObject;
		manager.Score = Label("Score", false);
		manager.ScoreObj = manager.Score.gameObject;
		manager.FinalScore = Label("FinalScore", false);
		manager.FinalScoreObj = manager.FinalScore.gameObject;
		manager.BestScore = Label("BestScore", false);
		manager.BestScoreObj = manager.BestScore.gameObject;
		manager.GameOverImage = Ui("GameOverImage", false);
		manager.ShareButton = Ui("ShareButton", false);
		manager.RateButton = Ui("RateButton", true);
		manager.RateButton.AddComponent<Rate>();
		manager.PlayButton = Ui("PlayButton", true);
		manager.RestartButton = Ui("RestartButton", false);
		manager.LevelsButton = Ui("LevelsButton", true);
		manager.LevelsButtonEnd = Ui("LevelsButtonEnd", false);
		// Course runs after Engine.Frame has set loadedLevel to the new scene, so the menu button
		// starts hidden only in the endless Game at index 1.
		manager.MenuButton = Ui("MenuButton", Application.loadedLevel != 1);
		manager.NextLevelButton = Ui("NextLevelButton", false);
	}

	/// <summary>
	/// An object at x, y with a collider, so that the zombie can meet it.
	/// </summary>
	private static GameObject Place(string name, string tag, float x, float y)
	{
		GameObject thing = new GameObject(name) { tag = tag };
		thing.transform.position = new Vector3(x, y, 0);
		thing.AddComponent<Collider2D>();
		return thing;
	}

	private static GameObject Ui(string name, bool shown)
	{
		GameObject thing = new GameObject(name) { tag = "UI" };
		thing.SetActive(shown);
		return thing;
	}

	private static Text Label(string name, bool shown)
	{
		return Ui(name, shown).AddComponent<Text>();
	}

	public static GameObject Find(string name)
	{
		// Returns the first match, or null. A load keeps DontDestroyOnLoad objects and appends the
		// new scene's objects after them, so a kept object wins a name clash.
		return Engine.Objects.Find(thing => thing.name == name);
	}

	/// <summary>
	/// Plays one typed command: wait S, press or release left or right, send METHOD, touch NAME, move X, pref KEY VALUE.
	/// </summary>
	public static void Run(string command)
	{
		// A blank line leaves no words, so the usage line prints. The other commands read
		// words[1], and pref also reads words[2].
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject zombie = Find("Zombie");
		switch (words.FirstOrDefault())
		{
			case "wait":
				// Seconds become whole 0.02 s frames, parsed in the invariant culture: wait 3.4
				// runs 170 frames and wait 0.1 runs 5.
				for (int frame = (int)Math.Round(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) / 0.02f); frame > 0; frame--)
					Engine.Frame(0.02f);
				break;
			case "press":
				// Any word but left means the right arrow. Input forgets its keys at the end of
				// each frame, so a press counts only in the next frame that runs.
				Input.Press(words[1] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
				break;
			case "release":
				Input.Release(words[1] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
				break;
			case "send":
				// The list is copied first because a handler that creates an object adds to
				// Engine.Objects during the loop. The frame afterward lets a load a handler
				// requested take effect at once.
				foreach (GameObject thing in Engine.Objects.Where(o => o.activeSelf).ToList())
					thing.SendMessage(words[1]);
				Engine.Frame(0.02f);
				break;
			case "touch":
				GameObject other = Find(words[1]);
				// Each side gets the other's collider, and no frame runs.
				zombie.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
				other.SendMessage("OnTriggerEnter2D", zombie.GetComponent<Collider2D>());
				break;
			case "move":
				zombie.transform.position = new Vector3(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), zombie.transform.position.y, 0);
				break;
			case "pref":
				// The value is stored as a string, so GetInt on the same key still reads 0.
				PlayerPrefs.SetString(words[1], words[2]);
				break;
			default:
				Console.WriteLine("commands: wait S, press left|right, release left|right, send METHOD, touch NAME, move X, pref KEY VALUE");
				break;
		}
	}

	/// <summary>
	/// One line: scene, state, score, the shown UI with its texts and sprites, the zombie, the camera and the music.
	/// </summary>
	public static string Status()
	{
		string line = Invariant($"{Application.loadedLevelName} | GameStarted {Globals.GameStarted} | Score {Globals.Score} | shown:");
		// Lists active UI objects in list order, with each Text's words in quotes and any set
		// sprite's name in brackets.
		foreach (GameObject ui in Engine.Objects.Where(o => o.tag == "UI" && o.activeSelf))
		{
			line += " " + ui.name;
			if (ui.GetComponent<Text>() != null)
				line += " \"" + ui.GetComponent<Text>().text + "\"";
			if (ui.GetComponent<Image>()?.sprite != null)
				line += "[" + ui.GetComponent<Image>().sprite.name + "]";
		}
		GameObject zombie = Find("Zombie");
		// Only course scenes have a zombie, and each of them also has a Camera.
		if (zombie != null)
		{
			Vector2 velocity = zombie.GetComponent<Rigidbody2D>().velocity;
			line += Invariant($" | zombie ({zombie.transform.position.x:F2}, {zombie.transform.position.y:F2}) z {Angle(zombie):F1} v ({velocity.x:F2}, {velocity.y:F2})");
			Vector3 camera = Find("Camera").transform.position;
			line += Invariant($" | camera ({camera.x:F2}, {camera.y:F2})");
		}
		GameObject music = Find("Music");
		if (music != null)
			line += Invariant($" | music {music.GetComponent<AudioSource>().volume:F2}");
		return line;
	}

	/// <summary>
	/// The turn about z in degrees, counterclockwise, read off the object's up.
	/// </summary>
	public static float Angle(GameObject thing)
	{
		// up is the rotation applied to unit y. Turned 30 degrees about z it is (−0.5, 0.866), and
		// Atan2(0.5, 0.866) gives 30.
		return MathF.Atan2(-thing.transform.up.x, thing.transform.up.y) * 180 / MathF.PI;
	}
}
