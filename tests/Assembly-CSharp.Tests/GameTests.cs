/*
 * Drives the game scene with the Game helper's command strings and checks both the printed screen
 * and GlobalData's static state, along with GameMain's private members, which are reached by
 * reflection. Player2 sets up a returning player on the title. Door reads GameMain's private
 * nowSuccess to choose the left or right drag, so a test can hit or miss on purpose. Other tests
 * call GlobalData directly to check cat draws, records, end-of-round flags and the height and coin
 * formulas. Every test starts from Game.ToTitle, directly or through Player2, which restores the
 * static state first, so the tests don't depend on each other's order.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Both drags release the cushion at y 660 on the default 720-wide screen, one at x 246 and one
	/// at x 474. Door treats them as the left and right door drops.
	/// </summary>
	const string Left = "drag GameMain/Canvas/ZABUTON 246 660";
	const string Right = "drag GameMain/Canvas/ZABUTON 474 660";

	/// <summary>Past the tutorial rounds, sign chosen, on the title; the first cat drawn is still a sure normal one.</summary>
	static void Player2()
	{
		// ToTitle has already run ten frames into the title. The sign and the FIRSTPLAY_END marker
		// under "firtstMessage" are written afterwards, so the game scene entered next skips the
		// tutorial rounds.
		Game.ToTitle();
		GlobalData.SetSaveSignType(5);
		PlayerPrefs.SetInt("firtstMessage", GlobalData.FIRSTPLAY_END);
	}

	/// <summary>
	/// Looked up again on every call instead of cached, so it always finds the GameMain of
	/// whichever scene is loaded.
	/// </summary>
	static GameMain Script() { return GameObject.Find("GameMain").GetComponent<GameMain>(); }

	/// <summary>
	/// If a private instance field has this name, its value is read. Otherwise the private method
	/// of that name is invoked with args. A name that matches neither makes GetMethod return null,
	/// and the Invoke then throws.
	/// </summary>
	static T Private<T>(string name, params object[] args)
	{
		BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
		FieldInfo field = typeof(GameMain).GetField(name, flags);
		return (T)(field != null ? field.GetValue(Script()) : typeof(GameMain).GetMethod(name, flags).Invoke(Script(), args));
	}

	/// <summary>
	/// When nowSuccess is HUSUMA_LEFT, Door(true) gives Left and Door(false) gives Right. When the
	/// answer is the right door, the two are swapped.
	/// </summary>
	static string Door(bool correct) { return (Private<int>("nowSuccess") == GameMain.HUSUMA_LEFT) == correct ? Left : Right; }

	/// <summary>
	/// Keeps the screen lines under the font's GLYPH objects and takes the single character that
	/// follows "[glyph " on each, in screen order. The +7 skips that seven-character prefix.
	/// </summary>
	static string Glyphs(string screen, string font)
	{
		return string.Concat(screen.Split('\n').Where(l => l.Contains(font + "/GLYPH")).Select(l => l[l.IndexOf("[glyph ") + 7]));
	}

	[Fact]
	public void TutorialForcesTheLeftDoorThenTheRight()
	{
		Game.ToTitle();
		string shown = Game.ChooseLeo() + Game.Run("screen");
		Assert.EndsWith("\"左右どちらかのふすまを選んでください。当たる確率は2分の1！\"", Game.Line(shown, "DialogSet/TEXT2"));
		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", "screen");
		Assert.Contains("今回は特別に正解をお教えします。左のふすままで座布団をドラッグしてください。", Game.Line(shown, "DialogSet/TEXT2"));

		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", Right, "frame", "screen");
		Assert.EndsWith("\"今回は左のふすまを選んでください。\"", Game.Line(shown, "DialogSet/TEXT2"));
		// In the first tutorial round a drop on the wrong door isn't played: a message appears and
		// the cushion is back at its rest position (0, -460).
		Assert.Contains("at (0, -460)", Game.Line(shown, "Canvas/ZABUTON"));

		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", Left, "frame 25", "screen");
		Assert.Equal("天晴！", Glyphs(shown, "CORR_FONT"));
		Assert.EndsWith("に出会った\"", Game.Line(shown, "CATNAME_TEXT"));
		// GetGmNewCat is offset by one from GetNekoDataListOne's index, so 1 is subtracted. The
		// tutorial's first cat must be of normal rarity.
		Assert.Equal(GlobalData.CAT_RARITY.NORMAL, (GlobalData.CAT_RARITY)GlobalData.GetNekoDataListOne(GlobalData.GetGmNewCat() - 1).GetRarity());
		// After the Replace, the line matches whether it carries "[dropcat]" or a tag starting
		// "[nya".
		Assert.Contains("[dropcat]", Game.Line(shown, "Canvas/DROPCAT").Replace("[nya", "[dropcat]"));

		shown = Game.Run("wait 1.6", "frame 40", "screen");
		Assert.Equal("一重ね！", Glyphs(shown, "CORR_FONT_ENGAWA"));
		Assert.Matches("\"高さ　　＋\\d+\\.\\d\\dcmほうび　＋\\d+にゃん両\"$", Game.Line(shown, "CATNAME_TEXT"));
		shown = Game.Run("wait 2.5", "screen");
		Assert.Contains("[sound] neko-coin", shown);
		// The coin total must be nonzero, with commas allowed after the first digit.
		Assert.Matches("\"[1-9][\\d,]*\"$", Game.Line(shown, "RYO_POINT"));
		Assert.StartsWith("\"正解するとねこが落ちてきます。", Game.Line(shown, "DialogSet/TEXT2").Split("  ").Last());

		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", "screen");
		Assert.EndsWith("\"一\"", Game.Line(shown, "KASANE_POINT"));
		Assert.Contains("次は右のふすまが正解です。", Game.Line(shown, "DialogSet/TEXT2"));
		// After the first practice hit, the game's own answer for the second round is the right
		// door, so the Right drag below hits.
		Assert.Equal(GameMain.HUSUMA_RIGHT, Private<int>("nowSuccess"));
		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", Right, "frame 25", "wait 1.6", "frame 40", "wait 2.5", "screen");
		Assert.Contains("連続して座布団を", Game.Line(shown, "DialogSet/TEXT2"));
		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", "screen");
		Assert.Contains("練習はここまで。", Game.Line(shown, "DialogSet/TEXT2"));
		Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame");
		// The last OK of the practice leads back to the title.
		Assert.Equal("TitleScene", Player.SceneName);
	}

	[Fact]
	public void HitThenMissShowsTheResultAndTheRewardsOneAfterAnother()
	{
		Player2();
		Game.Run("call ClickEventTitleScene 1", "frame");
		string shown = Game.Run(Door(true), "frame 25", "screen");
		Assert.Equal("天晴！", Glyphs(shown, "CORR_FONT"));
		// One hit gives a streak of 1 and some coins before the miss below ends the round.
		Assert.Equal(1, GlobalData.GetGmSuccessionWin());
		Assert.True(GlobalData.GetGmCoin() > 0);

		Game.Run("call ClickEventScene 2", "frame");
		// A flattened error window, once closed, leaves the reward windows their full height.
		DialogBox box = Game.Object("DialogSet").GetComponent<DialogBox>();
		box.SetDialogMessage(DialogBox.DialogType.UNITYADS_ERROR);
		box.CloseDialog();
		// Door(false) misses, which ends the round and brings up the result panel.
		shown = Game.Run(Door(false), "frame 20", "screen");
		Assert.EndsWith("[window2]", Game.Line(shown, "DialogSet/WINDOW2"));
		Assert.Equal("一重ね！", Glyphs(shown, "CORR_FONT"));
		Assert.Contains("[sound] neko-incorrect", shown);
		// The success text is taken from between the first pair of quotes. It must be one of
		// WinMessage entries 10 to 19.
		Assert.Contains(Game.Line(shown, "SUCCESS_MES").Split('"')[1], CommonData.WinMessage.Skip(10).Take(10));
		Assert.Matches("\"積重ね高さ \\d+\\.\\d\\dcm\"$", Game.Line(shown, "TUMI_TAKASA"));
		Assert.Contains("経験値ボーナス（ 0.00%）", Game.Line(shown, "TUMI_BONUS"));
		Assert.Matches("\"にゃん両 [1-9]\\d*\"$", Game.Line(shown, "RESULT_SET/NYAN"));
		Assert.EndsWith("\"本日の最高重ね数　＝　1\"", Game.Line(shown, "DAILY_WIN"));
		// A fresh save shows 10 hearts in the shop, and this single round leaves 9.
		Assert.Equal(9, GlobalData.GetHeartNum());

		// The record dialogs come one per OK tap, in this order: streak, height, total coins,
		// first meeting with a cat. After the fourth tap none is left.
		Assert.Contains("最高連勝記録を更新！", Game.Line(shown, "DialogSet/TEXT1"));
		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", "screen");
		Assert.Contains("積重ね高さの記録を更新！", Game.Line(shown, "DialogSet/TEXT1"));
		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", "screen");
		Assert.Contains("総獲得コインの記録を更新！", Game.Line(shown, "DialogSet/TEXT1"));
		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", "screen");
		Assert.EndsWith("に初めて出会った！\"", Game.Line(shown, "DialogSet/TEXT1"));
		shown = Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame", "screen");
		Assert.Equal("", Game.Line(shown, "DialogSet/TEXT1"));

		Game.Run("tap GameMain/Canvas/RESULT_SET/RETRY_BUTTON", "frame");
		// Retry starts a new round with husumaCount back at 0. Leaving for the title then clears
		// the streak.
		Assert.Equal(0, Private<int>("husumaCount"));
		Game.Run("tap GameMain/Canvas/RESULT_SET/TITLE_BUTTON");
		Assert.Equal(0, GlobalData.GetGmSuccessionWin());
	}

	[Fact]
	public void DropAwayFromTheDoorsBringsTheCushionBack()
	{
		Player2();
		Game.Run("call ClickEventTitleScene 1", "frame");
		// y 200 is far above the doors' y 660. No door opens, the cushion returns to (0, -460),
		// the streak stays 0 and no result panel is shown.
		string shown = Game.Run("drag GameMain/Canvas/ZABUTON 360 200", "frame", "screen");
		Assert.DoesNotContain("neko-fusumaopen", shown);
		Assert.Contains("at (0, -460)", Game.Line(shown, "Canvas/ZABUTON"));
		Assert.Equal(0, GlobalData.GetGmSuccessionWin());
		Assert.Equal("", Game.Line(shown, "RESULT_SET/NYAN"));
	}

	[Fact]
	public void RetryWithoutHeartsOffersHeartsAndCloseGoesToTheTitle()
	{
		Player2();
		Game.Run("call ClickEventTitleScene 1", "frame");
		Game.Run(Door(false), "frame 20");
		// -100 is more than this save holds. ShopTests expects 0 hearts after the same call, so
		// this leaves none.
		GlobalData.AddHeartNum(-100);
		string shown = Game.Run("tap GameMain/Canvas/RESULT_SET/RETRY_BUTTON", "screen");
		Assert.EndsWith("\"ハートがなくなりました。\"", Game.Line(shown, "DialogSet/TEXT2"));
		Game.Run("frame", "tap GameMain/Canvas/DialogSet/CLOSE_BUTTON", "frame 2");
		Assert.Equal("TitleScene", Player.SceneName);
	}

	[Fact]
	public void CatDraws()
	{
		Game.ToTitle();
		// Thirty-two zeros means no cat is owned, and every draw is free to pick any cat of the
		// asked rarity.
		int[] none = new int[32];
		for (int i = 0; i < 50; i++)
			Assert.Equal(1, GlobalData.GetNekoDataListOne(GlobalData.LotteryCat(GlobalData.CAT_RARITY.NORMAL, none, true) - 1).GetRarity());
		// An owned cat is never drawn as new.
		int[] ownAllButOne = Enumerable.Repeat(1, 32).ToArray();
		// Only index 2 is unowned, so the draw must return cat id 3, one more than the index.
		ownAllButOne[2] = 0;
		Assert.Equal(3, GlobalData.LotteryCat(GlobalData.CAT_RARITY.NORMAL, ownAllButOne, true));

		// Legend cats only in their streak windows: none at 5, only 31 at 12, only 17 at 7.
		foreach (int[] window in new[] { new[] { 5, 0 }, new[] { 12, 31 }, new[] { 7, 17 } })
		{
			GlobalData.SetSaveGmSuccessionWin(window[0]);
			// With 3000 draws, a rarely drawn legend cat should show up. A 0 in the result is a
			// draw that gave no legend cat.
			int[] drawn = Enumerable.Range(0, 3000).Select(_ => GlobalData.LotteryLegendCat(none)).Distinct().OrderBy(x => x).ToArray();
			Assert.Equal(window[1] == 0 ? new[] { 0 } : new[] { 0, window[1] }, drawn);
		}

		GlobalData.DebugNekoZukan(0);
		// With the debug count set to GET_ALREADYCAT_MAX, each call must give five distinct
		// positive ids.
		GlobalData.debugNekoGetNum = GlobalData.GET_ALREADYCAT_MAX;
		for (int i = 0; i < 50; i++)
		{
			int[] owned = GlobalData.LotteryAlreadylCat(none);
			Assert.Equal(5, owned.Distinct().Count(id => id > 0));
		}

		// SortGetNeko orders highest first. Only its first four values are compared, and the
		// trailing 0 is appended by the test itself.
		Assert.Equal(new[] { 17, 5, 2, 1, 0 }, GlobalData.SortGetNeko(new[] { 1, 17, 0, 5, 2 }).Take(4).Append(0));
	}

	[Fact]
	public void TodaysAndLastTwentyRecords()
	{
		Game.ToTitle();
		foreach (int win in new[] { 3, 5, 3, 0 }) GlobalData.AddDailyWin(win);
		// Today's distinct win counts, highest first, each with how often it came: 5 once, 3
		// twice, 0 once. -1 fills the unused slots.
		Assert.Equal(new[] { 5, 3, 0, -1 }, GlobalData.GetDailyWinArr().Take(4));
		Assert.Equal(new[] { 1, 2, 1, -1 }, GlobalData.GetDailyWinNumArr().Take(4));

		foreach (int win in new[] { 0, 0, 0, 0, 2 }) GlobalData.AddHistoryWin(win);
		Assert.Equal(new[] { 2, 0, 0, 0, 0, -1 }, GlobalData.GetHistoryWinArr().Take(6));
		Assert.Equal(new[] { 1, 4, 3, 2, 1, -1 }, GlobalData.GetHistoryWinNumArr().Take(6));
		for (int i = 0; i < 20; i++) GlobalData.AddHistoryWin(1);
		// Twenty-five wins have been added, but only 20 entries are kept.
		Assert.Equal(20, GlobalData.GetHistoryWinArr().Length);
		Assert.Equal(20, GlobalData.GetHistoryWinNumArr()[0]);
	}

	[Fact]
	public void EndOfRoundRewardFlags()
	{
		Game.ToTitle();
		GlobalData.SetSaveGmSuccessionWin(2);
		GlobalData.SetSaveGmHigher(5f);
		GlobalData.SetSaveGmCoin(100f);
		GlobalData.SetSaveGmNewCat(3);
		// Streak 2, height 5, coin 100 and new cat 3 give [false, false, true, true, true, true].
		Assert.Equal(new[] { false, false, true, true, true, true }, GlobalData.EndSuccessGame());

		// The same streak three games in a row, and no new bests.
		GlobalData.SetSaveGmSuccessionWin(2);
		GlobalData.EndSuccessGame();
		GlobalData.SetSaveGmSuccessionWin(2);
		Assert.Equal(new[] { true, false, false, false, false, false }, GlobalData.EndSuccessGame());

		// Three games have already ended, and this loop ends 95 more, for 98 in total. Flag 1 is
		// false on game 99 and true on game 100, matching GetTotalPlay.
		for (int i = 3; i < 98; i++) GlobalData.EndSuccessGame();
		Assert.False(GlobalData.EndSuccessGame()[1]);
		Assert.True(GlobalData.EndSuccessGame()[1]);
		Assert.Equal(100, GlobalData.GetTotalPlay());
	}

	[Fact]
	public void HeightAndCoinFollowTheirTables()
	{
		Player2();
		Game.Run("call ClickEventTitleScene 1", "frame");
		// Both bonuses start at 1000 on a fresh save. A longest streak of 2 adds 10 and one of 40
		// adds 250. 100 plays add 5, and 200100 plays add 65.
		Assert.Equal(1000, Private<int>("GetMaxSuccessExp"));
		GlobalData.SetSaveGmMaxSuccessionWin(2);
		Assert.Equal(1010, Private<int>("GetMaxSuccessExp"));
		GlobalData.SetSaveGmMaxSuccessionWin(40);
		Assert.Equal(1250, Private<int>("GetMaxSuccessExp"));
		Assert.Equal(1000, Private<int>("GetTotalPlayNumExp"));
		GlobalData.AddTotalPlay(100);
		Assert.Equal(1005, Private<int>("GetTotalPlayNumExp"));
		GlobalData.AddTotalPlay(200000);
		Assert.Equal(1065, Private<int>("GetTotalPlayNumExp"));

		// One-star work and money luck always multiply by 1: height (2 + 0..2.55) x 1.25, coins (10 + 0..25.5) x (4 + 3) x 1.065.
		GlobalData.SetFoFortune(new int[,] { { 3, 1, 1 }, { 3, 3, 3 } });
		GlobalData.SetSaveGmSuccessionWin(3);
		for (int i = 0; i < 200; i++)
		{
			float height = Private<float>("CulcTakasa");
			// The lowest height is 2 × 1.25 = 2.5. The highest is 4.55 × 1.25, plus a small float
			// margin.
			Assert.InRange(height, 2.5f, 4.55f * 1.25f + 0.001f);
			float coin = Private<float>("CulcCoin");
			// The lowest coin is 10 × 7 = 70, plus 70 × 0.065 = 4.55, which rounds to 5. The upper
			// bound rounds its two parts separately in the same way.
			Assert.InRange(coin, 70f + 5f, Mathf.RoundToInt(35.5f * 7) + Mathf.RoundToInt(35.5f * 7 * 0.065f));
		}
	}
}
