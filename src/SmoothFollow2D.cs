/*
 * Eases this object's x position toward the target's x plus 2 on every frame, leaving y and z
 * untouched, and holds still while the shared game state is 2 or 3.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour
{
	public Transform target;
	public float smoothTime;
	private Transform thisTransform;
	/// <summary>
	/// Only the x component is used; SmoothDamp carries it between frames.
	/// </summary>
	private Vector2 velocity;

	public SmoothFollow2D()
	{
		smoothTime = 0.3f;
	}

	public void Start()
	{
		thisTransform = transform;
	}

	public void Update()
	{
		if(Globals.GameStarted != 2 && Globals.GameStarted != 3)
		{
			float newX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x + 2, ref velocity.x, smoothTime);
			Vector3 position = thisTransform.position;
			position.x = newX;
			thisTransform.position = position;
		}
	}
}
