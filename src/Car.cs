using UnityEngine;

public class Car : MonoBehaviour {
	private float speed = 3f;

	//the lanes hold 13 cars 7 apart between x = -46 and 39, so wrapping every 91 units between -49 and 42 keeps the gaps
	void Update() {
		Vector3 pos = transform.position + transform.forward * speed * Time.deltaTime;
		if (pos.x > 42f) {
			pos.x -= 91f;
		} else if (pos.x < -49f) {
			pos.x += 91f;
		}
		transform.position = pos;
	}
}
