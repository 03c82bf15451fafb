/*
 * Drives the AssemblyPlatform two parents above this button. While hovered the button turns green,
 * and pressing the mouse starts the platform rotating in this button's direction. Releasing the
 * mouse or leaving the button stops it, and leaving also restores white.
 */
using UnityEngine;

public class PlatformButton : MonoBehaviour {
	public AssemblyPlatform platform;
	public GameController ctrl;

    public int direction;

	void Start () 
	{
		platform = transform.parent.transform.parent.GetComponent<AssemblyPlatform> ();
		ctrl = Camera.main.GetComponent<GameController> ();
	}

	void Update () 
	{
	
	}

	void OnMouseOver()
	{
		gameObject.GetComponent<Renderer> ().material.color = Color.green;

		if (Input.GetMouseButtonDown (0)) 
		{
            platform.rotating = true;
            platform.direction = direction;
        }

        if (Input.GetMouseButtonUp(0))
        {
            platform.rotating = false;
        }
    }

	void OnMouseExit()
	{
		gameObject.GetComponent<Renderer> ().material.color = Color.white;
        platform.rotating = false;
    }
}
