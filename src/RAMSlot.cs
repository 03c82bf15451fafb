/*
 * Ties a slot to two Pin latches: a part being assigned flips both pins once, and the slot accepts
 * or releases parts only while both pins are open.
 */
using UnityEngine;

public class RAMSlot : MonoBehaviour 
{
	public GameObject pin1;
	public GameObject pin2;
	public GameObject slot;
	public bool ok = true;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// ok limits this to one flip per assignment and resets on a later frame once part is null.
		// Slot.Update clears part in the frame it spawns the copy, so this branch relies on
		// running before Slot's Update.
		if(slot.GetComponent<Slot>().part != null && ok)
		{
			pin1.GetComponent<Pin>().duration = 1;
			pin1.GetComponent<Pin>().open = !pin1.GetComponent<Pin>().open;
			pin2.GetComponent<Pin>().duration = 1;
			pin2.GetComponent<Pin>().open = !pin2.GetComponent<Pin>().open;
			ok = false;
		}

		if(slot.GetComponent<Slot>().part == null && !ok)
		{
			ok = true;
		}

		if(!pin1.GetComponent<Pin>().open || !pin2.GetComponent<Pin>().open)
		{
			slot.GetComponent<Slot>().canInstall = false;
			if(slot.transform.childCount != 0)
			{
				slot.transform.GetChild(0).GetComponent<ComponentPC>().ok = false;
				slot.transform.GetChild(0).GetComponent<ComponentPC>().canBeUninstalled = false;
			}
		}
		else
		{
			slot.GetComponent<Slot>().canInstall = true;
			if(slot.transform.childCount != 0)
			{
				slot.transform.GetChild(0).GetComponent<ComponentPC>().ok = true;
				slot.transform.GetChild(0).GetComponent<ComponentPC>().canBeUninstalled = true;
			}
		}
	}
}
