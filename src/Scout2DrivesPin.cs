/*
 * A clickable latch that, for one second per click, turns about rotPoint around the world up axis
 * and slides the plastic piece along its right axis at 0.04 units per second, reversing on each
 * click. Its open state gates the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scout2DrivesPin : MonoBehaviour {

	public GameObject rotPoint;
	public GameObject plastic;
	
	public Slot slot;

	public int speed = 1;
	public int direction = 1;
	public float duration = 0;
	
	public bool open = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		slot.canInstall = open;

		if(slot.transform.childCount > 0)
		{
			slot.transform.GetChild(0).GetComponent<ComponentPC>().ok = open;
			slot.transform.GetChild(0).GetComponent<ComponentPC>().canBeUninstalled = open;
		}
		
		// Uses >= 0, so a duration of exactly 0, such as the starting value, still moves one
		// frame.
		if(duration >= 0)
		{
			if(open)
			{
				transform.RotateAround(rotPoint.transform.position, Vector3.up * direction, speed * Time.deltaTime);
				plastic.transform.Translate(Vector3.right * Time.deltaTime * 0.04f);
			}
			else
			{
				transform.RotateAround(rotPoint.transform.position, Vector3.up * direction * -1, speed * Time.deltaTime);
				plastic.transform.Translate(Vector3.right * Time.deltaTime * -0.04f);
			}
			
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
