// Stand-in for Unity Ads (UnityEngine.Advertisements). Nothing can be shown here, so every request
// is logged and calls back with Failed.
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
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement: cannot show " + (placementId ?? "the default placement"));
			options.resultCallback?.Invoke(ShowResult.Failed);
		}
	}
}
