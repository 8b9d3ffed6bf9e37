/*
 * Drives the game on a Device with scripted press, tap, drag and wait commands and checks the
 * shop: upgrading and unlocking crop kinds, the upgrade-centre cap on bushes, refused purchases
 * when money is short, buying and placing decorations, special buildings and the statistics page.
 * Each test seeds saved values and farms and then plays a command list. It reads the texts
 * captured by bare show commands through Device.screens, object states captured by named shows
 * through Device.shown, and stored values through saved. A named show yields lines that start with
 * active or inactive, followed by the object's position in parentheses.
 */
using System.Linq;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Path prefixes of the upgrades list and of the special-building cards; the second ends
	/// without an index, so a card number is appended, as in special + "2/AmountText".
	/// </summary>
	const string list = "Canvas/MainMenu/UpgradesPage/Viewport/Upgrades/", special = "Canvas/MainMenu/SpecialBuildingsPage/Viewport/SpecialBuildings/special_building";

	[Fact]
	public void upgradingAKindRaisesItsFarmsProfitAndANewKindIsUnlockedAndShared()
	{
		using Device phone = new Device().with("100.0", 1).farms(("Wheat", 0, 2, 3, 0));
		// One upgrade press, then buying the next kind, sharing and closing the dialog; the three
		// bare show commands become screens 0, 1 and 2.
		string output = phone.play("wait 1", "press MainMenuButton", "wait 1", "press UpgradesTab", "wait 0.5", "press Upgrades/entity0/Button", "wait 0.5", "show",
			"press BuyNewEntity", "wait 1", "show", "press Share", "press NewCropDialog/Close", "wait 1", "press BuildTab", "wait 0.5", "show");

		var screens = Device.screens(output);
		Assert.Equal("$3 / s", screens[0]["Canvas/MoneyDialog/ProfitText"]);
		// The level label reads 2 while the saved upgrade index is expected to be 1, so the label
		// shows one more than the stored index.
		Assert.Equal(("$3 / s", "2"), (screens[0][list + "entity0/Text"], screens[0][list + "entity0/Image/UpgradeIndexText"]));
		Assert.Equal(("New crop", "Carrot"), (screens[1]["Canvas/NewCropDialog/Title"], screens[1]["Canvas/NewCropDialog/Text"]));
		Assert.Equal("Carrot", screens[1][list + "entity1/Name"]);
		Assert.Equal("$98.1K", screens[1]["Canvas/MoneyDialog/Text"]);
		// Sharing must open a mail link whose subject and body are percent-encoded: %20 for spaces
		// and %21 for the exclamation mark.
		Assert.Contains("OpenURL: mailto:?subject=Just%20unlocked%20a%20new%20crop&body=Just%20unlocked%20a%20new%20crop%21", output);
		Assert.Equal("Carrot", screens[2]["Canvas/MainMenu/BuildPage/Viewport/Build/entity1/Name"]);
		// Buying Carrot raises cropsIndex to 2 from 1, the value the too-little-money test expects
		// to stay unchanged with a single Wheat kind.
		Assert.Equal(("2", "1"), (phone.saved("cropsIndex"), phone.saved("cropsUpgradeIndex0")));
	}

	/// <summary>
	/// Row one has no upgrade centre, so the button only asks for one and bushesIndex stays 0; row
	/// two has a level-1 centre with four bushes unlocked, so one purchase succeeds (4 to 5) and
	/// the cap is then reached.
	/// </summary>
	[Theory]
	[InlineData(0, 0, "Place a bushes upgrade center!", "0", "Place a bushes upgrade center!")]
	[InlineData(1, 4, "Buy new bush ($225K)", "5", "Improve bushes upgrade center to unlock new bushes!")]
	public void theUpgradeCentreLimitsTheKindsThatCanBeBought(int centre, int unlocked, string before, string index, string after)
	{
		using Device phone = new Device().with("10.0", 2, ("specialBuildingIndex1", centre.ToString()), ("bushesIndex", unlocked.ToString()));
		// BuyNewEntity is pressed twice; the second press, made 0.05 s before the tab is shown, is
		// the one that runs into the cap.
		string output = phone.play("wait 1", "press MainMenuButton", "wait 1", "press UpgradesTab", "wait 0.5", "press Bushes", "wait 0.5", "show",
			"press BuyNewEntity", "wait 1", "press NewCropDialog/Close", "wait 1", "press BuyNewEntity", "wait 0.05", "show SpecialBuildingsTab", "wait 1", "show");

		var screens = Device.screens(output);
		Assert.Equal(before, screens[0][list + "BuyNewEntity/Text"]);
		Assert.Equal(after, screens[2][list + "BuyNewEntity/Text"]);
		// After the refused press, the last shown state of the special buildings tab must not be
		// active at x 540.
		Assert.DoesNotMatch(@"^active \(540\.00,", Device.shown(output, "SpecialBuildingsTab").Last());
		Assert.Equal(index, phone.saved("bushesIndex"));
	}

	/// <summary>
	/// Every row presses its button with 40 money and one Wheat farm, then shows that button 0.05 s
	/// and 0.55 s later.
	/// </summary>
	[Theory]
	[InlineData("press MainMenuButton;wait 1;press Build/entity0/Button", "Build/entity0/Button", "farmAmount", "1")]
	[InlineData("tap 2 3;wait 1;press Upgrade", "ObjectDialog/Upgrade", "farmsUpgradeIndex0", "0")]
	[InlineData("press MainMenuButton;wait 1;press UpgradesTab;wait 0.5;press BuyNewEntity", "Upgrades/BuyNewEntity", "cropsIndex", "1")]
	[InlineData("press MainMenuButton;wait 1;press SpecialBuildingsTab;wait 0.5;press special_building1/Button", "special_building1/Button", "specialBuildingIndex1", "0")]
	[InlineData("press MainMenuButton;wait 1;press SpecialBuildingsTab;wait 0.5;press special_building4/Button", "special_building4/Button", "silloIndex", "0")]
	[InlineData("press MainMenuButton;wait 1;press SpecialBuildingsTab;wait 0.5;press special_building5/Button", "special_building5/Button", "houseIndex", "0")]
	public void withTooLittleMoneyTheButtonShakesAndNothingIsPaid(string presses, string button, string key, string value)
	{
		using Device phone = new Device().with("40.0", 0).farms(("Wheat", 0, 2, 3, 0));
		string output = phone.play(new[] { "wait 1" }.Concat(presses.Split(';'))
			.Concat(new[] { "wait 0.05", "show " + button, "wait 0.5", "show " + button }).ToArray());

		// Splitting a line such as "active (x, y, z)" on spaces puts x in token 1 and y in token
		// 2, so the assertions below require a sideways move with y unchanged.
		string[][] shown = Device.shown(output, button).Select(l => l.Split(' ')).ToArray();
		Assert.Equal(("active", "active", shown[0][2]), (shown[0][0], shown[1][0], shown[1][2]));
		Assert.NotEqual(shown[0][1], shown[1][1]);
		// Money may rise from the farm's earnings during the waits but must stay within 40 to 60,
		// so no price was taken, and the saved key keeps its seeded value.
		Assert.InRange(float.Parse(phone.saved("money_value"), System.Globalization.CultureInfo.InvariantCulture), 40, 60);
		Assert.Equal(value, phone.saved(key));
	}

	[Fact]
	public void aBoughtDecorationIsPlacedRotatedAndFencesBecomeCornersAndCrossings()
	{
		using Device phone = new Device().with("4.0", 1, ("animalsIndex", "1"));
		// place opens the menu, picks decor0, taps tile (4, 4) and waits; the first placement
		// skips its first two steps because the menu is still open after buying.
		string[] place = { "press MainMenuButton", "wait 1", "press Decorations/decor0/Button", "wait 1", "tap 4 4", "wait 0.5" }, yes = { "press Yes", "wait 2" };
		// A fence goes to (4, 4) after two rotations and a second fence to (6, 4) after six; then
		// a second decoration is bought and placed as decor1 at (5, 4) after one rotation.
		string output = phone.play(new[] { "wait 1", "press MainMenuButton", "wait 1", "press Animals", "wait 0.5", "press Build/entity0/Button", "wait 0.5", "press DecorationsTab",
			"wait 0.5", "press BuyNewDecor", "wait 1", "show", "press Share", "press NewCropDialog/Close", "wait 1" }.Concat(place.Skip(2)).Concat(new[] { "press Rotate", "press Rotate", "show Arrow" }).Concat(yes)
			.Concat(place.Select(c => c == "tap 4 4" ? "tap 6 4" : c)).Concat(Enumerable.Repeat("press Rotate", 6)).Concat(yes)
			.Concat(new[] { "press MainMenuButton", "wait 1", "press BuyNewDecor", "wait 1", "press NewCropDialog/Close", "wait 1" })
			.Concat(place.Skip(2).Select(c => c == "tap 4 4" ? "tap 5 4" : c.Replace("decor0", "decor1"))).Append("press Rotate").Concat(yes)
			.Concat(new[] { "show", "show decor0", "show decor1", "show decor2" }).ToArray());

		var screens = Device.screens(output);
		Assert.Equal(("New decoration", "Fence"), (screens[0]["Canvas/NewCropDialog/Title"], screens[0]["Canvas/NewCropDialog/Text"]));
		Assert.Equal("Place ($100)", screens[0]["Canvas/MainMenu/DecorationsPage/Viewport/Decorations/decor0/Button/Text"]);
		Assert.Contains("OpenURL: mailto:?subject=Just%20unlocked%20a%20new%20decoration", output);
		Assert.Contains("mesh CornerFence", Device.shown(output, "Arrow")[0]);
		// Named shows leave empty screens, so the last non-empty screen is the one from the bare
		// show near the end.
		Assert.Equal("$1.5K", screens.Last(s => s.Count > 0)["Canvas/MoneyDialog/Text"]);
		// Although both fences were rotated, they end at angle 0 with corner and crossing meshes,
		// while the non-fence decoration keeps its 90-degree turn.
		Assert.StartsWith("active (4.00, 0.00, 4.00) mesh CornerFence angle 0", Device.shown(output, "decor0").Last());
		Assert.StartsWith("active (6.00, 0.00, 4.00) mesh CrossingFence angle 0", Device.shown(output, "decor1").Last());
		Assert.StartsWith("active (5.00, 0.00, 4.00) mesh Decor1 angle 90", Device.shown(output, "decor2").Last());
		Assert.Equal(new[] { "3", "2", "6", "Hay bale", "90" }, new[] { "decorAmount", "decorsFenceIndex0", "decorsFenceIndex1", "decorsCrop2", "decorsAngle2" }.Select(phone.saved));
	}

	[Fact]
	public void specialBuildingsUnlockKindsLengthenOfflineTimeAndASiloOpensTheirPage()
	{
		using Device phone = new Device().with("100.0", 1);
		// Buys special buildings 2, 4 and 5 in turn, then visits the Trees upgrades, closes the
		// menu and taps the world at (-3, 6).
		string output = phone.play("wait 1", "press MainMenuButton", "wait 1", "press SpecialBuildingsTab", "wait 0.5", "press special_building2/Button", "wait 0.5",
			"press special_building4/Button", "wait 0.5", "press special_building5/Button", "wait 0.5", "show", "show UpgradeCentre2", "show Sillo1", "show Level0", "show Level1",
			"press UpgradesTab", "wait 0.5", "press Trees", "wait 0.5", "show", "press MainMenu/Close", "wait 1", "show MainMenu", "tap -3 6", "wait 2", "show");

		var screens = Device.screens(output);
		Assert.Equal("$62.5K", screens[0]["Canvas/MoneyDialog/Text"]);
		Assert.Equal(("1", "First 5 trees available.", "Upgrade ($450K)"), (screens[0][special + "2/AmountText"], screens[0][special + "2/ExplanationText"], screens[0][special + "2/Button/Text"]));
		Assert.Equal(("2", "Maximum offline time: 6 hours"), (screens[0][special + "4/AmountText"], screens[0][special + "4/ExplanationText"]));
		Assert.Equal("2", screens[0][special + "5/AmountText"]);
		// Each name maps to the first word of its last shown line: the centre and the silo are
		// present, and house level 0 gives way to level 1.
		Assert.Equal(new[] { "active", "active", "inactive", "active" }, new[] { "UpgradeCentre2", "Sillo1", "Level0", "Level1" }.Select(o => Device.shown(output, o).Last().Split(' ')[0]));
		// Every show, named or not, takes a screen index, so the four named shows put the Trees
		// screen at index 5.
		Assert.Equal("Buy new tree ($4.5K)", screens[5][list + "BuyNewEntity/Text"]);
		Assert.StartsWith("inactive", Device.shown(output, "MainMenu").Last());
		// Tapping (-3, 6) with the menu closed must reopen it on the special buildings page.
		Assert.Equal("Special buildings", screens.Last()["Canvas/MainMenu/SpecialBuildingsPage/Title"]);
		Assert.Equal(new[] { "1", "1", "1" }, new[] { "specialBuildingIndex2", "silloIndex", "houseIndex" }.Select(phone.saved));
	}

	[Fact]
	public void statisticsCountMoneyBoostFarmsDecorationsAndAnimals()
	{
		using Device phone = new Device().with("1.0", 0, ("animalsIndex", "1"), ("total_money_value", "12.5"), ("total_money_mul", "2"), ("locationIndex", "1"))
			.farms(("Chicken", 3, 2, 3, 1), ("Wheat", 0, 4, 3, 0)).fence(5, 5, 0, 0);
		var screen = Device.screen(phone.play("wait 1", "press More", "wait 1", "show"));

		string page = "Canvas/MoreDialog/StatisticsPage/";
		Assert.Equal(new[] { "12.5M", "1.5x", "2 farms", "1 decoration", "2 animals" }, new[] { "TotalMoney", "LocationBoost", "Farms", "Decorations", "Animals" }.Select(t => screen[page + t]));
	}
}
