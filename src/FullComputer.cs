/*
 * Declares a component with empty Start, Update and OnMouseOver handlers.
 */
using UnityEngine;

public class FullComputer : MonoBehaviour {

	void Start () 
	{

	}

	void Update () 
	{

	}

	void OnMouseOver()
	{

	}
}
