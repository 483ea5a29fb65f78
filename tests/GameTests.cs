/*
 * Plays each job of the game through the example's scene builders and typed commands, then checks
 * state, labels, saved settings and console output. xUnit builds a new instance for each test, so
 * the constructor clears the engine, the settings and Globals first. Engine, Globals, PlayerPrefs
 * and Console are shared statics, so the assembly runs the tests one at a time. The helpers look
 * objects up by name through Scenes.Find.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, played through the example's scenes with its typed commands.
/// </summary>
public partial class GameTests
{
	public GameTests()
	{
		// Destroy only queues each object. The frame then removes every queued object and drops
		// coroutines whose owner is gone.
		foreach (GameObject thing in Engine.Objects)
			UnityEngine.Object.Destroy(thing);
		Engine.Frame(0.02f);
		PlayerPrefs.DeleteAll();
		Globals.GameStarted = 0;
		Globals.Score = 0;
		Globals.AdCounter = 0;
		// A new scene list drops scenes a test appended, such as Race.
		Scenes.Install();
	}

	private static void Load(string scene)
	{
		// Two frames are needed: the first builds the scene and calls Awake on its new behaviours,
		// while Start only runs at the head of the next frame, which also runs the first Update.
		Application.LoadLevel(scene);
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
	}

	private static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Scenes.Run(command);
	}

	private static string Printed(params string[] commands)
	{
		// Captures what the commands print by swapping Console.Out, then puts the old writer back.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Run(commands);
		Console.SetOut(console);
		return output.ToString();
	}

	private static bool Shown(string name)
	{
		return Scenes.Find(name).activeSelf;
	}

	private static string Label(string name)
	{
		return Scenes.Find(name).GetComponent<Text>().text;
	}

	private static float Angle()
	{
		return Scenes.Angle(Scenes.Find("Zombie"));
	}

	private static Rigidbody2D Body()
	{
		return Scenes.Find("Zombie").GetComponent<Rigidbody2D>();
	}

	private static Vector3 Camera()
	{
		return Scenes.Find("Camera").transform.position;
	}

	[Fact]
	public void BootLoadsTheGameAfterThreeAndAHalfSeconds()
	{
		Load("Boot");
		// The switch comes after 3.4 seconds of waiting but by 3.6.
		Run("wait 3.4");
		Assert.Equal("Boot", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void PlayLeavesTheTitleForTheDistanceLabel()
	{
		Load("Game");
		Assert.Equal(0, Globals.GameStarted);
		Run("send PlayButtonClick");
		Assert.Equal(1, Globals.GameStarted);
		Assert.True(Shown("Score"));
		Assert.False(Shown("TitleImage") || Shown("PlayButton") || Shown("RateButton") || Shown("LevelsButton"));
	}

	[Fact]
	public void GroundBouncesAndKeysTilt()
	{
		Load("Game");
		Run("send PlayButtonClick");
		Body().velocity = new Vector2(1, -5);
		// The expected bounce keeps x and turns a downward 5 into an upward 4.
		Run("touch Ground2");
		Assert.Equal(1, Body().velocity.x);
		Assert.Equal(4, Body().velocity.y, 3);
		Assert.True(Scenes.Find("Zombie").GetComponent<AudioSource>().isPlaying);
		Run("wait 2");
		Assert.Equal(3, Camera().y, 1);

		// The last frame lets the release register. A partial tilt reads between 1 and 29 degrees,
		// short of TiltLeft's 30.
		Run("press left", "wait 0.1", "release left", "wait 0.02");
		Assert.InRange(Angle(), 1, 29);
		float tilted = Angle();
		Run("send RightButtonDown", "wait 0.1", "send LiftOff");
		Assert.True(Angle() < tilted);
	}

	[Fact]
	public void DistanceIsTheShareOfTheCourseCovered()
	{
		Load("Game");
		Run("send PlayButtonClick", "move 30", "wait 0.1");
		// The zombie has covered 30 of the 40 units from start to end.
		Assert.Equal("Distance: 75%", Label("Score"));
	}

	[Fact]
	public void KillFloorEndsTheRunAndRestartPlaysAgain()
	{
		Load("Game");
		Run("send PlayButtonClick", "move 20", "wait 0.1", "touch KillFloor");
		Assert.Equal(2, Globals.GameStarted);
		// The end screen appears between 0.9 and 1.1 seconds after the fall.
		Run("wait 0.9");
		Assert.False(Shown("GameOverImage"));
		Run("wait 0.2");
		Assert.True(Shown("GameOverImage") && Shown("RestartButton"));
		Assert.Equal("Distance: 50%", Label("FinalScore"));
		Assert.Equal("Best Distance: 50%", Label("BestScore"));
		Assert.Equal(50, PlayerPrefs.GetInt("BestScore"));

		Run("send RestartButtonClick", "wait 0.02");
		Assert.Equal(1, Globals.GameStarted);
		// In the endless game, reaching the flag ends the run as state 2 with a full 100, not as a
		// win.
		Run("move 40", "touch Flag");
		Assert.Equal(2, Globals.GameStarted);
		Assert.Equal(100, Globals.Score);
	}

	[Fact]
	public void FlagWinsALevelAndNextLoadsTheNext()
	{
		Load("L1");
		Run("send PlayButtonClick", "move 40");
		Body().velocity = new Vector2(3, -2);
		Run("touch Flag");
		Assert.Equal(3, Globals.GameStarted);
		// Winning a level stops the zombie and, with no save, unlocks level 2.
		Assert.Equal(0, Body().velocity.x);
		Assert.Equal(0, Body().velocity.y);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
		Run("wait 1.1");
		Assert.Equal("Level Completed", Label("TitleImage"));
		Assert.True(Shown("NextLevelButton"));
		Run("send NextLevelButtonPlay");
		Assert.Equal("L2", Application.loadedLevelName);
		Run("send ReturnToMenuScreen", "wait 0.02");
		// Index 1 is the endless Game scene.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, Globals.GameStarted);
		Assert.True(Shown("TitleImage"));
	}

	[Fact]
	public void EverySecondGameEndRequestsAnInterstitial()
	{
		Load("Game");
		Assert.DoesNotContain("interstitial", Printed("send PlayButtonClick", "touch KillFloor", "wait 1.1"));
		string second = Printed("send RestartButtonClick", "wait 0.02", "touch KillFloor", "wait 1.1");
		// Only the second game end prints the request line.
		Assert.Single(second.Split('\n'), line => line.Contains("interstitial"));
	}

	[Fact]
	public void LevelSelectOpensOnlyUnlockedLevels()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		Load("LevelSelect");
		Assert.Equal("ButtonOn2", Scenes.Find("Button2").GetComponent<Image>().sprite.name);
		Assert.Equal("ButtonOn3", Scenes.Find("Button3").GetComponent<Image>().sprite.name);
		Assert.Null(Scenes.Find("Button4").GetComponent<Image>().sprite);
		// Level 4 is locked, so the scene stays. The frame that send runs lets L3 load at once.
		Run("send LoadLevel4");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Run("send LoadLevel3");
		Assert.Equal("L3", Application.loadedLevelName);
	}

	[Fact]
	public void CameraFollowsWhilePlayingAndHoldsAfterGameOver()
	{
		Load("Game");
		Run("send PlayButtonClick", "move 10", "wait 3");
		Assert.Equal(12, Camera().x, 1);
		float held = Camera().x;
		Run("touch KillFloor", "move 30", "wait 1");
		Assert.Equal(held, Camera().x);
	}

	[Fact]
	public void OneMusicLastsAndFollowsTheSetting()
	{
		Load("Game");
		GameObject music = Scenes.Find("Music");
		Load("L1");
		Run("wait 0.1");
		// After the load only the first music object remains, and Race, which builds nothing, ends
		// up with none.
		Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("Music"));
		Run("pref Music Off", "wait 0.02");
		Assert.Equal(0, music.GetComponent<AudioSource>().volume);
		Run("pref Music On", "wait 0.02");
		Assert.Equal(0.6f, music.GetComponent<AudioSource>().volume);
		Engine.Scenes.Add(("Race", () => { }));
		Load("Race");
		Run("wait 0.1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Music"));
	}

	[Fact]
	public void FallSoundPlaysOnTheZombiesFirstEntryOnly()
	{
		Load("Game");
		GameObject killFloor = Scenes.Find("KillFloor");
		AudioSource sound = killFloor.GetComponent<AudioSource>();
		// A contact from anything but the zombie plays nothing.
		killFloor.SendMessage("OnTriggerEnter2D", Scenes.Find("Ground1").GetComponent<Collider2D>());
		Assert.False(sound.isPlaying);
		Run("touch KillFloor");
		Assert.True(sound.isPlaying);
		sound.isPlaying = false;
		Run("touch KillFloor");
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		Load("Game");
		// The rate button's message opens the store page through Application.OpenURL, which prints
		// it.
		Assert.Contains("market://details?id=com.example.zombieandpogo", Printed("send OnMouseDown"));
	}
}
