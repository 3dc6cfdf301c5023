using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test as the example host does, after putting back the game's static state and the
/// stand-ins as a new process would have them, and collects what it prints.
/// </summary>
public static class Game
{
	static readonly List<KeyValuePair<FieldInfo, object>> initial = Snapshot();
	static StringWriter output;

	/// <summary>The settings, each unset when null.</summary>
	public static void Start(string ncmbDir = null, string prefsFile = null, int width = 720, int height = 1280, string timeOffset = null)
	{
		foreach (KeyValuePair<FieldInfo, object> field in initial) field.Key.SetValue(null, Fresh(field.Value));
		Environment.SetEnvironmentVariable("NCMB_DATA_DIR", ncmbDir);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Environment.SetEnvironmentVariable("TIME_OFFSET_SECONDS", timeOffset);
		Player.Reset();
		output = new StringWriter();
		Console.SetOut(output);
		Host.Start(width, height);
	}

	/// <summary>Runs the host's commands and returns what was printed since the last call.</summary>
	public static string Run(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>The screen line of the object whose path ends with the given part, or "" when it isn't shown.</summary>
	public static string Line(string screen, string path)
	{
		return screen.Split('\n').LastOrDefault(l => l.Split("  ")[0].EndsWith(path)) ?? "";
	}

	/// <summary>A folder holding FortuneData rows for the given months, each value 352 for every day and sign.</summary>
	public static string FortuneDir(params int[] months) { return FortuneDir("352", months); }

	public static string FortuneDir(string value, params int[] months)
	{
		string dir = Directory.CreateTempSubdirectory("ncmb").FullName;
		string values = string.Join(",", Enumerable.Repeat(value, 12 * 31));
		File.WriteAllText(Path.Combine(dir, "FortuneData.json"),
			"[" + string.Join(",", months.Select(m => "{\"month\":" + m + ",\"fortune\":\"" + values + "\"}")) + "]");
		return dir;
	}

	/// <summary>Starts with this month's and next month's fortunes and runs to the title.</summary>
	public static string ToTitle(string prefsFile = null, string timeOffset = null)
	{
		Start(FortuneDir(Months()), prefsFile, timeOffset: timeOffset);
		return Run("frame 10");
	}

	/// <summary>From the title, a first launch: sign 5 chosen and confirmed, on to the game scene.</summary>
	public static string ChooseLeo()
	{
		return Run("call ClickEventTitleScene 1", "frame", "call SignTypeBtnEvent 5", "call CenterBtnEvent", "frame 22",
			"tap SignMain/Canvas/DialogSet/YES_BUTTON", "frame 3");
	}

	/// <summary>The scene's object at the path below its Canvas.</summary>
	public static GameObject Object(string path)
	{
		return GameObject.Find(Player.SceneName.Replace("Scene", "Main") + "/Canvas/" + path);
	}

	/// <summary>This month and next as yyyymm.</summary>
	public static int[] Months()
	{
		return GlobalData.GetFortuneMonth(DateTime.Now.Year, DateTime.Now.Month);
	}

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> fields = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(GlobalData).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					fields.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		return fields;
	}

	/// <summary>A value as it was at start: arrays copied, the game's own objects made anew.</summary>
	static object Fresh(object value)
	{
		if (value is Array array) return array.Clone();
		if (value != null && value.GetType().Assembly == typeof(GlobalData).Assembly) return Activator.CreateInstance(value.GetType(), true);
		return value;
	}
}
