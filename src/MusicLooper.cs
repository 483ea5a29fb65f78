/*
 * Keeps one music player alive across scene loads, sets its volume each frame from the saved Music
 * setting, and removes the player in the scene named Race.
 */
using UnityEngine;

public class MusicLooper : MonoBehaviour
{
	public void Awake()
	{
		if(GameObject.FindGameObjectsWithTag("Music").Length > 1)
		{
			Destroy(gameObject);
		}
		
		if(Application.loadedLevelName != "Race")
		{
			DontDestroyOnLoad(transform.gameObject);
		}
	}

	public void Update()
	{
		// Any stored value other than Off or On leaves the volume unchanged.
		if(PlayerPrefs.GetString("Music") == "Off")
			GetComponent<AudioSource>().volume = 0;
		if(PlayerPrefs.GetString("Music") == "On")
			GetComponent<AudioSource>().volume = 0.6f;
		if(Application.loadedLevelName == "Race")
			Destroy(gameObject);
	}
}
