// Stand-in for Unity's ad service: no ad network is reached. Show prints a line and reports the ad as finished.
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
		static bool initialized;

		public static bool isSupported => true;
		public static void Initialize(string gameId, bool testMode) => initialized = true;
		public static bool IsReady() => initialized;

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ad shown (stand-in: no ad network)");
			options.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
