/*
 * Waits 3.5 seconds after this object starts, then loads the scene at build index 1.
 */
using System.Collections;
using UnityEngine;

public class BootScreen : MonoBehaviour
{
	public void Start()
	{
		StartCoroutine(MoveToGame());
	}

	public IEnumerator MoveToGame()
	{
		yield return new WaitForSeconds(3.5f);
		Application.LoadLevel(1);
	}
}
