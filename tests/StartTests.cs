/*
 * Checks a fresh device's starting money, zero profit, tutorial and boost texts, and that money
 * grows once per second by the summed farm profits.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void aNewPlayerSeesTheTranslatedTutorialAndStartingMoney()
	{
		using Device phone = new Device();
		var screen = Device.screen(phone.play("wait 1", "show"));
		Assert.Equal("$150", screen["Canvas/MoneyDialog/Text"]);
		Assert.Equal("$0 / s", screen["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal("Hello there!", screen["Canvas/Tutorial/FirstDialog/Title"]);
		Assert.Equal("2x for 30 minutes", screen["Canvas/Boost/Text"]);
	}

	[Fact]
	public void moneyGrowsEachSecondByTheFarmsProfitsTimesTheLocationMultiplier()
	{
		using Device phone = new Device().with("100.0", 0, ("locationIndex", "1")).farms(("Wheat", 0, 2, 3, 0), ("Wheat", 0, 4, 3, 0));
		var screens = Device.screens(phone.play("wait 1.1", "show", "wait 2", "show"));
		// After 1.1 s one tick of $6 has been added to 100, giving $106; two more seconds add 2 ×
		// 6, giving $118.
		Assert.Equal("$6 / s", screens[0]["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal("$106", screens[0]["Canvas/MoneyDialog/Text"]);
		Assert.Equal("$118", screens[1]["Canvas/MoneyDialog/Text"]);
	}
}
