/*
 * Builds the level picker from the saved LevelsUnlocked count. Start resets the shared game state
 * to 0 and swaps in the unlocked sprite for each button whose number is at or below that count.
 * Each LoadLevelN handler repeats the same check before loading scene LN, so tapping a locked
 * button does nothing. Level 1 loads without a check.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour
{
	/// <summary>
	/// Buttons are matched to levels by number; Button1 is never changed here because level 1 is
	/// always open.
	/// </summary>
	public GameObject Button1;
	public GameObject Button2;
	public GameObject Button3;
	public GameObject Button4;
	public GameObject Button5;
	public GameObject Button6;
	public GameObject Button7;
	public GameObject Button8;
	public GameObject Button9;
	public GameObject Button10;
	public GameObject Button11;
	public GameObject Button12;
	public GameObject Button13;
	public GameObject Button14;
	public GameObject Button15;
	public GameObject Button16;
	public GameObject Button17;
	public GameObject Button18;

	/// <summary>
	/// Shown on a button once its level is unlocked; there is no ButtonOn1.
	/// </summary>
	public Sprite ButtonOn2;
	public Sprite ButtonOn3;
	public Sprite ButtonOn4;
	public Sprite ButtonOn5;
	public Sprite ButtonOn6;
	public Sprite ButtonOn7;
	public Sprite ButtonOn8;
	public Sprite ButtonOn9;
	public Sprite ButtonOn10;
	public Sprite ButtonOn11;
	public Sprite ButtonOn12;
	public Sprite ButtonOn13;
	public Sprite ButtonOn14;
	public Sprite ButtonOn15;
	public Sprite ButtonOn16;
	public Sprite ButtonOn17;
	public Sprite ButtonOn18;

	public void Start()
	{
		// Cleared so that a level opened from here starts at 0, rather than skipping its title the
		// way InGameManager.Start does when it sees 2.
		Globals.GameStarted = 0;
		// GetInt returns 0 when nothing is saved, so on a first run every button from 2 upward
		// keeps its default look. For example, a stored 5 changes buttons 2 to 5 and leaves 6 to
		// 18 unchanged.
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 2)
			Button2.GetComponent<Image>().sprite = ButtonOn2;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 3)
			Button3.GetComponent<Image>().sprite = ButtonOn3;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 4)
			Button4.GetComponent<Image>().sprite = ButtonOn4;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 5)
			Button5.GetComponent<Image>().sprite = ButtonOn5;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 6)
			Button6.GetComponent<Image>().sprite = ButtonOn6;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 7)
			Button7.GetComponent<Image>().sprite = ButtonOn7;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 8)
			Button8.GetComponent<Image>().sprite = ButtonOn8;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 9)
			Button9.GetComponent<Image>().sprite = ButtonOn9;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 10)
			Button10.GetComponent<Image>().sprite = ButtonOn10;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 11)
			Button11.GetComponent<Image>().sprite = ButtonOn11;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 12)
			Button12.GetComponent<Image>().sprite = ButtonOn12;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 13)
			Button13.GetComponent<Image>().sprite = ButtonOn13;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 14)
			Button14.GetComponent<Image>().sprite = ButtonOn14;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 15)
			Button15.GetComponent<Image>().sprite = ButtonOn15;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 16)
			Button16.GetComponent<Image>().sprite = ButtonOn16;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 17)
			Button17.GetComponent<Image>().sprite = ButtonOn17;
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 18)
			Button18.GetComponent<Image>().sprite = ButtonOn18;
	}

	/// <summary>
	/// Returns to the scene at build index 1, the same target that InGameManager.ReturnToMenuScreen
	/// uses.
	/// </summary>
	public void ReturnToMenuScreen()
	{
		Globals.GameStarted = 0;
		Application.LoadLevel(1);
	}

	/// <summary>
	/// No check here, because level 1 is always playable.
	/// </summary>
	public void LoadLevel1()
	{
		Application.LoadLevel("L1");
	}

	/// <summary>
	/// Uses the same gate as the sprite swap in Start, so a button's look and whether it responds
	/// stay in step.
	/// </summary>
	public void LoadLevel2()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 2)
			Application.LoadLevel("L2");
	}

	public void LoadLevel3()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 3)
			Application.LoadLevel("L3");
	}

	public void LoadLevel4()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 4)
			Application.LoadLevel("L4");
	}

	public void LoadLevel5()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 5)
			Application.LoadLevel("L5");
	}

	public void LoadLevel6()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 6)
			Application.LoadLevel("L6");
	}

	public void LoadLevel7()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 7)
			Application.LoadLevel("L7");
	}

	public void LoadLevel8()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 8)
			Application.LoadLevel("L8");
	}

	public void LoadLevel9()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 9)
			Application.LoadLevel("L9");
	}

	public void LoadLevel10()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 10)
			Application.LoadLevel("L10");
	}

	public void LoadLevel11()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 11)
			Application.LoadLevel("L11");
	}

	public void LoadLevel12()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 12)
			Application.LoadLevel("L12");
	}

	public void LoadLevel13()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 13)
			Application.LoadLevel("L13");
	}

	public void LoadLevel14()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 14)
			Application.LoadLevel("L14");
	}

	public void LoadLevel15()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 15)
			Application.LoadLevel("L15");
	}

	public void LoadLevel16()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 16)
			Application.LoadLevel("L16");
	}

	public void LoadLevel17()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 17)
			Application.LoadLevel("L17");
	}

	/// <summary>
	/// This is the highest level, so a stored count above 18 unlocks nothing further.
	/// </summary>
	public void LoadLevel18()
	{
		if(PlayerPrefs.GetInt("LevelsUnlocked") >= 18)
			Application.LoadLevel("L18");
	}
}
