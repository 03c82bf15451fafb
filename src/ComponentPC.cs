/*
 * Handles a removable PC part. Each frame it decides whether the part may be removed, counts its
 * fitted screws and sets its collider by the controller's mode. An unmount click adds one to the
 * controller's stock for this Id, then the part slides along its direction for one second and is
 * destroyed.
 */
using UnityEngine;
using System.Collections;

public class ComponentPC : MonoBehaviour 
{
	public int Id;
	public string Name;
	public string Type;
	public GameObject prefab;
	public GameController controller;
	public string category;
	public Collider col;

	public bool uninstalling = false;
	public bool canBeUninstalled = true;

	public GameObject[] screws;
	public int screwsInstalled;

	public GameObject[] subslots;
	public PowerConnector[] powerConnectors;

	public string direction = "up";
	public bool installed = false;

	public float DOAchance = 0.01f;
	public bool ok = true;

	void Start()
	{
		controller = Camera.main.GetComponent<GameController> ();
		col = GetComponent<Collider> ();
	}

	void Update()
	{
		if (ok)
		{
			canBeUninstalled = true;
			// Any subslot holding a child, meaning a part placed in it, blocks removal.
			foreach (GameObject subslot in subslots)
			{				
				if (subslot.transform.childCount != 0)
				{
					canBeUninstalled = false;
					break;
				}
			}

			foreach (PowerConnector connector in powerConnectors)
			{
				// The cable name is picked by the order number of the Slot two parents above the
				// connector, and an active cable of that name blocks removal.
				if (connector.CToC.cables.transform.Find (connector.cableNames [connector.transform.parent.transform.parent.GetComponent<Slot> ().slotOrderNumber]).gameObject.activeSelf)
				{
					canBeUninstalled = false;
					break;
				}
			}
		}

		// Installed means at least one screw point holds a child, so a part with no screws stays
		// false.
		installed = false;
		screwsInstalled = 0;
		foreach (GameObject screw in screws) 
		{
			if (screw.transform.childCount != 0) 
			{
				screwsInstalled++;
				installed = true;
			}
		}
			
		if (controller.mode == "mount" && col.enabled == true && Type != "CPU")
			col.enabled = false;
		// Whenever canBeUninstalled is false the collider is turned off, in mount mode too, so
		// even a CPU that cannot be removed is not clickable.
		if (controller.mode == "unmount" && col.enabled == false && canBeUninstalled == true)
			col.enabled = true;
		else if (canBeUninstalled == false)
			col.enabled = false;

		if (uninstalling == true)
		{
			if (direction == "up")
				transform.Translate (Vector3.up * 4 * Time.deltaTime);
			if (direction == "down")
				transform.Translate (Vector3.up * -4 * Time.deltaTime);
			if (direction == "right")
				transform.Translate (Vector3.right * 4 * Time.deltaTime);
			if (direction == "left")
				transform.Translate (Vector3.right * -4 * Time.deltaTime);
			if (direction == "front")
				transform.Translate (Vector3.forward * 4 * Time.deltaTime);
			if (direction == "back")
				transform.Translate (Vector3.forward * -4 * Time.deltaTime);
		}
	}

	void OnMouseOver()
	{
		if (Input.GetMouseButtonDown (0) && controller.mode == "unmount") 
		{
			if (gameObject != null && uninstalling == false && controller.paused == false && canBeUninstalled == true) 
			{
				// Stock is counted at the click, before the one-second slide starts.
				controller.itemQuantities [Id]++;
				uninstalling = true;
				StartCoroutine(DestroyObject());
			}
		}
	}

	IEnumerator DestroyObject()
	{
		yield return new WaitForSeconds (1);
		uninstalling = false;
		Destroy (gameObject);
	}
 }
