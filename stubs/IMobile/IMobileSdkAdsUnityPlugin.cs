// Stand-in for the i-mobile banner, pop-up and native ad SDK and its native panel component: it keeps which spots are registered, started, shown and visible, and prints each show and visibility change.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { BANNER, BIG_BANNER, TABLET_BANNER, TABLET_BIG_BANNER, RECTANGLE }

	public enum AdAlignPosition { LEFT, CENTER, RIGHT }

	public enum AdValignPosition { TOP, MIDDLE, BOTTOM }

	public enum ImobileSdkAdsInlineAdOrientation { Auto, Portrait, Landscape }

	public static ImobileSdkAdsInlineAdOrientation inlinieAdOrientation;

	public static readonly HashSet<string> Registered = new HashSet<string>();
	public static readonly HashSet<string> Started = new HashSet<string>();
	public static readonly List<string> Shown = new List<string>();
	/// <summary>Inline views by id, with their spot and whether they are visible.</summary>
	public static readonly Dictionary<int, KeyValuePair<string, bool>> Views = new Dictionary<int, KeyValuePair<string, bool>>();

	internal static void Reset()
	{
		inlinieAdOrientation = ImobileSdkAdsInlineAdOrientation.Auto;
		Registered.Clear();
		Started.Clear();
		Shown.Clear();
		Views.Clear();
	}

	public static void registerInline(string partnerId, string mediaId, string spotId) { Registered.Add(spotId); }

	public static void registerFullScreen(string partnerId, string mediaId, string spotId) { Registered.Add(spotId); }

	public static void start(string spotId) { Started.Add(spotId); }

	/// <summary>Shows a full-screen ad of a registered, started spot.</summary>
	public static void show(string spotId)
	{
		Shown.Add(spotId);
		Console.WriteLine("[ad] full screen " + spotId + (Started.Contains(spotId) ? "" : " (not started)"));
	}

	/// <summary>Places an inline ad and returns its view id.</summary>
	public static int show(string spotId, AdType adType, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust)
	{
		int id = Views.Count + 1;
		Views[id] = new KeyValuePair<string, bool>(spotId, true);
		Shown.Add(spotId);
		Console.WriteLine("[ad] " + adType + " " + spotId + " shown, view " + id + (Started.Contains(spotId) ? "" : " (not started)"));
		return id;
	}

	public static void setVisibility(int adViewId, bool visible)
	{
		if (!Views.TryGetValue(adViewId, out KeyValuePair<string, bool> view) || view.Value == visible) return;
		Views[adViewId] = new KeyValuePair<string, bool>(view.Key, visible);
		Console.WriteLine("[ad] view " + adViewId + " " + view.Key + (visible ? " visible" : " hidden"));
	}

	/// <summary>Hands one blank ad to the callback on the next frame.</summary>
	public static void getNativeAdData(string spotId, IMobileNativeAdParams nativeAdParams, Action<IMobileNativeAdObject[]> onAdReceived, bool deprecated)
	{
		Shown.Add(spotId);
		Player.NextFrame(() => onAdReceived(new[] { new IMobileNativeAdObject() }));
	}
}

public class IMobileNativeAdParams { }

public class IMobileNativeAdObject
{
	public string Title { get; } = "";

	public GameObject ClickListener { get; private set; }

	public void setClickListener(GameObject listener) { ClickListener = listener; }
}

/// <summary>The native ad panel: placed by SetPanelPosition, filled by SetNativePanel.</summary>
public class IMobileAdNative : MonoBehaviour
{
	public IMobileNativeAdObject Ad { get; private set; }

	public bool Placed { get; private set; }

	public void SetPanelPosition() { Placed = true; }

	public void SetNativePanel(IMobileNativeAdObject ad)
	{
		Ad = ad;
		Console.WriteLine("[ad] native panel " + name + " filled");
	}
}
