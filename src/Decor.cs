/*
 * A decoration's placing price rises geometrically with its index from two loaded values, and the
 * next unlock price reuses that curve at MainActivity.decorIndex.
 */
using UnityEngine;

public class Decor {
	public string name;
	public int index;
	public GameObject decorPrefab;

	public Decor(string name) {
		this.name = name;
	}

	public Number cost {
		get { return getCost(index); }
	}

	/// <summary>
	/// Index 2 costs the start value times the multiplier squared.
	/// </summary>
	private static Number getCost(int index) {
		Number startValue = Number.convertToNumber(ValuesLoader.getValue("decor_cost_start_value"));
		return startValue.multiply(Number.pow(ValuesLoader.getValue("decor_cost_multiplier"), index));
	}

	//unlocking the next decoration costs a multiple of what placing it costs
	public static void setBuyCost() {
		MainActivity.buyDecorCost = getCost(MainActivity.decorIndex).multiply(ValuesLoader.getValue("decor_buy_cost_factor"));
	}
}
