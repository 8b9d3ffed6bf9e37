/*
 * Fallback animal with the same walk and hop as the farm animals, but a pause that rocks its pitch
 * both ways. Several constructors pass only part of their arguments to the Animal base.
 */
using UnityEngine;

public class DefaultAnimal : Animal {
	public DefaultAnimal(string name) : base(name) {
	}
	
	public DefaultAnimal(string name, int entityAmount) : base(name, entityAmount) {
	}

	public DefaultAnimal(string name, int entityAmount, AnimalFarmBase animalFarmBase) : base(name, entityAmount) {
	}

	public DefaultAnimal(string name, int entityAmount, float radius) : base(name, entityAmount, radius) {
	}

	public DefaultAnimal(string name, int entityAmount, AnimalFarmBase animalFarmBase, AnimalMovement animalMovement) : base(name, entityAmount, animalFarmBase, animalMovement) {
	}

	public override void pause(CharacterController characterController, Transform transform, float speed, float pauseCounter, Transform tranformParent) {
		// Unlike the other animals, the pitch here is signed, rocking between +8 and -8 degrees
		// with a full cycle of about 7 seconds (2 pi / 0.9).
		transform.eulerAngles = new Vector3(8f * Mathf.Sin(0.9f * pauseCounter), transform.eulerAngles.y, 0f);
	}
	
	public override void walk(CharacterController charController, Transform transform, float speed, float walkCounter, Transform tranformParent) {
		// Moving through the CharacterController applies its collision handling to the step along
		// the transform's local back direction.
		charController.Move(transform.TransformDirection(Vector3.back) * speed);
		// The bob takes the absolute sine, so the animal only rises above base height, by at most
		// jumpHeight.
		transform.position = new Vector3(transform.position.x, getGameObjectHeight() + Mathf.Abs(getAnimalMovement().jumpHeight * Mathf.Sin(getAnimalMovement().jumpFrequency * walkCounter)), transform.position.z);
	}
}
