/*
 * Turkey movement: it walks and hops like the chicken, but while paused it tilts further.
 */
using UnityEngine;

public class Turkey : Animal {
	public Turkey(string name, int entityAmount, AnimalMovement animalMovement): base(name, entityAmount, EntityActivity.defaultAnimalFarmBase, animalMovement) {
	}

	public override void pause(CharacterController charController, Transform transform, float speed, float pauseCounter, Transform parentTransform) {
		// This is the deepest pause tilt of the set: up to 20 degrees and one-sided, with the same
		// period of about 3.5 seconds as the chicken.
		transform.eulerAngles = new Vector3(-Mathf.Abs(20f * Mathf.Sin(0.9f * pauseCounter)), transform.eulerAngles.y, 0f);
	}
	
	public override void walk(CharacterController charController, Transform transform, float speed, float walkCounter, Transform parentTransform) {
		charController.Move(transform.TransformDirection(Vector3.back) * speed);
		// The bob uses the absolute sine, so the turkey only rises above base height, by at most
		// jumpHeight.
		transform.position = new Vector3(transform.position.x, getGameObjectHeight() + Mathf.Abs(getAnimalMovement().jumpHeight * Mathf.Sin(getAnimalMovement().jumpFrequency * walkCounter)), transform.position.z);
	}
}
