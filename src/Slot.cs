/*
 * Receives a part chosen from the controller's inventory. A click in "mount" mode takes the
 * selected item and spends one of its quantity, then Update spawns a copy 0.6 units off along the
 * part's direction, parents it here and eases it into the slot's origin. The collider is enabled
 * only while a matching item is selected, the slot is empty and canInstall allows it. Hover shows
 * a highlight and a tooltip.
 */
using UnityEngine;

public class Slot : MonoBehaviour 
{
	public GameObject part;
	public GameObject inst;
	
	public string partType;
	
	private string text;
	
	public Vector3 finalPosition;
	
	public bool installing = false;
	
	private GameController controller;
	
	public int slotOrderNumber;

	public bool ok = true;

	public bool canInstall = true;

	// Use this for initialization
	void Start () 
	{
		controller = Camera.main.GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(transform.childCount == 0 && !ok && part == null)
				ok = true;

		// Keeps the collider off when occupied or when the selection does not match partType, so
		// clicks and hover reach only an empty, matching slot.
		if(controller.selectedItem != null && controller.selectedItem.GetComponent<ComponentPC>().Type == partType)
		{
			if(transform.childCount == 0 && GetComponent<Collider>().enabled == false && canInstall)
				GetComponent<Collider>().enabled = true;
			if(transform.childCount != 0 && GetComponent<Collider>().enabled == true)
				GetComponent<Collider>().enabled = false;
		}
		else
			GetComponent<Collider>().enabled = false;
		
		if(transform.childCount != 0 && installing)
			inst.transform.localPosition = Vector3.Lerp(inst.transform.localPosition, finalPosition, 5 * Time.deltaTime);
		if(transform.childCount != 0 && inst.transform.localPosition == finalPosition && installing)
			installing = false;



		if(part != null)
		{

			if(part.GetComponent<ComponentPC>().direction == "up")	
				inst = Instantiate(part, transform.position + transform.up * 0.6f, transform.rotation);
			if(part.GetComponent<ComponentPC>().direction == "down")	
				inst = Instantiate(part, transform.position + transform.up * -0.6f, transform.rotation);
			if(part.GetComponent<ComponentPC>().direction == "right")	
				inst = Instantiate(part, transform.position + transform.right * 0.6f, transform.rotation);
			if(part.GetComponent<ComponentPC>().direction == "left")	
				inst = Instantiate(part, transform.position + transform.right * -0.6f, transform.rotation);
			if(part.GetComponent<ComponentPC>().direction == "front")	
				inst = Instantiate(part, transform.position + transform.forward * 0.6f, transform.rotation);
			if(part.GetComponent<ComponentPC>().direction == "back")	
				inst = Instantiate(part, transform.position + transform.forward * -0.6f, transform.rotation);
			
			inst.transform.parent = transform;
			GetComponent<Renderer>().enabled = false;
			GetComponent<Collider>().enabled = false;
			installing = true;
			// Id records the inventory index of the original item.
			inst.GetComponent<ComponentPC>().Id = controller.itemsInInventory.IndexOf(part);
			finalPosition = new Vector3(0, 0, 0);
			// Clearing part makes the spawn happen once per click.
			part = null;
		}
	}
	
	void OnMouseDown()
	{
		if(controller.selectedItem != null && transform.childCount == 0 && !controller.paused && ok && controller.mode == "mount")
		{
			if(partType == controller.selectedItem.GetComponent<ComponentPC>().Type)
			{
				part = controller.selectedItem;
				// itemQuantities runs parallel to itemsInInventory; a quantity of 1 drops to 0 and
				// clears the selection, so no further copies can be placed.
				controller.itemQuantities[controller.itemsInInventory.IndexOf(part)]--;
				if(controller.itemQuantities[controller.itemsInInventory.IndexOf(part)] == 0)
					controller.selectedItem = null;
			}
		}
	}
	
	void OnMouseOver()
	{
		if(controller.selectedItem  != null && transform.childCount == 0 && !controller.paused && ok && controller.mode == "mount")
		{
			if(partType == controller.selectedItem.GetComponent<ComponentPC>().Type)
			{
				text = "Install " + partType;
				GetComponent<Renderer>().enabled = true;
			}
		}

		if(controller.mode != "mount")
		{
			GetComponent<Renderer>().enabled = false;
		}
	}
	
	void OnMouseExit()
	{
		text = null;
		GetComponent<Renderer>().enabled = false;
	}

	void OnGUI()
	{
		if(text != null)
		{
			// Input.mousePosition counts y from the bottom and GUI from the top, hence the flip.
			GUI.Box(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 150, 20), text);
		}
	}
}
