using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// Locations, languages and sound, Play Games.
public class ServicesTests
{
	static Device player(string money, int mul)
	{
		Device phone = new Device();
		foreach ((string key, string value) in new[] { ("shouldTutorial", "0"), ("isFirstTime", "0"), ("money_value", money), ("money_mul", mul.ToString()) })
			phone.save(key, value);
		return phone;
	}

	static void farm(Device phone, int i, string name, int order, int x, int z)
	{
		phone.save("farmAmount", (i + 1).ToString());
		foreach ((string key, string value) in new[] { ("farmsEntity", "s:" + name), ("farmsEntityOrder", order.ToString()), ("farmsPosition_X", x.ToString()), ("farmsPosition_Z", z.ToString()), ("farmsUpgradeIndex", "0") })
			phone.save(key + i, value);
	}

	static string[] presses(params string[] buttons) => buttons.SelectMany(b => new[] { "press " + b, "wait 0.5" }).ToArray();

	static string shown(string output, string path) => output.Split('\n').Last(l => l.StartsWith(path + " ")).Substring(path.Length + 1);

	[Fact]
	public void movingOutPaysAndMultipliesUntilTheLastLocation()
	{
		using Device phone = player("2.0", 4);
		farm(phone, 0, "Wheat", 0, 2, 2);
		string output = phone.play(new[] { "wait 1" }.Concat(presses("MainMenuButton", "MainMenu/Locations", "MoveOut")).Concat(new[] { "show", "show Flag" })
			.Concat(presses(Enumerable.Repeat("MoveOut", 6).ToArray())).Concat(new[] { "show", "show Flag" }).ToArray());
		var first = Device.screens(output)[0];
		Assert.Equal("Canada", first["Canvas/LocationsDialog/Name"]);
		Assert.Equal("Multiplier: 1.5x", first["Canvas/LocationsDialog/Bonus"]);
		Assert.Equal("Move out ($500K)", first["Canvas/LocationsDialog/MoveOut/Text"]);
		Assert.Equal("United States (1x)", first["Canvas/LocationsDialog/Previous/Viewport/Locations/location0/Text"]);
		Assert.Equal("$3 / s", first["Canvas/MoneyDialog/ProfitText"]);
		Assert.EndsWith("material Flag1", output.Split('\n').First(l => l.StartsWith("Flag ")));
		var last = Device.screens(output)[2];
		Assert.Equal("Brazil", last["Canvas/LocationsDialog/Name"]);
		Assert.Equal("Fully upgraded!", last["Canvas/LocationsDialog/MoveOut/Text"]);
		Assert.Equal("Germany (8x)", last["Canvas/LocationsDialog/Previous/Viewport/Locations/location5/Text"]);
		Assert.Equal("$24 / s", last["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal("$1.91T", last["Canvas/MoneyDialog/Text"]);
		Assert.EndsWith("material Flag6", shown(output, "Flag"));
		Assert.Equal("6", phone.saved("locationIndex"));
	}

	[Fact]
	public void theChosenLanguageSoundAndMusicAreKept()
	{
		using Device phone = player("150.0", 0);
		string[] toggles = new[] { "wait 1" }.Concat(presses("More", "SettingsTab", "Sound", "Music")).ToArray();
		var screen = Device.screen(phone.play(toggles.Concat(presses("german")).Append("show").ToArray()));
		Assert.Equal("Einstellungen", screen["Canvas/MoreDialog/Title"]);
		Assert.Equal("Mehr", screen["Canvas/More/Text"]);
		Assert.Equal(("2", "0", "0"), (phone.saved("language"), phone.saved("soundVolume"), phone.saved("musicVolume")));
		screen = Device.screen(phone.play(toggles.Append("show").ToArray()));
		Assert.Equal("Mehr", screen["Canvas/More/Text"]);
		Assert.Equal(("1", "0.8"), (phone.saved("soundVolume"), phone.saved("musicVolume")));
	}

	// Every screen, list and dialog after choosing the language by its button.
	static readonly string[] everyScreen = presses("StatisticsTab").Append("show").Concat(presses("GameServicesTab")).Append("show").Concat(presses("AboutTab")).Append("show")
		.Concat(presses("ResetTab", "ResetPage/Reset")).Append("show").Concat(presses("ResetDialog/Cancel", "MoreDialog/Close", "MainMenuButton")).Append("show")
		.Concat(new[] { "Bushes", "Trees", "Animals", "Crops" }.SelectMany(o => presses("BuildPage/" + o).Append("show")))
		.Concat(presses("UpgradesTab")).Concat(new[] { "Bushes", "Trees", "Animals", "Crops" }.SelectMany(o => presses("UpgradesPage/" + o).Append("show")))
		.Concat(presses("BuyNewEntity")).Append("show").Concat(presses("NewCropDialog/Close", "DecorationsTab", "BuyNewDecor")).Append("show")
		.Concat(presses("NewCropDialog/Close", "SpecialBuildingsTab", "MainMenu/Locations")).Append("show")
		.Concat(presses("LocationsDialog/Close", "BuildTab", "Build/entity0/Button")).Concat(new[] { "tap 0 -6", "wait 1", "show" })
		.Concat(presses("ConfirmPositionDialog/Cancel")).Concat(new[] { "tap 2 2", "wait 1" }).Concat(presses("Delete")).Append("show")
		.Concat(presses("DeleteDialog/Cancel", "ObjectDialog/Close")).Concat(new[] { "tap 4 -2", "wait 1", "show" }).ToArray();

	[Theory]
	[InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)] [InlineData(8)]
	public void everyLanguageHasEveryStringOnEveryScreen(int language)
	{
		string name = new[] { "english", "french", "german", "spanish", "portuguese", "italian", "dutch", "russian", "polish" }[language];
		using Device phone = player("100.0", 3);
		foreach ((string key, string value) in new[] { ("language", language == 0 ? "1" : "0"), ("cropsIndex", "2"), ("bushesIndex", "1"), ("treesIndex", "1"), ("animalsIndex", "1"),
			("locationIndex", "2"), ("decorIndex", "1"), ("specialBuildingIndex1", "1"), ("decorAmount", "1"), ("decorsCrop0", "s:Fence"), ("decorsPosition_X0", "4"), ("decorsPosition_Z0", "-2") })
			phone.save(key, value);
		farm(phone, 0, "Wheat", 0, 2, 2);
		farm(phone, 1, "Red berry bush", 1, 4, 2);
		farm(phone, 2, "Apple tree", 2, 6, 2);
		farm(phone, 3, "Chicken", 3, 2, -2);
		string output = phone.play(new[] { "wait 1" }.Concat(presses("More", "SettingsTab", name)).Append("show").Concat(everyScreen).ToArray());
		var screens = Device.screens(output);
		Assert.DoesNotContain("no active button", output);
		Assert.Equal(everyScreen.Count(c => c == "show") + 1, screens.Count);
		Assert.DoesNotContain(screens.SelectMany(s => s), line => line.Value.Contains("does not exist"));
		var strings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "lang.xml")).Root.Element(name).Elements().ToDictionary(e => e.Attribute("name").Value, e => e.Value);
		Assert.Equal(strings["more"], screens[0]["Canvas/More/Text"]);
		Assert.Equal(strings["statistics"], screens[1]["Canvas/MoreDialog/Title"]);
		Assert.Equal(strings["to_build"] + " - " + strings["crops"], screens[5]["Canvas/MainMenu/BuildPage/Title"]);
		Assert.Equal(strings["chicken"], screens[8]["Canvas/MainMenu/BuildPage/Viewport/Build/entity0/Name"]);
		Assert.Equal(strings["fence"], screens.Last()["Canvas/ObjectDialog/Title"]);
		Assert.Equal(language.ToString(), phone.saved("language"));
	}

	[Fact]
	public void playGamesSignsInAndOutAndKeepsAchievementsScoresAndTheCloudSave()
	{
		using Device phone = player("5.0", 4);
		foreach (string key in new[] { "cropsIndex", "bushesIndex", "treesIndex", "animalsIndex" })
			phone.save(key, "20");
		phone.save("decorIndex", "1");
		for (int i = 0; i < 24; i++)
			farm(phone, i, "Wheat", 0, -10 + i % 6 * 2, -10 - i / 6 * 2);
		string[] build(string page, string item, int x) => presses("MainMenuButton", page, item).Concat(new[] { "tap " + x + " 2", "wait 0.5" }).Concat(presses("Yes")).ToArray();
		string output = phone.play(new[] { "wait 1" }.Concat(build("BuildTab", "Build/entity0/Button", 2)).Concat(build("BuildPage/Animals", "Build/entity0/Button", 4))
			.Concat(build("DecorationsTab", "Decorations/decor0/Button", 6)).Concat(presses("MainMenuButton", "SpecialBuildingsTab", "special_building4/Button", "MainMenu/Locations", "MoveOut",
			"LocationsDialog/Close", "MainMenu/Close")).Append("wait 25").Concat(presses("More", "GameServicesTab", "Achievements", "Leaderboards", "LogIn")).Append("show")
			.Concat(presses("Achievements", "LogIn")).Append("show").ToArray());
		Assert.StartsWith("Signed in\n", output);
		Assert.DoesNotContain("no active button", output);
		string[] achievements = output.Substring(output.IndexOf("Achievements:")).Split('\n').Skip(1).TakeWhile(l => l != "Leaderboards:").ToArray();
		Assert.Equal(new[] { "GETTING_STARTED", "CROPS", "CHICKEN", "FIRST_DECOR", "SILLO", "MOVE_OUT", "MILLION", "BILLION", "TRILLION", "THE_END" }.Select(a => a + "_ACHIEVEMENT_ID: 100%"), achievements);
		Assert.Contains("\nMONEY_LEADERBOARD_ID: 49999", output);
		Assert.Contains("\nFARM_SIZE_LEADERBOARD_ID: 26\n", output);
		Assert.Single(output.Split('\n'), "Achievements:");
		Assert.Equal(new[] { "Sign in", "Sign out" }, Device.screens(output).Select(s => s["Canvas/MoreDialog/GameServicesPage/LogIn/Text"]));
		Assert.Contains("Signed out\n", output);
		Assert.Contains("save\tIdleFarmTycoon\t", File.ReadAllText(phone.prefs + ".games"));
	}

	[Fact]
	public void aNewPhoneOffersTheRicherCloudSaveAndLoadsItOnlyWhenAccepted()
	{
		using Device phone = player("100.0", 0);
		phone.play("wait 1");
		File.Delete(phone.prefs);
		Assert.False(Device.screen(phone.play("wait 1", "show")).ContainsKey("Canvas/SavedGamesDialog/Text"));
		foreach ((string key, string value) in new[] { ("isFirstTime", "0"), ("shouldTutorial", "0"), ("money_value", "5.0"), ("money_mul", "4") })
			phone.save(key, value);
		farm(phone, 0, "Wheat", 0, 2, 2);
		phone.play("wait 1");
		foreach (string answer in new[] { "No", "Yes" })
		{
			File.Delete(phone.prefs);
			var screens = Device.screens(phone.play("wait 1", "show", "press SavedGamesDialog/" + answer, "wait 1", "show", "show farm0"));
			Assert.Equal("A save game is available containing $5T money and 1 farmland.", screens[0]["Canvas/SavedGamesDialog/Text"]);
			Assert.Equal("$150", screens[0]["Canvas/MoneyDialog/Text"]);
			Assert.Equal(answer == "Yes" ? "$5T" : "$150", screens[1]["Canvas/MoneyDialog/Text"]);
			Assert.False(screens[1].ContainsKey("Canvas/Tutorial/FirstDialog/Title"));
			Assert.Equal(answer == "Yes" ? "1" : "0", phone.saved("farmAmount"));
		}
	}
}
