/*
 * A crop kind of entity: order 0, four plants per farm, and one static unlock counter and unlock
 * price shared by every crop; a crop farm refreshes its profit and upgrade cost, then shows its
 * plants.
 */
using System.Collections.Generic;
using UnityEngine;

public class Crop : Entity {
	private static int unlocked;
	private static Number buyCost;
	public GameObject cropPrefab;

	public Crop(string name) : base(name, getEntityOrder(), 4) {
	}

	public static int getEntityOrder() {
		return 0;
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
		// With order 0 the 3^order factor of unlockCost is 1, so only the unlock count moves the
		// price.
		buyCost = unlockCost(getEntityOrder(), unlocked);
	}

	public static List<Entity> getEntityList() {
		return EntityActivity.crops.ConvertAll(x => (Entity) x);
	}

	public int getCropFarmAmount() {
		return FarmObject.getEntityFarmAmount(this);
	}

	public override void initializeFarm(FarmObject farm) {
		base.initializeFarm(farm);
		showEntities(farm);
	}
}
