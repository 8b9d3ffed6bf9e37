/*
 * A component that only stores an integer index on its object.
 */
using UnityEngine;

public class ListItem : MonoBehaviour {
	public int index;
}
