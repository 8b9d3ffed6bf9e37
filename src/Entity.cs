using System.Collections.Generic;
using UnityEngine;

public abstract class Entity {
	public string name;
	public int index, entityOrder, entityAmount, upgradeIndex;
	public Number profit, upgradeCost, farmCost;

	protected Entity(string name, int entityOrder, int entityAmount) {
		this.name = name;
		this.entityOrder = entityOrder;
		this.entityAmount = entityAmount;
	}

	public virtual void initializeFarm(FarmObject farm) {
		farm.setProfit();
		farm.setUpgradeCost();
	}

	//crop plants and pen animals: entity0 up to the farm's upgrade index are shown
	protected void showEntities(FarmObject farm) {
		for (int i = 0; i < entityAmount; i++) {
			farm.transform.Find("entity" + i).gameObject.SetActive(i <= farm.upgradeIndex);
		}
	}

	//trees and bushes: the farm wears the mesh of its stage
	protected static void showStage(FarmObject farm, List<GameObject> stages) {
		GameObject stage = stages[farm.upgradeIndex];
		farm.GetComponent<MeshFilter>().mesh = stage.GetComponent<MeshFilter>().sharedMesh;
		farm.GetComponent<MeshRenderer>().materials = stage.GetComponent<MeshRenderer>().sharedMaterials;
	}

	//cost of unlocking the entity at this index of this kind
	protected static Number unlockCost(int order, int index) {
		Number startValue = Number.convertToNumber(ValuesLoader.getValue("entity_buy_cost_start_value"));
		return startValue.multiply(Number.pow(ValuesLoader.getValue("entity_buy_cost_multiplier"), index)).multiply(Number.pow(3, order));
	}
}
