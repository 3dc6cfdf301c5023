using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CollectionTests
{
	static string Page(string shown) { return Game.Line(shown, "PAGE_TEXT").Split('"')[1]; }

	[Fact]
	public void CatsShowCaughtOnesSilhouettesPagesAndTheZoomedCard()
	{
		Game.ToTitle();
		GlobalData.SetSaveSignType(5);
		GlobalData.AddGettingCat(1);
		GlobalData.AddGettingCat(15);
		string shown = Game.Run("call ClickEventTitleScene 3", "frame", "screen");
		Assert.EndsWith("\"上\"", Game.Line(shown, "RARITY_TEXT"));
		Assert.Equal("1 / 2", Page(shown));
		Assert.EndsWith("\"まろみ\"", Game.Line(shown, "CELL1/NAME_TEXT"));
		Assert.EndsWith("\"" + DateTime.Now.ToString("yyyy年MM月dd日") + "\"", Game.Line(shown, "CELL1/DATE_TEXT"));
		Assert.EndsWith("\"1回\"", Game.Line(shown, "CELL1/NUM_TEXT"));
		Assert.DoesNotContain("(locked)", Game.Line(shown, "CELL1"));
		Assert.Contains("RGBA(0.000, 0.000, 0.000, 1.000)", Game.Line(shown, "CELL2/NEKO_IMG"));
		Assert.EndsWith("\"？？？\"", Game.Line(shown, "CELL2/DATE_TEXT"));
		Assert.EndsWith("(locked)", Game.Line(shown, "CELL2"));
		Assert.Contains("CELL2 is locked", Game.Run("tap NekoMain/Canvas/NEKOPANEL_N/nekoPage9(Clone)/CELL2"));
		// The same cell shown again once its cat is caught loses the black.
		NekoState cell2 = GameObject.Find("NekoMain/Canvas/NEKOPANEL_N/nekoPage9(Clone)/CELL2").GetComponent<NekoState>();
		GlobalData.AddGettingCat(cell2.GetNekoId());
		cell2.SetStateData(cell2.GetNekoId());
		Assert.DoesNotContain("RGBA", Game.Line(Game.Run("screen"), "CELL2/NEKO_IMG"));

		foreach (string rarity in new[] { "幻", "珍", "特", "上" })
			Assert.EndsWith("\"" + rarity + "\"", Game.Line(Game.Run("call ClickEventScene 2", "screen"), "RARITY_TEXT"));
		shown = Game.Run("call ClickEventScene 3", "screen");
		Assert.EndsWith("\"特\"", Game.Line(shown, "RARITY_TEXT"));
		Assert.Equal("1 / 1", Page(shown));
		Game.Run("call ClickEventScene 2");

		shown = Game.Run("touch 600 640 200 640", "frame 20", "screen");
		Assert.Equal("2 / 2", Page(shown));
		Assert.EndsWith("\"フクちゃん\"", Game.Line(shown, "CELL2/NAME_TEXT"));
		Assert.Contains("[brank_img]", Game.Line(shown, "CELL9/BRANK_IMG"));
		Assert.Equal("1 / 2", Page(Game.Run("touch 200 640 600 640", "frame 20", "screen")));
		// Slow drags snap to the nearest page: 200 back to the first, 500 on to the second.
		Assert.Equal("1 / 2", Page(Game.Run("touch 500 640 300 640 40", "frame 20", "screen")));
		Assert.Equal("2 / 2", Page(Game.Run("touch 600 640 100 640 40", "frame 20", "screen")));
		Game.Run("touch 100 640 600 640", "frame 20");

		shown = Game.Run("tap NekoMain/Canvas/NEKOPANEL_N/nekoPage9(Clone)/CELL1", "screen");
		Assert.EndsWith("\"まろみ\"", Game.Line(shown, "NEKOZOOM_STATE/NAME_TEXT"));
		shown = Game.Run("call ClickEventScene 54", "screen");
		Assert.Equal("", Game.Line(shown, "NEKOZOOM_STATE/NAME_TEXT"));
		Game.Run("call ClickEventScene 1", "frame 2");
		Assert.Equal("TitleScene", Player.SceneName);
	}

	[Fact]
	public void RecordsListTheLastGamesTodaysCountsAndTheBests()
	{
		Game.ToTitle();
		foreach (int win in new[] { 0, 0, 0, 0, 2 })
		{
			GlobalData.SetSaveGmSuccessionWin(win);
			GlobalData.SetSaveGmHigher(win * 3f);
			GlobalData.EndSuccessGame();
		}
		string shown = Game.Run("call ClickEventTitleScene 4", "frame", "screen");
		Assert.EndsWith("\"過去20ゲームの成績\"", Game.Line(shown, "LABEL_TEXT"));
		string[] labels = Enumerable.Range(1, 5).Select(i => Game.Line(shown, "HISTORY" + i + "/LEFT_TEXT").Split('"')[1]).ToArray();
		Assert.Equal(new[] { "今回", "前回", "前々回", "3回前", "4回前" }, labels);
		string[] results = Enumerable.Range(1, 5).Select(i => Game.Line(shown, "HISTORY" + i + "/BASE_TEXT").Split('"')[1]).ToArray();
		Assert.Equal(new[] { "二重ね", "Lose(4連敗)", "Lose", "Lose", "Lose" }, results);
		Assert.Contains("[daily_button]", Game.Line(shown, "DAILY_BUTTON"));
		Assert.Equal("", Game.Line(shown, "OTHER_BUTTON"));

		shown = Game.Run("call ClickEventScene 21", "screen");
		Assert.EndsWith("\"今日の積重ね数別成績\"", Game.Line(shown, "LABEL_TEXT"));
		Assert.EndsWith("\"二重ね\"", Game.Line(shown, "DAILY1/BASE_TEXT"));
		Assert.EndsWith("\"4回\"", Game.Line(shown, "DAILY2/LEFT_TEXT"));
		Assert.Contains("[other_button]", Game.Line(shown, "OTHER_BUTTON"));

		shown = Game.Run("call ClickEventScene 22", "screen");
		Assert.EndsWith("\"その他の記録\"", Game.Line(shown, "LABEL_TEXT"));
		Assert.EndsWith("\"本日の最高積重ね数：二重ね\"", Game.Line(shown, "DAILYMAX_TEXT"));
		Assert.EndsWith("\"過去最高積重ね数：二重ね\"", Game.Line(shown, "HISTORYMAX_TEXT"));
		Assert.EndsWith("\"過去最高高さ：6.00cm\"", Game.Line(shown, "MAXHIGHER_TEXT"));
		Assert.EndsWith("\"総高さ：6.00cm\"", Game.Line(shown, "TOTALHIGH_TEXT"));
		Assert.Contains("過去最高にゃん両：", Game.Line(shown, "MAXCOIN_TEXT"));
		Assert.Contains("総獲得にゃん両：", Game.Line(shown, "TOTALCOIN_TEXT"));
		Assert.Contains("[history_button]", Game.Line(shown, "HISTORY_BUTTON"));
		Game.Run("call ClickEventScene 1", "frame 2");
		Assert.Equal("TitleScene", Player.SceneName);
	}

	[Fact]
	public void FortuneShowsTheStarsOfTheDayAndSharesThem()
	{
		Game.ToTitle();
		GlobalData.SetSaveSignType(5);
		string shown = Game.Run("call ClickEventTitleScene 5", "frame 2", "screen");
		Assert.Contains("RECTANGLE YOUR_ANDROID_MEDIUM_SPOT_ID shown", shown);
		Assert.Contains("native panel IMobileNativePanel filled", shown);
		Assert.EndsWith("\"しし座\"", Game.Line(shown, "SIGN_TEXT"));
		Assert.Contains("[sign_leo_big]", Game.Line(shown, "SIGN_SPRITE"));
		Assert.EndsWith("\"あなたの" + DateTime.Now.Month + "月" + DateTime.Now.Day + "日の運勢\"", Game.Line(shown, "DAY_TEXT"));
		int[] lit = Enumerable.Range(1, 15).Where(i => Game.Line(shown, "STAR" + i) != "").ToArray();
		Assert.Equal(new[] { 1, 2, 3, 6, 7, 8, 9, 10, 11, 12 }, lit);
		Assert.Contains("[face3]", Game.Line(shown, "FACE_SPRITE"));
		Assert.Equal(DateTime.Now.Hour >= 18, Game.Line(shown, "TOMORROW_BUTTON") != "");

		shown = Game.Run("call ClickEventScene 32");
		Assert.Contains(DateTime.Now.ToString("yyyy年MM月dd日") + "の運勢ニャ。", shown);
		Assert.Contains("≪しし座≫", shown);
		Assert.Contains("恋愛運：★★★\n仕事運：★★★★★\n金銭運：★★\n", shown);

		// Tomorrow unread hides the face and the share button; today, read, brings both back.
		GlobalData.SetFoTodayReadFlag(1, false);
		DateTime tomorrow = DateTime.Now.AddDays(1);
		shown = Game.Run("call ClickEventScene 31", "screen");
		Assert.EndsWith("\"あなたの" + tomorrow.Month + "月" + tomorrow.Day + "日の運勢\"", Game.Line(shown, "DAY_TEXT"));
		Assert.Contains("[today_button]", Game.Line(shown, "TODAY_BUTTON"));
		Assert.Equal("", Game.Line(shown, "FACE_SPRITE"));
		Assert.Equal("", Game.Line(shown, "TWITTER_BUTTON"));
		shown = Game.Run("call ClickEventScene 30", "screen");
		Assert.Equal("", Game.Line(shown, "TODAY_BUTTON"));
		Assert.Contains("[face3]", Game.Line(shown, "FACE_SPRITE"));
		Assert.Contains("at (0, -200)", Game.Line(shown, "TWITTER_BUTTON"));
		Assert.Contains("view 2 YOUR_ANDROID_MEDIUM_SPOT_ID hidden", Game.Run("call ClickEventScene 1"));
	}

	[Fact]
	public void DayWithoutDataHidesTheStarsAndTheShareButton()
	{
		Game.Start(Game.FortuneDir(201901));
		GlobalData.SetSaveSignType(5);
		string shown = Game.Run("frame 10", "call ClickEventTitleScene 5", "frame 2", "screen");
		Assert.All(Enumerable.Range(1, 15), i => Assert.Equal("", Game.Line(shown, "STAR" + i)));
		Assert.Equal("", Game.Line(shown, "TWITTER_BUTTON"));
		Assert.Equal("", Game.Line(shown, "FACE_SPRITE"));
		Assert.EndsWith("\"-\"", Game.Line(shown, "LOVESTAR_TEXT"));
	}

	[Fact]
	public void FortuneValuesGiveStarsAndFaces()
	{
		foreach (string[] c in new[] { new[] { "111", "face0" }, new[] { "222", "face1" }, new[] { "233", "face2" }, new[] { "433", "face3" }, new[] { "555", "face4" } })
		{
			Game.Start(Game.FortuneDir(c[0], Game.Months()));
			GlobalData.SetSaveSignType(5);
			string shown = Game.Run("frame 10", "call ClickEventTitleScene 5", "frame 2", "screen");
			Assert.Contains("[" + c[1] + "]", Game.Line(shown, "FACE_SPRITE"));
		}
		Game.ToTitle();
		GlobalData.SetFoTodayReadFlag(0, true);
		Assert.Equal(new[] { 3, 5, 2 }, GlobalData.GetOndayFortune(new[] { "0", "0", "352" }, 1, 3, 0));
		Assert.Equal(new[] { 3, 3, 3 }, GlobalData.GetOndayFortune(new[] { "0", "0", "110" }, 1, 3, 0));
		Assert.False(GlobalData.GetFoTodayReadFlag(0));
		Assert.Equal(new[] { 1, 2, 3 }, GlobalData.GetOndayFortune(Enumerable.Repeat("0", 14).Append("123").ToArray(), 2, 3, 0));
	}

	[Fact]
	public void PagesPerRarityAndScrollGoalsClampedToThem()
	{
		Game.ToTitle();
		Game.Run("call ClickEventTitleScene 3", "frame");
		NekoMain main = GameObject.Find("NekoMain").GetComponent<NekoMain>();
		Assert.Equal(new[] { 2, 1, 1, 1 }, (int[])typeof(NekoMain).GetField("pageMaxArr", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main));

		NekoScroll scroll = new GameObject("scroll").AddComponent<NekoScroll>();
		scroll.SetCulPageMoveMin(3, 720);
		scroll.SetFlickMove(1, 0);
		Game.Run("frame 30");
		Assert.Equal(0, scroll.transform.localPosition.x);
		scroll.SetFlickMove(-1, 2);
		Game.Run("frame 30");
		Assert.Equal(-1440, scroll.transform.localPosition.x);
		scroll.SetFlickMove(-1, 1);
		Game.Run("frame 30");
		Assert.Equal(-1440, scroll.transform.localPosition.x);

		scroll.transform.localPosition = new Vector3(-1100, 0, 0);
		scroll.SetAutoMove(0);
		Game.Run("frame 30");
		Assert.Equal(-1440, scroll.transform.localPosition.x);
		scroll.transform.localPosition = new Vector3(-300, 0, 0);
		scroll.SetAutoMove(0);
		Game.Run("frame 30");
		Assert.Equal(0, scroll.transform.localPosition.x);
	}
}
