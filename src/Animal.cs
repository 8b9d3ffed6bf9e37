/*
 * Abstract base for animal entities, all in entity order 3. The constructors chain into the
 * six-argument one, filling in 3 entities, radius 0.5, EntityActivity's default farm base and
 * movement, and distance checking on. Subclasses supply walk and pause. unlocked and buyCost are
 * static, so one value is shared by every animal type, and setBuyCost recomputes the cost from the
 * current unlocked count.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Animal : Entity {
	private static int unlocked;
	private static Number buyCost;
	private AnimalFarmBase animalFarmBase;
	private AnimalMovement animalMovement;
	private float radius;
	private bool shouldCheckDis;
	private GameObject animalPrefab;

	public Animal(string name) : this(name, 3) {
	}

	public Animal(string name, int entityAmount) : this(name, entityAmount, 0.5f) {
	}

	/// <summary>
	/// The defaults are read from EntityActivity's static fields when the constructor runs.
	/// </summary>
	public Animal(string name, int entityAmount, float radius) : this(name, entityAmount, EntityActivity.defaultAnimalFarmBase, EntityActivity.defaultAnimalMovement, radius, true) {
	}

	public Animal(string name, int entityAmount, AnimalFarmBase animalFarmBase, AnimalMovement animalMovement) : this(name, entityAmount, animalFarmBase, animalMovement, 0.5f, true) {
	}

	public Animal(string name, int entityAmount, AnimalFarmBase animalFarmBase, AnimalMovement animalMovement, float radius, bool shouldCheckDis) : base(name, getEntityOrder(), entityAmount) {
		this.animalFarmBase = animalFarmBase;
		this.animalMovement = animalMovement;
		this.radius = radius;
		this.shouldCheckDis = shouldCheckDis;
	}

	public abstract void walk(CharacterController charController, Transform transform, float speed, float walkCounter, Transform parentTransform);

	public abstract void pause(CharacterController charController, Transform transform, float speed, float pauseCounter, Transform parentTransform);

	public static int getEntityOrder() {
		return 3;
	}

	public static int getIndex() {
		return unlocked;
	}

	public static void setIndex(int index) {
		unlocked = index;
	}

	public static Number getBuyCost() {
		return buyCost;
	}

	public static void setBuyCost() {
		// Call after setIndex so the cost reflects the new unlocked count.
		buyCost = unlockCost(getEntityOrder(), unlocked);
	}

	public static List<Entity> getEntityList() {
		// ConvertAll returns a new list of the same animals typed as Entity.
		return EntityActivity.animals.ConvertAll(x => (Entity) x);
	}

	public int getAnimalFarmAmount() {
		return FarmObject.getEntityFarmAmount(this);
	}

	public override void initializeFarm(FarmObject farm) {
		base.initializeFarm(farm);
		showEntities(farm);
	}

	public AnimalFarmBase getAnimalFarmBase() {
		return animalFarmBase;
	}

	public AnimalMovement getAnimalMovement() {
		return animalMovement;
	}

	public float getGameObjectHeight() {
		// Height is the midpoint of the movement's range, e.g. 0.2 and 0.6 give 0.4.
		return (animalMovement.minHeight + animalMovement.maxHeight) / 2f;
	}

	public bool getShouldCheckDis() {
		return shouldCheckDis;
	}

	public float getMaxDistance() {
		// The radius given at construction, 0.5 by default.
		return radius;
	}

	public void setAnimalPrefab(GameObject animalPrefab) {
		this.animalPrefab = animalPrefab;
	}

	public GameObject getAnimalPrefab() {
		return animalPrefab;
	}
}
