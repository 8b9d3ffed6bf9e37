/*
 * A tree kind of entity: order 2, three stages per farm, and one static unlock counter and price
 * shared by all trees. A tree farm shows the stage mesh at its upgradeIndex, so treeStages needs
 * an entry for every index a farm can reach.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tree : Entity {
	private static int unlocked;
	private static Number buyCost;
	public List<GameObject> treeStages = new List<GameObject>();

	public Tree(string name) : base(name, getEntityOrder(), 3) {
	}

	public static int getEntityOrder() {
		return 2;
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
		// Order 2 multiplies the price by 3² = 9 against a crop at the same unlock count.
		buyCost = unlockCost(getEntityOrder(), unlocked);
	}

	public static List<Entity> getEntityList() {
		return EntityActivity.trees.ConvertAll(x => (Entity) x);
	}

	public int getTreeFarmAmount() {
		return FarmObject.getEntityFarmAmount(this);
	}

	public override void initializeFarm(FarmObject farm) {
		base.initializeFarm(farm);
		showStage(farm, treeStages);
	}
}
