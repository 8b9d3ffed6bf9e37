/*
 * Represents one placed farm block tied to an entity, holding its upgrade level, profit and next
 * upgrade cost. An upgrade charges money, raises upgradeIndex, recomputes profit and cost,
 * refreshes global totals and the dialog, then reveals the next visual stage. The cost grows with
 * the number of farms holding the same entity. Deleting a farm recalculates global indices, farm
 * cost and totals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class FarmObject : BlockObject {
	//farm object's properties
	public int upgradeIndex;
	public Number profit, upgradeCost;
	public Entity entity;
	
	private void Start() {
		initiateFarm();
	}

	public void initiateFarm() {
		entity.initializeFarm(this);
	}
	
	public void upgradeFarm() {
		// While a button scale animation is running, a tap is ignored with no upgrade and no
		// shake.
		if (!UIActivity.scalingButton) {
			// upgradeIndex stops at entityAmount - 1: with 4, levels 0 to 3 allow three upgrades.
			if (upgradeIndex < entity.entityAmount - 1 && MainActivity.money.isGreaterOrEqualTo(upgradeCost)) {
				UIActivity.Instance.playClickSound();
				StartCoroutine(UIActivity.scaleButton(EventSystem.current.currentSelectedGameObject));
				
				MainActivity.Instance.subtractMoney(upgradeCost);
				
				// Increment first, because setProfit and setUpgradeCost both read the new level.
				upgradeIndex++;
				setProfit();
				setUpgradeCost();
				
				//increment total profits per second
				MainActivity.setTotalProfitsPerSecond();

				ObjectDialog.Instance.setProfitsText();
				ObjectDialog.Instance.setButtonText();
				ObjectDialog.Instance.setCropData();
				
				//crop
				if (entity is Crop) {
					// The prefab needs children named entity1, entity2 and so on, one revealed per
					// level.
					GameObject child = transform.Find("entity" + upgradeIndex).gameObject;
					child.SetActive(true);
					StartCoroutine(MainActivity.Instance.scaleGameObject(child.transform));
				}
				//tree
				else if (entity is Tree) {
					Tree tree = (Tree) entity;
					gameObject.GetComponent<MeshFilter>().mesh = tree.treeStages[upgradeIndex].GetComponent<MeshFilter>().sharedMesh;
					gameObject.GetComponent<MeshRenderer>().materials = tree.treeStages[upgradeIndex].GetComponent<MeshRenderer>().sharedMaterials;
					StartCoroutine(MainActivity.Instance.scaleGameObject(gameObject.transform));
				}
				//bush
				else if (entity is Bush) {
					Bush bush = (Bush) entity;
					gameObject.GetComponent<MeshFilter>().mesh = bush.bushStages[upgradeIndex].GetComponent<MeshFilter>().sharedMesh;
					gameObject.GetComponent<MeshRenderer>().materials = bush.bushStages[upgradeIndex].GetComponent<MeshRenderer>().sharedMaterials;
					StartCoroutine(MainActivity.Instance.scaleGameObject(gameObject.transform));
				}
				//animal
				else if (entity is Animal) {
					GameObject child = transform.Find("entity" + upgradeIndex).gameObject;
					child.SetActive(true);
					child.GetComponent<AnimalController>().begin();
				}
				
			}else {
				StartCoroutine(UIActivity.shakeButton(EventSystem.current.currentSelectedGameObject));
			}
		}
	}
	
	public void setProfit() {
		// At level 2 the farm earns three times the entity's base profit.
		profit = entity.profit.multiply(upgradeIndex + 1);
	}

	public static int getEntityFarmAmount(Entity entity) {
		int count = 0;
		
		//count how many farms contains the entity already
		foreach (FarmObject farm in MainActivity.farmObjects) {
			if (farm.entity.name == entity.name) {
				count++;
			}
		}

		return count;
	}
	
	public void setUpgradeCost() {
		// Index 2 gives 50 × 5 = 250. For order 1 and index 2, the level factor below is
		// 5^upgradeIndex.
		Number startValue = Number.convertToNumber(50 * (2 * entity.index + 1));
		Number indexMultiplier = Number.pow(entity.entityOrder + 2 + entity.index, upgradeIndex);									//exponential increase on upgrade exponential depending of entity index
		Number entityMultiplier = Number.pow(3,entity.entityOrder);

		//if there's a farm with the same entity, increase the upgrade cost
		upgradeCost = startValue.multiply(indexMultiplier).multiply(getEntityFarmAmount(entity)).multiply(entityMultiplier);
	}
	
	//override to add things to the farm's object
	public override void deleteObject() {
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so the bookkeeping after it still runs.
		MainActivity.farmObjects.Remove(this);
		UIActivity.Instance.onFarmMenuExitClick();
		MainActivity.setAllFarmIndexs();
		MainActivity.setFarmCost();
		MainActivity.setTotalProfitsPerSecond();
		MainActivity.setTotalProfitsPerSecondText();
	}
	
	public bool isUpgradable() {
		bool answer = true;
		// Mirrors upgradeFarm's check, so equal money still counts as affordable.
		if (upgradeCost.isGreaterThen(MainActivity.money) || upgradeIndex == entity.entityAmount - 1) {
			//cant upgrade
			answer = false;
		}
		return answer;
	}
	
	public void upgradableAction() {
		if (entity is Crop) {
			foreach (Transform child in transform) {
				StartCoroutine(MainActivity.Instance.scaleGameObject(child));
			}
		}else if (entity is Bush) {
			StartCoroutine(MainActivity.Instance.scaleGameObject(transform));
		}else if (entity is Tree) {
			StartCoroutine(MainActivity.Instance.scaleGameObject(transform));
		}else if (entity is Animal) {
			StartCoroutine(MainActivity.Instance.scaleGameObjectUp(transform));
		}
	}
}
