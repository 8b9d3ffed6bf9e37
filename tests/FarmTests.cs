using System.Collections.Generic;
using System.Linq;
using Xunit;

// A player who has finished the tutorial, and what that player's save holds.
static class Player
{
	public static Device with(string money, int mul, params string[] unlocked)
	{
		Device phone = new Device();
		phone.save("shouldTutorial", "0");
		phone.save("money_value", money);
		phone.save("money_mul", mul.ToString());
		foreach (string key in unlocked)
			phone.save(key, "1");
		return phone;
	}

	// Farms in the save: entity name, order (crop 0, bush 1, tree 2, animal 3), x, z, level.
	public static void farms(this Device phone, params (string name, int order, int x, int z, int level)[] farms)
	{
		phone.save("farmAmount", farms.Length.ToString());
		for (int i = 0; i < farms.Length; i++)
		{
			phone.save("farmsEntity" + i, "s:" + farms[i].name);
			phone.save("farmsEntityOrder" + i, farms[i].order.ToString());
			phone.save("farmsPosition_X" + i, farms[i].x.ToString());
			phone.save("farmsPosition_Z" + i, farms[i].z.ToString());
			phone.save("farmsUpgradeIndex" + i, farms[i].level.ToString());
		}
	}

	// One fence in the save, its piece (fenceIndex) and angle.
	public static void fence(this Device phone, int x, int z, int piece, int angle)
	{
		foreach ((string key, string value) in new[] { ("decorIndex", "1"), ("decorAmount", "1"), ("decorsCrop0", "s:Fence"), ("decorsPosition_X0", x.ToString()),
			("decorsPosition_Z0", z.ToString()), ("decorsFenceIndex0", piece.ToString()), ("decorsAngle0", angle.ToString()) })
			phone.save(key, value);
	}

	// What each `show NAME` printed for the object at that path (or a path ending in it): "active (x, y, z) ...".
	public static string[] shownAll(string output, string path) =>
		output.Split('\n').Select(l => (p: l.Split(' ')[0], l)).Where(x => x.p == path || x.p.EndsWith("/" + path)).Select(x => x.l.Substring(x.p.Length + 1)).ToArray();

	public static string shown(string output, string path) => shownAll(output, path).Last();

	public static string[] tapAndPress(int x, int z, params string[] presses) =>
		new[] { "tap " + x + " " + z, "wait 1" }.Concat(presses.SelectMany(p => new[] { "press " + p, "wait 0.5" })).ToArray();

	public static string[] build(string kind, int x, int z) =>
		new[] { "press MainMenuButton", "wait 1", "press " + kind, "wait 0.5", "press Build/entity0/Button", "wait 1", "tap " + x + " " + z, "wait 0.5", "press Yes", "wait 2" };
}

public class FarmTests
{
	[Fact]
	public void aFarmOfEachKindStandsWhereTappedIsPaidForAndCancelPlacesNothing()
	{
		using Device phone = Player.with("10.0", 1, "bushesIndex", "treesIndex", "animalsIndex");
		string[] kinds = { "Crops", "Bushes", "Trees", "Animals" };
		List<string> commands = new List<string> { "wait 1" };
		for (int i = 0; i < 4; i++)
			commands.AddRange(Player.build(kinds[i], 2 + 2 * i, 3));
		commands.Add("show");
		commands.AddRange(new[] { "press MainMenuButton", "wait 1", "press Crops", "wait 0.5", "press Build/entity0/Button", "wait 1", "tap 2 6", "wait 0.5",
			"press ConfirmPositionDialog/Cancel", "wait 1", "show farm0", "show farm1", "show farm2", "show farm3", "show farm4", "show Fence" });
		string output = phone.play(commands.ToArray());

		var screen = Device.screens(output)[0];
		Assert.Equal("$66.5 / s", screen["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal("$4.31K", screen["Canvas/MoneyDialog/Text"]);
		for (int i = 0; i < 4; i++)
			Assert.Matches($@"^active \({2 + 2 * i}\.00, -?0\.\d+, 3\.00\)", Player.shown(output, "farm" + i));
		Assert.Contains("mesh EmptyCropFarm", Player.shown(output, "farm0"));
		Assert.Contains("mesh Stage0", Player.shown(output, "farm1"));
		Assert.Contains("mesh Stage0", Player.shown(output, "farm2"));
		Assert.Equal(4, Player.shownAll(output, "farm3/Fence").Count(f => f.StartsWith("active")));
		Assert.Empty(Player.shownAll(output, "farm4"));
		Assert.Equal("4", phone.saved("farmAmount"));
	}

	[Fact]
	public void upgradingAFarmAddsAPlantAStageOrAnAnimalUntilItsLastStage()
	{
		using Device phone = Player.with("100.0", 1);
		phone.farms(("Wheat", 0, 2, 3, 0), ("Red berry bush", 1, 4, 3, 0), ("Apple tree", 2, 6, 3, 2), ("Chicken", 3, 8, 3, 0));
		List<string> commands = new List<string> { "wait 1" };
		foreach (int x in new[] { 2, 4, 8 })
			commands.AddRange(Player.tapAndPress(x, 3, "Upgrade").Append("show").Concat(new[] { "press ObjectDialog/Close", "wait 1" }));
		commands.AddRange(new[] { "tap 6 3", "wait 1", "press Upgrade", "wait 0.05", "show ObjectDialog/Upgrade", "wait 0.5", "show", "show ObjectDialog/Upgrade",
			"show entity1", "show entity2", "show farm1", "show farm2" });
		string output = phone.play(commands.ToArray());

		var screens = Device.screens(output);
		Assert.Equal(new[] { "Profit / s: $4", "Profit / s: $12", "Profit / s: $81" }, screens.Take(3).Select(s => s["Canvas/ObjectDialog/Profit"]));
		Assert.Equal(new[] { "2/4", "2/3", "2/4" }, screens.Take(3).Select(s => s["Canvas/ObjectDialog/Level"]));
		Assert.StartsWith("active", Player.shown(output, "farm0/entity1"));
		Assert.StartsWith("inactive", Player.shown(output, "farm0/entity2"));
		Assert.StartsWith("active", Player.shown(output, "farm3/entity1"));
		Assert.StartsWith("inactive", Player.shown(output, "farm3/entity2"));
		Assert.Contains("mesh Stage1", Player.shown(output, "farm1"));
		Assert.Contains("mesh Stage2", Player.shown(output, "farm2"));
		Assert.Equal("3/3", screens[4]["Canvas/ObjectDialog/Level"]);
		Assert.Equal("Fully upgraded!", screens[4]["Canvas/ObjectDialog/Upgrade/Text"]);
		string[] button = Player.shownAll(output, "Canvas/ObjectDialog/Upgrade");
		Assert.NotEqual(button[0], button[1]);
		Assert.Equal("2", phone.saved("farmsUpgradeIndex2"));
	}

	[Fact]
	public void deletingAPenShowsTheOtherPensFencesAndRecomputesProfitAndCost()
	{
		using Device phone = Player.with("100.0", 1, "animalsIndex");
		phone.farms(("Chicken", 3, 2, 3, 0), ("Chicken", 3, 3, 3, 0), ("Wheat", 0, 5, 3, 0));
		phone.fence(5, 5, 0, 0);
		string output = phone.play(new[] { "wait 1", "show Fence" }.Concat(Player.tapAndPress(3, 3, "Delete", "DeleteDialog/Yes"))
			.Concat(new[] { "wait 1", "show", "show Fence" }).Concat(Player.tapAndPress(5, 5, "Delete", "DeleteDialog/Yes"))
			.Concat(new[] { "wait 1", "show decor0", "press MainMenuButton", "wait 1", "press Animals", "wait 0.5", "show" }).ToArray());

		Assert.Equal("inactive", Player.shownAll(output, "farm0/Fence")[1].Split(' ')[0]);
		Assert.All(Player.shownAll(output, "farm0/Fence").Skip(4), f => Assert.StartsWith("active", f));
		Assert.Equal(4, Player.shownAll(output, "farm1/Fence").Length);
		var screens = Device.screens(output);
		Assert.Equal("$42.5 / s", screens[1]["Canvas/MoneyDialog/ProfitText"]);
		Assert.Empty(Player.shownAll(output, "decor0"));
		Assert.Equal("Place ($5.06K)", screens.Last()["Canvas/MainMenu/BuildPage/Viewport/Build/entity0/Button/Text"]);
		Assert.Equal(("2", "0"), (phone.saved("farmAmount"), phone.saved("decorAmount")));
		Assert.Equal("Wheat", phone.saved("farmsEntity1"));
	}

	[Fact]
	public void farmsOfAllFourKindsAndAFenceLoadBackWhereTheyStoodAtTheirLevels()
	{
		using Device phone = Player.with("10.0", 0);
		phone.farms(("Wheat", 0, 2, 3, 2), ("Red berry bush", 1, 4, -3, 1), ("Apple tree", 2, -6, 3, 2), ("Chicken", 3, 8, 3, 1));
		phone.fence(5, 6, 2, 90);
		phone.play("wait 1");
		string output = phone.play("wait 1", "show farm0", "show farm1", "show farm2", "show farm3", "show entity1", "show entity2", "show entity3", "show decor0");

		Assert.Matches(@"^active \(2\.00, .*, 3\.00\) mesh EmptyCropFarm", Player.shown(output, "farm0"));
		Assert.Matches(@"^active \(4\.00, .*, -3\.00\) mesh Stage1", Player.shown(output, "farm1"));
		Assert.Matches(@"^active \(-6\.00, .*, 3\.00\) mesh Stage2", Player.shown(output, "farm2"));
		Assert.Matches(@"^active \(8\.00, .*, 3\.00\) mesh Pen", Player.shown(output, "farm3"));
		Assert.Equal(new[] { "active", "active", "inactive" }, new[] { 1, 2, 3 }.Select(i => Player.shown(output, "farm0/entity" + i).Split(' ')[0]));
		Assert.Equal(new[] { "active", "inactive" }, new[] { 1, 2 }.Select(i => Player.shown(output, "farm3/entity" + i).Split(' ')[0]));
		Assert.StartsWith("active (5.00, 0.00, 6.00) mesh CornerFence angle 90", Player.shown(output, "decor0"));
	}

	[Fact]
	public void eachFarmAndEachUpgradeMakesTheNextOneCostMore()
	{
		using Device phone = Player.with("100.0", 1);
		string[] place = { "press Build/entity0/Button", "wait 1", "tap 2 3", "wait 0.5", "press Yes", "wait 2", "press MainMenuButton", "wait 1", "show" };
		string output = phone.play(new[] { "wait 1", "press MainMenuButton", "wait 1", "show" }.Concat(place).Concat(place.Select(c => c == "tap 2 3" ? "tap 4 3" : c))
			.Concat(new[] { "press UpgradesTab", "wait 0.5", "show", "press Upgrades/entity0/Button", "wait 0.5", "show", "press MainMenu/Close", "wait 1" })
			.Concat(Player.tapAndPress(2, 3)).Append("show").Concat(Player.tapAndPress(2, 3, "Upgrade")).Append("show").ToArray());

		var screens = Device.screens(output);
		Assert.Equal(new[] { "Place ($150)", "Place ($187)", "Place ($234)" }, screens.Take(3).Select(s => s["Canvas/MainMenu/BuildPage/Viewport/Build/entity0/Button/Text"]));
		Assert.Equal(new[] { "Upgrade ($100)", "Upgrade ($200)" }, screens.Skip(3).Take(2).Select(s => s["Canvas/MainMenu/UpgradesPage/Viewport/Upgrades/entity0/Button/Text"]));
		Assert.Equal(new[] { "Upgrade ($50)", "Upgrade ($200)" }, screens.Skip(5).Select(s => s["Canvas/ObjectDialog/Upgrade/Text"]));
	}
}
