// Stand-in for the Android share plug-in: prints the text it would share.
using System;

public static class PostTwitterAndroid
{
	public static void TwitterShareStart(string message, string url, string texturePath)
	{
		Console.WriteLine("[share] " + message + (string.IsNullOrEmpty(url) ? "" : " " + url));
	}
}
