/*
 * Drives the in-game HUD and end screens from the shared Globals.GameStarted value, which other
 * scripts set to 1 while playing, 2 on a loss and 3 on a level win. Update rewrites the score
 * texts every frame and, depending on that value, hides the menu items or starts one of the two
 * end-screen coroutines, each delayed by one second. The button handlers either change the value
 * or load scenes. Scene index 1 gets the best-score display, and other scenes get the menu button
 * instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InGameManager : MonoBehaviour
{
	public Text Score;
	public GameObject ScoreObj;
	public Text FinalScore;
	public GameObject FinalScoreObj;
	public Text BestScore;
	public GameObject BestScoreObj;
	public GameObject TitleImage;
	public GameObject GameOverImage;
	public GameObject ShareButton;
	public GameObject RateButton;
	public GameObject PlayButton;
	public GameObject RestartButton;
	public GameObject LevelsButton;
	public GameObject LevelsButtonEnd;
	public GameObject MenuButton;
	public Text LevelText;
	public GameObject NextLevelButton;

	/// <summary>
	/// Set to 1 by the first end-screen coroutine that gets past its delay, so the ad counter moves
	/// only once per scene load even though Update starts a coroutine on every frame of the end
	/// state.
	/// </summary>
	public int adonce;

	/// <summary>
	/// Arriving with 2 means the previous run ended here, so the reloaded scene goes straight to 1
	/// and skips the title; any other value resets to 0.
	/// </summary>
	public void Start()
	{
		if(Globals.GameStarted != 2)
			Globals.GameStarted = 0;
		if(Globals.GameStarted == 2)
			Globals.GameStarted = 1;
	}

	public void Update()
	{
		Score.text = "Distance: " + Globals.Score + "%";
		FinalScore.text = "Distance: " + Globals.Score + "%";
		// GetInt returns 0 until a best score has been saved.
		BestScore.text = "Best Distance: " + PlayerPrefs.GetInt("BestScore") + "%";

		if(Globals.GameStarted == 1)
		{
			// Without braces, only the ScoreObj line depends on this check, so the hide calls
			// below run in every scene.
			if(Application.loadedLevel == 1)
			ScoreObj.SetActive(true);
			BestScoreObj.SetActive(false);
			FinalScoreObj.SetActive(false);
			TitleImage.SetActive(false);
			GameOverImage.SetActive(false);
			PlayButton.SetActive(false);
			RateButton.SetActive(false);
			RestartButton.SetActive(false);
			ShareButton.SetActive(false);
			LevelsButton.SetActive(false);
			if(Application.loadedLevel != 1)
			MenuButton.SetActive(false);
		}

		if(Globals.GameStarted == 2)
			StartCoroutine(GameOverFunction());

		if(Globals.GameStarted == 3)
			StartCoroutine(GameOverFunctionLevelWin());
	}

	public IEnumerator GameOverFunction()
	{
		if(Application.loadedLevel == 1)
		{
		// The >= lets an equal score rewrite the same value; a best score is recorded only in
		// scene index 1.
		if(Globals.Score >= PlayerPrefs.GetInt("BestScore"))
			PlayerPrefs.SetInt("BestScore", Globals.Score);
		}

		yield return new WaitForSeconds(1);
			if(adonce == 0)
			{
				adonce = 1;
				// Every second counted end loads an interstitial: at counter 1 nothing happens,
				// and at counter 2 the ad loads and the counter goes back to 0.
				Globals.AdCounter++;
				if(Globals.AdCounter >= 2)
				{
			AdmobAd.Instance().LoadInterstitialAd();
			Globals.AdCounter = 0;
				}
			}
		ScoreObj.SetActive(false);
		if(Application.loadedLevel == 1)
		{
			BestScoreObj.SetActive(true);
			FinalScoreObj.SetActive(true);
		}
		TitleImage.SetActive(false);
		GameOverImage.SetActive(true);
		PlayButton.SetActive(false);
		RateButton.SetActive(true);
		RestartButton.SetActive(true);
		ShareButton.SetActive(true);
		LevelsButtonEnd.SetActive(true);
		if(Application.loadedLevel != 1)
		MenuButton.SetActive(true);
	}

	public void PlayButtonClick()
	{
		Globals.GameStarted = 1;
	}

	public void RestartButtonClick()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public void LoadLevelSelect()
	{
		Application.LoadLevel("LevelSelect");
	}

	/// <summary>
	/// Mirrors GameOverFunction but records no best score, shows the title with a completion
	/// message and offers the next level instead of a restart.
	/// </summary>
	public IEnumerator GameOverFunctionLevelWin()
	{
		yield return new WaitForSeconds(1);
			if(adonce == 0)
			{
				adonce = 1;
				Globals.AdCounter++;
				if(Globals.AdCounter >= 2)
				{
			AdmobAd.Instance().LoadInterstitialAd();
			Globals.AdCounter = 0;
				}
			}
		ScoreObj.SetActive(false);
		if(Application.loadedLevel == 1)
		{
			BestScoreObj.SetActive(true);
			FinalScoreObj.SetActive(true);
		}
		TitleImage.SetActive(true);
		LevelText.text = "Level Completed";
		PlayButton.SetActive(false);
		RateButton.SetActive(true);
		NextLevelButton.SetActive(true);
		ShareButton.SetActive(true);
		LevelsButtonEnd.SetActive(true);
		if(Application.loadedLevel != 1)
		MenuButton.SetActive(true);
	}

		public void ReturnToMenuScreen()
	{
		Globals.GameStarted = 0;
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Resetting to 0 before the load makes the next scene open in its pre-play state, because its
	/// Start keeps 0.
	/// </summary>
	public void NextLevelButtonPlay()
	{
		Globals.GameStarted = 0;
		Application.LoadLevel(Application.loadedLevel +1);
	}
}
