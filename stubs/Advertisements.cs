// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network here. An ad is
// ready unless a test says none is; Show prints a line that an ad ran and calls back Finished once
// it has played.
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
		public static bool ready = true;

		public static bool IsReady(string placementId) => ready;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("[ad] a Unity ad runs (" + placementId + ")");
			Engine.after(Engine.adLength, () => showOptions.resultCallback(ShowResult.Finished));
		}
	}
}
