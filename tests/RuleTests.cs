/*
 * Checks the side rules of the same jobs: a won state that later contacts leave alone, which
 * scenes may set the best distance, counts and unlocks that never go backward, and the defaults
 * when no save or setting exists. These tests share GameTests' helpers and reset.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules beside each job's main path.
/// </summary>
public partial class GameTests
{
	[Fact]
	public void AWonLevelStaysWon()
	{
		Load("L1");
		// Touching the kill floor after the flag leaves state 3, and the ground gives no bounce.
		Run("send PlayButtonClick", "move 40", "touch Flag", "touch KillFloor");
		Assert.Equal(3, Globals.GameStarted);
		Body().velocity = new Vector2(0, 0);
		Run("touch Ground1");
		Assert.Equal(0, Body().velocity.y);
		float held = Camera().x;
		Run("move 10", "wait 1");
		Assert.Equal(held, Camera().x);
	}

	[Fact]
	public void BestDistanceKeepsTheEndlessBest()
	{
		PlayerPrefs.SetInt("BestScore", 60);
		Load("Game");
		Run("send PlayButtonClick", "move 20", "wait 0.1", "touch KillFloor", "wait 1.1");
		Assert.Equal(60, PlayerPrefs.GetInt("BestScore"));
		Load("L1");
		// Level 1's 75% does not replace the endless best, and the endless 50 loses to 60.
		Run("send PlayButtonClick", "move 30", "wait 0.1", "touch KillFloor", "wait 1.1");
		Assert.Equal(60, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void AnEndScreenCountsOnceTowardTheAd()
	{
		Load("Game");
		// Waiting well past the end screen still counts only one game end.
		Assert.DoesNotContain("interstitial", Printed("send PlayButtonClick", "touch KillFloor", "wait 3"));
		Assert.Equal(1, Globals.AdCounter);
	}

	[Fact]
	public void WinningOnlyRaisesTheUnlockedLevels()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		Load("L1");
		Run("send PlayButtonClick", "touch Flag");
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void WithNoSaveOnlyLevelOneOpens()
	{
		Load("LevelSelect");
		Run("send LoadLevel2");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		// With no save, GetInt reads 0 and only level 1 opens.
		Run("send LoadLevel1");
		Assert.Equal("L1", Application.loadedLevelName);
	}

	[Fact]
	public void WithNoMusicSettingTheVolumeStays()
	{
		Load("Game");
		Scenes.Find("Music").GetComponent<AudioSource>().volume = 0.3f;
		Run("wait 0.1");
		Assert.Equal(0.3f, Scenes.Find("Music").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void ArrowKeysTurnAtTheTitleButButtonsDoNot()
	{
		Load("Game");
		Run("send LeftButtonDown", "send RightButtonDown", "wait 0.1");
		Assert.Equal(0, Angle(), 3);
		Run("press left", "wait 0.1");
		Assert.True(Angle() > 0);
		Run("press right", "wait 0.02", "send LiftOff");
		ZombieControls controls = Scenes.Find("Zombie").GetComponent<ZombieControls>();
		// After LiftOff, both turn values read 0.
		Assert.Equal(0, controls.RotateLeft + controls.RotateRight);
	}
}
