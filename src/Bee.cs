/*
 * Bee flight: instead of stepping forward, it circles its parent's position while bobbing, and it
 * does nothing while paused.
 */
using UnityEngine;

public class Bee : Animal {
	public Bee(string name, int entityAmount, AnimalFarmBase animalFarmBase, AnimalMovement animalMovement) : base(name, entityAmount, animalFarmBase, animalMovement, 5f, false) {
	}
	
	public override void pause(CharacterController characterController, Transform transform, float speed, float pauseCounter, Transform parentTransform) {
		//animal doesn't pause
	}
	
	public override void walk(CharacterController charController, Transform transform, float speed, float walkCounter, Transform parentTransform) {
		// The step is multiplied by 1000 and used as degrees per frame around the downward axis;
		// for example, speed 50 at 0.02 s per frame gives 0.01, which becomes 10 degrees.
		transform.RotateAround(parentTransform.position, Vector3.down, speed * 1000f);
		// The absolute sine keeps the bee at or above its base height, peaking at jumpHeight above
		// it.
		transform.position = new Vector3(transform.position.x, getGameObjectHeight() + Mathf.Abs(getAnimalMovement().jumpHeight * Mathf.Sin(getAnimalMovement().jumpFrequency * walkCounter)), transform.position.z);
	}
}
