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
		public ISavedGameClient SavedGame => this;

		static string path => UnityEngine.PlayerPrefs.path + ".games";
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, byte[]> saves = new Dictionary<string, byte[]>();
		bool loaded;

		/// <summary>
		/// The configuration is ignored here, while the real plugin keeps it for the client it
		/// creates.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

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
						saves[f[1]] = Convert.FromBase64String(f[2]);
		}

		void write()
		{
			List<string> lines = new List<string>();
			foreach (var a in achievements)
				lines.Add("achievement\t" + a.Key + "\t" + a.Value.ToString(CultureInfo.InvariantCulture));
			foreach (var s in scores)
				lines.Add("score\t" + s.Key + "\t" + s.Value);
			foreach (var s in saves)
				lines.Add("save\t" + s.Key + "\t" + Convert.ToBase64String(s.Value));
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

		/// <summary>
		/// Prints the stored progress to the console, where the real plugin opens its own
		/// achievements screen.
		/// </summary>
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

		SavedGameRequestStatus status => user.authenticated ? SavedGameRequestStatus.Success : SavedGameRequestStatus.AuthenticationError;

		/// <summary>
		/// The data source and conflict strategy are ignored here, unlike the real plugin, which
		/// uses them to choose and reconcile the saved copy.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			load();
			callback(status, new SavedGameMetadata { Filename = filename });
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			SavedGameRequestStatus result = status;
			if (result == SavedGameRequestStatus.Success)
			{
				saves[((SavedGameMetadata)metadata).Filename] = updatedBinaryData;
				write();
			}
			callback(result, metadata);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			SavedGameRequestStatus result = status;
			completedCallback(result, result == SavedGameRequestStatus.Success && saves.TryGetValue(((SavedGameMetadata)metadata).Filename, out byte[] kept) ? kept : new byte[0]);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork }

	public enum ConflictResolutionStrategy { UseMostRecentlySaved }

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			/// <summary>
			/// Records nothing, so saved games work here whether or not this is called, while the
			/// real plugin needs it for saved games.
			/// </summary>
			public Builder EnableSavedGames() => this;
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success, AuthenticationError }

	public interface ISavedGameMetadata { }

	class SavedGameMetadata : ISavedGameMetadata
	{
		public string Filename { get; set; }
	}

	public struct SavedGameMetadataUpdate
	{
		public class Builder
		{
			/// <summary>
			/// The description is dropped here, while the real builder sets it on the saved game.
			/// </summary>
			public Builder WithUpdatedDescription(string description) => this;
			public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate();
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}
}
