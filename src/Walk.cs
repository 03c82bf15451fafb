/*
 * Walks along the camera's forward and right axes at 5 units per second per input axis; holding
 * left Shift sets height 1, else 2.
 */
using UnityEngine;

public class Walk : MonoBehaviour {
	public Transform cam;
	CharacterController controller;

	void Start ()
	{

	}

	void Update ()
	{
		controller = GetComponent<CharacterController>();
		controller.SimpleMove (cam.forward * Input.GetAxis ("Vertical") * 5 + cam.right * Input.GetAxis ("Horizontal") * 5);

		if (Input.GetKey (KeyCode.LeftShift))
			controller.height = 1f;
		else
			controller.height = 2f;
	}
}
