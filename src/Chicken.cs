/*
 * Chicken movement: it steps along its local back direction with a hop, and while paused it tilts
 * back and forth on one side only.
 */
using UnityEngine;

public class Chicken : Animal {
	public Chicken(string name, int entityAmount, AnimalMovement animalMovement) : base(name, entityAmount, EntityActivity.defaultAnimalFarmBase, animalMovement) {
	}

	public override void pause(CharacterController charController, Transform transform, float speed, float pauseCounter, Transform parentTransform) {
		// Pitch swings between 0 and -15 degrees, and the absolute value keeps it one-sided; one
		// swing lasts about 3.5 seconds (pi / 0.9).
		transform.eulerAngles = new Vector3(-Mathf.Abs(15f * Mathf.Sin(0.9f * pauseCounter)), transform.eulerAngles.y, 0f);
	}
	
	public override void walk(CharacterController charController, Transform transform, float speed, float walkCounter, Transform parentTransform) {
		charController.Move(transform.TransformDirection(Vector3.back) * speed);
		// Height is written after Move, so the bob replaces whatever height the controller
		// produced.
		transform.position = new Vector3(transform.position.x, getGameObjectHeight() + Mathf.Abs(getAnimalMovement().jumpHeight * Mathf.Sin(getAnimalMovement().jumpFrequency * walkCounter)), transform.position.z);
	}
}
