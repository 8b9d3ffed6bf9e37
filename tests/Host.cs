using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// A player's phone: the example host started as its own process, with its own PlayerPrefs file.
public sealed class Device : IDisposable
{
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "farm-" + Guid.NewGuid().ToString("N") + ".prefs");
	public string scene = ""; // "CropTesting" loads the crop testing scene

	// Starts the game, types the commands, quits and returns all that it printed.
	public string play(params string[] commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "Example.dll " + scene)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = AppContext.BaseDirectory
		};
		info.Environment["PLAYERPREFS_FILE"] = prefs;
		info.Environment["UNITY_RANDOM_SEED"] = "1";
		using Process process = Process.Start(info);
		List<string> errors = new List<string>();
		process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.Add(e.Data); };
		process.BeginErrorReadLine();
		process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		string error = string.Join("\n", errors);
		Assert.False(error.Contains("Exception"), error);
		return output;
	}

	// Each `show` in the output: its lines by path.
	public static List<Dictionary<string, string>> screens(string output)
	{
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>> { new Dictionary<string, string>() };
		foreach (string line in output.Split('\n'))
			if (line == ".")
				list.Add(new Dictionary<string, string>());
			else if (line.Contains(": "))
				list[list.Count - 1][line.Substring(0, line.IndexOf(": "))] = line.Substring(line.IndexOf(": ") + 2);
		list.RemoveAt(list.Count - 1);
		return list;
	}

	public static Dictionary<string, string> screen(string output) => screens(output).Last();

	// What each `show NAME` printed for the objects at that path (or a path ending in it): "active (x, y, z) ...", in order.
	public static string[] shown(string output, string path) =>
		Regex.Matches(output, "^(?:[^\n]*/)?" + Regex.Escape(path) + " ((?:in)?active [^\n]*)", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

	// A player past the tutorial with that money (value and multiplier) and any other saved values.
	public Device with(string money, int mul, params (string key, string value)[] saves)
	{
		foreach ((string key, string value) in new[] { ("shouldTutorial", "0"), ("isFirstTime", "0"), ("money_value", money), ("money_mul", mul.ToString()) }.Concat(saves))
			save(key, value);
		return this;
	}

	// Farms in the save: entity name, order (crop 0, bush 1, tree 2, animal 3), x, z, level.
	public Device farms(params (string name, int order, int x, int z, int level)[] farms)
	{
		save("farmAmount", farms.Length.ToString());
		for (int i = 0; i < farms.Length; i++)
			foreach ((string key, string value) in new[] { ("farmsEntity", "s:" + farms[i].name), ("farmsEntityOrder", farms[i].order.ToString()), ("farmsPosition_X", farms[i].x.ToString()),
				("farmsPosition_Z", farms[i].z.ToString()), ("farmsUpgradeIndex", farms[i].level.ToString()) })
				save(key + i, value);
		return this;
	}

	// One fence in the save, its piece (fenceIndex) and angle.
	public Device fence(int x, int z, int piece, int angle)
	{
		foreach ((string key, string value) in new[] { ("decorIndex", "1"), ("decorAmount", "1"), ("decorsCrop0", "s:Fence"), ("decorsPosition_X0", x.ToString()),
			("decorsPosition_Z0", z.ToString()), ("decorsFenceIndex0", piece.ToString()), ("decorsAngle0", angle.ToString()) })
			save(key, value);
		return this;
	}

	// The saved value of a PlayerPrefs key, or null.
	public string saved(string key)
	{
		string line = File.ReadAllLines(prefs).FirstOrDefault(l => l.Split('\t')[1] == key);
		return line?.Split('\t')[2];
	}

	// Changes a saved value, as if the phone had been away (lastoffline) or the save were older.
	public void save(string key, string value)
	{
		List<string> lines = File.Exists(prefs) ? File.ReadAllLines(prefs).Where(l => l.Split('\t')[1] != key).ToList() : new List<string>();
		string type = value.StartsWith("s:") ? "s" : value.Contains('.') ? "f" : "i";
		lines.Add(type + "\t" + key + "\t" + (type == "s" ? value.Substring(2) : value));
		File.WriteAllLines(prefs, lines);
	}

	// Moves the last save back in time by that many seconds.
	public void away(int seconds) => save("lastoffline", "s:" + (double.Parse(saved("lastoffline"), CultureInfo.InvariantCulture) - seconds).ToString("R", CultureInfo.InvariantCulture));

	public void Dispose()
	{
		File.Delete(prefs);
		File.Delete(prefs + ".games");
	}
}
