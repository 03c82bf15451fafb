/*
 * Spins the rotator while on, with F8 toggling it. Holding R or F scales speed by its own size per
 * second, so speed rises or falls exponentially.
 */
using UnityEngine;

public class Fan : MonoBehaviour {
	public GameObject rotator;
	public float speed = 500f;
	public bool on = false;
	public int direction = -1;

	void Start () 
	{

	}

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.F8))
			on = !on;

		if (on == true) 
		{
			rotator.transform.Rotate (Vector3.up * Time.deltaTime * speed * direction);

			if (Input.GetKey (KeyCode.R))
				speed = speed + (speed * Time.deltaTime);
			if (Input.GetKey (KeyCode.F))
				speed = speed - (speed * Time.deltaTime);
		}
	}
}
