/*
 * Controls the bouncing player body. Each Ground trigger cancels vertical speed and adds an upward
 * push, while KillFloor and Flag triggers set the shared Globals state. Update turns the body
 * toward one of two target rotations while left or right input is held, derives the percent of the
 * start-to-end distance covered, and eases the camera's y toward the last touched ground. The
 * keyboard arrows and the button handlers write the same RotateLeft and RotateRight flags.
 */
using System;
using UnityEngine;

public class ZombieControls : MonoBehaviour
{
	public int JumpPower;
	public int RotateLeft;
	public int RotateRight;
	public Transform target;
	public Transform targetRight;
	public float speed;
	public Camera Cam;
	public Vector3 CamPos;
	public float smoothTime;
	private Vector2 velocity;
	public GameObject StartPlatform;
	public GameObject EndPlatform;
	public float distance;
	public float ZombieDistance;
	public int Progress;
	public int Percent;

	public ZombieControls()
	{
		JumpPower = 200;
		smoothTime = 0.3f;
	}

	public void OnTriggerEnter2D(Collider2D thing)
	{
		if(thing.tag == "Ground")
		{
			// Zeroing y first means each push starts from the same vertical speed whatever the
			// fall speed was; no push is added after a win (state 3).
			Vector2 bounce = gameObject.GetComponent<Rigidbody2D>().velocity;
			bounce.y = 0;
			gameObject.GetComponent<Rigidbody2D>().velocity = bounce;
			if(Globals.GameStarted != 3)
				gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * JumpPower);
			CamPos = thing.gameObject.transform.position;
			GetComponent<AudioSource>().Play();
		}
		if(thing.tag == "KillFloor" && Globals.GameStarted != 3)
			Globals.GameStarted = 2;
		if(thing.tag == "Flag")
		{

			// Scene index 1 treats the flag as a finished run at full distance; other scenes count
			// it as a level win and stop the body.
			if(Application.loadedLevel == 1)
			{
				Globals.GameStarted = 2;
				Globals.Score = 100;
			}
			
			if(Application.loadedLevel != 1)
			{
				Globals.GameStarted = 3;
				Vector2 stopped = gameObject.GetComponent<Rigidbody2D>().velocity;
				stopped.y = 0;
				gameObject.GetComponent<Rigidbody2D>().velocity = stopped;
				stopped = gameObject.GetComponent<Rigidbody2D>().velocity;
				stopped.x = 0;
				gameObject.GetComponent<Rigidbody2D>().velocity = stopped;
				// The unlock count follows scene index minus one and only rises: finishing scene 4
				// stores 3 unless a larger count is already saved.
				if(PlayerPrefs.GetInt("LevelsUnlocked") <= Application.loadedLevel -1)
				PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel -1);
			}
		}
	}

	public void Start()
	{
		distance = Vector3.Distance(StartPlatform.transform.position, EndPlatform.transform.position);
	}

	public void Update()
	{

		if(Globals.GameStarted != 2)
		Globals.Score = Percent;
		ZombieDistance = Vector3.Distance(gameObject.transform.position, EndPlatform.transform.position);
		// Example: if start-to-end is 50 and the zombie is 20 from the end, this gives (int)40, so
		// Percent is 60.
		Progress = (int)(ZombieDistance / distance * 100);
		Percent = 100 - Progress;
		float newY = Mathf.SmoothDamp(Cam.transform.position.y, CamPos.y + 2, ref velocity.y, smoothTime);
		Vector3 camPosition = Cam.transform.position;
		camPosition.y = newY;
		Cam.transform.position = camPosition;
		if(RotateLeft == 1)
		{
			float leftStep = speed * Time.deltaTime;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, target.rotation, leftStep);
		}
		if(RotateRight == 1)
		{
			float step = speed * Time.deltaTime;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRight.rotation, step);
		}
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			RotateLeft = 1;
		}
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			RotateRight = 1;
		}
		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			RotateRight = 0;
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow))
		{
			RotateLeft = 0;
		}
	}

	/// <summary>
	/// Touch input is ignored unless the state is 1; keyboard input has no such check.
	/// </summary>
	public void LeftButtonDown()
	{
		if(Globals.GameStarted == 1)
		RotateLeft = 1;
	}

	public void RightButtonDown()
	{
		if(Globals.GameStarted == 1)
		RotateRight = 1;
	}

	public void LiftOff()
	{
		RotateLeft = 0;
		RotateRight = 0;
	}
}
