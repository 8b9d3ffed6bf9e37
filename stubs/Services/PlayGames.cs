// Stand-in for the Google Play Games plugin (not available here): a local player; achievements, scores and saved games live in PLAYERPREFS_FILE + ".games".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			UnityEngine.Engine.services.Add(() =>
			{
				authenticated = true;
				Console.WriteLine("Signed in");
				callback?.Invoke(true);
			});
		}
	}

	public class PlayGamesPlatform : ISocialPlatform, ISavedGameClient
	{
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		public ILocalUser localUser => user;
		bool savedGames;
		public ISavedGameClient SavedGame => savedGames ? this : null;

		static string path => (Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.prefs") + ".games";
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, (string description, byte[] data)> saves = new Dictionary<string, (string, byte[])>();
		bool loaded;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance.savedGames = configuration.savedGames;

		public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(UnityEngine.Social.Active = Instance);

		public void SignOut()
		{
			user.authenticated = false;
			Console.WriteLine("Signed out");
		}

		void load()
		{
			if (loaded)
				return;
			loaded = true;
			if (File.Exists(path))
				foreach (string[] f in Array.ConvertAll(File.ReadAllLines(path), line => line.Split('\t')))
					if (f[0] == "achievement")
						achievements[f[1]] = double.Parse(f[2], CultureInfo.InvariantCulture);
					else if (f[0] == "score")
						scores[f[1]] = long.Parse(f[2]);
					else if (f[0] == "save")
						saves[f[1]] = (f[2], Convert.FromBase64String(f[3]));
		}

		void write()
		{
			List<string> lines = new List<string>();
			foreach (var a in achievements)
				lines.Add("achievement\t" + a.Key + "\t" + a.Value.ToString(CultureInfo.InvariantCulture));
			foreach (var s in scores)
				lines.Add("score\t" + s.Key + "\t" + s.Value);
			foreach (var s in saves)
				lines.Add("save\t" + s.Key + "\t" + s.Value.description + "\t" + Convert.ToBase64String(s.Value.data));
			File.WriteAllLines(path, lines);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			load();
			if (user.authenticated && (!achievements.TryGetValue(achievementID, out double kept) || progress > kept))
			{
				achievements[achievementID] = progress;
				write();
			}
			callback?.Invoke(user.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			load();
			if (user.authenticated && (!scores.TryGetValue(board, out long best) || score > best))
			{
				scores[board] = score;
				write();
			}
			callback?.Invoke(user.authenticated);
		}

		public void ShowAchievementsUI()
		{
			load();
			Console.WriteLine("Achievements:");
			foreach (var a in achievements)
				Console.WriteLine(a.Key + ": " + a.Value.ToString(CultureInfo.InvariantCulture) + "%");
		}

		public void ShowLeaderboardUI()
		{
			load();
			Console.WriteLine("Leaderboards:");
			foreach (var s in scores)
				Console.WriteLine(s.Key + ": " + s.Value);
		}

		SavedGameRequestStatus status(bool open) => !user.authenticated ? SavedGameRequestStatus.AuthenticationError : open ? SavedGameRequestStatus.Success : SavedGameRequestStatus.BadInputError;

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			load();
			saves.TryGetValue(filename, out var kept);
			callback(status(true), new SavedGameMetadata { Filename = filename, Description = kept.description, IsOpen = user.authenticated });
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			SavedGameRequestStatus result = status(metadata.IsOpen);
			if (result != SavedGameRequestStatus.Success)
			{
				callback(result, metadata);
				return;
			}
			string description = updateForMetadata.UpdatedDescription ?? metadata.Description;
			saves[metadata.Filename] = (description, updatedBinaryData);
			write();
			callback(result, new SavedGameMetadata { Filename = metadata.Filename, Description = description });
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			SavedGameRequestStatus result = status(metadata.IsOpen);
			completedCallback(result, result == SavedGameRequestStatus.Success && saves.TryGetValue(metadata.Filename, out var kept) ? kept.data : new byte[0]);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork }

	public enum ConflictResolutionStrategy { UseMostRecentlySaved }

	public class PlayGamesClientConfiguration
	{
		internal bool savedGames;

		public class Builder
		{
			readonly PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();
			public Builder EnableSavedGames() { configuration.savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() => configuration;
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success, AuthenticationError, BadInputError }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
		bool IsOpen { get; }
	}

	class SavedGameMetadata : ISavedGameMetadata
	{
		public string Filename { get; set; }
		public string Description { get; set; }
		public bool IsOpen { get; set; }
	}

	public struct SavedGameMetadataUpdate
	{
		public string UpdatedDescription { get; private set; }

		public class Builder
		{
			string description;
			public Builder WithUpdatedDescription(string description) { this.description = description; return this; }
			public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate { UpdatedDescription = description };
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}
}
