// Stand-in for Unity Ads (classic Advertisement API, not available here): every ad is ready and is watched to the end at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Initialize(string gameId) { }
		public static bool IsReady(string placementId) => true;
		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Ad shown: " + placementId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
