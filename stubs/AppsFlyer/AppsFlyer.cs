// Stand-in for the AppsFlyer analytics SDK: records and prints init, app id and debug flag.
using System;

public static class AppsFlyer
{
	public static string DevKey { get; private set; }

	public static string AppId { get; private set; }

	public static bool IsDebug { get; private set; }

	internal static void Reset()
	{
		DevKey = AppId = null;
		IsDebug = false;
	}

	public static void init(string devKey)
	{
		DevKey = devKey;
		Console.WriteLine("[analytics] init " + devKey);
	}

	public static void setIsDebug(bool shouldEnable)
	{
		IsDebug = shouldEnable;
		Console.WriteLine("[analytics] debug " + shouldEnable);
	}

	public static void setAppID(string appID)
	{
		AppId = appID;
		Console.WriteLine("[analytics] app id " + appID);
	}
}
