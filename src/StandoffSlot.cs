/*
 * Holds a list of type names; it has no behavior of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class StandoffSlot : MonoBehaviour 
{
	public List<string> types;
}
