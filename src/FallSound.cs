/*
 * Plays the attached audio only the first time a collider tagged Zombie enters this trigger.
 */
using UnityEngine;

public class FallSound : MonoBehaviour
{
	public int once;

	public void OnTriggerEnter2D(Collider2D thing)
	{
		if (thing.tag == "Zombie" && once == 0)
		{
			once = 1;
			GetComponent<AudioSource>().Play ();
		}
	}
}
