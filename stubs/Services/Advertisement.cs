// Stand-in for Unity Ads (classic Advertisement API, not available here): every ad is ready and is watched to the end at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Initialize(string gameId) { }
		public static bool IsReady(string placementId = null) => true;
		public static void Show(ShowOptions options) => Show("video", options);

		public static void Show(string placementId = "video", ShowOptions options = null)
		{
			Console.WriteLine("Ad shown: " + placementId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
