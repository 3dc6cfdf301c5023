// Stand-in for the video ad service: always supported and ready; Show prints that an ad plays and reports Finished, or the result a test set.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>The result the next Show reports; a test may set it.</summary>
		public static ShowResult NextResult { get; set; } = ShowResult.Finished;

		internal static void Reset() { NextResult = ShowResult.Finished; }

		public static bool isSupported { get { return true; } }

		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = NextResult;
			NextResult = ShowResult.Finished;
			Console.WriteLine("[video ad] " + placementId + " plays: " + result);
			options?.resultCallback?.Invoke(result);
		}
	}
}
