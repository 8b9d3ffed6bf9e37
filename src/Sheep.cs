/*
 * Sheep movement: it walks with a hop and a side-to-side sway of its heading, and while paused it
 * tilts on one side like the chicken.
 */
using UnityEngine;

public class Sheep : Animal {
	public Sheep(string name, int entityAmount, AnimalMovement animalMovement) : base(name, entityAmount, EntityActivity.defaultAnimalFarmBase, animalMovement) {
	}

	public override void pause(CharacterController charController, Transform transform, float speed, float pauseCounter, Transform parentTransform) {
		transform.eulerAngles = new Vector3(-Mathf.Abs(15f * Mathf.Sin(0.9f * pauseCounter)), transform.eulerAngles.y, 0f);
	}
	
	public override void walk(CharacterController charController, Transform transform, float speed, float walkCounter, Transform parentTransform) {
		charController.Move(transform.TransformDirection(Vector3.back) * speed);
		// Yaw moves by this frame's change of 12 times sin(1.5 t), so while walking the heading
		// sways within 12 degrees of the angle set by the turn step.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 12f * (Mathf.Sin(1.5f * walkCounter) - Mathf.Sin(1.5f * (walkCounter - Time.deltaTime))), transform.eulerAngles.z);
		// Height is written last, replacing what Move produced with base height plus a one-sided
		// bob.
		transform.position = new Vector3(transform.position.x, getGameObjectHeight() + Mathf.Abs(getAnimalMovement().jumpHeight * Mathf.Sin(getAnimalMovement().jumpFrequency * walkCounter)), transform.position.z);
	}
}
