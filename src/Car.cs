using UnityEngine;

public class Car : MonoBehaviour {
	private float speed = 3f;

	//the lanes hold 13 cars 7 apart, so wrapping every 91 units keeps the gaps
	void Update() {
		Vector3 pos = transform.position + transform.forward * speed * Time.deltaTime;
		if (pos.x > 45.5f) {
			pos.x -= 91f;
		} else if (pos.x < -45.5f) {
			pos.x += 91f;
		}
		transform.position = pos;
	}
}
