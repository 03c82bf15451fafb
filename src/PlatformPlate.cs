/*
 * Shows the project canvas only while the mouse is over this object.
 */
using UnityEngine;

public class PlatformPlate : MonoBehaviour {
    public GameObject projectCanvas;

	void Start () 
	{

	}

	void Update () 
	{
	    
	}

    void OnMouseOver()
    {
        projectCanvas.SetActive(true);
    }

    void OnMouseExit()
    {
        projectCanvas.SetActive(false);
    }
}
