/*
 * Opens a store page link when this object's collider is clicked.
 */
using UnityEngine;

public class Rate : MonoBehaviour
{
	public void OnMouseDown()
	{
		Application.OpenURL ("market://details?id=com.example.zombieandpogo");	
	}
}
