/*
 * Drives the game through building, upgrading and deleting farms, then checks the printed screens,
 * the lines of named shows and the saved PlayerPrefs. Two helpers expand into command lists for
 * `Device.play`. `tapAndPress` selects whatever stands at a grid point and presses buttons in its
 * dialog. `build` goes through the main menu to place the first entry of a page at a tapped spot.
 * Each test builds one script, runs it in a single start of the game, and reads everything from
 * that one output.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class FarmTests
{
	/// <summary>
	/// Allows 1 second for the tapped object's dialog to open and half a second after each press;
	/// with no presses, only the tap and its wait remain.
	/// </summary>
	static string[] tapAndPress(int x, int z, params string[] presses) =>
		new[] { "tap " + x + " " + z, "wait 1" }.Concat(presses.SelectMany(p => new[] { "press " + p, "wait 0.5" })).ToArray();

	/// <summary>
	/// Opens the main menu, picks the page for `kind`, presses its first entry, taps the spot and
	/// confirms with Yes, then waits 2 seconds before the next command.
	/// </summary>
	static string[] build(string kind, int x, int z) =>
		new[] { "press MainMenuButton", "wait 1", "press " + kind, "wait 0.5", "press Build/entity0/Button", "wait 1", "tap " + x + " " + z, "wait 0.5", "press Yes", "wait 2" };

	[Fact]
	public void aFarmOfEachKindStandsWhereTappedIsPaidForAndCancelPlacesNothing()
	{
		using Device phone = new Device().with("10.0", 1, ("bushesIndex", "1"), ("treesIndex", "1"), ("animalsIndex", "1"));
		string[] kinds = { "Crops", "Bushes", "Trees", "Animals" };
		List<string> commands = new List<string> { "wait 1" };
		for (int i = 0; i < 4; i++)
			commands.AddRange(build(kinds[i], 2 + 2 * i, 3));
		commands.Add("show");
		// A fifth crop is started at (2, 6) but cancelled at the confirmation. So farm4 must print
		// nothing and farmAmount stays 4.
		commands.AddRange(new[] { "press MainMenuButton", "wait 1", "press Crops", "wait 0.5", "press Build/entity0/Button", "wait 1", "tap 2 6", "wait 0.5",
			"press ConfirmPositionDialog/Cancel", "wait 1", "show farm0", "show farm1", "show farm2", "show farm3", "show farm4", "show Fence" });
		string output = phone.play(commands.ToArray());

		var screen = Device.screens(output)[0];
		Assert.Equal("$66.5 / s", screen["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal("$4.31K", screen["Canvas/MoneyDialog/Text"]);
		for (int i = 0; i < 4; i++)
			Assert.Matches($@"^active \({2 + 2 * i}\.00, -?0\.\d+, 3\.00\)", Device.shown(output, "farm" + i).Last());
		Assert.Contains("mesh EmptyCropFarm", Device.shown(output, "farm0").Last());
		Assert.Contains("mesh Stage0", Device.shown(output, "farm1").Last());
		Assert.Contains("mesh Stage0", Device.shown(output, "farm2").Last());
		// The pen built at x 8 must print four active fence pieces.
		Assert.Equal(4, Device.shown(output, "farm3/Fence").Count(f => f.StartsWith("active")));
		Assert.Empty(Device.shown(output, "farm4"));
		Assert.Equal("4", phone.saved("farmAmount"));
	}

	[Fact]
	public void upgradingAFarmAddsAPlantAStageOrAnAnimalUntilItsLastStage()
	{
		using Device phone = new Device().with("100.0", 1)
			.farms(("Wheat", 0, 2, 3, 0), ("Red berry bush", 1, 4, 3, 0), ("Apple tree", 2, 6, 3, 2), ("Chicken", 3, 8, 3, 0));
		List<string> commands = new List<string> { "wait 1" };
		// Upgrades the Wheat field, the berry bush and the chicken pen once each, closing the
		// dialog before the next tap.
		foreach (int x in new[] { 2, 4, 8 })
			commands.AddRange(tapAndPress(x, 3, "Upgrade").Append("show").Concat(new[] { "press ObjectDialog/Close", "wait 1" }));
		// The apple tree was saved at level 2, its last stage. Pressing Upgrade leaves it at 3/3
		// with farmsUpgradeIndex2 still 2. The button is printed 0.05 and 0.55 seconds after the
		// press, and the two prints must differ.
		commands.AddRange(new[] { "tap 6 3", "wait 1", "press Upgrade", "wait 0.05", "show ObjectDialog/Upgrade", "wait 0.5", "show", "show ObjectDialog/Upgrade",
			"show entity1", "show entity2", "show farm1", "show farm2" });
		string output = phone.play(commands.ToArray());

		var screens = Device.screens(output);
		Assert.Equal(new[] { "Profit / s: $4", "Profit / s: $12", "Profit / s: $81" }, screens.Take(3).Select(s => s["Canvas/ObjectDialog/Profit"]));
		// Levels count from 1 on screen: a saved level 0 upgraded once reads 2/4 for Wheat and the
		// chicken and 2/3 for the bush.
		Assert.Equal(new[] { "2/4", "2/3", "2/4" }, screens.Take(3).Select(s => s["Canvas/ObjectDialog/Level"]));
		// Each upgrade of the field or pen makes one more entity visible: entity1 appears, entity2
		// stays hidden.
		Assert.StartsWith("active", Device.shown(output, "farm0/entity1").Last());
		Assert.StartsWith("inactive", Device.shown(output, "farm0/entity2").Last());
		Assert.StartsWith("active", Device.shown(output, "farm3/entity1").Last());
		Assert.StartsWith("inactive", Device.shown(output, "farm3/entity2").Last());
		Assert.Contains("mesh Stage1", Device.shown(output, "farm1").Last());
		Assert.Contains("mesh Stage2", Device.shown(output, "farm2").Last());
		Assert.Equal("3/3", screens[4]["Canvas/ObjectDialog/Level"]);
		Assert.Equal("Fully upgraded!", screens[4]["Canvas/ObjectDialog/Upgrade/Text"]);
		string[] button = Device.shown(output, "Canvas/ObjectDialog/Upgrade");
		Assert.NotEqual(button[0], button[1]);
		Assert.Equal("2", phone.saved("farmsUpgradeIndex2"));
	}

	[Fact]
	public void deletingAPenShowsTheOtherPensFencesAndRecomputesProfitAndCost()
	{
		using Device phone = new Device().with("100.0", 1, ("animalsIndex", "1"))
			.farms(("Chicken", 3, 2, 3, 0), ("Chicken", 3, 3, 3, 0), ("Wheat", 0, 5, 3, 0)).fence(5, 5, 0, 0);
		string output = phone.play(new[] { "wait 1", "show Fence" }.Concat(tapAndPress(3, 3, "Delete", "DeleteDialog/Yes"))
			.Concat(new[] { "wait 1", "show", "show Fence" }).Concat(tapAndPress(5, 5, "Delete", "DeleteDialog/Yes"))
			.Concat(new[] { "wait 1", "show decor0", "press MainMenuButton", "wait 1", "press Animals", "wait 0.5", "show" }).ToArray());

		// Index 1 is the second fence piece of the first pen in the first `show Fence`; it starts
		// hidden while the other pen stands at x 3.
		Assert.Equal("inactive", Device.shown(output, "farm0/Fence")[1].Split(' ')[0]);
		// Skipping the first pen's four pieces from the first show leaves those printed after the
		// deletion, and each of them must be active.
		Assert.All(Device.shown(output, "farm0/Fence").Skip(4), f => Assert.StartsWith("active", f));
		// After the deletion, the Wheat field takes index 1 (as farmsEntity1 confirms) and has no
		// fence. So only the deleted pen's four pieces from the first show match farm1/Fence.
		Assert.Equal(4, Device.shown(output, "farm1/Fence").Length);
		var screens = Device.screens(output);
		Assert.Equal("$42.5 / s", screens[1]["Canvas/MoneyDialog/ProfitText"]);
		// Tapping (5, 5) selects the saved fence, so deleting it removes decor0 and brings
		// decorAmount to 0.
		Assert.Empty(Device.shown(output, "decor0"));
		// With one pen left, the Animals page prices the next pen at $5.06K.
		Assert.Equal("Place ($5.06K)", screens.Last()["Canvas/MainMenu/BuildPage/Viewport/Build/entity0/Button/Text"]);
		Assert.Equal(("2", "0"), (phone.saved("farmAmount"), phone.saved("decorAmount")));
		Assert.Equal("Wheat", phone.saved("farmsEntity1"));
	}

	[Fact]
	public void eachFarmAndEachUpgradeMakesTheNextOneCostMore()
	{
		using Device phone = new Device().with("100.0", 1);
		// Places a crop from the already open build page at (2, 3), then reopens the menu and
		// shows it. The second copy of this script taps (4, 3) instead.
		string[] place = { "press Build/entity0/Button", "wait 1", "tap 2 3", "wait 0.5", "press Yes", "wait 2", "press MainMenuButton", "wait 1", "show" };
		string output = phone.play(new[] { "wait 1", "press MainMenuButton", "wait 1", "show" }.Concat(place).Concat(place.Select(c => c == "tap 2 3" ? "tap 4 3" : c))
			.Concat(new[] { "press UpgradesTab", "wait 0.5", "show", "press Upgrades/entity0/Button", "wait 0.5", "show", "press MainMenu/Close", "wait 1" })
			.Concat(tapAndPress(2, 3)).Append("show").Concat(new[] { "press Upgrade", "wait 0.5", "show" }).ToArray());

		var screens = Device.screens(output);
		// Each crop farm raises the price by a quarter, and the label drops the fraction. For
		// example, 150 × 1.25 = 187.5 shows $187, and 187.5 × 1.25 = 234.375 shows $234.
		Assert.Equal(new[] { "Place ($150)", "Place ($187)", "Place ($234)" }, screens.Take(3).Select(s => s["Canvas/MainMenu/BuildPage/Viewport/Build/entity0/Button/Text"]));
		// The first crop upgrade on the Upgrades page costs $100; once it is bought, the next
		// costs $200.
		Assert.Equal(new[] { "Upgrade ($100)", "Upgrade ($200)" }, screens.Skip(3).Take(2).Select(s => s["Canvas/MainMenu/UpgradesPage/Viewport/Upgrades/entity0/Button/Text"]));
		// The Wheat farm at (2, 3) offers its next stage for $50; after it is bought, the
		// following one costs $200.
		Assert.Equal(new[] { "Upgrade ($50)", "Upgrade ($200)" }, screens.Skip(5).Select(s => s["Canvas/ObjectDialog/Upgrade/Text"]));
	}
}
