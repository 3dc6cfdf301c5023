/*
 * Wraps the IMobileSdkAdsUnityPlugin calls behind a single eager instance that owns one AdInfo
 * record per ad slot. The constructor builds the records, choosing iOS IDs on iPhone and Android
 * IDs on every other platform. Each public method looks up its record by name, registers and
 * starts the slot on first use, and stores a view id in the record so that later calls only show,
 * hide or re-show it. Banner and rectangle are toggled through setVisibility, popup and
 * interstitial are full-screen shows, and the native wide ad is requested as data and handed to a
 * scene panel when it arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IMobileManager {
    /// <summary>
    /// The numeric values index AdNameString, so the order here and in that array must stay the
    /// same.
    /// </summary>
    public enum AdNameType {
        BANNER = 0,
        POPUP = 1,
        RECTANGLE = 2,
        INTERSTITIAL = 3,
        NATIVE = 4,
        NATIVE_WIDE = 5,
    }

    //パートナーID
    private const string IMOBILE_PARTNER_ID = "YOUR_PARTNER_ID";

    //メディアID
    private const string IMOBILE_MEDIA_ID_ANDROID = "YOUR_ANDROID_MEDIA_ID";
    private const string IMOBILE_MEDIA_ID_IOS = "YOUR_IOS_MEDIA_ID";

    //Android
    private const string SPOTID_BANNER_ANDROID = "YOUR_ANDROID_BANNER_SPOT_ID";          //バナー320*50
    private const string SPOTID_MEDIUM_ANDROID = "YOUR_ANDROID_MEDIUM_SPOT_ID";          //中型長方形広告(MEDIUM_RECTANGLE) 300 * 250
    private const string SPOTID_POPUP_ANDROID = "YOUR_ANDROID_POPUP_SPOT_ID";           //ポップアップ
    private const string SPOTID_INTER_ANDROID = "YOUR_ANDROID_INTER_SPOT_ID";           //インタースティシャル
    private const string SPOTID_NATIVEWIDE_ANDROID = "YOUR_ANDROID_NATIVEWIDE_SPOT_ID";      //Nativeのワイド

    //iOS
    private const string SPOTID_BANNER_IOS = "YOUR_IOS_BANNER_SPOT_ID";
    private const string SPOTID_POPUP_IOS = "YOUR_IOS_POPUP_SPOT_ID";
    private const string SPOTID_MEDIUM_IOS = "YOUR_IOS_MEDIUM_SPOT_ID";
    private const string SPOTID_INTER_IOS = "YOUR_IOS_INTER_SPOT_ID";
    private const string SPOTID_NATIVEWIDE_IOS = "YOUR_IOS_NATIVEWIDE_SPOT_ID";

    /// <summary>
    /// Created when the class is first used; the constructor is private, so GetInstance returns the
    /// only instance.
    /// </summary>
    private static IMobileManager instance = new IMobileManager();
    /// <summary>
    /// Static and only cleared by VisiblePopUp, so the popup appears at most once per run of the
    /// app.
    /// </summary>
    private static bool PopUpFlag = true; //起動毎に1度だけ表示。
    private GameObject nativeObject = null;
    private GameObject nativeWideObject = null;
    public GameObject delObject;

    /// <summary>
    /// Holds five records: banner, rectangle, interstitial, popup and native wide; no record is
    /// added for NATIVE.
    /// </summary>
    public List<AdInfo> SPAds { get; set; }


    private readonly string[] AdNameString = {
    "Banner", "Popup", "Rectangle", "Interstitial", "Native", "NativeWide"
    };

    public static IMobileManager GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Casts the enum to an array index, so NATIVE_WIDE (5) gives "NativeWide".
    /// </summary>
    private string GetAdName(AdNameType num)
    {
        return AdNameString[(int)num];
    }

    private IMobileManager()
    {
        nativeObject = null;
        nativeWideObject = null;

        // The interstitial and popup entries set no AdType or size, so those stay null.
        List<AdInfo> list = new List<AdInfo>()
        {
            new AdInfo()
            {
                AdType = IMobileSdkAdsUnityPlugin.AdType.BANNER, //画像バナー広告(AdType.BANNER)
                AdName = GetAdName(AdNameType.BANNER),
                AdWidth = 320,
                AdHeight = 50,
                PartnerID = IMOBILE_PARTNER_ID,
                MediaID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    IMOBILE_MEDIA_ID_IOS : IMOBILE_MEDIA_ID_ANDROID,

                SpotID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    SPOTID_BANNER_IOS : SPOTID_BANNER_ANDROID,
            },
            new AdInfo()
            {
                AdType = IMobileSdkAdsUnityPlugin.AdType.RECTANGLE, //中型長方形広告 300 * 250
                AdName = GetAdName(AdNameType.RECTANGLE),
                AdWidth = 300,
                AdHeight = 250,
                PartnerID = IMOBILE_PARTNER_ID,
                MediaID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    IMOBILE_MEDIA_ID_IOS : IMOBILE_MEDIA_ID_ANDROID,

                SpotID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    SPOTID_MEDIUM_IOS : SPOTID_MEDIUM_ANDROID,
            },
            new AdInfo()
            {
                AdName = GetAdName(AdNameType.INTERSTITIAL),
                PartnerID = IMOBILE_PARTNER_ID,
                MediaID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    IMOBILE_MEDIA_ID_IOS : IMOBILE_MEDIA_ID_ANDROID,

                SpotID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    SPOTID_INTER_IOS : SPOTID_INTER_ANDROID,
            },
            new AdInfo()
            {
                AdName = GetAdName(AdNameType.POPUP),
                PartnerID = IMOBILE_PARTNER_ID,
                MediaID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    IMOBILE_MEDIA_ID_IOS : IMOBILE_MEDIA_ID_ANDROID,

                SpotID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    SPOTID_POPUP_IOS : SPOTID_POPUP_ANDROID,
            },
            new AdInfo()
            {
                AdName = GetAdName(AdNameType.NATIVE_WIDE), //Nativeワイド
                AdWidth = 600,
                AdHeight = 360,
                PartnerID = IMOBILE_PARTNER_ID,
                MediaID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    IMOBILE_MEDIA_ID_IOS : IMOBILE_MEDIA_ID_ANDROID,

                SpotID = Application.platform == RuntimePlatform.IPhonePlayer ?
                    SPOTID_NATIVEWIDE_IOS : SPOTID_NATIVEWIDE_ANDROID,
            }
        };

        SPAds = list;
    }

    //Banner
    public void VisibleBanner(bool flag)
    {
        // AdViewId stays null until the slot has been registered and shown once.
        AdInfo ad = instance.SPAds.Find(ad2 => ad2.AdName == GetAdName(AdNameType.BANNER));
        if (flag)
        {
            if (ad.AdViewId == null)
            {
                // The orientation is set before registerInline so the banner is registered with
                // it.
                IMobileSdkAdsUnityPlugin.inlinieAdOrientation = IMobileSdkAdsUnityPlugin.ImobileSdkAdsInlineAdOrientation.Landscape;
                IMobileSdkAdsUnityPlugin.registerInline(ad.PartnerID, ad.MediaID, ad.SpotID);
                IMobileSdkAdsUnityPlugin.start(ad.SpotID);
                // Register, start and show run only on the first visible request; the returned id
                // is kept for later toggling.
                ad.AdViewId = IMobileSdkAdsUnityPlugin.show(ad.SpotID,
                    IMobileSdkAdsUnityPlugin.AdType.BANNER,
                    IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
                    IMobileSdkAdsUnityPlugin.AdValignPosition.TOP,
                    true);

            }
            else
            {
                IMobileSdkAdsUnityPlugin.setVisibility(ad.AdViewId.Value, true);
            }
        }
        else if (ad.AdViewId != null)
        {
            // Hiding before the banner was ever shown does nothing.
            IMobileSdkAdsUnityPlugin.setVisibility(ad.AdViewId.Value, false);
        }
    }

    //Popup
    public void VisiblePopUp()
    {
        if (!PopUpFlag)
        {
            return;
        }

        // The popup is looked up by name, then InitPopup registers it only if it has not been
        // registered yet.
        AdInfo ad = instance.SPAds.Find(ad2 => ad2.AdName == GetAdName(AdNameType.POPUP));
        //インスタンス生成
        InitPopup();

        //広告表示
        IMobileSdkAdsUnityPlugin.show(ad.SpotID);

        PopUpFlag = false;
    }
    public void InitPopup()
    {
        AdInfo ad = instance.SPAds.Find(ad2 => ad2.AdName == GetAdName(AdNameType.POPUP));
        //インスタンス生成
        if (ad.AdViewId == null)
        {
            IMobileSdkAdsUnityPlugin.registerFullScreen(ad.PartnerID, ad.MediaID, ad.SpotID);
            IMobileSdkAdsUnityPlugin.start(ad.SpotID);
            // Full-screen ads return no view id here, so 0 is stored only to mark the slot as
            // registered and stop a second registerFullScreen.
            ad.AdViewId = 0;
        }
    }

    //Rectangle
    public void VisibleRectangle(bool flag)
    {
        // Same register-once, then toggle pattern as VisibleBanner, without setting the
        // orientation.
        AdInfo ad = instance.SPAds.Find(ad2 => ad2.AdName == GetAdName(AdNameType.RECTANGLE));
        if (flag)
        {
            if (ad.AdViewId == null)
            {
                IMobileSdkAdsUnityPlugin.registerInline(ad.PartnerID, ad.MediaID, ad.SpotID);
                IMobileSdkAdsUnityPlugin.start(ad.SpotID);
                ad.AdViewId = IMobileSdkAdsUnityPlugin.show(ad.SpotID,
                    IMobileSdkAdsUnityPlugin.AdType.RECTANGLE,
                    IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
                    IMobileSdkAdsUnityPlugin.AdValignPosition.TOP,
                    true);

            }
            else
            {
                IMobileSdkAdsUnityPlugin.setVisibility(ad.AdViewId.Value, true);
            }
        }
        else if (ad.AdViewId != null)
        {
            IMobileSdkAdsUnityPlugin.setVisibility(ad.AdViewId.Value, false);
        }
    }

    //Interstitial
    public void VisibleInterstitial()
    {
        // Unlike the popup, there is no once-per-run flag, so every call shows the interstitial
        // again.
        AdInfo ad = instance.SPAds.Find(ad2 => ad2.AdName == GetAdName(AdNameType.INTERSTITIAL));
        //インスタンス生成
        InitInterstitial();

        //広告表示
        IMobileSdkAdsUnityPlugin.show(ad.SpotID);
    }
    public void InitInterstitial()
    {
        AdInfo ad = instance.SPAds.Find(ad2 => ad2.AdName == GetAdName(AdNameType.INTERSTITIAL));
        //インスタンス生成
        if (ad.AdViewId == null)
        {
            IMobileSdkAdsUnityPlugin.registerFullScreen(ad.PartnerID, ad.MediaID, ad.SpotID);
            IMobileSdkAdsUnityPlugin.start(ad.SpotID);
            ad.AdViewId = 0;
        }
    }

    //NativeWide
    public void VisibleNativeWide()
    {
        // Finds the scene's native panel by the same "Scene" to "Main" renaming used for the
        // dialog path.
        string sceneName = GlobalData.GetSceneName(GlobalData.GetNowSceneNumber());
        string canvasName = sceneName.Replace("Scene", "Main");
        nativeWideObject = GameObject.Find(canvasName + "/Canvas/IMobileNativePanel");

        // Each call registers, starts and requests native data again, since this slot's AdViewId
        // is never set.
        InitNativeWide();

        // Positioning is skipped when the panel is not found, but the ad is still requested.
        if(nativeWideObject != null)
        {
            nativeWideObject.GetComponent<IMobileAdNative>().SetPanelPosition();
        }
    }

    public void InitNativeWide()
    {
        AdInfo ad = instance.SPAds.Find(ad2 => ad2.AdName == GetAdName(AdNameType.NATIVE_WIDE));

        //インスタンス生成
        IMobileSdkAdsUnityPlugin.registerInline(ad.PartnerID, ad.MediaID, ad.SpotID);
        IMobileSdkAdsUnityPlugin.start(ad.SpotID);

        IMobileNativeAdParams nativeAdParams = new IMobileNativeAdParams();

        // The callback reads nativeWideObject when the data arrives, so it uses whichever panel
        // the latest VisibleNativeWide found.
        Action<IMobileNativeAdObject[]> onAdReceive = (adArray) =>
        {
            // Only the first received ad object is used.
            IMobileNativeAdObject nativeAdObj = adArray[0];

            if (nativeWideObject != null)
            {
                // The panel is filled and made the click target only if it still exists when the
                // data arrives.
                nativeWideObject.GetComponent<IMobileAdNative>().SetNativePanel(nativeAdObj);

                nativeAdObj.setClickListener(nativeWideObject);
            }

            return;
        };

        //広告表示
        IMobileSdkAdsUnityPlugin.getNativeAdData(ad.SpotID, nativeAdParams, onAdReceive, false);
    }
}

/// <summary>
/// Nullable properties stay null when a slot does not use them; the manager writes AdViewId after
/// first registration.
/// </summary>
public class AdInfo
{
    public IMobileSdkAdsUnityPlugin.AdType? AdType { get; set; }
    public int? AdWidth { get; set; }
    public int? AdHeight { get; set; }
    public string PartnerID { get; set; }
    public string MediaID { get; set; }
    public string SpotID { get; set; }
    public int? AdViewId { get; set; }
    public string AdName { get; set; }
}
