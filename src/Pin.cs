/*
 * Rotates this object about rotPoint around the world forward axis for one second after each
 * click, alternating direction between opening and closing; clicks during a swing are ignored.
 */
using UnityEngine;

public class Pin : MonoBehaviour {

	public GameObject rotPoint;

	public int speed = 1;
	/// <summary>
	/// Set to -1 to reverse both swings.
	/// </summary>
	public int direction = 1;
	public float duration = 0;

	public bool open = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(duration > 0)
		{
			if(open)
				transform.RotateAround(rotPoint.transform.position, Vector3.forward * direction, speed * Time.deltaTime);
			else
				transform.RotateAround(rotPoint.transform.position, Vector3.forward * direction * -1, speed * Time.deltaTime);
			
			duration -= Time.deltaTime;
		}
	}

	void OnMouseDown()
	{
		if(duration <= 0)
		{
			duration = 1;
			open = !open;
		}
	}
}
