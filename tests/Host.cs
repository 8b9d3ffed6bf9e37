using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

// A player's device: the example host started as its own process with its own PlayerPrefs file.
public sealed class Device : IDisposable
{
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "farm-" + Guid.NewGuid().ToString("N") + ".prefs");

	// Starts the game, types the commands, quits, and returns what the screen showed.
	public string play(params string[] commands)
	{
		string dll = Path.Combine(AppContext.BaseDirectory.Replace(Path.DirectorySeparatorChar + "tests" + Path.DirectorySeparatorChar,
			Path.DirectorySeparatorChar + "example" + Path.DirectorySeparatorChar), "Example.dll");
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		info.Environment["PLAYERPREFS_FILE"] = prefs;
		info.Environment["UNITY_RANDOM_SEED"] = "7";
		using Process process = Process.Start(info);
		process.ErrorDataReceived += (s, e) => { };
		process.BeginErrorReadLine();
		process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	// The texts of the last `show` in the output, by path.
	public static Dictionary<string, string> screen(string output)
	{
		string[] shows = output.Split("\n.\n");
		string last = shows.Length > 1 ? shows[shows.Length - 2] : output;
		return last.Split('\n').Where(l => l.Contains(": ")).GroupBy(l => l.Substring(0, l.IndexOf(": ")))
			.ToDictionary(g => g.Key, g => g.Last().Substring(g.Key.Length + 2));
	}

	public void Dispose()
	{
		File.Delete(prefs);
		File.Delete(prefs + ".games");
	}
}
