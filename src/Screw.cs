/*
 * Spins a screw about its own up axis at 200 degrees per second times direction, stopping one
 * second after rotation begins.
 */
using UnityEngine;
using System.Collections;

public class Screw : MonoBehaviour {
	public bool rotating = true;
	public int direction = 1;

	void Start () 
	{

	}

	void Update () 
	{
		if (rotating == true) 
		{
			StartCoroutine (StopRotation());
			transform.RotateAround (transform.position, transform.up, Time.deltaTime * direction * 200);
		}
	}

	IEnumerator StopRotation()
	{
		yield return new WaitForSeconds (1);
		rotating = false;
	}
}
