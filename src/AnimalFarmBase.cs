/*
 * Holds an animal farm's base object and its arrow object; the two-argument constructor uses the
 * base itself as the arrow.
 */
using UnityEngine;

public class AnimalFarmBase {
	private GameObject farmBase;
	private GameObject arrowObject;

	public AnimalFarmBase(GameObject farmBase, bool hasFences) : this(farmBase, hasFences, farmBase) {
	}

	public AnimalFarmBase(GameObject farmBase, bool hasFences, GameObject arrowObject) {
		this.farmBase = farmBase;
		this.arrowObject = arrowObject;
	}

	public GameObject getFarmBase() {
		return farmBase;
	}

	public GameObject getArrowObject() {
		return arrowObject;
	}
}
