using System;
using System.Linq;
using Xunit;

public class SessionTests
{
	// A player past the tutorial with one wheat farm at (2, 3), and any other saved values.
	public static Device farmer(params (string key, string value)[] saves)
	{
		Device phone = new Device();
		foreach (var (key, value) in new[] { ("shouldTutorial", "0"), ("farmAmount", "1"), ("farmsEntity0", "s:Wheat"), ("farmsEntityOrder0", "0"),
			("farmsPosition_X0", "2"), ("farmsPosition_Z0", "3") }.Concat(saves))
			phone.save(key, value);
		return phone;
	}

	// The last save as the game writes it, that many seconds ago.
	static string ago(int seconds) => "s:" + ((DateTime.Now.ToUniversalTime() - new DateTime(0).ToUniversalTime()).TotalSeconds - seconds).ToString("R", System.Globalization.CultureInfo.InvariantCulture);

	static string[] tutorial = { "wait 1", "show", "press Next", "wait 3", "show", "press Next", "wait 2", "show MainMenuButton", "press MainMenuButton", "wait 1",
		"press Build/entity0/Button", "tap 2 3", "press Yes", "wait 3", "show", "press ThirdDialog/Next", "wait 2", "show", "wait 9", "show" };

	[Fact]
	public void theTutorialLeadsANewPlayerToTheFirstFarmOnce()
	{
		using Device phone = new Device();
		string output = phone.play(tutorial);
		var screens = Device.screens(output);
		Assert.Equal("Hello there!", screens[0]["Canvas/Tutorial/FirstDialog/Title"]);
		Assert.False(screens[1].ContainsKey("Canvas/Tutorial/FirstDialog/Title"));
		Assert.Contains("Canvas/Tutorial/SecondDialog/Title", screens[1].Keys);
		Assert.Contains("Canvas/MainMenuButton active", output);
		Assert.Equal("Good job!", screens[3]["Canvas/Tutorial/ThirdDialog/Title"]);
		Assert.Equal("$2 / s", screens[3]["Canvas/MoneyDialog/ProfitText"]);
		Assert.Contains("Canvas/UpgradeHint", screens[4].Keys);
		Assert.DoesNotContain("Canvas/Tutorial/ThirdDialog/Title", screens[4].Keys);
		Assert.DoesNotContain("Canvas/UpgradeHint", screens[5].Keys);
		Assert.DoesNotContain(Device.screen(phone.play("wait 1", "show")).Keys, k => k.StartsWith("Canvas/Tutorial"));
	}

	[Fact]
	public void theNextStartRebuildsTheSameFarmsAndDecorations()
	{
		using Device phone = new Device();
		phone.save("shouldTutorial", "0");
		phone.save("money_value", "5000.0");
		phone.save("decorIndex", "1");
		string first = phone.play("wait 1", "press MainMenuButton", "wait 1", "press Build/entity0/Button", "tap 2 3", "press Yes", "wait 1",
			"press MainMenuButton", "wait 1", "press DecorationsTab", "wait 0.5", "press Decorations/decor0/Button", "tap -2 3", "press Rotate", "wait 0.5",
			"press Yes", "wait 1", "show");
		Assert.Equal("Wheat", phone.saved("farmsEntity0"));
		string second = phone.play("wait 1.1", "show", "show farm0", "show decor0");
		Assert.Equal(Device.screen(first)["Canvas/MoneyDialog/Text"], Device.screens(second)[0]["Canvas/MoneyDialog/Text"]);
		Assert.Equal("$2 / s", Device.screens(second)[0]["Canvas/MoneyDialog/ProfitText"]);
		Assert.Contains("farm0 active (2.00, 0.00, 3.00) mesh EmptyCropFarm", second);
		Assert.Contains("decor0 active (-2.00, 0.00, 3.00) mesh Decor0 angle 90", second);
	}

	[Fact]
	public void aPlayerAwayGetsTheWelcomeBackDialogAndCanDoubleTheEarnings()
	{
		using Device phone = farmer(("lastoffline", ago(3600)));
		string output = phone.play("wait 1", "show", "press Redouble", "wait 5", "show");
		var screens = Device.screens(output);
		Assert.Contains("Canvas/WelcomeBackDialog/Text: You were gone for 1 hour. \n\nYou earned $7.2K while you were gone.", output);
		Assert.False(screens[0].ContainsKey("Canvas/MoneyDialog/Text"));
		Assert.Equal("$14.5K", screens[1]["Canvas/MoneyDialog/Text"]);
		phone.away(10);
		var back = Device.screen(phone.play("wait 1", "show"));
		Assert.False(back.ContainsKey("Canvas/WelcomeBackDialog/Text"));
		Assert.StartsWith("+ 2", back["Canvas/AddMoneyDialog/Text"]);
	}

	[Theory]
	[InlineData(0, 5, "2 hours", "$14.4K")]
	[InlineData(2, 30, "12 hours", "$86.4K")]
	public void aLongAbsencePaysAtMostTheSilosOfflineHours(int silo, int hours, string gone, string earned)
	{
		using Device phone = farmer(("silloIndex", silo.ToString()), ("lastoffline", ago(hours * 3600)));
		Assert.Contains("You were gone for " + gone + ". \n\nYou earned " + earned + " while", phone.play("wait 1", "show"));
	}

	[Theory]
	[InlineData(100, "$1.2K", false)]
	[InlineData(900, "$2K", true)]
	public void boostTimeLeftAtQuitPaysDoubleWhileAwayAndGoesOnAfter(int boost, string earned, bool running)
	{
		using Device phone = farmer(("boostTimeIndex", boost.ToString()), ("lastoffline", ago(500)));
		string output = phone.play("wait 1", "show");
		Assert.Contains("You earned " + earned + " while", output);
		Assert.Equal(running, Device.screen(output).TryGetValue("Canvas/BoostIcon/Time", out string left) && left.StartsWith("6:"));
	}

	[Fact]
	public void theRateDialogAsksOnEveryFifthStartUntilRated()
	{
		using Device phone = farmer(("rateIndex", "3"));
		Assert.DoesNotContain("Canvas/RateDialog/Title", Device.screen(phone.play("wait 0.5", "show")).Keys);
		Assert.Equal("Rate this game?", Device.screen(phone.play("wait 0.5", "show", "press Later", "wait 0.5"))["Canvas/RateDialog/Title"]);
		Assert.Equal("0", phone.saved("stopShowingRateDialog"));
		phone.save("rateIndex", "4");
		string rated = phone.play("wait 0.5", "show", "press Rate", "wait 0.5");
		Assert.Contains("Canvas/RateDialog/Title", Device.screen(rated).Keys);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", rated);
		phone.save("rateIndex", "4");
		Assert.DoesNotContain("Canvas/RateDialog/Title", Device.screen(phone.play("wait 0.5", "show")).Keys);
	}

	[Fact]
	public void resettingStartsOverAsANewPlayer()
	{
		using Device phone = farmer(("money_value", "5000.0"), ("locationIndex", "2"));
		string output = phone.play("wait 1", "press More", "wait 0.5", "press ResetTab", "wait 0.5", "press ResetPage/Reset", "wait 0.5",
			"press ResetDialog/Reset", "wait 2", "show", "show farm0");
		var screen = Device.screens(output)[0];
		Assert.Equal("$150", screen["Canvas/MoneyDialog/Text"]);
		Assert.Equal("$0 / s", screen["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal("Hello there!", screen["Canvas/Tutorial/FirstDialog/Title"]);
		Assert.DoesNotContain("farm0 active", output);
		Assert.Equal("0", phone.saved("farmAmount"));
		Assert.Equal("0", phone.saved("locationIndex"));
	}
}
