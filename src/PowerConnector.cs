/*
 * Lets a power connector be clicked only in "cabling" mode. A click either opens the cabling menu
 * and records this connector as the one being wired, or hides the cable already shown for its
 * slot. If the menu is showing and the cable is hidden, the click does nothing. The mesh acts as a
 * hover highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerConnector : MonoBehaviour 
{
	public GameController ctrl;

	public string type;

	public string[] cableNames;

	public CablesToComponents CToC;

	public bool connected = false;
	public bool displayed = false;

	// Use this for initialization
	void Start () 
	{
		ctrl = Camera.main.GetComponent<GameController>();
		CToC = Camera.main.GetComponent<CablesToComponents>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ctrl.mode != "cabling")
		{
			transform.GetComponent<Collider>().enabled = false;
		}

		else
		{
			transform.GetComponent<Collider>().enabled = true;
		}
	}

	void OnMouseDown()
	{
		// The cable is chosen by name: the Slot two parents up gives slotOrderNumber, which
		// indexes cableNames, so that array needs an entry for each slot number used.
		if(!ctrl.cablingMenuIsShowing && !CToC.cables.transform.Find(cableNames[transform.parent.transform.parent.GetComponent<Slot>().slotOrderNumber]).gameObject.activeSelf)
		{
			ctrl.ToggleCablingMenu();
			CToC.currentConnector = this.gameObject;
		}
		else if(CToC.cables.transform.Find(cableNames[transform.parent.transform.parent.GetComponent<Slot>().slotOrderNumber]).gameObject.activeSelf)
		{
			CToC.cables.transform.Find(cableNames[transform.parent.transform.parent.GetComponent<Slot>().slotOrderNumber]).gameObject.SetActive(false);
			connected = false;
		}
	}
	void OnMouseOver()
	{
		if(ctrl.mode == "cabling")
		{
			transform.GetComponent<MeshRenderer>().enabled = true;
		}
	}

	void OnMouseExit()
	{
		transform.GetComponent<MeshRenderer>().enabled = false;
	}
}
