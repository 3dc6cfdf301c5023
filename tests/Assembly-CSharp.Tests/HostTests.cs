using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HostTests
{
	/// <summary>
	/// Counts matching lines instead of checking Contains, so a line printed twice fails an
	/// equality on 1.
	/// </summary>
	static int Count(string text, string part) { return text.Split('\n').Count(l => l.Contains(part)); }

	[Fact]
	public void PopUpOnceBannerPerSceneInterstitialOnReturn()
	{
		string shown = Game.ToTitle();
		Assert.Equal(1, Count(shown, "[ad] full screen YOUR_ANDROID_POPUP_SPOT_ID"));
		Assert.Equal(1, Count(shown, "BANNER YOUR_ANDROID_BANNER_SPOT_ID shown, view 1"));

		shown = Game.Run("call ClickEventTitleScene 4", "frame");
		// One substring holding all three lines checks the order: the banner is hidden, the scene
		// switches, then the banner shows again in RecordScene.
		Assert.Contains("view 1 YOUR_ANDROID_BANNER_SPOT_ID hidden\n[scene] RecordScene\n[ad] view 1 YOUR_ANDROID_BANNER_SPOT_ID visible", shown);
		shown = Game.Run("call ClickEventScene 1", "frame");
		Assert.Contains("[ad] full screen YOUR_ANDROID_INTER_SPOT_ID", shown);
		Assert.Contains("[ad] view 1 YOUR_ANDROID_BANNER_SPOT_ID hidden", shown);

		// Loading LoadScene again must not repeat the popup or the analytics lines. Only one
		// banner view exists for the spot over the whole run.
		Application.LoadLevel("LoadScene");
		shown = Game.Run("frame 10");
		Assert.Contains("[scene] LoadScene", shown);
		Assert.DoesNotContain("POPUP", shown);
		Assert.DoesNotContain("[analytics]", shown);
		Assert.Equal("YOUR_APPSFLYER_DEV_KEY", AppsFlyer.DevKey);
		Assert.Equal(1, IMobileSdkAdsUnityPlugin.Views.Count(v => v.Value.Key == "YOUR_ANDROID_BANNER_SPOT_ID"));
	}

	static string Bundle()
	{
		string dir = Directory.CreateTempSubdirectory("bundle").FullName;
		File.WriteAllText(Path.Combine(dir, "cat.txt"), "nya");
		File.WriteAllText(Path.Combine(dir, "dog.txt"), "wan");
		return "file://" + dir;
	}

	[Fact]
	public void AssetBundlesLoadFromAFolder()
	{
		Game.ToTitle();
		string url = Bundle();
		AssetBundleManager loader = new GameObject("Loader").AddComponent<AssetBundleManager>();
		int calls = 0;
		// Five loads, each counting its callback. The multi-load is counted once, so 5 calls means
		// every callback ran exactly once.
		AssetBundleData single = loader.BeginLoad(url, "cat", 1, null, () => calls++);
		AssetBundleData array = loader.BeginLoad(url, null, 1, new[] { "dog.txt", "bird" }, () => calls++);
		AssetBundleData missing = loader.BeginLoad(url, "bird", 1, null, () => calls++);
		AssetBundleData bad = loader.BeginLoad("file:///no/such/folder", "cat", 1, null, () => calls++);
		System.Collections.Generic.List<AssetBundleData> multi = loader.BeginMultiLoad(url, new[] { "cat", "dog" }, 1, () => calls++);
		Game.Run("frame 5");

		Assert.Equal(5, calls);
		Assert.Equal("cat.txt", single._asset.name);
		Assert.Null(single._error);
		Assert.Equal("dog.txt", array._assetArr[0].name);
		// A missing name inside an array load leaves a null entry. A missing single name instead
		// sets _error.
		Assert.Null(array._assetArr[1]);
		Assert.Equal("bird : contains not found.", missing._error);
		Assert.NotNull(bad._error);
		Assert.Null(bad._asset);
		Assert.Equal(new[] { "cat.txt", "dog.txt" }, multi.Select(d => d._asset.name));
		Assert.NotEqual(multi[0]._id, multi[1]._id);

		// The reference is kept before removal. After a frame, the comparison with null checks
		// that the loaded object was destroyed, not just released from the data.
		UnityEngine.Object asset = single._asset;
		loader.RemoveAsset(single._id);
		Game.Run("frame");
		Assert.Null(single._asset);
		Assert.True(asset == null);
		Assert.DoesNotContain(single, loader._asset_bundle_data_array);
		// Six entries were created (single, array, missing, bad and the two from the multi-load),
		// so one removal leaves 5.
		Assert.Equal(5, loader._asset_bundle_data_array.Count);
	}

	[Fact]
	public void StartButtonTurnsRedUnderThePointer()
	{
		Game.ToTitle();
		string shown = Game.Run("hover TitleMain/Canvas/START_BUTTON", "screen");
		// Hovering tints the button red. Leaving drops the colour from its screen line.
		Assert.Contains("RGBA(1.000, 0.000, 0.000, 1.000)", Game.Line(shown, "START_BUTTON"));
		shown = Game.Run("leave TitleMain/Canvas/START_BUTTON", "screen");
		Assert.DoesNotContain("RGBA", Game.Line(shown, "START_BUTTON"));
	}

	/// <summary>A title object by TitleMainObjectType, shown or not.</summary>
	static GameObject Title(int slot) { return GameObject.Find("TitleMain").GetComponent<TitleMain>().m_gameMainObject[slot]; }

	[Fact]
	public void LayoutsFitTheScreen()
	{
		Game.ToTitle();
		Assert.Equal(new Vector2(720, 1280), ((RectTransform)Game.Object("").transform).sizeDelta);
		Assert.Equal(new Vector3(0.78125f, 0.78125f, 0), GameObject.Find("TitleMain/Background").transform.localScale);
		Assert.Equal(-370, Title(3).transform.localPosition.y);

		// On 768×1024 the canvas keeps its 1280 height, so its width becomes 768 × 1280 / 1024 =
		// 960, and the title objects move to other heights.
		Game.Start(Game.FortuneDir(Game.Months()), width: 768, height: 1024);
		Game.Run("frame 10");
		Assert.Equal(960, ((RectTransform)Game.Object("").transform).sizeDelta.x, 3);
		Assert.Equal(-280, Title(3).transform.localPosition.y);
		Assert.Equal(-330, Title(11).transform.localPosition.y);
		Assert.Equal(-410, Title(9).transform.localPosition.y);

		Game.Run("call ClickEventTitleScene 1", "frame");
		Assert.Equal(new Vector3(0.9f, 0.9f, 1), Game.Object("SIGN_SET").transform.localScale);
		Assert.Equal(30, Game.Object("SIGN_SET").transform.localPosition.y);
		// Sets the sign and skips the tutorial, then loads GameScene directly instead of going
		// through the title.
		GlobalData.SetSaveSignType(5);
		PlayerPrefs.SetInt("firtstMessage", GlobalData.FIRSTPLAY_END);
		Application.LoadLevel("GameScene");
		Game.Run("frame");
		Assert.Equal(-410, Game.Object("ZABUTON").transform.localPosition.y);
		GameMain game = GameObject.Find("GameMain").GetComponent<GameMain>();
		// On this screen, asking for slot 19 at y 434 places it at y 400 with scale 0.8, and
		// OK_POSITION puts slot 44 at -310.
		game.SetDisplayUIPosition(19, new Vector3(0, 434, 0));
		Assert.Equal(400, game.m_gameMainObject[19].transform.localPosition.y);
		Assert.Equal(0.8f, game.m_gameMainObject[19].transform.localScale.x);
		game.SetDisplayUIPosition(44, GameMain.OK_POSITION);
		Assert.Equal(-310, game.m_gameMainObject[44].transform.localPosition.y);

		Application.LoadLevel("FortuneScene");
		Game.Run("frame");
		Assert.Equal(new Vector3(0.85f, 0.85f, 1), Game.Object("FORTUNE_SET").transform.localScale);
		Assert.Equal(60, Game.Object("FORTUNE_SET").transform.localPosition.y);
		Application.LoadLevel("RecordScene");
		Game.Run("frame");
		Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), Game.Object("HISTORY_SET").transform.localScale);
		Assert.Equal(new Vector3(0.9f, 0.9f, 0.9f), Game.Object("DAILY_SET").transform.localScale);
	}
}
