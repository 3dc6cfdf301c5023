/*
 * Startup tests that start the game through the Game helper, drive it with Game.Run commands and
 * check the returned text, the saved PlayerPrefs and GlobalData. They cover the first title screen
 * when both fortune months load, the dialog when no fortune data exists, how each month's row is
 * saved to its own slot, and how defaults written on first launch survive a restart.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartWithBothMonthsBringsUpTheTitle()
	{
		int[] months = Game.Months();
		Game.Start(Game.FortuneDir(months));
		string shown = Game.Run("frame 10", "scene", "screen");

		Assert.Contains("[ncmb] find FortuneData month=" + months[0] + ": 1 row(s)", shown);
		Assert.Contains("[ncmb] find FortuneData month=" + months[1] + ": 1 row(s)", shown);
		Assert.Contains("\nTitleScene\n", shown);
		Assert.Contains("[sound] neko-bgm01 (loop)", shown);
		Assert.Contains("BANNER YOUR_ANDROID_BANNER_SPOT_ID shown", shown);
		// Ten lit hearts matches the first-launch heart count of 10 that
		// FirstLaunchDefaultsAreWrittenOnce checks.
		Assert.Equal(10, shown.Split('\n').Count(l => l.Contains("/HEART") && l.EndsWith("[heart_on]")));
		Assert.Contains("TitleMain/Canvas/START_BUTTON", shown);
		Assert.DoesNotContain("DialogSet/", shown);
	}

	[Fact]
	public void StartWithoutFortuneDataShowsTheLoadError()
	{
		Game.Start(Directory.CreateTempSubdirectory("ncmb").FullName);
		string shown = Game.Run("frame 10", "screen");

		// An empty temporary directory gives the game no fortune rows, so the dialog shows the
		// load-failure text.
		Assert.EndsWith("\"読み込みに失敗しました\"", Game.Line(shown, "DialogSet/TEXT2"));
	}

	[Fact]
	public void BothMonthsAreSavedIntoTheirOwnSlots()
	{
		int[] months = Game.Months();
		// The backend's rows come in any order, with other months beside them.
		Game.Start(Game.FortuneDir(months[1], 201901, months[0]));
		Game.Run("frame 10");

		// Each slot's text starts with its month and then the row's values, whatever order the
		// rows came in.
		Assert.StartsWith(months[0] + "=352,", PlayerPrefs.GetString("fortune1"));
		Assert.StartsWith(months[1] + "=352,", PlayerPrefs.GetString("fortune2"));
		// For December 2026 the two months are that month and January of the next year: 202612 and
		// 202701.
		Assert.Equal(new[] { 202612, 202701 }, GlobalData.GetFortuneMonth(2026, 12));
	}

	[Fact]
	public void FirstLaunchDefaultsAreWrittenOnce()
	{
		string prefs = Path.Combine(Directory.CreateTempSubdirectory("prefs").FullName, "prefs.json");
		// The first sign's values differ from the others'.
		string signs = Game.FortuneDir("111," + string.Join(",", Enumerable.Repeat("352", 11)), Game.Months());
		// The same prefs file is passed to both starts, so the second start reads what the first
		// one wrote.
		Game.Start(signs, prefs);
		Game.Run("frame 10");
		Assert.Equal(10, PlayerPrefs.GetInt("heartNum"));
		GlobalData.SetSaveSignType(5);
		GlobalData.SetSaveGmCoin(120f);

		// The saved sign's fortune is read from the start on, not the first sign's.
		Game.Start(signs, prefs);
		string shown = Game.Run("frame 10");
		// Sign 5 is not the first sign, so it gets the 352 values, shown as 3,5,2.
		Assert.Contains("fo_Fortune(TODAY)3,5,2", shown);
		Assert.DoesNotContain("fo_Fortune(TODAY)1,1,1", shown);
		Assert.Equal(5, GlobalData.GetSignType());
		Assert.Equal(120f, GlobalData.GetGmCoin());
	}
}
