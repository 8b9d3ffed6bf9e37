/*
 * Bobs the object up and down each frame by a small sine offset scaled by frame time.
 */
using UnityEngine;

public class Generator : MonoBehaviour {

	private float startHeight;
	void Start () {
		startHeight = transform.localPosition.y;
	}

	void Update () {
		Vector3 pos = transform.position;
		pos.y += 0.05f * Mathf.Sin(Time.time * 10) * Time.deltaTime;
		transform.position = pos;
	}
}
