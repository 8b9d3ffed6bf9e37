/// <summary>
/// Plain data record tying an upgrade index and an amount to a cost.
/// </summary>
public class UpgradeCentre {
	public int upgradeIndex, amount;
	public Number cost;
}
