/*
 * Checks the heart shop on the title, the GoogleIAB purchase-and-consume flow through
 * StoreManager, and the rewarded video that gives hearts. Video plays are limited to 20 a day,
 * with timestamps kept in the "unityAdsPlayTime" preference.
 * GoogleIAB.SetNextPurchaseSucceedsForTest and Advertisement.NextResult choose each outcome.
 * Without them a purchase fails, and a video finishes. The last test checks the store item table
 * against GlobalData.BuyItemNum.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopTests
{
	const string Dialog = "TitleMain/Canvas/DialogSet/";

	static string Text(string shown) { return Game.Line(shown, "DialogSet/TEXT2"); }

	[Fact]
	public void ShopListsThePacksAndTheUnpaidStoreRefuses()
	{
		Game.ToTitle();
		// Command 6 opens the shop. A fresh save holds 10 hearts.
		string shown = Game.Run("call ClickEventTitleScene 6", "screen");
		Assert.EndsWith("\"残りハート数：10\"", Game.Line(shown, "HEART_NUM"));
		Assert.Equal(new[] { "×10", "×40", "×100" }, new[] { 1, 2, 3 }.Select(i => Game.Line(shown, "HEART_TEXT" + i).Split('"')[1]));
		Assert.Equal(new[] { "￥120", "￥360", "￥720" }, new[] { 1, 2, 3 }.Select(i => Game.Line(shown, "BTN_TEXT" + i).Split('"')[1]));
		Assert.All(new[] { 1, 2, 3 }, i => Assert.DoesNotContain("(locked)", Game.Line(shown, "PRICE_BUTTON" + i)));

		shown = Game.Run("tap " + Dialog + "BUY_SET/PRICE_BUTTON1", "screen");
		// One tap locks all three price buttons while the purchase is pending.
		Assert.All(new[] { 1, 2, 3 }, i => Assert.EndsWith("(locked)", Game.Line(shown, "PRICE_BUTTON" + i)));
		shown = Game.Run("frame 3", "screen");
		Assert.Contains("[billing] purchase heart10", shown);
		Assert.Equal("heart10", GameObject.Find("StoreManager").GetComponent<StoreManager>().Product_id);
		Assert.EndsWith("\"購入に失敗しました。\"", Text(shown));
		// Without SetNextPurchaseSucceedsForTest, the purchase fails and the hearts stay at 10.
		Assert.Equal(10, GlobalData.GetHeartNum());

		shown = Game.Run("tap " + Dialog + "OK_BUTTON", "frame", "call ClickEventTitleScene 6", "screen");
		// After the failure is acknowledged and the shop is reopened, the buttons are unlocked
		// again.
		Assert.DoesNotContain("(locked)", Game.Line(shown, "PRICE_BUTTON1"));
		shown = Game.Run("tap " + Dialog + "CLOSE_BUTTON", "frame", "screen");
		Assert.Equal("", Game.Line(shown, "HEART_NUM"));
	}

	[Fact]
	public void PaidPurchasesAreConsumedIntoHearts()
	{
		// Back on the title a second time, the store's handlers are still registered once: one pack, one grant.
		Game.ToTitle();
		Game.Run("call ClickEventTitleScene 4", "frame", "call ClickEventScene 1", "frame");
		GoogleIAB.SetNextPurchaseSucceedsForTest();
		string shown = Game.Run("call ClickEventTitleScene 6", "tap " + Dialog + "BUY_SET/PRICE_BUTTON1", "frame 4", "screen");
		// A second registration of the store's handlers would print the consume line twice and
		// grant 20 hearts.
		Assert.Single(shown.Split('\n'), l => l == "[billing] consume heart10");
		Assert.EndsWith("\"ハートを10個獲得しました。\"", Text(shown));
		Assert.Equal(20, GlobalData.GetHeartNum());

		// A purchase left unconsumed answers "Item Already Owned": it is looked up and consumed.
		Game.Start(Game.FortuneDir(Game.Months()));
		GoogleIAB.SetNextPurchaseSucceedsForTest();
		GoogleIAB.purchaseProduct("heart40");
		shown = Game.Run("frame 10", "call ClickEventTitleScene 6", "tap " + Dialog + "BUY_SET/PRICE_BUTTON2", "frame 6", "screen");
		Assert.EndsWith("\"ハートを40個獲得しました。\"", Text(shown));
		// 10 + 40 = 50.
		Assert.Equal(50, GlobalData.GetHeartNum());

		GameObject.Find("StoreManager").GetComponent<StoreManager>().ConsumeProduct("heart40");
		// Nothing is owned now, so consuming again reports a failure.
		Assert.EndsWith("\"購入に失敗しました。\"", Text(Game.Run("frame 2", "screen")));
	}

	[Fact]
	public void PackPastTheCapIsRefusedAndOkReturnsToTheShop()
	{
		Game.ToTitle();
		// 10 + 985 = 995. A 10-pack would make 1005, over the 999 cap, so it is refused before any
		// billing call.
		GlobalData.AddHeartNum(985);
		string shown = Game.Run("call ClickEventTitleScene 6", "tap " + Dialog + "BUY_SET/PRICE_BUTTON1", "screen");
		Assert.EndsWith("\"999個を超えるハートを所有することはできません。\"", Text(shown));
		shown = Game.Run("tap " + Dialog + "OK_BUTTON", "screen");
		Assert.EndsWith("\"残りハート数：995\"", Game.Line(shown, "HEART_NUM"));
		Assert.DoesNotContain("[billing]", shown);
	}

	/// <summary>In the game scene, with no hearts left, the retry opens the heart dialog.</summary>
	static void GameWithoutHearts()
	{
		Game.ToTitle();
		GlobalData.SetSaveSignType(5);
		PlayerPrefs.SetInt("firtstMessage", GlobalData.FIRSTPLAY_END);
		Game.Run("call ClickEventTitleScene 1", "frame");
		GlobalData.AddHeartNum(-100);
		// After a round the hearts are emptied, and command 1 on the game scene then opens the
		// heart dialog.
		Game.Run("call ClickEventScene 1", "frame");
	}

	[Fact]
	public void FinishedAdGivesFiveHeartsAndOkStartsARound()
	{
		GameWithoutHearts();
		string shown = Game.Run("tap GameMain/Canvas/DialogSet/HEARTMOVIE_BUTTON", "frame", "screen");
		Assert.Contains("[video ad] rewardedVideo plays: Finished", shown);
		Assert.EndsWith("\"ハートを5個獲得しました。\"", Text(shown));
		Assert.Equal(5, GlobalData.GetHeartNum());
		// Unused slots hold "0". One finished video fills exactly one slot.
		Assert.Single(PlayerPrefs.GetString("unityAdsPlayTime").Split(','), slot => slot != "0");
		Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame");
		Assert.Equal("GameScene", Player.SceneName);
		// OK after the reward starts a fresh round in the game scene, with the streak at 0.
		Assert.Equal(0, GlobalData.GetGmSuccessionWin());
	}

	[Fact]
	public void SkippedOrFailedAdGivesNothingAndOkGoesToTheTitle()
	{
		GameWithoutHearts();
		Advertisement.NextResult = ShowResult.Skipped;
		string shown = Game.Run("tap GameMain/Canvas/DialogSet/HEARTMOVIE_BUTTON", "frame", "screen");
		Assert.EndsWith("\"動画が最後まで再生されなかったため、ハート数は増えません。\"", Text(shown));
		Assert.Equal(0, GlobalData.GetHeartNum());
		Game.Run("tap GameMain/Canvas/DialogSet/OK_BUTTON", "frame 2");
		Assert.Equal("TitleScene", Player.SceneName);

		GlobalData.SetSaveSignType(5);
		Advertisement.NextResult = ShowResult.Failed;
		// A Failed result has its own message. This time the video button is on the title's heart
		// dialog.
		shown = Game.Run("call ClickEventTitleScene 1", "tap " + Dialog + "HEARTMOVIE_BUTTON", "frame", "screen");
		Assert.EndsWith("\"動画の再生に失敗しました\"", Text(shown));
	}

	[Fact]
	public void TwentyPlaysADayThenACountdownUntilASlotFrees()
	{
		Game.ToTitle();
		GlobalData.SetSaveSignType(5);
		DateTime now = DateTime.Now;
		// Twenty plays in the last 20 minutes fill every slot. The oldest is 19 minutes old, so
		// the countdown starts near 23:41.
		string[] slots = Enumerable.Range(0, 20).Select(i => GlobalData.EncodeDateString(now.AddMinutes(-i))).ToArray();
		PlayerPrefs.SetString("unityAdsPlayTime", string.Join(",", slots));
		string shown = Game.Run("call ClickEventTitleScene 1013", "call ClickEventTitleScene 1", "tap " + Dialog + "HEARTMOVIE_BUTTON", "screen");
		Assert.DoesNotContain("[video ad]", shown);
		Assert.Matches("現在動画を視聴することはできません。.*回復まで 23:\\d\\d:\\d\\d\"$", Text(shown));
		string first = Text(shown);
		// The countdown text changes after a second.
		Assert.NotEqual(first, Text(Game.Run("wait 1.1", "screen")));

		// The oldest slot is now 25 hours old, so it is free, and the next frame shows that a
		// video can be played.
		slots[19] = GlobalData.EncodeDateString(now.AddHours(-25));
		PlayerPrefs.SetString("unityAdsPlayTime", string.Join(",", slots));
		Assert.EndsWith("\"動画再生が可能になりました。\"", Text(Game.Run("frame", "screen")));
	}

	[Fact]
	public void StoreItemsMatchThePacks()
	{
		// BuyItemNum has one entry more than the store. Entry 0 isn't a pack, and Skip(1) gives
		// 10, 40 and 100. Each id also maps back to its index.
		Assert.Equal(GlobalData.BuyItemNum.Length - 1, StoreSetting.GetStoreItemLength());
		for (int i = 0; i < StoreSetting.GetStoreItemLength(); i++)
			Assert.Equal(i, StoreSetting.GetStoreItemIdNum(StoreSetting.GetStoreItemId(i)));
		Assert.Equal(new[] { "heart10", "heart40", "heart100" }, new[] { 0, 1, 2 }.Select(StoreSetting.GetStoreItemId));
		Assert.Equal(new[] { 10, 40, 100 }, GlobalData.BuyItemNum.Skip(1));
	}

	[Fact]
	public void AdSlotsFreeAfterADayOnlyWhenTheClockCheckPassed()
	{
		Game.ToTitle();
		DateTime now = DateTime.Now;
		// With no stored times, all 20 slots are free.
		Assert.Equal(20, GlobalData.CheckUnityAdsMoviePlayTime(now));
		PlayerPrefs.SetString("unityAdsPlayTime", GlobalData.EncodeDateString(now.AddHours(-25)) + "," + GlobalData.EncodeDateString(now.AddHours(-1)));
		GlobalData.SetSystemTimeErrorFlag(false);
		// With the flag false, the 25-hour-old slot still counts: 20 − 2 = 18. The stored list is
		// padded to 20 entries, and the wait reported is a full 86400 seconds.
		Assert.Equal(18, GlobalData.CheckUnityAdsMoviePlayTime(now));
		Assert.Equal(20, PlayerPrefs.GetString("unityAdsPlayTime").Split(',').Length);
		Assert.Equal(86400, GlobalData.GetUnityAdsMovieNextPlayTime(now));

		GlobalData.SetSystemTimeErrorFlag(true);
		Assert.Equal(0, GlobalData.GetUnityAdsMovieNextPlayTime(now));
		// With the flag true, the wait is 0 before the check. The check then frees the old slot
		// (19 free), and the wait becomes 86400 − 3600, the time until the 1-hour-old slot frees.
		Assert.Equal(19, GlobalData.CheckUnityAdsMoviePlayTime(now));
		Assert.Equal(86400 - 3600, GlobalData.GetUnityAdsMovieNextPlayTime(now));
	}
}
