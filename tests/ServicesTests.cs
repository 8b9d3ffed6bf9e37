/*
 * Starts the game as `Device` with prepared saves and walks it through the locations dialog, the
 * settings, every screen in each language, the sign-in page and the cloud save. Each test reads
 * the printed screens, the named shows and the PlayerPrefs left behind. Several tests run more
 * than one start on the same phone, so values saved by one start shape the next. One test also
 * deletes the prefs file between starts while the .games file beside it stays.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// Locations, languages and sound, Play Games.
public class ServicesTests
{
	/// <summary>
	/// Each press is followed by half a second for the screen to settle.
	/// </summary>
	static string[] presses(params string[] buttons) => buttons.SelectMany(b => new[] { "press " + b, "wait 0.5" }).ToArray();

	[Fact]
	public void movingOutPaysAndMultipliesUntilTheLastLocation()
	{
		using Device phone = new Device().with("2.0", 4).farms(("Wheat", 0, 2, 2, 0));
		// There are seven MoveOut presses in all, but locationIndex ends at 6, so the last press
		// at the final location moves nowhere.
		string output = phone.play(new[] { "wait 1" }.Concat(presses("MainMenuButton", "MainMenu/Locations", "MoveOut")).Concat(new[] { "show", "show Flag" })
			.Concat(presses(Enumerable.Repeat("MoveOut", 6).ToArray())).Concat(new[] { "show", "show Flag" }).ToArray());
		// A named show also ends a screen, so the second plain show is `screens[2]`.
		var first = Device.screens(output)[0];
		Assert.Equal("Canada", first["Canvas/LocationsDialog/Name"]);
		Assert.Equal("Multiplier: 1.5x", first["Canvas/LocationsDialog/Bonus"]);
		Assert.Equal("Move out ($500K)", first["Canvas/LocationsDialog/MoveOut/Text"]);
		Assert.Equal("United States (1x)", first["Canvas/LocationsDialog/Previous/Viewport/Locations/location0/Text"]);
		// Wheat's $2 / s times Canada's 1.5 gives $3 / s; at Brazil, $24 / s is 12 times that.
		Assert.Equal("$3 / s", first["Canvas/MoneyDialog/ProfitText"]);
		// The four lines from the two `show Flag` commands end with Flag1 after the first move and
		// Flag6 after the last.
		Assert.Equal(new[] { "Flag1", "Flag1", "Flag6", "Flag6" }, Device.shown(output, "Flag").Select(f => f.Split(' ').Last()));
		var last = Device.screens(output)[2];
		Assert.Equal("Brazil", last["Canvas/LocationsDialog/Name"]);
		Assert.Equal("Fully upgraded!", last["Canvas/LocationsDialog/MoveOut/Text"]);
		Assert.Equal("Germany (8x)", last["Canvas/LocationsDialog/Previous/Viewport/Locations/location5/Text"]);
		Assert.Equal("$24 / s", last["Canvas/MoneyDialog/ProfitText"]);
		Assert.Equal("$1.91T", last["Canvas/MoneyDialog/Text"]);
		Assert.Equal("6", phone.saved("locationIndex"));
	}

	[Fact]
	public void theChosenLanguageSoundAndMusicAreKept()
	{
		using Device phone = new Device().with("150.0", 0);
		// Turns sound and music off from the settings page; replaying the same presses on the next
		// start turns both back on.
		string[] toggles = new[] { "wait 1" }.Concat(presses("More", "SettingsTab", "Sound", "Music")).ToArray();
		var screen = Device.screen(phone.play(toggles.Concat(presses("german")).Append("show").ToArray()));
		Assert.Equal("Einstellungen", screen["Canvas/MoreDialog/Title"]);
		Assert.Equal("Mehr", screen["Canvas/More/Text"]);
		// German is saved as language 2, and both volumes are saved as 0.
		Assert.Equal(("2", "0", "0"), (phone.saved("language"), phone.saved("soundVolume"), phone.saved("musicVolume")));
		screen = Device.screen(phone.play(toggles.Append("show").ToArray()));
		Assert.Equal("Mehr", screen["Canvas/More/Text"]);
		// Toggling again restores sound to 1 and music to 0.8, while the German label shows that
		// the language survived the restart.
		Assert.Equal(("1", "0.8"), (phone.saved("soundVolume"), phone.saved("musicVolume")));
	}

	// Every screen, list and dialog after choosing the language by its button.
	static readonly string[] everyScreen = presses("StatisticsTab").Append("show").Concat(presses("GameServicesTab")).Append("show").Concat(presses("AboutTab")).Append("show")
		.Concat(presses("ResetTab", "ResetPage/Reset")).Append("show").Concat(presses("ResetDialog/Cancel", "MoreDialog/Close", "MainMenuButton")).Append("show")
		.Concat(new[] { "Bushes", "Trees", "Animals", "Crops" }.SelectMany(o => presses("BuildPage/" + o).Append("show")))
		.Concat(presses("UpgradesTab")).Concat(new[] { "Bushes", "Trees", "Animals", "Crops" }.SelectMany(o => presses("UpgradesPage/" + o).Append("show")))
		.Concat(presses("BuyNewEntity")).Append("show").Concat(presses("NewCropDialog/Close", "DecorationsTab")).Append("show").Concat(presses("BuyNewDecor")).Append("show")
		.Concat(presses("NewCropDialog/Close", "SpecialBuildingsTab", "MainMenu/Locations")).Append("show")
		.Concat(presses("LocationsDialog/Close", "BuildTab", "Build/entity0/Button")).Concat(new[] { "tap 0 -6", "wait 1", "show" })
		.Concat(presses("ConfirmPositionDialog/Cancel")).Concat(new[] { "tap 2 2", "wait 1" }).Concat(presses("Delete")).Append("show")
		.Concat(presses("DeleteDialog/Cancel", "ObjectDialog/Close")).Concat(new[] { "tap 4 -2", "wait 1", "show" }).Concat(presses("ObjectDialog/Close")).ToArray();

	[Fact]
	public void everyLanguageHasEveryStringOnEveryScreen()
	{
		string[] names = { "english", "french", "spanish", "german", "portuguese", "dutch", "italian", "russian", "polish" }; // no two in a row share a checked string
		using Device phone = new Device().with("100.0", 6, ("language", "1"), ("cropsIndex", "2"), ("bushesIndex", "1"), ("treesIndex", "1"), ("animalsIndex", "1"), ("locationIndex", "2"),
			("specialBuildingIndex0", "3"), ("specialBuildingIndex1", "1"))
			.farms(("Wheat", 0, 2, 2, 0), ("Red berry bush", 1, 4, 2, 0), ("Apple tree", 2, 6, 2, 0), ("Chicken", 3, 2, -2, 0)).fence(4, -2, 0, 0);
		// Each language is chosen from the settings page and shown, then the whole everyScreen
		// script follows. That script taps (2, 2), where the Wheat farm stands, to reach the
		// delete dialog, and (4, -2), where the fence stands, for the last screen.
		string output = phone.play(names.SelectMany(name => presses("More", "SettingsTab", name).Append("show").Concat(everyScreen)).Prepend("wait 1").ToArray());
		var screens = Device.screens(output);
		// everyScreen holds 20 shows, and the show after each language choice makes 21. So
		// language i owns screens i × 21 to i × 21 + 20.
		int count = everyScreen.Count(c => c == "show") + 1;
		// The run must not report "no active button" for any press.
		Assert.DoesNotContain("no active button", output);
		Assert.Equal(names.Length * count, screens.Count);
		// No printed value on any screen may contain "does not exist".
		Assert.DoesNotContain(screens.SelectMany(s => s), line => line.Value.Contains("does not exist"));
		// lang.xml sits in the test's output folder. Its root has one element per language name,
		// and each child carries a name attribute with the text as its value.
		XElement lang = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "lang.xml")).Root;
		for (int i = 0; i < names.Length; i++)
		{
			var strings = lang.Element(names[i]).Elements().ToDictionary(e => e.Attribute("name").Value, e => e.Value);
			// Within a language's run, shown[1] is the statistics tab, shown[5] the build page as
			// the main menu opens, shown[8] the Animals build page, shown[15] the decorations tab
			// and shown[17] the locations dialog.
			var shown = screens.Skip(i * count).ToArray();
			Assert.Equal(strings["more"], shown[0]["Canvas/More/Text"]);
			Assert.Equal(strings["statistics"], shown[1]["Canvas/MoreDialog/Title"]);
			Assert.Equal(strings["to_build"] + " - " + strings["crops"], shown[5]["Canvas/MainMenu/BuildPage/Title"]);
			Assert.Equal(strings["chicken"], shown[8]["Canvas/MainMenu/BuildPage/Viewport/Build/entity0/Name"]);
			Assert.Equal(strings["fence"], shown[15]["Canvas/MainMenu/DecorationsPage/Viewport/Decorations/decor0/Name"]);
			Assert.Equal(strings["united_states"] + " (1x)", shown[17]["Canvas/LocationsDialog/Previous/Viewport/Locations/location0/Text"]);
			Assert.Equal(strings["fence"], shown[count - 1]["Canvas/ObjectDialog/Title"]);
		}
		// Polish, the last choice, is saved as 8.
		Assert.Equal("8", phone.saved("language"));
	}

	[Fact]
	public void playGamesSignsInAndOutAndKeepsAchievementsScoresAndTheCloudSave()
	{
		using Device phone = new Device().with("5.0", 4, ("cropsIndex", "20"), ("bushesIndex", "20"), ("treesIndex", "20"), ("animalsIndex", "20"), ("decorIndex", "1"))
			.farms(Enumerable.Range(0, 24).Select(i => ("Wheat", 0, -10 + i % 6 * 2, -10 - i / 6 * 2, 0)).ToArray());
		// Opens the main menu, goes to `page`, presses `item`, taps (x, 2) and confirms; `page`
		// may be a tab or a sub-page button.
		string[] build(string page, string item, int x) => presses("MainMenuButton", page, item).Concat(new[] { "tap " + x + " 2", "wait 0.5" }).Concat(presses("Yes")).ToArray();
		// The 24 saved Wheat farms form a 6 by 4 grid, with farm i at x = -10 + 2(i mod 6), z =
		// -10 - 2(i div 6); farm 7, for example, is at (-8, -12). Adding a crop at (2, 2) and a
		// pen at (4, 2) gives the farm size of 26 below.
		string output = phone.play(new[] { "wait 1" }.Concat(build("BuildTab", "Build/entity0/Button", 2)).Concat(build("BuildPage/Animals", "Build/entity0/Button", 4))
			.Concat(build("DecorationsTab", "Decorations/decor0/Button", 6)).Concat(presses("MainMenuButton", "SpecialBuildingsTab", "special_building4/Button", "MainMenu/Locations", "MoveOut",
			"LocationsDialog/Close", "MainMenu/Close")).Append("wait 25").Concat(presses("More", "GameServicesTab", "Achievements", "Leaderboards", "LogIn")).Append("show")
			.Concat(presses("Achievements", "LogIn")).Append("show").ToArray());
		// The game signs in by itself at the start, before any command prints.
		Assert.StartsWith("Signed in\n", output);
		Assert.DoesNotContain("no active button", output);
		// Takes the lines between the "Achievements:" header and "Leaderboards:", one achievement
		// with its progress per line.
		string[] achievements = output.Substring(output.IndexOf("Achievements:")).Split('\n').Skip(1).TakeWhile(l => l != "Leaderboards:").ToArray();
		Assert.Equal(new[] { "GETTING_STARTED", "CROPS", "CHICKEN", "FIRST_DECOR", "SILLO", "MOVE_OUT", "MILLION", "BILLION", "TRILLION", "THE_END" }.Select(a => a + "_ACHIEVEMENT_ID: 100%"), achievements);
		Assert.Contains("\nMONEY_LEADERBOARD_ID: 49999", output);
		Assert.Contains("\nFARM_SIZE_LEADERBOARD_ID: 26\n", output);
		// The header appears once: the first LogIn press signs out, as the "Sign in" label then
		// shows. So the second Achievements press prints no list, and the second LogIn signs in
		// again.
		Assert.Single(output.Split('\n'), "Achievements:");
		Assert.Equal(new[] { "Sign in", "Sign out" }, Device.screens(output).Select(s => s["Canvas/MoreDialog/GameServicesPage/LogIn/Text"]));
		Assert.Contains("Signed out\n", output);
		// The cloud save is stored beside the prefs file with ".games" added, and must hold a save
		// line with a name field and data that starts with a word character.
		Assert.Matches(@"(?m)^save\t[^\t]+\t\w", File.ReadAllText(phone.prefs + ".games"));
	}

	[Fact]
	public void aNewPhoneOffersTheRicherCloudSaveAndLoadsItOnlyWhenAccepted()
	{
		using Device phone = new Device().with("100.0", 0);
		// Deleting only the prefs file keeps the ".games" file, so the next start is a new phone
		// that still finds the cloud save; a save of $100 and no farms is not offered.
		phone.play("wait 1");
		File.Delete(phone.prefs);
		Assert.False(Device.screen(phone.play("wait 1", "show")).ContainsKey("Canvas/SavedGamesDialog/Text"));
		// `with` and `farms` write into a fresh prefs file, and this start leaves $5T, one farm
		// and one fence in the cloud save.
		phone.with("5.0", 4).farms(("Wheat", 0, 2, 2, 0)).fence(4, 4, 0, 90);
		phone.play("wait 1");
		// Declining leaves the cloud save in place, since the following Yes pass still finds it.
		foreach (string answer in new[] { "No", "Yes" })
		{
			File.Delete(phone.prefs);
			string output = phone.play("wait 1", "show", "press SavedGamesDialog/" + answer, "wait 1", "show", "show farm0", "show decor0");
			var screens = Device.screens(output);
			Assert.Equal("A save game is available containing $5T money and 1 farmland.", screens[0]["Canvas/SavedGamesDialog/Text"]);
			// Before an answer, the phone is a new player with $150 but without the tutorial's
			// first dialog.
			Assert.Equal("$150", screens[0]["Canvas/MoneyDialog/Text"]);
			Assert.Equal(answer == "Yes" ? "$5T" : "$150", screens[1]["Canvas/MoneyDialog/Text"]);
			Assert.False(screens[1].ContainsKey("Canvas/Tutorial/FirstDialog/Title"));
			Assert.Equal(answer == "Yes" ? "1" : "0", phone.saved("farmAmount"));
			// The decor at (4, 0, 4) with angle 90 comes only from the accepted save, whose fence
			// was set at (4, 4) with angle 90.
			Assert.Equal(answer == "Yes", output.Contains("decor0 active (4.00, 0.00, 4.00) mesh Decor0 angle 90 "));
		}
	}
}
