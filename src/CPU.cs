/*
 * Shows thermal paste on a CPU by swapping the texture of one material. A click in mount mode with
 * paste selected turns it from clean to a dot, and Motherboard later turns the dot into the spread
 * texture.
 */
using UnityEngine;

public class CPU : MonoBehaviour {
	public Material thermalPasteMaterial;
	public Texture2D thermalPasteClean;
	public Texture2D thermalPasteDot;
	public Texture2D thermalPasteSpread;

	public GameController ctrl;
	public Collider col;

	void Start () 
	{
		ctrl = Camera.main.GetComponent<GameController> ();
		col = transform.gameObject.GetComponent<Collider> ();
		thermalPasteMaterial.mainTexture = thermalPasteClean;
	}

	void Update () 
	{
		if (ctrl.mode == "mount" && ctrl.selectedItem != null && ctrl.selectedItem.GetComponent<ComponentPC> ().Type == "ThermalPaste")
			col.enabled = true;
	}

	void OnMouseDown()
	{
		if (ctrl.mode == "mount" && ctrl.selectedItem != null && ctrl.selectedItem.GetComponent<ComponentPC> ().Type == "ThermalPaste") {
			// Only a clean surface takes a dot, so repeat clicks change nothing.
			if (thermalPasteMaterial.mainTexture == thermalPasteClean) {
				thermalPasteMaterial.mainTexture = thermalPasteDot;
			}
		}
	}
}
