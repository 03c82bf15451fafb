/*
 * Spins at 45 degrees a second while rotating; direction sets the sense.
 */
using UnityEngine;

public class AssemblyPlatform : MonoBehaviour {
	public bool rotating = false;
	public int direction = 1;

	void Update () 
	{
		if (rotating == true)
			transform.Rotate (Vector3.up * Time.deltaTime * 45 * direction);
	}
}
