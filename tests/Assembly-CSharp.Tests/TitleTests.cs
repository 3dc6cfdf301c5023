/*
 * Title, sign-choice and GlobalData tests that drive the game with Game.Run commands ("call",
 * "tap", "frame", "wait", "screen") and read the returned screen text, scene name and saved
 * values. Code 1013 empties the hearts and 1009 adds ten. Several tests use this to reach the
 * no-hearts dialog or extra hearts. The clock tests change the TIME_OFFSET_SECONDS variable, and
 * one also sets DateTimeNist.Url to a local one-shot HTTP listener.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartGoesToTheSignsFirstThenToTheGameOrTheHeartDialog()
	{
		Game.ToTitle();
		// With no sign saved, Start leads to the sign scene.
		string shown = Game.Run("call ClickEventTitleScene 1", "frame", "scene");
		Assert.Contains("[sound] neko-gamestart", shown);
		Assert.EndsWith("SignScene\n", shown);

		Game.ToTitle();
		GlobalData.SetSaveSignType(5);
		Game.Run("call ClickEventTitleScene 1", "frame");
		Assert.Equal("GameScene", Player.SceneName);

		Game.ToTitle();
		GlobalData.SetSaveSignType(5);
		// 1013 sets the hearts to 0 first, so Start opens the no-hearts dialog with a refill
		// countdown instead of the game.
		shown = Game.Run("call ClickEventTitleScene 1013", "call ClickEventTitleScene 1", "frame", "screen");
		Assert.EndsWith("\"ハートがなくなりました。\"", Game.Line(shown, "DialogSet/TEXT2"));
		string countdown = Game.Line(shown, "DialogSet/TEXT1");
		Assert.Matches("\"ハート回復まで \\d\\d:\\d\\d\"$", countdown);
		Game.Run("wait 1.1");
		// After 1.1 seconds the countdown text has changed, so the dialog refreshes it while it
		// stays open.
		Assert.NotEqual(countdown, Game.Line(Game.Run("screen"), "DialogSet/TEXT1"));
	}

	[Fact]
	public void HeartMeterShowsSpentHeartsTheCountdownAndExtraHearts()
	{
		Game.ToTitle();
		GlobalData.AddHeartNum(-3);
		// Removing 3 of the 10 hearts gives 7 lit and 3 dim hearts, and the heart text shows the
		// refill countdown.
		string shown = Game.Run("call ClickEventTitleScene 4", "frame", "call ClickEventScene 1", "frame", "screen");
		Assert.Equal(7, shown.Split('\n').Count(l => l.Contains("/HEART") && l.EndsWith("[heart_on]")));
		Assert.Equal(3, shown.Split('\n').Count(l => l.Contains("/HEART") && l.EndsWith("[heart_off]")));
		Assert.Matches("\"\\d\\d:\\d\\d\"$", Game.Line(shown, "Canvas/HEART_TEXT"));

		shown = Game.Run("call ClickEventTitleScene 1009", "call ClickEventTitleScene 1009", "frame", "screen");
		// Two 1009 clicks add 20 to 7, giving 27, which is shown as 17 above the cap of 10.
		Assert.EndsWith("\"(+17)\"", Game.Line(shown, "Canvas/HEART_TEXT"));
	}

	[Fact]
	public void ChosenSignIsConfirmedSavedAndSent()
	{
		string dir = Game.FortuneDir(Game.Months());
		Game.Start(dir);
		// Ten frames let startup finish; with sign type 0, Start then opens the sign scene.
		Game.Run("frame 10", "call ClickEventTitleScene 1", "frame");
		string shown = Game.Run("call SignTypeBtnEvent 5", "screen");
		// Sign 5 is Leo, the same sign that is later sent as "05Leo".
		Assert.EndsWith("\"しし座\"", Game.Line(shown, "SIGN_NAME"));
		Assert.EndsWith("\"星座は後から変更できません。よろしければ中央をタップしてください。\"", Game.Line(shown, "SIGN_TEXT"));
		Assert.DoesNotContain("(locked)", Game.Line(shown, "CENTER_BUTTON"));

		// For the first 18 frames after the center tap the signs are locked and no dialog text is
		// shown yet; the question appears only after 3 more frames.
		shown = Game.Run("call CenterBtnEvent", "frame 18", "screen");
		Assert.EndsWith("(locked)", Game.Line(shown, "SIGN_SET/SIGN1"));
		Assert.Equal("", Game.Line(shown, "DialogSet/TEXT2"));
		shown = Game.Run("frame 3", "screen");
		Assert.EndsWith("\"しし座でよろしいですか？\"", Game.Line(shown, "DialogSet/TEXT2"));

		shown = Game.Run("tap SignMain/Canvas/DialogSet/CLOSE_BUTTON", "frame", "screen");
		Assert.EndsWith("\"あなたの星座を選んでください。\"", Game.Line(shown, "SIGN_TEXT"));
		// Closing the dialog returns to the choice prompt and leaves the sign unsaved.
		Assert.Equal(0, GlobalData.GetSignType());

		Game.Run("call SignTypeBtnEvent 5", "call CenterBtnEvent", "frame 22", "tap SignMain/Canvas/DialogSet/YES_BUTTON", "frame 3");
		Assert.Equal(5, GlobalData.GetSignType());
		// The chosen sign is written to Installation.json in the fortune directory.
		Assert.Contains("\"signtype\": \"05Leo\"", File.ReadAllText(Path.Combine(dir, "Installation.json")));
		Assert.Equal("GameScene", Player.SceneName);
	}

	[Fact]
	public void MenuSwitchesSoundOpensTheLinkAndDeletesAllData()
	{
		Game.ToTitle();
		GlobalData.SetSaveSignType(5);
		// Hearts are emptied first; the menu is not open until code 2 is clicked.
		Game.Run("call ClickEventTitleScene 1013");
		Assert.True(Game.Object("MENU_SET") == null);
		Game.Run("call ClickEventTitleScene 2");
		Assert.True(Game.Object("MENU_SET") != null);

		// 102 switches sound off, which stops the title music, and the following Start plays no
		// start sound.
		string shown = Game.Run("call ClickEventTitleScene 102", "call ClickEventTitleScene 1", "frame");
		Assert.Contains("[sound] stop neko-bgm01", shown);
		Assert.DoesNotContain("neko-gamestart", shown);
		// 103 switches sound back on and restarts the title music with the decide sound.
		shown = Game.Run("call ClickEventTitleScene 103");
		Assert.Contains("[sound] neko-bgm01 (loop)", shown);
		Assert.Contains("[sound] neko-decide", shown);

		Assert.Contains("[app] open URL http", Game.Run("call ClickEventTitleScene 104"));

		Game.Run("tap TitleMain/Canvas/DialogSet/CLOSE_BUTTON", "frame", "call ClickEventTitleScene 105");
		shown = Game.Run("screen");
		Assert.Contains("全データを消去します。", Game.Line(shown, "DialogSet/TEXT2"));
		// After YES, the data is reset to its first-launch state: 10 hearts, no sign, and every
		// history entry set to -1.
		shown = Game.Run("tap TitleMain/Canvas/DialogSet/YES_BUTTON", "frame", "screen");
		Assert.EndsWith("\"全データを消去しました。\"", Game.Line(shown, "DialogSet/TEXT2"));
		Assert.Equal(10, GlobalData.GetHeartNum());
		Assert.Equal(0, GlobalData.GetSignType());
		Assert.All(GlobalData.GetHistoryWinArr(), w => Assert.Equal(-1, w));

		// 101 closes the menu.
		Game.Run("call ClickEventTitleScene 101");
		Assert.True(Game.Object("MENU_SET") == null);
	}

	[Fact]
	public void ClockOffAsksToSetItAndChecksAgain()
	{
		// An offset of 3600 seconds is far outside the 300-second window, so the title shows the
		// set-the-clock dialog.
		Game.ToTitle(timeOffset: "3600");
		string shown = Game.Run("screen");
		Assert.EndsWith("\"時刻を合わせてください。\"", Game.Line(shown, "DialogSet/TEXT2"));

		shown = Game.Run("tap TitleMain/Canvas/DialogSet/OK_BUTTON", "frame", "screen");
		Assert.Equal("", Game.Line(shown, "DialogSet/TEXT2"));
		// OK hides the dialog, and 0.4 seconds later the clock is checked again and the dialog
		// returns.
		shown = Game.Run("wait 0.4", "screen");
		Assert.EndsWith("\"時刻を合わせてください。\"", Game.Line(shown, "DialogSet/TEXT2"));

		// Pausing and resuming reloads the title scene.
		shown = Game.Run("call ClickEventTitleScene 1", "frame", "pause", "resume", "frame 15", "scene");
		Assert.Contains("[scene] LoadScene", shown);
		Assert.EndsWith("TitleScene\n", shown);

		Game.ToTitle(timeOffset: "0");
		Assert.Equal("", Game.Line(Game.Run("screen"), "DialogSet/TEXT2"));
	}

	[Fact]
	public void BackKeyAsksToQuit()
	{
		Game.ToTitle();
		string shown = Game.Run("key escape", "screen");
		Assert.EndsWith("\"アプリを終了しますか？\"", Game.Line(shown, "DialogSet/TEXT2"));
		Assert.Contains("[app] quit", Game.Run("tap TitleMain/Canvas/DialogSet/YES_BUTTON"));
	}

	[Fact]
	public void DebugPanelChangesValuesHeartsAndCats()
	{
		Game.ToTitle();
		string shown = Game.Run("call ClickEventTitleScene 1001", "screen");
		// 1001 opens the debug panel, which starts at love 3, work 5 and money 2.
		Assert.EndsWith("\"Ver:0.0.47\"", Game.Line(shown, "VERSION_TEXT"));
		Assert.EndsWith("\"3\"", Game.Line(shown, "LOVE_TEXT"));
		Assert.EndsWith("\"5\"", Game.Line(shown, "WORK_TEXT"));
		Assert.EndsWith("\"2\"", Game.Line(shown, "MONEY_TEXT"));

		shown = Game.Run("call ClickEventTitleScene 1006", "call ClickEventTitleScene 1007", "screen");
		// 1006 and 1007 change work from 5 to 1 and money from 2 to 3.
		Assert.EndsWith("\"1\"", Game.Line(shown, "WORK_TEXT"));
		Assert.EndsWith("\"3\"", Game.Line(shown, "MONEY_TEXT"));

		Game.Run("call ClickEventTitleScene 1009");
		// 1009 adds ten hearts to the 10 a fresh title starts with, giving 20.
		Assert.Equal(20, GlobalData.GetHeartNum());
		Game.Run("call ClickEventTitleScene 1013");
		Assert.Equal(0, GlobalData.GetHeartNum());

		// 1012 switches every cat count between 1 and 0, as the two clicks below show.
		Game.Run("call ClickEventTitleScene 1012");
		Assert.All(GlobalData.GetNekoDataList(), n => Assert.Equal(1, n.GetNekoNum()));
		Game.Run("call ClickEventTitleScene 1012");
		Assert.All(GlobalData.GetNekoDataList(), n => Assert.Equal(0, n.GetNekoNum()));

		GlobalData.SetSaveSignType(5);
		// 1002 resets the sign, the hearts and the first fortune slot to their defaults.
		Game.Run("call ClickEventTitleScene 1002");
		Assert.Equal(0, GlobalData.GetSignType());
		Assert.Equal(10, GlobalData.GetHeartNum());
		Assert.Equal("0", PlayerPrefs.GetString("fortune1"));
	}

	[Fact]
	public void SoundFollowsTheScenesAndStaysOffWhenSwitchedOff()
	{
		string shown = Game.ToTitle() + Game.Run("call ClickEventTitleScene 1", "frame", "call SignTypeBtnEvent 3");
		Assert.Contains("[sound] neko-bgm01 (loop)", shown);
		Assert.Contains("[sound] neko-select (loop)", shown);
		Assert.Contains("[sound] neko-decide", shown);

		Game.ToTitle();
		Game.Run("call ClickEventTitleScene 102");
		shown = Game.Run("call ClickEventTitleScene 1", "frame", "call SignTypeBtnEvent 3", "call CenterBtnEvent");
		// With sound switched off, no scene or button plays any sound.
		Assert.DoesNotContain("[sound]", shown);
	}

	[Fact]
	public void HeartsRecoverFromTheSavedRefillTimeUpToTheCap()
	{
		Game.ToTitle();
		GlobalData.SetHeartNum(0);
		GlobalData.SetSaveCompRecoveryTime(DateTime.Now.AddSeconds(400));
		GlobalData.ReloadRecoveryTime();
		// With the refill due 400 seconds from now, an empty meter recovers to 7 hearts.
		Assert.Equal(7, GlobalData.GetHeartNum());

		GlobalData.SetSaveCompRecoveryTime(DateTime.Now.AddSeconds(-1));
		GlobalData.ReloadRecoveryTime();
		// A refill time already in the past restores the full 10.
		Assert.Equal(10, GlobalData.GetHeartNum());

		// Adding 5000 to 10 hearts stops at the cap of 999, and the call returns the 989 hearts
		// actually added.
		Assert.Equal(989, GlobalData.AddHeartNum(5000));
		Assert.Equal(999, GlobalData.GetHeartNum());
		// At the cap, adding even 0 hearts is refused.
		Assert.False(GlobalData.CheckAddHeart(0));
	}

	[Fact]
	public void ClockCheckAllowsThreeHundredSeconds()
	{
		Game.ToTitle();
		Environment.SetEnvironmentVariable("TIME_OFFSET_SECONDS", "290");
		// A 290-second offset is inside the 300-second window, while 310 seconds off in either
		// direction fails.
		Assert.True(GlobalData.CheckSystemNTCTime());
		Environment.SetEnvironmentVariable("TIME_OFFSET_SECONDS", "-310");
		Assert.False(GlobalData.CheckSystemNTCTime());
		Environment.SetEnvironmentVariable("TIME_OFFSET_SECONDS", "310");
		Assert.False(GlobalData.CheckSystemNTCTime());
		// Direct checks leave the system-time error flag unset.
		Assert.False(GlobalData.GetSystemTimeErrorFlag());

		// A page without the time attribute counts as no network time, which passes.
		TcpListener page = new TcpListener(IPAddress.Loopback, 0);
		// Port 0 lets the OS pick a free port, which is read back to build the URL.
		page.Start();
		Task.Run(() =>
		{
			using TcpClient client = page.AcceptTcpClient();
			using NetworkStream stream = client.GetStream();
			// The request is read before the reply is sent; the 7-byte Content-Length matches the
			// length of "<html/>".
			stream.Read(new byte[4096]);
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 7\r\nConnection: close\r\n\r\n<html/>"));
		});
		DateTimeNist.Url = "http://127.0.0.1:" + ((IPEndPoint)page.LocalEndpoint).Port + "/";
		Assert.True(GlobalData.CheckSystemNTCTime());
		// The listener is stopped once the check has fetched the page.
		page.Stop();
	}
}
