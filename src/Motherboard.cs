/*
 * Each frame, once the cooler slot holds a child, turns a dotted CPU's paste texture into the
 * spread one and disables the CPU pin collider. With no cooler, the pin collider is enabled.
 */
using UnityEngine;

public class Motherboard : MonoBehaviour {
	public GameObject cpuSlot;
	public GameObject cpuCoolerSlot;

	public GameObject[] pciSlots;
	public GameObject[] pcieSlots;

	public GameObject cpuPin;

	void Start () 
	{

	}

	void Update () 
	{
		if (cpuCoolerSlot.transform.childCount > 0)
		{
			if (cpuSlot.transform.childCount > 0 && cpuSlot.transform.GetChild (0).GetComponent<CPU> ().thermalPasteMaterial.mainTexture == cpuSlot.transform.GetChild (0).GetComponent<CPU> ().thermalPasteDot)
				cpuSlot.transform.GetChild (0).GetComponent<CPU> ().thermalPasteMaterial.mainTexture = cpuSlot.transform.GetChild (0).GetComponent<CPU> ().thermalPasteSpread;
			cpuPin.GetComponent<Collider> ().enabled = false;
		} 
		else
		{
			cpuPin.GetComponent<Collider> ().enabled = true;
		}
	}
}
