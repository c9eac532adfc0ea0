// A stand-in for the Unity Ads service (UnityEngine.Advertisements), not its code: every ad is ready, and an ad
// that is shown prints its placement and ends as the host said (Finished unless told otherwise).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult nextResult = ShowResult.Finished;

		/// <summary>
		/// Always true here; Unity Ads reports whether the placement has loaded.
		/// </summary>
		public static bool IsReady(string placementId = null) => true;

		public static void Show(string placementId, ShowOptions options = null)
		{
			Console.WriteLine("ad " + placementId);
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			options?.resultCallback(result);
		}

		public static class Banner
		{
			public static void Show(string placementId) => Console.WriteLine("banner shown");
			public static void Hide() => Console.WriteLine("banner hidden");
		}
	}
}
