/*
 * Hides both fence pieces when fences under different parents touch while facing within one degree
 * of opposite directions.
 */
using UnityEngine;

public class FenceCollision : MonoBehaviour {
	private void OnCollisionEnter(Collision col) {
		if (col.transform.tag == "Fence") {
			if (col.transform.parent != transform.parent) {
				if (Mathf.Abs(Mathf.Abs(transform.rotation.eulerAngles.y - col.transform.rotation.eulerAngles.y) - 180) < 1) {
					gameObject.SetActive(false);
					col.gameObject.SetActive(false);
				}
			}
		}
	}
}
