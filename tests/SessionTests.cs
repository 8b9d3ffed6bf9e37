/*
 * Covers what a start of the game does with the saved state: the tutorial for a new player,
 * rebuilding farms and decorations, offline earnings and their caps, boost time spent while away,
 * the rate prompt and a full reset. Each test prepares PlayerPrefs through `Device`, often starts
 * the game more than once, and between starts edits saved values such as lastoffline or rateIndex,
 * so each start sees the state the earlier one or the test left behind.
 */
using System;
using System.Linq;
using Xunit;

public class SessionTests
{
	// The last save as the game writes it, that many seconds ago.
	static string ago(int seconds) => "s:" + ((DateTime.Now.ToUniversalTime() - new DateTime(0).ToUniversalTime()).TotalSeconds - seconds).ToString("R", System.Globalization.CultureInfo.InvariantCulture);

	/// <summary>
	/// The named `show MainMenuButton` counts as screen 2. So the show after placing the farm is
	/// screen 3, the one after the third dialog's Next is 4, and the one 9 seconds later is 5.
	/// </summary>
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
		// The first Wheat farm earns $2 / s.
		Assert.Equal("$2 / s", screens[3]["Canvas/MoneyDialog/ProfitText"]);
		Assert.Contains("Canvas/UpgradeHint", screens[4].Keys);
		Assert.DoesNotContain("Canvas/Tutorial/ThirdDialog/Title", screens[4].Keys);
		Assert.DoesNotContain("Canvas/UpgradeHint", screens[5].Keys);
		// A second start of the same phone shows no tutorial at all.
		Assert.DoesNotContain(Device.screen(phone.play("wait 1", "show")).Keys, k => k.StartsWith("Canvas/Tutorial"));
	}

	[Fact]
	public void theNextStartRebuildsTheSameFarmsAndDecorations()
	{
		using Device phone = new Device().with("5000.0", 0)
			.farms(("Wheat", 0, 2, 3, 2), ("Red berry bush", 1, 4, -3, 1), ("Apple tree", 2, -6, 3, 2), ("Chicken", 3, 8, 3, 1)).fence(5, 6, 2, 90);
		// Adds a crop at (0, -6) as the fifth farm and a decoration at (-2, -3) turned once with
		// Rotate; both are in the save after quitting, as farmsEntity4 shows.
		string first = phone.play("wait 1", "press MainMenuButton", "wait 1", "press Build/entity0/Button", "tap 0 -6", "press Yes", "wait 1",
			"press MainMenuButton", "wait 1", "press DecorationsTab", "wait 0.5", "press Decorations/decor0/Button", "tap -2 -3", "press Rotate", "wait 0.5",
			"press Yes", "wait 1", "show");
		Assert.Equal("Wheat", phone.saved("farmsEntity4"));
		string second = phone.play("wait 0.5", "show", "show farm0", "show farm1", "show farm2", "show farm3", "show farm4", "show entity1", "show entity2", "show entity3",
			"show decor0", "show decor1");
		Assert.Equal(Device.screen(first)["Canvas/MoneyDialog/Text"], Device.screens(second)[0]["Canvas/MoneyDialog/Text"]);
		Assert.Equal("$155 / s", Device.screens(second)[0]["Canvas/MoneyDialog/ProfitText"]);
		// fenceIndex 2 comes back as a CornerFence, and one Rotate gives angle 90.
		foreach (string shown in new[] { "farm0 active (2.00, 0.00, 3.00) mesh EmptyCropFarm", "farm1 active (4.00, 0.00, -3.00) mesh Stage1", "farm2 active (-6.00, 0.00, 3.00) mesh Stage2",
			"farm3 active (8.00, 0.00, 3.00) mesh Pen", "farm4 active (0.00, 0.00, -6.00) mesh EmptyCropFarm", "decor0 active (5.00, 0.00, 6.00) mesh CornerFence angle 90",
			"decor1 active (-2.00, 0.00, -3.00) mesh Decor0 angle 90" })
			Assert.Contains(shown, second);
		// A farm shows entity k only for k up to its saved level. Wheat at level 2 shows entities
		// 1 and 2 but not 3, the level-1 chicken only entity 1, and the new level-0 field none.
		Assert.Equal(new[] { "active", "active", "inactive", "active", "inactive", "inactive" },
			new[] { "farm0/entity1", "farm0/entity2", "farm0/entity3", "farm3/entity1", "farm3/entity2", "farm4/entity1" }.Select(e => Device.shown(second, e)[0].Split(' ')[0]));
	}

	[Fact]
	public void aPlayerAwayGetsTheWelcomeBackDialogAndCanDoubleTheEarnings()
	{
		using Device phone = new Device().with("150.0", 0, ("lastoffline", ago(3600))).farms(("Wheat", 0, 2, 3, 0));
		string output = phone.play("wait 1", "show", "press Redouble", "press Redouble", "press Collect", "press Collect", "wait 5", "show");
		var screens = Device.screens(output);
		// Only one ad plays for the two Redouble presses.
		Assert.Single(output.Split('\n'), line => line.StartsWith("Ad shown"));
		// One hour at $2 / s is 3600 × 2 = $7.2K.
		Assert.Contains("Canvas/WelcomeBackDialog/Text: You were gone for 1 hour. \n\nYou earned $7.2K while you were gone.", output);
		Assert.False(screens[0].ContainsKey("Canvas/MoneyDialog/Text"));
		// 150 + 7200 × 2 = 14,550, and 5 seconds at $2 / s add 10, giving 14,560, which shows cut
		// to $14.5K.
		Assert.Equal("$14.5K", screens[1]["Canvas/MoneyDialog/Text"]);
		// With only about 10 seconds away, the next start shows no welcome dialog and reports the
		// earnings in the AddMoneyDialog instead.
		phone.away(10);
		var back = Device.screen(phone.play("wait 1", "show"));
		Assert.False(back.ContainsKey("Canvas/WelcomeBackDialog/Text"));
		Assert.StartsWith("+ 2", back["Canvas/AddMoneyDialog/Text"]);
	}

	[Theory]
	[InlineData(0, 5, "2 hours", "$14.4K")]
	[InlineData(2, 5, "5 hours", "$36K")]
	public void aLongAbsencePaysAtMostTheSilosOfflineHours(int silo, int hours, string gone, string earned)
	{
		using Device phone = new Device().with("150.0", 0, ("silloIndex", silo.ToString()), ("lastoffline", ago(hours * 3600))).farms(("Wheat", 0, 2, 3, 0));
		// Silo 0 caps the absence at 2 hours: 7200 × $2 = $14.4K. Silo 2 pays all 5 hours: 18000 ×
		// $2 = $36K.
		Assert.Contains("You were gone for " + gone + ". \n\nYou earned " + earned + " while", phone.play("wait 1", "show"));
	}

	[Theory]
	[InlineData(100, "$1.2K", false)]
	[InlineData(900, "$2K", true)]
	public void boostTimeLeftAtQuitPaysDoubleWhileAwayAndGoesOnAfter(int boost, string earned, bool running)
	{
		using Device phone = new Device().with("150.0", 0, ("boostTimeIndex", boost.ToString()), ("lastoffline", ago(500))).farms(("Wheat", 0, 2, 3, 0));
		string output = phone.play("wait 2", "show");
		// With 100 seconds of boost, 100 × $4 + 400 × $2 = $1.2K. With 900, all 500 seconds pay
		// $4, giving $2K.
		Assert.Contains("You earned " + earned + " while", output);
		// 900 - 500 = 400 seconds are left, minus 2 seconds of play, so the countdown reads 6:38.
		Assert.Equal(running, Device.screen(output).TryGetValue("Canvas/BoostIcon/Time", out string left) && left.StartsWith("6:"));
	}

	[Fact]
	public void theRateDialogAsksOnEveryFifthStartUntilRated()
	{
		using Device phone = new Device().with("150.0", 0, ("rateIndex", "3")).farms(("Wheat", 0, 2, 3, 0));
		// A start that finds rateIndex 3 asks nothing; the next start asks.
		Assert.DoesNotContain("Canvas/RateDialog/Title", Device.screen(phone.play("wait 0.5", "show")).Keys);
		Assert.Equal("Rate this game?", Device.screen(phone.play("wait 0.5", "show", "press Later", "wait 0.5"))["Canvas/RateDialog/Title"]);
		Assert.Equal("0", phone.saved("stopShowingRateDialog"));
		// Setting rateIndex back to 4 makes the next start ask again.
		phone.save("rateIndex", "4");
		string rated = phone.play("wait 0.5", "show", "press Rate", "wait 0.5");
		Assert.Contains("Canvas/RateDialog/Title", Device.screen(rated).Keys);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", rated);
		phone.save("rateIndex", "4");
		// Once Rate was pressed, even a start at rateIndex 4 asks no more.
		Assert.DoesNotContain("Canvas/RateDialog/Title", Device.screen(phone.play("wait 0.5", "show")).Keys);
	}

	[Fact]
	public void resettingStartsOverAsANewPlayer()
	{
		using Device phone = new Device().with("5000.0", 0, ("locationIndex", "2")).farms(("Wheat", 0, 2, 3, 0));
		// Confirms the reset in its dialog, then waits 2 seconds before showing the screen and
		// farm0.
		string output = phone.play("wait 1", "press More", "wait 0.5", "press ResetTab", "wait 0.5", "press ResetPage/Reset", "wait 0.5",
			"press ResetDialog/Reset", "wait 2", "show", "show farm0");
		var screen = Device.screens(output)[0];
		Assert.Equal("$150", screen["Canvas/MoneyDialog/Text"]);
		Assert.Equal("$0 / s", screen["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal("Hello there!", screen["Canvas/Tutorial/FirstDialog/Title"]);
		Assert.DoesNotContain("farm0 active", output);
		// The reset clears the farms and the location too, not just the money.
		Assert.Equal("0", phone.saved("farmAmount"));
		Assert.Equal("0", phone.saved("locationIndex"));
	}
}
