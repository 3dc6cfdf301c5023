/*
 * Wraps UnityEngine.Debug. Break and both Log overloads pass through IsEnable, which returns
 * false, so they never reach Unity. LogError and LogWarning always forward their arguments, and
 * LogException discards its argument.
 */
using UnityEngine;

public static class Debug
{

	public static void Break()
	{
		if (IsEnable())
		{
			// Full qualification is required here, because inside this class an unqualified Debug
			// names the class itself.
			UnityEngine.Debug.Break();
		}
	}

	public static void Log(object message)
	{
		if (IsEnable())
		{
			UnityEngine.Debug.Log(message);
		}
	}

	public static void Log(object message, Object context)
	{
		if (IsEnable())
		{
			UnityEngine.Debug.Log(message, context);
		}
	}

	public static void LogError(object message)
	{
			UnityEngine.Debug.LogError(message);
	}

	public static void LogError(object message, Object context)
	{
			UnityEngine.Debug.LogError(message, context);
	}

	public static void LogWarning(object message)
	{
			UnityEngine.Debug.LogWarning(message);
	}

	public static void LogWarning(object message, Object context)
	{
			UnityEngine.Debug.LogWarning(message, context);
	}

	public static void LogException(System.Exception message)
	{
		
	}
	private static bool IsEnable()
	{
		return false;
	}
}
