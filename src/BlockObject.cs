/*
 * Abstract base holding a position, index and GameObject; subclasses define deleteObject.
 */
using UnityEngine;

public abstract class BlockObject : MonoBehaviour
{
	public Vector3 position;
	public int index;
	public GameObject blockObject;

	public abstract void deleteObject();
}
