/*
 * Checks the boost and gift ads with one level-0 Wheat farm, driving the game through
 * `Device.play` and reading its printed screens. Earnings are the money difference between two
 * shows, that is, profit per second times the seconds between them.
 */
using Xunit;

public class BoostTests
{
	/// <summary>
	/// Parses a label like "$154" as 154 with the invariant culture; a label with a K or larger
	/// suffix would not parse.
	/// </summary>
	static double dollars(string label) => double.Parse(label.TrimStart('$'), System.Globalization.CultureInfo.InvariantCulture);

	[Fact]
	public void theBoostAdDoublesProfitsWithACountdownAndOffersARestartNearTheEnd()
	{
		using Device phone = new Device().with("150.0", 0).farms(("Wheat", 0, 2, 3, 0));
		// The two shows are 2 seconds apart at a boosted $4 / s, so their money should differ by
		// $8.
		var screens = Device.screens(phone.play("wait 1.1", "press Boost", "wait 1", "show", "wait 2", "show"));
		Assert.Equal(("2x", "$4 / s"), (screens[0]["Canvas/MoneyDialog/BoostText"], screens[0]["Canvas/MoneyDialog/ProfitText"]));
		Assert.Equal("14:59", screens[0]["Canvas/BoostIcon/Time"]);
		Assert.Equal(8, dollars(screens[1]["Canvas/MoneyDialog/Text"]) - dollars(screens[0]["Canvas/MoneyDialog/Text"]));
		// A saved boost of 30 seconds puts the next start near the end of the run. There is no
		// restart offer 1 second in, there is one 4 seconds in, and pressing it brings the
		// countdown back to 14:59.
		phone.save("boostTimeIndex", "30");
		screens = Device.screens(phone.play("wait 1", "show", "wait 3", "show", "press RestartDialog", "wait 1", "show", "wait 1", "show"));
		Assert.False(screens[0].ContainsKey("Canvas/RestartDialog/Text"));
		Assert.Equal("Tap here to restart!", screens[1]["Canvas/RestartDialog/Text"]);
		Assert.Equal("14:59", screens[2]["Canvas/BoostIcon/Time"]);
		Assert.False(screens[3].ContainsKey("Canvas/RestartDialog/Text"));
	}

	[Fact]
	public void profitsAreSingleAgainWhenTheBoostRunsOut()
	{
		using Device phone = new Device().with("150.0", 0, ("boostTimeIndex", "3")).farms(("Wheat", 0, 2, 3, 0));
		// The 3 saved seconds run out during the 3-second wait; after that, 2 seconds at $2 / s
		// add $4.
		var screens = Device.screens(phone.play("wait 1.1", "show", "wait 3", "show", "wait 2", "show"));
		Assert.Equal("2x", screens[0]["Canvas/MoneyDialog/BoostText"]);
		Assert.False(screens[1].ContainsKey("Canvas/MoneyDialog/BoostText"));
		Assert.False(screens[1].ContainsKey("Canvas/BoostIcon/Time"));
		Assert.Equal("$2 / s", screens[1]["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal(4, dollars(screens[2]["Canvas/MoneyDialog/Text"]) - dollars(screens[1]["Canvas/MoneyDialog/Text"]));
	}

	[Fact]
	public void theGiftPaysItsOfferAfterTheAd()
	{
		using Device phone = new Device().with("0.0", 0).farms(("Wheat", 0, 2, 3, 0));
		var screens = Device.screens(phone.play("wait 1", "show", "press GiftButton", "wait 1", "show", "press ViewAd", "wait 1", "show"));
		double gift = dollars(screens[1]["Canvas/GiftDialog/MoneyText"]);
		Assert.Equal("+$" + gift + " gift", screens[0]["Canvas/GiftButton/Text"]);
		Assert.InRange(gift, 0.75 * 200, 6 * 200);
		// The last two screens are 1 second apart, so $2 of Wheat profit comes on top of the gift.
		Assert.Equal(dollars(screens[1]["Canvas/MoneyDialog/Text"]) + gift + 2, dollars(screens[2]["Canvas/MoneyDialog/Text"]));
		Assert.False(screens[2].ContainsKey("Canvas/GiftDialog/MoneyText"));
	}
}
