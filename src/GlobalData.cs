/*
 * Holds the game's process-wide state in static fields and persists it through PlayerPrefs, using
 * SaveKeyType values as indexes into SavekeyName to form the key strings. InitMethod runs once per
 * process: on a first run FirstInitMethod writes defaults, then InitGameData loads the stored
 * values into the statics, then SettingFortune builds today's and tomorrow's fortune from stored
 * month strings. Gameplay code then calls the Add and SetSave methods, most of which update a
 * static and write it straight back. EndSuccessGame folds a finished run into the daily, history
 * and total records before zeroing the per-run values. Hearts, ad plays and daily resets are
 * derived from stored DateTime values, and daily resets and ad-slot expiry only act after
 * CheckSystemNTCTime has found device time close to network time.
 */
using Prime31;
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Every member is static, so the data lives for the whole process regardless of which component
/// instance exists in a scene.
/// </summary>
public class GlobalData : MonoBehaviour
{
  public const string VERSION_TEXT = "0.0.47";
  public const bool MODE_DEBUG = false;
  public const bool MODE_DEBUG_LOG = false;
  /// <summary>
  /// Upper bound for hearts: AddHeartNum clamps to it and CanBuyHeart refuses a purchase that would
  /// pass it.
  /// </summary>
  public const int HEART_BUY_MAX = 999;
  private const int GETTING_CAT_MAX = 999;
  /// <summary>
  /// Hearts refill over time only up to DEFAULT_HEARTNUM; ReloadRecoveryTime derives any count
  /// below it from the stored full-recovery time, while counts above it, reached by adding hearts,
  /// are kept as stored.
  /// </summary>
  public const int DEFAULT_HEARTNUM = 10;
  public const int DEFAULT_DRAWHEART = 10;
  /// <summary>
  /// Number of ad-play timestamp slots kept in the comma list under SAVEKEY_UNITYADS_PLAYTIME; each
  /// filled slot frees up UNITYADS_RECOVER_TIME seconds after its play.
  /// </summary>
  public const int UNITYADS_HINT_SIZE = 20;
  public const int UNITYADS_ADDHEART = 5;
  /// <summary>
  /// Values stored under SAVEKEY_SOUND; a missing key reads as SOUND_FLAG_ON, so sound starts
  /// enabled.
  /// </summary>
  public const int SOUND_FLAG_ON = 0;
  public const int SOUND_FLAG_OFF = 1;
  /// <summary>
  /// The history and daily tables each hold this many streak entries, with -1 marking an empty
  /// slot.
  /// </summary>
  public const int HISTORY_WIN_MAX = 20;
  public const int HISTORY_WIN_DEFAULT = -1;
  public const int DAILY_WIN_MAX = 20;
  /// <summary>
  /// Seconds: 86400 is one day for ad slots and 180 is one heart's refill; LONG_CULC_TIMER is the
  /// number of DateTime ticks per second (10,000,000), used to turn tick differences into seconds.
  /// </summary>
  public const long UNITYADS_RECOVER_TIME = 86400;
  public const long HEART_RECOVER_TIME = 180;
  public const long LONG_CULC_TIMER = 10000000;
  /// <summary>
  /// Allowed gap in seconds between device time and network time, checked by CheckSystemNTCTime.
  /// </summary>
  public const long SYSTEM_DIFFERENCE_TIME = 300;
  /// <summary>
  /// Separates the two halves of stored strings: win values from their counts in the daily and
  /// history tables, and the month tag from the values in fortune strings.
  /// </summary>
  public const char DELIM_WARD = '=';
  /// <summary>
  /// EndSuccessGame raises the loop-win reward when the latest streak has repeated in at least this
  /// many runs in a row.
  /// </summary>
  public const int REWARD_LOOPWIN_MIN = 3;
  /// <summary>
  /// Caps for the accumulating counters; the Add methods clamp to them before saving.
  /// </summary>
  private const long COUNTSTOP_COIN = 999999999;
  private const long COUNTSTOP_HIGHER = 9999999;
  private const long COUNTSTOP_TOTALPLAY = 999999999;
  private const int COUNTSTOP_KASANE = 999;
  private const int COUNTSTOP_TOTALKASANE = 999999999;
  /// <summary>
  /// Bits of TutorialFlag, tested with CheckTutorialFlag and set with OnTutorialFlag; a stored
  /// value of 5 has TUTORIALFLAG_FIRSTWIN and TUTORIALFLAG_6THWIN set.
  /// </summary>
  public const int TUTORIALFLAG_FIRSTWIN = 1;
  public const int TUTORIALFLAG_4THWIN = 2;
  public const int TUTORIALFLAG_6THWIN = 4;
  public const string TOP_LINK_URL = "http://www.studio.example/game-list/game0004/";
  public const string TOP_LINK_URL_TWITTER = "http://goo.gl/LKeEu1";
  public const string STORE_LINK_URL_ANDROID = "https://play.google.com/store/apps/details?id=net.dallelin.MovieQuiz002";
  public const string STORE_LINK_URL_IOS = "https://play.google.com/store/apps/details?id=net.dallelin.MovieQuiz002&hl=ja";
  /// <summary>
  /// Row index into fo_Fortune and fo_date (0 today, 1 tomorrow); FORTUNE_LOVE, WORK and MONEY are
  /// its column indexes and match the hundreds, tens and ones digits split out in GetOndayFortune.
  /// </summary>
  public const int FORTUNE_TODAY = 0;
  public const int FORTUNE_TOMORROW = 1;
  public const int FORTUNE_LOVE = 0;
  public const int FORTUNE_WORK = 1;
  public const int FORTUNE_MONEY = 2;
  /// <summary>
  /// Select which stored fortune string, SAVEKEY_FORTUNE1 or SAVEKEY_FORTUNE2, GetSaveFortuneData
  /// and SetSaveFortuneData use.
  /// </summary>
  public const int FORTUNE_THIS_MONTH = 0;
  public const int FORTUNE_NEXT_MONTH = 1;
  /// <summary>
  /// Successive values of firstPlayFlag as AddFirstPlayFlag steps it; only FIRSTPLAY_SETRIGHT (3)
  /// and FIRSTPLAY_END (6) are written to storage.
  /// </summary>
  public const int FIRSTPLAY_SETLEFT = 0;
  public const int FIRSTPLAY_SETLEFT2 = 1;
  public const int FIRSTPLAY_1STRESULTMES = 2;
  public const int FIRSTPLAY_SETRIGHT = 3;
  public const int FIRSTPLAY_2NDRESULTMES = 4;
  public const int FIRSTPLAY_2NDRESULTMES2 = 5;
  public const int FIRSTPLAY_END = 6;
  public const string FIRSTPLAY_LEFTOUT = "leftout";
  public const string FIRSTPLAY_RIGHTOUT = "rightout";
  public static string debugText;
  /// <summary>
  /// Key strings in SaveKeyType order: each accessor indexes this array with the enum value, so
  /// inserting or reordering an entry here or in the enum changes which stored key every later
  /// member reads.
  /// </summary>
  private readonly static string[] SavekeyName = new string[31]{ "initFlag", "heartNum", "heartCompRecoveryTime", "heartLastRecoveryTime", "soundKey", "unityAdsPlayTime", "signType", "tutorialFlag", "firtstMessage", "successWin", "maxSuccessWin", "totalHigher", "higher", "higherBonus", "maxHigher", "totalCoin", "nyanCoin", "coinBonus", "maxCoin", "totalPlay", "newCat", "gettingCat", "gettingCatDate", "gettingFlag", "historyWin", "dailyWin", "dailyWinDate", "fortune1", "fortune2", "checkFortuneDate", "sendSignType" };
  private static bool soundFlag;
  private static int initFlag;
  /// <summary>
  /// Debug switches read by other code; InitMethod sets debugHusumaState to RANDOM_U and resets the
  /// lottery view flags and debugNekoGetNum, so these initial values hold only until it runs.
  /// </summary>
  public static int debugHusumaState = (int) GlobalData.DebugHusumaSetting.RANDOM;
  public static bool debugNekoLotteryView = false;
  public static bool debugNekoKageView = false;
  public static int debugNekoGetNum = 1;
  public static int debugNekoZukanReset = 1;
  private static int SignType;
  private static int totalPlay;
  private static float totalHigher;
  private static float totalCoin;
  private static float coinBonus;
  private static DateTime heartRecoverTime;
  /// <summary>
  /// Daily table: dailyWinArr holds the distinct streak values seen today in descending order and
  /// dailyWinNumArr how many runs ended on each; both use -1 for empty slots.
  /// </summary>
  private static int[] dailyWinArr;
  private static int[] dailyWinNumArr;
  /// <summary>
  /// History table, newest run first; historyWinNumArr[i] counts how many runs in a row, ending at
  /// entry i, had the same streak.
  /// </summary>
  private static int[] historyWinArr;
  private static int[] historyWinNumArr;
  /// <summary>
  /// Upper limit of already-owned cats LotteryAlreadylCat may draw; it also sizes that method's
  /// result array.
  /// </summary>
  public static int GET_ALREADYCAT_MAX = 5;
  /// <summary>
  /// Guards InitMethod so its setup runs once per process even if several scenes call it.
  /// </summary>
  private static bool ListnersAdded = false;
  private static int heartNum = 0;
  private static int TutorialFlag = 0;
  private static int firstPlayFlag = 0;
  private static int gm_SuccessionWin = 0;
  private static int gm_MaxSuccesstionWin = 0;
  private static float gm_Higher = 0f;
  private static float gm_Coin = 0f;
  private static int gm_NewCatFlag = 0;
  private static bool FortuneReadFlag = false;
  private static bool gm_HusumaTouchFlag;
  /// <summary>
  /// Indexed by cat id minus 1; built by NekoInit from CommonData's cat table and the stored
  /// counts, dates and this-run flags.
  /// </summary>
  private static NekoData[] nekoDataList;
  /// <summary>
  /// Two-element arrays, index 0 for today and 1 for tomorrow, rebuilt by SettingFortune;
  /// fo_Fortune holds the love, work and money values for each day.
  /// </summary>
  private static bool[] fo_dayReadFlag;
  private static int[,] fo_Fortune;
  private static DateTime[] fo_date;
  private static GlobalData.GD_SCENE_NUMBER nowSceneNumber;
  private static bool systemNtcCheckFlag;
  private static int BuyItemFlag;
  private static bool BuyItemConnectErrorFlag;
  private static bool BuyItemFailFlag;
  private static bool BuyItemCanselFlag;
  private static string nowBgmTitle;
  public static string _deviceName;
  /// <summary>
  /// True when the last CheckSystemNTCTime found device time within tolerance of network time;
  /// daily resets and ad-slot expiry are skipped while it is false.
  /// </summary>
  private static bool systemTimeErrorFlag;
  /// <summary>
  /// Indexed by CAT_RARITY value, so entry 0 is the unused slot below NORMAL (1).
  /// </summary>
  private readonly static string[] CAT_RARITY_NAME = new string[5]{ string.Empty, "上", "特", "珍", "幻" };
  /// <summary>
  /// Same order as GD_SCENE_NUMBER; GetSceneName indexes it with that enum.
  /// </summary>
  public readonly static string[] GD_SCENE_NAME = new string[7]{ "TitleScene", "SignScene", "GameScene", "NekoScene", "RecordScene", "FortuneScene", "LoadScene" };
  /// <summary>
  /// Indexed by SIGN_TYPE value: entry 0 is NON and entries 1 to 12 follow the enum.
  /// </summary>
  private readonly static string[] GD_SIGN_TYPE_NAME = new string[13]{ string.Empty, "おひつじ座", "おうし座", "ふたご座", "かに座", "しし座", "おとめ座", "てんびん座", "さそり座", "いて座", "やぎ座", "みずがめ座", "うお座" };
  private readonly static string[] GD_SIGN_TYPE_NAME_ENG = new string[13]{ string.Empty, "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn", "Aquarius", "Pisces" };
  /// <summary>
  /// Hearts granted and shown price per purchase type 1 to 3; index 0 is the empty ITEM_NON entry.
  /// </summary>
  public readonly static int[] BuyItemNum = new int[4]{ 0, 10, 40, 100 };
  public readonly static string[] BuyItemPrice = new string[4]{ string.Empty, "￥120", "￥360", "￥720" };
  /// <summary>
  /// BGM_TYPE values from BGM_MAIN01 (10) up are music and those at or below SE_END_NUM (9) are
  /// effects; SE_END_NUM reads LOOP_BGM_NUM, so it has to stay declared after it for the static
  /// initializers to see 10 rather than 0.
  /// </summary>
  public static int LOOP_BGM_NUM = (int) GlobalData.BGM_TYPE.BGM_MAIN01;
  public static int SE_END_NUM = GlobalData.LOOP_BGM_NUM - 1;
  /// <summary>
  /// Asset names in BGM_TYPE order, 13 entries for BGM_MAX; SoundPlay indexes it by the enum value.
  /// </summary>
  public static string[] BGM_TITLE = new string[13]{ "neko-decide", "neko-cancel", "neko-pageturn", "neko-gamestart", "neko-nyao", "neko-incorrect", "neko-praise", "neko-fusumaopen", "neko-coin", "neko-coin", "neko-bgm01", "neko-bgm02", "neko-select" };
  /// <summary>
  /// Row 0 holds streak thresholds and row 1 the matching music offsets from LOOP_BGM_NUM plus one;
  /// GetGameStageBGM takes the first column whose threshold is above the streak.
  /// </summary>
  public readonly static int[,] BGM_WIN_LIST = new int[2, 2]{ { 4, -1 }, { 1, 2 } };

  private static float higherBonus { get; set; }

  public static bool GetSystemNtcCheckFlag()
  {
    return GlobalData.systemNtcCheckFlag;
  }

  public static void SetSystemNtcCheckFlag(bool flag)
  {
    GlobalData.systemNtcCheckFlag = flag;
  }

  public static string GetCatRarityName(int num)
  {
    return GlobalData.CAT_RARITY_NAME[num];
  }

  public static string GetSignTypeName(int num)
  {
    return GlobalData.GD_SIGN_TYPE_NAME[num];
  }

  public static string GetSignTypeNameEng(int num)
  {
    return GlobalData.GD_SIGN_TYPE_NAME_ENG[num];
  }

  /// <summary>
  /// Out-of-range values, including SCENE_MAX itself, fall back to the title scene's name.
  /// </summary>
  public static string GetSceneName(GlobalData.GD_SCENE_NUMBER num)
  {
    if ((int) num < 0 || num >= GlobalData.GD_SCENE_NUMBER.SCENE_MAX)
      return GlobalData.GD_SCENE_NAME[0];
    return GlobalData.GD_SCENE_NAME[(int) num];
  }

  public static void SetNowSceneNumber(GlobalData.GD_SCENE_NUMBER num)
  {
    GlobalData.nowSceneNumber = num;
  }

  public static GlobalData.GD_SCENE_NUMBER GetNowSceneNumber()
  {
    return GlobalData.nowSceneNumber;
  }

  /// <summary>
  /// Returns 0 to num - 1, as Unity's integer Random.Range excludes the upper bound; the lotteries
  /// compare this against their hit limits.
  /// </summary>
  public static int GetRandom(int num)
  {
    return UnityEngine.Random.Range(0, num);
  }

  /// <summary>
  /// Replaces the tags &lt;A&gt; to &lt;F&gt; in order with the values in arr; arr may hold at most
  /// six values, and the i-th value fills every occurrence of the i-th tag.
  /// </summary>
  public static string ReplaceString(string str, string[] arr)
  {
    string[] strArray = new string[6]{ "<A>", "<B>", "<C>", "<D>", "<E>", "<F>" };
    for (int index = 0; index < arr.Length; ++index)
      str = str.Replace(strArray[index], arr[index]);
    return str;
  }

  /// <summary>
  /// Joins with commas and no spaces, so {3, -1, 0} becomes "3,-1,0"; StringToArrayInt reverses it.
  /// </summary>
  public static string ArrayIntToString(int[] arr)
  {
    string str = string.Empty;
    for (int index = 0; index < arr.Length; ++index)
    {
      if (index > 0)
        str += ",";
      str += arr[index].ToString();
    }
    return str;
  }

  /// <summary>
  /// Splits on commas and parses each part, so "0" yields a one-element array; every part must be
  /// an integer or int.Parse throws, including on an empty string.
  /// </summary>
  public static int[] StringToArrayInt(string str)
  {
    string[] strArray = str.Split(',');
    int[] numArray = new int[strArray.Length];
    for (int index = 0; index < strArray.Length; ++index)
      numArray[index] = int.Parse(strArray[index]);
    return numArray;
  }

  public static string ArrayStringToString(string[] arr)
  {
    string str = string.Empty;
    for (int index = 0; index < arr.Length; ++index)
    {
      if (index > 0)
        str += ",";
      str += arr[index];
    }
    return str;
  }

  public static string[] StringToArrayString(string str)
  {
    return str.Split(',');
  }

  /// <summary>
  /// Default DateTime values (zero ticks) are written as "0" and others as their ToBinary number,
  /// so StringToArrayDate can tell never-set dates apart.
  /// </summary>
  public static string ArrayDateToString(DateTime[] arr)
  {
    string str = string.Empty;
    DateTime dateTime = new DateTime(0L);
    for (int index = 0; index < arr.Length; ++index)
    {
      if (index > 0)
        str += ",";
      str = arr[index] != dateTime ? str + GlobalData.EncodeDateString(arr[index]) : str + "0";
    }
    return str;
  }

  public static DateTime[] StringToArrayDate(string str)
  {
    string[] strArray = str.Split(',');
    DateTime[] dateTimeArray = new DateTime[strArray.Length];
    for (int index = 0; index < strArray.Length; ++index)
    {
      if (strArray[index].Equals("0"))
        dateTimeArray[index] = new DateTime(0L);
      else
        dateTimeArray[index] = GlobalData.DecodeDateString(strArray[index]);
    }
    return dateTimeArray;
  }

  public static int ChangeRoundToInt(float fnum)
  {
    return Mathf.RoundToInt(fnum);
  }

  public static DateTime GetNowTimeDateTime()
  {
    return DateTime.Now;
  }

  /// <summary>
  /// Dates are stored as the decimal text of DateTime.ToBinary, which keeps the DateTime kind;
  /// DecodeDateString reverses it with Convert.ToInt64 and FromBinary.
  /// </summary>
  public static string EncodeDateString(DateTime tim)
  {
    return tim.ToBinary().ToString();
  }

  public static DateTime DecodeDateString(string bin)
  {
    return DateTime.FromBinary(Convert.ToInt64(bin));
  }

  /// <summary>
  /// Rounds to two decimals through an int: 12.346 becomes 1234.6, rounds to 1235 and returns
  /// 12.35.
  /// </summary>
  public static float RoundToFloatString(float num)
  {
    return Mathf.RoundToInt(num * 100f) / 100f;
  }

  /// <summary>
  /// Formats with two decimals and the current culture's digit grouping, then appends the cm unit.
  /// </summary>
  public static string DrawHigherString(float higher)
  {
    return GlobalData.RoundToFloatString(higher).ToString("N2") + "cm";
  }

  public static string DrawBonusString(float higher)
  {
    return GlobalData.RoundToFloatString(higher).ToString("N2");
  }

  /// <summary>
  /// Rounds to a whole number first, then formats with digit grouping and no decimals, so 1234.6
  /// becomes 1235 shown with the culture's separator.
  /// </summary>
  public static string DrawCoinString(float coin)
  {
    return GlobalData.ChangeRoundToInt(coin).ToString("N0");
  }

  /// <summary>
  /// Returns false when the device name contains either listed substring and true otherwise; the
  /// name is also kept in _deviceName for other code.
  /// </summary>
  public static bool CheckDeviceType()
  {
    string[] strArray = new string[2]{ "iPhone4", "iphone4" };
    string deviceName = SystemInfo.deviceName;
    GlobalData._deviceName = deviceName;
    UnityEngine.Debug.Log("GlobalData.CheckDeviceType() device:" + deviceName);
    foreach (string str in strArray)
    {
      UnityEngine.Debug.Log("GlobalData.CheckDeviceType() foreach " + str + ", " + deviceName);
      if (deviceName.IndexOf(str) > -1)
      {
        UnityEngine.Debug.Log("GlobalData.CheckDeviceType()  false");
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Builds the result from the lowest digit upward by prepending, so 205 becomes the table entries
  /// for 2, 0 and 5 in that order; the loop runs once for 0, giving the single zero entry.
  /// </summary>
  public static string ChangeKanSuji(int num)
  {
    string str = string.Empty;
    string[] strArray = new string[10]{ "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
    while (true)
    {
      int digit = num % 10;
      str = string.Empty + strArray[digit] + str;
      num /= 10;
      if (num == 0)
        break;
    }
    return str;
  }

  /// <summary>
  /// True when the canvas scale's height-to-width ratio is below num; a scale of (1, 1.5) against
  /// 1.7 gives 1.5 &lt; 1.7 and returns true.
  /// </summary>
  public static bool CheckCanvasHWSizeFlag(float num)
  {
    Vector2 cameraCanvasScale = CanvasGround.GetCameraCanvasScale();
    bool flag = false;
    if (cameraCanvasScale.y / cameraCanvasScale.x < num)
      flag = true;
    return flag;
  }

  /// <summary>
  /// All PlayerPrefs access goes through these six helpers, which map a SaveKeyType to its key
  /// string; the default argument is what a missing key reads as.
  /// </summary>
  private static int GetPlayerPrefsInt(GlobalData.SaveKeyType type, int num = 0)
  {
    return PlayerPrefs.GetInt(GlobalData.SavekeyName[(int) type], num);
  }

  private static void SetPlayerPrefsInt(GlobalData.SaveKeyType type, int num)
  {
    PlayerPrefs.SetInt(GlobalData.SavekeyName[(int) type], num);
  }

  private static string GetPlayerPrefsString(GlobalData.SaveKeyType type, string st = "")
  {
    return PlayerPrefs.GetString(GlobalData.SavekeyName[(int) type], st);
  }

  private static void SetPlayerPrefsString(GlobalData.SaveKeyType type, string st)
  {
    PlayerPrefs.SetString(GlobalData.SavekeyName[(int) type], st);
  }

  private static float GetPlayerPrefsFloat(GlobalData.SaveKeyType type, float st = 0.0f)
  {
    return PlayerPrefs.GetFloat(GlobalData.SavekeyName[(int) type], st);
  }

  private static void SetPlayerPrefsFloat(GlobalData.SaveKeyType type, float st)
  {
    PlayerPrefs.SetFloat(GlobalData.SavekeyName[(int) type], st);
  }

  /// <summary>
  /// Toggles sound and saves the choice. Turning it on resumes nowBgmTitle, which SoundPlay and
  /// SoundPlayBGM keep updated even while muted. The closing SE_ENTER effect is only heard when
  /// sound ended up on, since SoundPlay returns early when soundFlag is false.
  /// </summary>
  public static void ChangeStateSound()
  {
    if (GlobalData.soundFlag)
    {
      SingletonMonoBehaviour<SoundManager>.Instance.StopSE();
      SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
      GlobalData.SetSaveSoundFlag(false);
    }
    else
    {
      GlobalData.SetSaveSoundFlag(true);
      GlobalData.SoundPlayBGM(GlobalData.nowBgmTitle);
    }
    GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
  }

  /// <summary>
  /// Defaults to the last column's music and takes the first column whose threshold exceeds winnum.
  /// With the current table a streak below 4 gives index 10 + 1 - 1 = 10 (neko-bgm01), while 4 or
  /// more fails column 1's -1 threshold and keeps the default, index 11 (neko-bgm02).
  /// </summary>
  public static string GetGameStageBGM(int winnum)
  {
    string str = GlobalData.BGM_TITLE[GlobalData.LOOP_BGM_NUM + GlobalData.BGM_WIN_LIST[1, GlobalData.BGM_WIN_LIST.GetLength(1) - 1] - 1];
    for (int index = 0; index < GlobalData.BGM_WIN_LIST.GetLength(0); ++index)
    {
      if (winnum < GlobalData.BGM_WIN_LIST[0, index])
      {
        str = GlobalData.BGM_TITLE[GlobalData.LOOP_BGM_NUM + GlobalData.BGM_WIN_LIST[1, index] - 1];
        break;
      }
    }
    return str;
  }

  /// <summary>
  /// Finds bgmName's index in BGM_TITLE and reports it as looping when the index is at or above
  /// LOOP_BGM_NUM; a name not in the table leaves the index at BGM_MAX, which also returns true.
  /// </summary>
  public static bool GetLoopBGMFlag(string bgmName)
  {
    bool flag = false;
    int index;
    for (index = 0; index < (int) GlobalData.BGM_TYPE.BGM_MAX && GlobalData.BGM_TITLE[index].CompareTo(bgmName) != 0; ++index)
      ;
    if (index >= GlobalData.LOOP_BGM_NUM)
      flag = true;
    return flag;
  }

  /// <summary>
  /// Effects (type up to SE_END_NUM) go to PlaySE and music to PlayBGM; a music title is recorded
  /// before the mute check so ChangeStateSound can start it later.
  /// </summary>
  public static void SoundPlay(GlobalData.BGM_TYPE type)
  {
    string str = GlobalData.BGM_TITLE[(int) type];
    if ((int) type > GlobalData.SE_END_NUM)
      GlobalData.nowBgmTitle = str;
    if (!GlobalData.soundFlag)
      return;
    if ((int) type <= GlobalData.SE_END_NUM)
      SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(str);
    else
      SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(str);
  }

  public static void SoundPlayBGM(string title)
  {
    GlobalData.nowBgmTitle = title;
    if (!GlobalData.soundFlag)
      return;
    SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(title);
  }

  public static void SoundStopBGM()
  {
    SingletonMonoBehaviour<SoundManager>.Instance.StopBGM();
  }

  public static void SoundStopSE()
  {
    SingletonMonoBehaviour<SoundManager>.Instance.StopSE();
  }

  /// <summary>
  /// Startup sequence. A zero SAVEKEY_INITFLAG marks a first run, so defaults are written before
  /// InitGameData reads them. systemTimeErrorFlag starts false, which keeps UpdateDailyData,
  /// UpdateDailyWin and ad-slot expiry idle until CheckSystemNTCTime has passed.
  /// </summary>
  public static void InitMethod()
  {
    if (GlobalData.ListnersAdded)
      return;
    GlobalData.ListnersAdded = true;
    AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
    AppsFlyer.setIsDebug(false);
    AppsFlyer.setAppID("YOUR_APP_ID");
    GlobalData.systemNtcCheckFlag = true;
    if (GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_INITFLAG, 0) == 0)
    {
      UnityEngine.Debug.Log("初期化処理");
      GlobalData.FirstInitMethod();
    }
    // Fortunes are set after InitGameData, which reads the sign type that SettingFortune uses.
    GlobalData.systemTimeErrorFlag = false;
    GlobalData.InitGameData();
    GlobalData.SettingFortune();
    GlobalData.debugHusumaState = (int) GlobalData.DebugHusumaSetting.RANDOM_U;
    GlobalData.debugNekoLotteryView = false;
    GlobalData.debugNekoKageView = false;
    GlobalData.debugNekoGetNum = 1;
  }

  /// <summary>
  /// Writes default values for the gameplay keys. The cat strings are stored as "0" and later
  /// padded by InitGettingCat to one entry per cat; the daily and history strings get the "0"
  /// sentinel that OpenSaveDailyWin and OpenSaveHistoryWin treat as empty. Sound, ad-play times and
  /// fortune strings are not touched. SAVEKEY_INITFLAG is set last, so a run interrupted before it
  /// repeats the whole reset on the next start.
  /// </summary>
  public static void FirstInitMethod()
  {
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_TUTORIAL_FLAG, 0);
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_FIRSTPLAY_FLAG, 0);
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_HIGHER, 0.0f);
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_COIN, 0.0f);
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SUCCESSION_WIN, 0);
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_MAXSUCCESSION_WIN, 0);
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT, "0");
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT_DATE, "0");
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT_THISTIME, "0");
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_HEARTNUM, GlobalData.DEFAULT_HEARTNUM);
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_HIGHER_BONUS, 0.0f);
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_COIN_BONUS, 0.0f);
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_TOTAL_COIN, 0.0f);
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_TOTAL_HIGHER, 0.0f);
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_TOTAL_PLAY, 0);
    GlobalData.SetSaveSendSignType(0);
    GlobalData.SetSaveMaxHigher(0.0f);
    GlobalData.SetSaveMaxCoin(0.0f);
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_DAILY_WIN, "0");
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_HISTORY_WIN, "0");
    GlobalData.SetSaveHigherBonus(0.0f);
    GlobalData.SetSaveCoinBonus(0.0f);
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SIGNTYPE, 0);
    GlobalData.SetSaveGmNewCat(0);
    DateTime nowTimeDateTime = GlobalData.GetNowTimeDateTime();
    GlobalData.SetSaveCompRecoveryTime(nowTimeDateTime);
    GlobalData.SetSaveLastRecoveryTime(nowTimeDateTime);
    // InitHistoryWin only builds the in-memory table, while InitDailyWin also saves its table and
    // today's date over the sentinel written above.
    GlobalData.InitHistoryWin();
    GlobalData.InitDailyWin();
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_INITFLAG, 1);
  }

  /// <summary>
  /// Copies stored values into the statics. heartNum is loaded raw here and is corrected later by
  /// ReloadRecoveryTime from the stored recovery time.
  /// </summary>
  public static void InitGameData()
  {
    GlobalData.soundFlag = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SOUND, GlobalData.SOUND_FLAG_ON) == GlobalData.SOUND_FLAG_ON;
    GlobalData.gm_SuccessionWin = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SUCCESSION_WIN, 0);
    GlobalData.gm_MaxSuccesstionWin = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_MAXSUCCESSION_WIN, 0);
    GlobalData.gm_Higher = GlobalData.GetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_HIGHER, 0.0f);
    GlobalData.gm_Coin = GlobalData.GetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_COIN, 0.0f);
    GlobalData.gm_HusumaTouchFlag = false;
    GlobalData.heartNum = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_HEARTNUM, 0);
    GlobalData.gm_NewCatFlag = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_NEWCAT_FLAG, 0);
    GlobalData.OpenSaveDailyWin();
    GlobalData.totalPlay = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_TOTAL_PLAY, 0);
    GlobalData.totalHigher = GlobalData.GetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_TOTAL_HIGHER, 0.0f);
    GlobalData.totalCoin = GlobalData.GetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_TOTAL_COIN, 0.0f);
    GlobalData.higherBonus = GlobalData.GetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_HIGHER_BONUS, 0.0f);
    GlobalData.coinBonus = GlobalData.GetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_COIN_BONUS, 0.0f);
    GlobalData.TutorialFlag = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_TUTORIAL_FLAG, 0);
    GlobalData.firstPlayFlag = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_FIRSTPLAY_FLAG, 0);
    GlobalData.SignType = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SIGNTYPE, 0);
    // InitGettingCat has to run before NekoInit: it pads the stored cat strings to the table's
    // length, and NekoInit indexes them by cat id without checking length.
    GlobalData.InitGettingCat();
    GlobalData.NekoInit();
    GlobalData.OpenSaveHistoryWin();
  }

  /// <summary>
  /// Resets progress by rerunning the first-run defaults and reloading; the sound setting and
  /// ad-play times survive because FirstInitMethod does not write them.
  /// </summary>
  public static void DeleteAllData()
  {
    GlobalData.FirstInitMethod();
    GlobalData.InitGameData();
    GlobalData.SettingFortune();
  }

  public static void SetSaveSoundFlag(bool n)
  {
    GlobalData.soundFlag = n;
    if (GlobalData.soundFlag)
      GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SOUND, GlobalData.SOUND_FLAG_ON);
    else
      GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SOUND, GlobalData.SOUND_FLAG_OFF);
  }

  public static bool GetSoundFlag()
  {
    return GlobalData.soundFlag;
  }

  /// <summary>
  /// Only changes the in-memory count; AddHeartNum and ReloadRecoveryTime are the paths that also
  /// save it.
  /// </summary>
  public static void SetHeartNum(int n)
  {
    GlobalData.heartNum = n;
  }

  public static int GetHeartNum()
  {
    return GlobalData.heartNum;
  }

  public static int GetSignType()
  {
    return GlobalData.SignType;
  }

  public static void SetSaveSignType(int b)
  {
    GlobalData.SignType = b;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SIGNTYPE, GlobalData.SignType);
  }

  public static void SetSaveSendSignType(int b)
  {
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SEND_SIGNTYPE, b);
  }

  public static int GetSaveSendSignType()
  {
    return GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SEND_SIGNTYPE, 0);
  }

  public static bool GetGmHusumaTouchFlag()
  {
    return GlobalData.gm_HusumaTouchFlag;
  }

  public static void SetGmHusumaTouchFlag(bool b)
  {
    GlobalData.gm_HusumaTouchFlag = b;
  }

  public static int GetGmSuccessionWin()
  {
    return GlobalData.gm_SuccessionWin;
  }

  public static void SetSaveGmSuccessionWin(int b)
  {
    GlobalData.gm_SuccessionWin = b;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SUCCESSION_WIN, GlobalData.gm_SuccessionWin);
  }

  /// <summary>
  /// Adds one to the current streak, capped at COUNTSTOP_KASANE (999), and saves it.
  /// </summary>
  public static void AddGmSuccessionWin()
  {
    ++GlobalData.gm_SuccessionWin;
    if (GlobalData.gm_SuccessionWin > GlobalData.COUNTSTOP_KASANE)
      GlobalData.gm_SuccessionWin = GlobalData.COUNTSTOP_KASANE;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_SUCCESSION_WIN, GlobalData.gm_SuccessionWin);
  }

  public static int GetGmMaxSuccessionWin()
  {
    return GlobalData.gm_MaxSuccesstionWin;
  }

  public static void SetSaveGmMaxSuccessionWin(int b)
  {
    GlobalData.gm_MaxSuccesstionWin = b;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_MAXSUCCESSION_WIN, GlobalData.gm_MaxSuccesstionWin);
  }

  public static float GetGmHigher()
  {
    return GlobalData.gm_Higher;
  }

  public static void SetSaveGmHigher(float b)
  {
    GlobalData.gm_Higher = b;
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_HIGHER, GlobalData.gm_Higher);
  }

  /// <summary>
  /// Adds to this run's height, capped at COUNTSTOP_HIGHER, and saves through SetSaveGmHigher.
  /// </summary>
  public static void AddGmHigher(float b)
  {
    GlobalData.gm_Higher += b;
    if (GlobalData.gm_Higher > GlobalData.COUNTSTOP_HIGHER)
      GlobalData.gm_Higher = GlobalData.COUNTSTOP_HIGHER;
    GlobalData.SetSaveGmHigher(GlobalData.gm_Higher);
  }

  public static float GetGmCoin()
  {
    return GlobalData.gm_Coin;
  }

  public static void SetSaveGmCoin(float b)
  {
    GlobalData.gm_Coin = b;
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_COIN, GlobalData.gm_Coin);
  }

  /// <summary>
  /// Adds to this run's coins; reaching or passing COUNTSTOP_COIN clamps to it.
  /// </summary>
  public static void AddGmCoin(float b)
  {
    GlobalData.gm_Coin += b;
    if (GlobalData.gm_Coin >= GlobalData.COUNTSTOP_COIN)
      GlobalData.gm_Coin = GlobalData.COUNTSTOP_COIN;
    GlobalData.SetSaveGmCoin(GlobalData.gm_Coin);
  }

  public static int GetTotalPlay()
  {
    return GlobalData.totalPlay;
  }

  /// <summary>
  /// Adds i plays, clamped to COUNTSTOP_TOTALPLAY; the cast back to int is exact because that cap
  /// fits in an int.
  /// </summary>
  public static void AddTotalPlay(int i)
  {
    GlobalData.totalPlay += i;
    if (GlobalData.totalPlay > GlobalData.COUNTSTOP_TOTALPLAY)
      GlobalData.totalPlay = (int) GlobalData.COUNTSTOP_TOTALPLAY;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_TOTAL_PLAY, GlobalData.totalPlay);
  }

  public static float GetTotalHigher()
  {
    return GlobalData.totalHigher;
  }

  public static void AddTotalHigher(float i)
  {
    GlobalData.totalHigher = GlobalData.GetTotalHigher() + i;
    if (GlobalData.totalHigher > GlobalData.COUNTSTOP_HIGHER)
      GlobalData.totalHigher = GlobalData.COUNTSTOP_HIGHER;
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_TOTAL_HIGHER, GlobalData.totalHigher);
  }

  public static float GetTotalCoin()
  {
    return GlobalData.totalCoin;
  }

  /// <summary>
  /// Adds i to the lifetime coin total, clamping any sum at or above COUNTSTOP_COIN to the cap,
  /// logs the values and saves the result.
  /// </summary>
  public static void AddTotalCoin(float i)
  {
    GlobalData.totalCoin = GlobalData.GetTotalCoin();
    UnityEngine.Debug.Log("totalCoin(before1):" + GlobalData.GetTotalCoin());
    UnityEngine.Debug.Log("totalCoin(before2):" + (GlobalData.GetTotalCoin() + i));
    if (GlobalData.GetTotalCoin() + i >= GlobalData.COUNTSTOP_COIN)
      GlobalData.totalCoin = GlobalData.COUNTSTOP_COIN;
    else
      GlobalData.totalCoin = GlobalData.GetTotalCoin() + i;
    UnityEngine.Debug.Log("totalCoin(after):" + GlobalData.totalCoin);
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_TOTAL_COIN, GlobalData.totalCoin);
  }

  public static float GetHigherBonus()
  {
    return GlobalData.higherBonus;
  }

  public static void SetSaveHigherBonus(float num)
  {
    GlobalData.higherBonus = num;
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_HIGHER_BONUS, num);
  }

  /// <summary>
  /// Adds to the bonus without a cap and saves; EndSuccessGame zeroes both bonuses at the end of a
  /// run.
  /// </summary>
  public static void AddHigherBonus(float num)
  {
    GlobalData.higherBonus += num;
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_HIGHER_BONUS, GlobalData.higherBonus);
  }

  public static float GetCoinBonus()
  {
    return GlobalData.coinBonus;
  }

  public static void SetSaveCoinBonus(float num)
  {
    GlobalData.coinBonus = num;
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_COIN_BONUS, num);
  }

  public static void AddCoinBonus(float num)
  {
    GlobalData.coinBonus += num;
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_COIN_BONUS, GlobalData.coinBonus);
  }

  /// <summary>
  /// The best height and coin values are read and written straight from PlayerPrefs, with no static
  /// copy.
  /// </summary>
  public static void SetSaveMaxHigher(float num)
  {
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_MAX_HIGHER, num);
  }

  public static float GetSaveMaxHigher()
  {
    return GlobalData.GetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_MAX_HIGHER, 0.0f);
  }

  public static void SetSaveMaxCoin(float num)
  {
    GlobalData.SetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_MAX_COIN, num);
  }

  public static float GetSaveMaxCoin()
  {
    return GlobalData.GetPlayerPrefsFloat(GlobalData.SaveKeyType.SAVEKEY_MAX_COIN, 0.0f);
  }

  public static void SetSaveGmNewCat(int n)
  {
    GlobalData.gm_NewCatFlag = n;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_NEWCAT_FLAG, n);
  }

  public static int GetGmNewCat()
  {
    return GlobalData.gm_NewCatFlag;
  }

  public static int[] GetDailyWinArr()
  {
    return GlobalData.dailyWinArr;
  }

  public static int[] GetDailyWinNumArr()
  {
    return GlobalData.dailyWinNumArr;
  }

  /// <summary>
  /// The table is kept in descending order, so entry 0 is today's best streak; an empty table reads
  /// -1, which is reported as 0.
  /// </summary>
  public static int GetDailyMax()
  {
    int num = GlobalData.dailyWinArr[0];
    if (num <= 0)
      num = 0;
    return num;
  }

  /// <summary>
  /// Stored as "wins=counts"; tables starting {5, 3, -1} and {2, 1, -1} store
  /// "5,3,-1,...=2,1,-1,...".
  /// </summary>
  public static void SetSaveDailyWin()
  {
    string wins = GlobalData.ArrayIntToString(GlobalData.dailyWinArr);
    string counts = GlobalData.ArrayIntToString(GlobalData.dailyWinNumArr);
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_DAILY_WIN, wins + GlobalData.DELIM_WARD + counts);
  }

  public static string GetSaveDailyWin()
  {
    return GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_DAILY_WIN, "0");
  }

  /// <summary>
  /// The "0" sentinel rebuilds an empty table and saves it; otherwise the string is split at '='
  /// into the value and count halves.
  /// </summary>
  public static void OpenSaveDailyWin()
  {
    string saveDailyWin = GlobalData.GetSaveDailyWin();
    if (saveDailyWin.Equals("0"))
    {
      GlobalData.InitDailyWin();
    }
    else
    {
      string[] strArray = saveDailyWin.Split(GlobalData.DELIM_WARD);
      GlobalData.dailyWinArr = GlobalData.StringToArrayInt(strArray[0]);
      GlobalData.dailyWinNumArr = GlobalData.StringToArrayInt(strArray[1]);
    }
  }

  /// <summary>
  /// Fills both arrays with -1, saves them and stamps the date as now, so UpdateDailyWin treats the
  /// table as today's.
  /// </summary>
  public static void InitDailyWin()
  {
    UnityEngine.Debug.Log("InitDailyWin()");
    GlobalData.dailyWinArr = new int[GlobalData.DAILY_WIN_MAX];
    GlobalData.dailyWinNumArr = new int[GlobalData.DAILY_WIN_MAX];
    for (int index = 0; index < GlobalData.DAILY_WIN_MAX; ++index)
    {
      GlobalData.dailyWinArr[index] = -1;
      GlobalData.dailyWinNumArr[index] = -1;
    }
    GlobalData.SetSaveDailyWin();
    GlobalData.SetSaveDailyWinDate(GlobalData.GetNowTimeDateTime());
  }

  private static void SetSaveDailyWinDate(DateTime time)
  {
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_DAILY_WIN_DATE, GlobalData.EncodeDateString(time));
  }

  /// <summary>
  /// A missing date reads as now, so a table with no stored date is not reset by UpdateDailyWin.
  /// </summary>
  private static DateTime GetSaveDailyWinDate()
  {
    string prefsString = GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_DAILY_WIN_DATE, "0");
    if (prefsString.Equals("0"))
      return GlobalData.GetNowTimeDateTime();
    return GlobalData.DecodeDateString(prefsString);
  }

  public static int GetTutrialFlag()
  {
    return GlobalData.TutorialFlag;
  }

  public static void SetSaveTutrialFlag(int b)
  {
    GlobalData.TutorialFlag = b;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_TUTORIAL_FLAG, GlobalData.TutorialFlag);
  }

  /// <summary>
  /// True when any bit of num is set in TutorialFlag.
  /// </summary>
  public static bool CheckTutorialFlag(int num)
  {
    if ((GlobalData.TutorialFlag & num) > 0)
      return true;
    return false;
  }

  public static void OnTutorialFlag(int num)
  {
    GlobalData.TutorialFlag |= num;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_TUTORIAL_FLAG, GlobalData.TutorialFlag);
  }

  public static int GetFirstPlayFlag()
  {
    return GlobalData.firstPlayFlag;
  }

  /// <summary>
  /// Steps through the FIRSTPLAY_ values in memory but saves only on reaching 3 and 6; after a
  /// restart GetSaveFirstPlayFlag resumes from the last of those saved steps.
  /// </summary>
  public static void AddFirstPlayFlag()
  {
    ++GlobalData.firstPlayFlag;
    if (GlobalData.firstPlayFlag != 3 && GlobalData.firstPlayFlag != 6)
      return;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_FIRSTPLAY_FLAG, GlobalData.firstPlayFlag);
  }

  public static void GetSaveFirstPlayFlag()
  {
    GlobalData.firstPlayFlag = GlobalData.GetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_FIRSTPLAY_FLAG, 0);
  }

  /// <summary>
  /// Refreshes the time-based heart count first, so the answer reflects hearts refilled since the
  /// last call.
  /// </summary>
  public static bool CheckHeart()
  {
    bool flag = true;
    GlobalData.ReloadRecoveryTime();
    if (GlobalData.heartNum <= 0)
      flag = false;
    return flag;
  }

  /// <summary>
  /// Returns false when adding add would bring the count to HEART_BUY_MAX or beyond.
  /// </summary>
  public static bool CheckAddHeart(int add)
  {
    bool flag = true;
    GlobalData.ReloadRecoveryTime();
    if (GlobalData.heartNum + add >= GlobalData.HEART_BUY_MAX)
      flag = false;
    return flag;
  }

  /// <summary>
  /// Applies add after clamping so the count stays within 0 to HEART_BUY_MAX, and returns the
  /// amount actually applied: 995 hearts with add 10 applies 4. The full-recovery time is moved by
  /// HEART_RECOVER_TIME per heart so ReloadRecoveryTime can rebuild the count later.
  /// </summary>
  public static int AddHeartNum(int add)
  {
    GlobalData.ReloadRecoveryTime();
    if (GlobalData.heartNum + add > GlobalData.HEART_BUY_MAX)
      add = GlobalData.HEART_BUY_MAX - GlobalData.heartNum;
    if (GlobalData.heartNum + add < 0)
      add = 0 - GlobalData.heartNum;
    DateTime nowTimeDateTime = GlobalData.GetNowTimeDateTime();
    // At or above the refill cap nothing is pending, so the recovery time becomes now.
    if (GlobalData.heartNum + add >= GlobalData.DEFAULT_HEARTNUM)
    {
      GlobalData.SetSaveCompRecoveryTime(nowTimeDateTime);
    }
    else
    {
      // A spend pushes the full-recovery time later by 180 seconds per heart, starting from now if
      // the stored time has passed: 10 hearts with add -1 gives now + 180 s, which
      // ReloadRecoveryTime reads back as 9. A gain that stays below the cap makes spent negative
      // and pulls the time earlier, clamped to now.
      int spent = add * -1;
      if (spent > GlobalData.DEFAULT_HEARTNUM)
        spent = GlobalData.DEFAULT_HEARTNUM;
      long seconds = GlobalData.HEART_RECOVER_TIME * spent;
      DateTime recoveryTime = GlobalData.GetSaveCompRecoveryTime();
      if (nowTimeDateTime.Ticks > recoveryTime.Ticks)
        recoveryTime = nowTimeDateTime;
      DateTime time = new DateTime(recoveryTime.Ticks + seconds * GlobalData.LONG_CULC_TIMER);
      if (time < nowTimeDateTime)
        time = nowTimeDateTime;
      GlobalData.SetSaveCompRecoveryTime(time);
    }
    GlobalData.SetSaveLastRecoveryTime(nowTimeDateTime);
    GlobalData.SetHeartNum(GlobalData.heartNum + add);
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_HEARTNUM, GlobalData.heartNum);
    return add;
  }

  /// <summary>
  /// Derives the heart count from the stored full-recovery time. Each started 180-second block
  /// still left is one missing heart: 400 seconds left is 2 full blocks plus 40 seconds, so 3 are
  /// missing and the count becomes 7. Counts at or above DEFAULT_HEARTNUM are kept as they are and
  /// the recovery time is reset to now.
  /// </summary>
  public static void ReloadRecoveryTime()
  {
    DateTime now = GlobalData.GetNowTimeDateTime();
    DateTime recoveryTime = GlobalData.GetSaveCompRecoveryTime();
    long secondsLeft = (recoveryTime.Ticks - now.Ticks) / GlobalData.LONG_CULC_TIMER;
    if (GlobalData.heartNum >= GlobalData.DEFAULT_HEARTNUM)
      secondsLeft = 0L;
    if (secondsLeft <= 0L)
    {
      if (GlobalData.heartNum < GlobalData.DEFAULT_HEARTNUM)
        GlobalData.heartNum = GlobalData.DEFAULT_HEARTNUM;
      GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_HEARTNUM, GlobalData.heartNum);
      GlobalData.SetSaveCompRecoveryTime(now);
    }
    else
    {
      int heartsShort = (int) (secondsLeft / GlobalData.HEART_RECOVER_TIME);
      if (secondsLeft % GlobalData.HEART_RECOVER_TIME > 0L)
        ++heartsShort;
      GlobalData.heartNum = GlobalData.DEFAULT_HEARTNUM - heartsShort;
      if (GlobalData.heartNum < 0)
        GlobalData.heartNum = 0;
      GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_HEARTNUM, GlobalData.heartNum);
    }
    GlobalData.SetSaveLastRecoveryTime(now);
  }

  /// <summary>
  /// Time until all hearts refill, as minutes:seconds; after the reload this reads 00:00 when
  /// nothing is pending.
  /// </summary>
  public static string GetRecoveryTimeString()
  {
    GlobalData.ReloadRecoveryTime();
    DateTime now = GlobalData.GetNowTimeDateTime();
    DateTime recoveryTime = GlobalData.GetSaveCompRecoveryTime();
    long secondsLeft = (recoveryTime.Ticks - now.Ticks) / GlobalData.LONG_CULC_TIMER;
    long minutes = secondsLeft / 60L;
    return minutes.ToString().PadLeft(2, '0') + ":" + (secondsLeft % 60L).ToString().PadLeft(2, '0');
  }

  /// <summary>
  /// Time until the next single heart, the remainder of the seconds left over 180: 400 seconds left
  /// shows 00:40.
  /// </summary>
  public static string GetRecoveryTimeString2()
  {
    GlobalData.ReloadRecoveryTime();
    DateTime now = GlobalData.GetNowTimeDateTime();
    DateTime recoveryTime = GlobalData.GetSaveCompRecoveryTime();
    long secondsLeft = (recoveryTime.Ticks - now.Ticks) / GlobalData.LONG_CULC_TIMER;
    long heartSeconds = secondsLeft % GlobalData.HEART_RECOVER_TIME;
    if (heartSeconds < 0L)
      heartSeconds = 0L;
    long minutes = heartSeconds / 60L;
    return minutes.ToString().PadLeft(2, '0') + ":" + (heartSeconds % 60L).ToString().PadLeft(2, '0');
  }

  public static void SetSaveCompRecoveryTime(DateTime time)
  {
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_COMPRECOVERYTIME, GlobalData.EncodeDateString(time));
  }

  /// <summary>
  /// A missing value reads as now, which ReloadRecoveryTime treats as fully refilled.
  /// </summary>
  public static DateTime GetSaveCompRecoveryTime()
  {
    string prefsString = GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_COMPRECOVERYTIME, "0");
    if (prefsString.Equals("0"))
      return GlobalData.GetNowTimeDateTime();
    return GlobalData.DecodeDateString(prefsString);
  }

  public static void SetSaveLastRecoveryTime(DateTime time)
  {
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_LASTRECOVERYTIME, GlobalData.EncodeDateString(time));
  }

  public static DateTime GetSaveLastRecoveryTime()
  {
    string prefsString = GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_LASTRECOVERYTIME, "0");
    if (prefsString.Equals("0"))
      return GlobalData.GetNowTimeDateTime();
    return GlobalData.DecodeDateString(prefsString);
  }

  /// <summary>
  /// Purchase types index BuyItemNum (1 adds 10, 2 adds 40, 3 adds 100); 950 hearts cannot take
  /// type 3 because 1050 exceeds 999.
  /// </summary>
  public static bool CanBuyHeart(int type)
  {
    GlobalData.ReloadRecoveryTime();
    if (GlobalData.heartNum + GlobalData.BuyItemNum[type] <= GlobalData.HEART_BUY_MAX)
      return true;
    return false;
  }

  /// <summary>
  /// Runs the day-change work only after a passed time check: resets the daily table on a new day,
  /// promotes or checks stored fortune months, rebuilds the fortunes, and returns whether both
  /// months' fortune data were found and read.
  /// </summary>
  public static bool UpdateDailyData()
  {
    if (!GlobalData.systemTimeErrorFlag)
      return false;
    GlobalData.UpdateDailyWin();
    GlobalData.CheckFortuneLoad();
    GlobalData.SettingFortune();
    return GlobalData.GetFortuneReadFlag();
  }

  /// <summary>
  /// Compares only the calendar day of the stored date and now, so a date one day earlier or later
  /// both reset the table; returns true when it reset.
  /// </summary>
  public static bool UpdateDailyWin()
  {
    if (!GlobalData.systemTimeErrorFlag)
      return false;
    DateTime now = GlobalData.GetNowTimeDateTime();
    DateTime dailyWinDate = GlobalData.GetSaveDailyWinDate();
    UnityEngine.Debug.Log("UpdateDailyWin()  " + dailyWinDate.ToString() + " ***  " + now.ToString());
    if (now.Year == dailyWinDate.Year && now.Month == dailyWinDate.Month && now.Day == dailyWinDate.Day)
      return false;
    GlobalData.InitDailyWin();
    return true;
  }

  /// <summary>
  /// On a new day the table restarts with win as its only entry. Otherwise it finds the first slot
  /// equal to win, adding to its count, or the first smaller slot, inserting there: {5, 3, -1, ...}
  /// plus 4 shifts 3 down and gives {5, 4, 3, -1, ...}. Empty slots hold -1, below any streak, so a
  /// new lowest value lands in the first empty slot without a shift. A value below all twenty
  /// filled slots is not recorded.
  /// </summary>
  public static void AddDailyWin(int win)
  {
    if (GlobalData.UpdateDailyWin())
    {
      GlobalData.dailyWinArr[0] = win;
      GlobalData.dailyWinNumArr[0] = 1;
    }
    else
    {
      for (int index1 = 0; index1 < GlobalData.dailyWinArr.Length; ++index1)
      {
        if (GlobalData.dailyWinArr[index1] == win)
        {
          ++GlobalData.dailyWinNumArr[index1];
          break;
        }
        if (GlobalData.dailyWinArr[index1] < win)
        {
          if (GlobalData.dailyWinArr[index1] != -1)
          {
            // Shifts the tail down one place from the end, dropping the last entry, to open slot
            // index1.
            for (int index2 = GlobalData.dailyWinArr.Length - 2; index2 >= index1; --index2)
            {
              GlobalData.dailyWinArr[index2 + 1] = GlobalData.dailyWinArr[index2];
              GlobalData.dailyWinNumArr[index2 + 1] = GlobalData.dailyWinNumArr[index2];
            }
          }
          GlobalData.dailyWinArr[index1] = win;
          GlobalData.dailyWinNumArr[index1] = 1;
          break;
        }
      }
    }
    GlobalData.SetSaveDailyWin();
    DateTime nowTimeDateTime = GlobalData.GetNowTimeDateTime();
    GlobalData.SetSaveDailyWinDate(nowTimeDateTime);
  }

  public static bool CheckMaxSuccessWin(int win)
  {
    if (GlobalData.GetGmMaxSuccessionWin() < win)
    {
      GlobalData.SetSaveGmMaxSuccessionWin(win);
      return true;
    }
    return false;
  }

  /// <summary>
  /// Saves any raw improvement, but returns true only when the improvement shows at two decimals: a
  /// stored 10.004 and a new 10.006 round to 10.00 and 10.01, so it returns true, while 10.001
  /// against 10.003 saves the new value yet returns false.
  /// </summary>
  public static bool CheckMaxHigher(float higher)
  {
    float saveMaxHigher = GlobalData.GetSaveMaxHigher();
    if (saveMaxHigher < higher)
      GlobalData.SetSaveMaxHigher(higher);
    float savedRounded = GlobalData.RoundToFloatString(saveMaxHigher);
    float newRounded = GlobalData.RoundToFloatString(higher);
    if (savedRounded < newRounded)
      return true;
    return false;
  }

  /// <summary>
  /// Same rule with whole-number rounding for coins.
  /// </summary>
  public static bool CheckMaxCoin(float coin)
  {
    float saveMaxCoin = GlobalData.GetSaveMaxCoin();
    if (saveMaxCoin < coin)
      GlobalData.SetSaveMaxCoin(coin);
    int savedRounded = GlobalData.ChangeRoundToInt(saveMaxCoin);
    int newRounded = GlobalData.ChangeRoundToInt(coin);
    if (savedRounded < newRounded)
      return true;
    return false;
  }

  /// <summary>
  /// Closes a run. It records the streak in the daily and history tables, counts the play and
  /// spends a heart, then computes reward flags indexed by RewardType before folding height and
  /// coins into the totals and zeroing the per-run values. The flags have to be read first, because
  /// the max checks and NEW_CAT use the values the last block resets.
  /// </summary>
  public static bool[] EndSuccessGame()
  {
    GlobalData.AddDailyWin(GlobalData.gm_SuccessionWin);
    GlobalData.AddHistoryWin(GlobalData.gm_SuccessionWin);
    GlobalData.AddTotalPlay(1);
    GlobalData.AddHeartNum(-1);
    bool[] flagArr = new bool[(int) GlobalData.RewardType.REWARD_MAX];
    int[] newHistoryData = GlobalData.NewHistoryData();
    // LOOPWIN: the streak just added to history is above zero and has now appeared in at least
    // REWARD_LOOPWIN_MIN runs in a row.
    if (newHistoryData[1] >= GlobalData.REWARD_LOOPWIN_MIN && newHistoryData[0] > 0)
      flagArr[0] = true;
    else
      flagArr[0] = false;
    flagArr[1] = false;
    // TOTALPLAY: the new play count equals one of the milestone values CommonData returns.
    int[] totalPlayNum = CommonData.GetTotalPlayNum();
    for (int index = 0; index < totalPlayNum.Length; ++index)
    {
      if (GlobalData.totalPlay == totalPlayNum[index])
        flagArr[1] = true;
    }
    // The three max checks also save any new best as a side effect.
    flagArr[2] = GlobalData.CheckMaxSuccessWin(GlobalData.gm_SuccessionWin);
    flagArr[3] = GlobalData.CheckMaxHigher(GlobalData.gm_Higher);
    flagArr[4] = GlobalData.CheckMaxCoin(GlobalData.gm_Coin);
    if (GlobalData.gm_NewCatFlag > 0)
      flagArr[5] = true;
    else
      flagArr[5] = false;
    GlobalData.AddTotalHigher(GlobalData.gm_Higher);
    GlobalData.AddTotalCoin(GlobalData.gm_Coin);
    GlobalData.SetSaveHigherBonus(0.0f);
    GlobalData.SetSaveCoinBonus(0.0f);
    GlobalData.SetSaveGmHigher(0.0f);
    GlobalData.SetSaveGmCoin(0.0f);
    GlobalData.SetSaveGmSuccessionWin(0);
    GlobalData.SetSaveGmNewCat(0);
    GlobalData.ResetGettingCatThisTime();
    return flagArr;
  }

  public static int[] GetHistoryWinArr()
  {
    return GlobalData.historyWinArr;
  }

  public static int[] GetHistoryWinNumArr()
  {
    return GlobalData.historyWinNumArr;
  }

  /// <summary>
  /// Returns the newest history value and the length of its current run of repeats.
  /// </summary>
  public static int[] NewHistoryData()
  {
    return new int[2]{ GlobalData.historyWinArr[0], GlobalData.historyWinNumArr[0] };
  }

  public static void SetSaveHistoryWin()
  {
    string wins = GlobalData.ArrayIntToString(GlobalData.historyWinArr);
    string counts = GlobalData.ArrayIntToString(GlobalData.historyWinNumArr);
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_HISTORY_WIN, wins + GlobalData.DELIM_WARD + counts);
  }

  public static string GetSaveHistoryWin()
  {
    return GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_HISTORY_WIN, "0");
  }

  public static void OpenSaveHistoryWin()
  {
    string saveHistoryWin = GlobalData.GetSaveHistoryWin();
    if (saveHistoryWin.Equals("0"))
    {
      GlobalData.InitHistoryWin();
    }
    else
    {
      string[] strArray = saveHistoryWin.Split(GlobalData.DELIM_WARD);
      GlobalData.historyWinArr = GlobalData.StringToArrayInt(strArray[0]);
      GlobalData.historyWinNumArr = GlobalData.StringToArrayInt(strArray[1]);
    }
  }

  /// <summary>
  /// Fills both arrays with HISTORY_WIN_DEFAULT (-1) in memory only; the next AddHistoryWin saves
  /// them.
  /// </summary>
  public static void InitHistoryWin()
  {
    GlobalData.historyWinArr = new int[GlobalData.HISTORY_WIN_MAX];
    GlobalData.historyWinNumArr = new int[GlobalData.HISTORY_WIN_MAX];
    for (int index = 0; index < GlobalData.HISTORY_WIN_MAX; ++index)
    {
      GlobalData.historyWinArr[index] = GlobalData.HISTORY_WIN_DEFAULT;
      GlobalData.historyWinNumArr[index] = GlobalData.HISTORY_WIN_DEFAULT;
    }
  }

  /// <summary>
  /// Pushes win onto the front, dropping the oldest of the twenty entries. Its repeat count
  /// continues the previous entry's count when the values match: a history starting with 3 (count
  /// 2) plus another 3 gives 3 (count 3). Always returns index 0.
  /// </summary>
  public static int AddHistoryWin(int win)
  {
    int index1 = 0;
    for (int index2 = GlobalData.HISTORY_WIN_MAX - 1; index2 > 0; --index2)
    {
      GlobalData.historyWinArr[index2] = GlobalData.historyWinArr[index2 - 1];
      GlobalData.historyWinNumArr[index2] = GlobalData.historyWinNumArr[index2 - 1];
    }
    GlobalData.historyWinArr[index1] = win;
    GlobalData.historyWinNumArr[index1] = 1;
    if (GlobalData.historyWinArr[index1 + 1] == GlobalData.historyWinArr[index1])
      GlobalData.historyWinNumArr[index1] = GlobalData.historyWinNumArr[index1 + 1] + 1;
    GlobalData.SetSaveHistoryWin();
    return index1;
  }

  private static string GetSaveFortuneData(int mo)
  {
    string prefsString = "0";
    if (mo == GlobalData.FORTUNE_THIS_MONTH)
      prefsString = GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_FORTUNE1, "0");
    else
      prefsString = GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_FORTUNE2, "0");
    return prefsString;
  }

  public static void SetSaveFortuneData(int mo, string str)
  {
    if (mo == GlobalData.FORTUNE_THIS_MONTH)
      GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_FORTUNE1, str);
    else
      GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_FORTUNE2, str);
  }

  /// <summary>
  /// Returns the year*100+month tags for this month and the next, rolling month 12 of year Y over
  /// to (Y+1)*100+1; fortune strings are matched against these tags as text.
  /// </summary>
  public static int[] GetFortuneMonth(int year, int month)
  {
    int[] numArray = new int[2];
    numArray[0] = year * 100 + month;
    if (month == 12)
      numArray[1] = (year + 1) * 100 + 1;
    else
      numArray[1] = year * 100 + (month + 1);
    return numArray;
  }

  /// <summary>
  /// Checks that the stored strings carry this month's and next month's tags, found anywhere in the
  /// text. When the this-month string is stale but the next-month string carries the current tag,
  /// it is copied into the this-month slot. FortuneReadFlag ends true only when both tags were
  /// already in place.
  /// </summary>
  public static void CheckFortuneLoad()
  {
    GlobalData.FortuneReadFlag = true;
    DateTime dateTime = GlobalData.GetNowTimeDateTime();
    int[] fortuneMonth = GlobalData.GetFortuneMonth(dateTime.Year, dateTime.Month);
    string saveFortuneData1 = GlobalData.GetSaveFortuneData(GlobalData.FORTUNE_THIS_MONTH);
    string saveFortuneData2 = GlobalData.GetSaveFortuneData(GlobalData.FORTUNE_NEXT_MONTH);
    if (saveFortuneData1.IndexOf(fortuneMonth[0].ToString()) == -1)
    {
      if (saveFortuneData2.IndexOf(fortuneMonth[0].ToString()) != -1)
        GlobalData.SetSaveFortuneData(GlobalData.FORTUNE_THIS_MONTH, saveFortuneData2);
      GlobalData.FortuneReadFlag = false;
    }
    else
    {
      if (saveFortuneData2.IndexOf(fortuneMonth[1].ToString()) != -1)
        return;
      GlobalData.FortuneReadFlag = false;
    }
  }

  public static void SetFortuneReadFlag(bool b)
  {
    GlobalData.FortuneReadFlag = b;
  }

  public static bool GetFortuneReadFlag()
  {
    return GlobalData.FortuneReadFlag;
  }

  public static void SetFoTodayReadFlag(int i, bool b)
  {
    GlobalData.fo_dayReadFlag[i] = b;
  }

  public static bool GetFoTodayReadFlag(int i)
  {
    return GlobalData.fo_dayReadFlag[i];
  }

  public static void SetFoFortune(int[,] b)
  {
    GlobalData.fo_Fortune = b;
  }

  public static int[,] GetFoFortune()
  {
    return GlobalData.fo_Fortune;
  }

  public static int[] GetOneDayFortune(int i)
  {
    return new int[3]{ GlobalData.fo_Fortune[i, 0], GlobalData.fo_Fortune[i, 1], GlobalData.fo_Fortune[i, 2] };
  }

  public static int GetTypeFortune(int day, int type)
  {
    return GlobalData.fo_Fortune[day, type];
  }

  public static DateTime GetOneDayFortuneDay(int i)
  {
    return GlobalData.fo_date[i];
  }

  /// <summary>
  /// Builds today's and tomorrow's fortunes for the stored SignType; tomorrow is now plus
  /// 864,000,000,000 ticks, which is 86,400 seconds. Each day starts at 3,3,3 with its read flag
  /// false. Today's data comes from the this-month string, and if it is missing the method returns
  /// with tomorrow left at the defaults too. Tomorrow tries the this-month string with tomorrow's
  /// month tag first, which matches when tomorrow is in the same month, then the next-month string.
  /// </summary>
  public static void SettingFortune()
  {
    GlobalData.CheckFortuneLoad();
    GlobalData.fo_date = new DateTime[2];
    GlobalData.fo_date[0] = GlobalData.GetNowTimeDateTime();
    GlobalData.fo_date[1] = new DateTime(GlobalData.fo_date[0].Ticks + 864000000000L);
    GlobalData.fo_Fortune = new int[2, 3]{ { 3, 3, 3 }, { 3, 3, 3 } };
    GlobalData.fo_dayReadFlag = new bool[2];
    string saveFortuneData = GlobalData.GetSaveFortuneData(GlobalData.FORTUNE_THIS_MONTH);
    int[] fortuneMonth = GlobalData.GetFortuneMonth(GlobalData.fo_date[0].Year, GlobalData.fo_date[0].Month);
    string[] fortuneArray1 = GlobalData.GetFortuneArray(fortuneMonth[0], saveFortuneData);
    if (fortuneArray1.Length > 1)
    {
      GlobalData.fo_dayReadFlag[0] = true;
      int[] numArray = GlobalData.GetOndayFortune(fortuneArray1, GlobalData.fo_date[0].Day, GlobalData.SignType, GlobalData.FORTUNE_TODAY);
      GlobalData.fo_Fortune[0, 0] = numArray[0];
      GlobalData.fo_Fortune[0, 1] = numArray[1];
      GlobalData.fo_Fortune[0, 2] = numArray[2];
      UnityEngine.Debug.Log("fo_Fortune(TODAY)" + numArray[0] + "," + numArray[1] + "," + numArray[2]);
    }
    else
      return;
    int[] fortuneMonth1 = GlobalData.GetFortuneMonth(GlobalData.fo_date[1].Year, GlobalData.fo_date[1].Month);
    string[] fortuneArray2 = GlobalData.GetFortuneArray(fortuneMonth1[0], saveFortuneData);
    if (fortuneArray2.Length == 1)
    {
      string saveFortuneData1 = GlobalData.GetSaveFortuneData(GlobalData.FORTUNE_NEXT_MONTH);
      fortuneArray2 = GlobalData.GetFortuneArray(fortuneMonth1[0], saveFortuneData1);
    }
    if (fortuneArray2.Length <= 1)
      return;
    GlobalData.fo_dayReadFlag[1] = true;
    int[] numArray1 = GlobalData.GetOndayFortune(fortuneArray2, GlobalData.fo_date[1].Day, GlobalData.SignType, GlobalData.FORTUNE_TOMORROW);
    GlobalData.fo_Fortune[1, 0] = numArray1[0];
    GlobalData.fo_Fortune[1, 1] = numArray1[1];
    GlobalData.fo_Fortune[1, 2] = numArray1[2];
    UnityEngine.Debug.Log("fo_Fortune(TOMORROW)" + numArray1[0] + "," + numArray1[1] + "," + numArray1[2]);
  }

  /// <summary>
  /// A string carrying the month tag is split at '=' and its second part returned as a comma list;
  /// without the tag a one-element {"0"} comes back, which callers test with Length &gt; 1.
  /// </summary>
  public static string[] GetFortuneArray(int month, string fo)
  {
    string[] strArray = new string[1]{ "0" };
    if (fo.IndexOf(month.ToString()) == -1)
      return strArray;
    return GlobalData.StringToArrayString(fo.Split(GlobalData.DELIM_WARD)[1]);
  }

  /// <summary>
  /// Values are laid out twelve signs per day, so the index is (sign - 1) + (day - 1) * 12, with
  /// sign 0 read as the first sign: sign 3 on day 2 reads index 14. A stored 254 splits into 2, 5
  /// and 4 for love, work and money. A value below 111, or an index past the array, keeps 3,3,3 and
  /// clears both that day's read flag and FortuneReadFlag.
  /// </summary>
  public static int[] GetOndayFortune(string[] foarr, int day, int sign, int flag)
  {
    int[] numArray = new int[3]{ 3, 3, 3 };
    int index = sign - 1;
    if (sign == 0)
      index = 0;
    int valueIndex = index + (day - 1) * 12;
    if (foarr.Length > valueIndex)
    {
      int value = int.Parse(foarr[valueIndex]);
      if (value >= 111)
      {
        numArray[0] = value / 100;
        numArray[1] = value % 100 / 10;
        numArray[2] = value % 10;
      }
      else
      {
        GlobalData.fo_dayReadFlag[flag] = false;
        GlobalData.FortuneReadFlag = false;
      }
    }
    else
    {
      GlobalData.fo_dayReadFlag[flag] = false;
      GlobalData.FortuneReadFlag = false;
    }
    return numArray;
  }

  public static void SetSaveCheckFortuneDate(DateTime time)
  {
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_CHECKFORTUNE_DATE, GlobalData.EncodeDateString(time));
  }

  /// <summary>
  /// Unlike the other date getters, a missing value reads as zero ticks rather than now.
  /// </summary>
  public static DateTime GetSaveCheckFortuneDate()
  {
    string prefsString = GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_CHECKFORTUNE_DATE, "0");
    if (prefsString.Equals("0"))
      return new DateTime(0L);
    return GlobalData.DecodeDateString(prefsString);
  }

  public static NekoData GetNekoDataListOne(int i)
  {
    return GlobalData.nekoDataList[i];
  }

  public static NekoData[] GetNekoDataList()
  {
    return GlobalData.nekoDataList;
  }

  /// <summary>
  /// Brings the three stored cat strings up to one entry per cat in CommonData's table. When the
  /// count list already has that length nothing changes; otherwise existing entries are copied and
  /// the rest filled with 0. A fresh install stores "0", a one-entry list, which this expands to
  /// the full table.
  /// </summary>
  public static void InitGettingCat()
  {
    int length = CommonData.GetNekoStringArray().GetLength(0);
    string savedGettingCat = GlobalData.GetSaveGettingCat();
    string savedGettingCatDate = GlobalData.GetSaveGettingCatDate();
    string savedGettingCatThisTime = GlobalData.GetSaveGettingCatThisTime();
    int[] stringToArrayInt = GlobalData.StringToArrayInt(savedGettingCat);
    string[] stringToArrayString = GlobalData.StringToArrayString(savedGettingCatDate);
    if (length == stringToArrayInt.Length)
      return;
    int[] numArray = new int[length];
    string[] strArray = new string[length];
    string str = "";
    for (int index = 0; index < length; ++index)
    {
      if (index < stringToArrayInt.Length)
      {
        numArray[index] = stringToArrayInt[index];
        strArray[index] = stringToArrayString[index];
        // The this-run string has one character per cat with no commas, so it is read by character
        // index.
        str += savedGettingCatThisTime[index].ToString();
      }
      else
      {
        numArray[index] = 0;
        strArray[index] = "0";
        str += "0";
      }
    }
    GlobalData.SetSaveGettingCat(GlobalData.ArrayIntToString(numArray));
    GlobalData.SetSaveGettingCatDate(GlobalData.ArrayStringToString(strArray));
    GlobalData.SetSaveGettingCatThisTime(str);
  }

  public static string GetSaveGettingCat()
  {
    return GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT, "0");
  }

  public static void SetSaveGettingCat(string str)
  {
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT, str);
  }

  public static string GetSaveGettingCatDate()
  {
    return GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT_DATE, "0");
  }

  public static void SetSaveGettingCatDate(string str)
  {
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT_DATE, str);
  }

  public static string GetSaveGettingCatThisTime()
  {
    return GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT_THISTIME, "0");
  }

  public static void SetSaveGettingCatThisTime(string str)
  {
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_GETTING_CAT_THISTIME, str);
  }

  /// <summary>
  /// Turns every this-run flag off, in the stored string and in nekoDataList, so each cat can be
  /// counted again on the next run.
  /// </summary>
  public static void ResetGettingCatThisTime()
  {
    string thisTime = GlobalData.GetSaveGettingCatThisTime().Replace("1", "0");
    for (int index = 0; index < GlobalData.nekoDataList.Length; ++index)
      GlobalData.nekoDataList[index].SetThisTimeFlag(false);
    GlobalData.SetSaveGettingCatThisTime(thisTime);
  }

  /// <summary>
  /// type is the cat id, with 0 meaning none. A cat's count rises at most once per run, blocked by
  /// its this-run flag until ResetGettingCatThisTime, and is capped at GETTING_CAT_MAX. The first
  /// catch records today's date. Counts and flags are then saved for all cats, but the date list is
  /// rewritten only on a first catch.
  /// </summary>
  public static void AddGettingCat(int type)
  {
    if (type == 0)
      return;
    bool firstCatch = false;
    int index = type - 1;
    if (GlobalData.nekoDataList[index].GetNekoNum() == 0)
    {
      firstCatch = true;
      GlobalData.nekoDataList[index].SetFirstDate(GlobalData.GetNowTimeDateTime());
    }
    if (GlobalData.nekoDataList[index].GetThisTimeFlag())
      return;
    int count = GlobalData.nekoDataList[index].GetNekoNum() + 1;
    if (count > GlobalData.GETTING_CAT_MAX)
      count = GlobalData.GETTING_CAT_MAX;
    GlobalData.nekoDataList[index].SetNekoNum(count);
    GlobalData.nekoDataList[index].SetThisTimeFlag(true);
    DateTime[] firstDates = new DateTime[GlobalData.nekoDataList.Length];
    int[] nekoNums = new int[GlobalData.nekoDataList.Length];
    string thisTime = string.Empty;
    for (int index1 = 0; index1 < nekoNums.Length; ++index1)
    {
      nekoNums[index1] = GlobalData.nekoDataList[index1].GetNekoNum();
      firstDates[index1] = GlobalData.nekoDataList[index1].GetFirstDate();
      if (GlobalData.nekoDataList[index1].GetThisTimeFlag())
        thisTime += "1";
      else
        thisTime += "0";
    }
    GlobalData.SetSaveGettingCat(GlobalData.ArrayIntToString(nekoNums));
    if (firstCatch)
      GlobalData.SetSaveGettingCatDate(GlobalData.ArrayDateToString(firstDates));
    GlobalData.SetSaveGettingCatThisTime(thisTime);
  }

  /// <summary>
  /// Creates one NekoData per row of CommonData's cat table and fills it from the table and the
  /// stored counts, first dates and this-run characters. Sprites load from the Resources folder
  /// under Cat/ by the table's image name.
  /// </summary>
  public static void NekoInit()
  {
    string savedGettingCat = GlobalData.GetSaveGettingCat();
    string savedGettingCatDate = GlobalData.GetSaveGettingCatDate();
    string savedGettingCatThisTime = GlobalData.GetSaveGettingCatThisTime();
    int[] arrayInt = GlobalData.StringToArrayInt(savedGettingCat);
    DateTime[] dateTimeArray = GlobalData.StringToArrayDate(savedGettingCatDate);
    string[,] nekoStringArray = CommonData.GetNekoStringArray();
    GlobalData.nekoDataList = new NekoData[nekoStringArray.GetLength(0)];
    for (int index = 0; index < GlobalData.nekoDataList.Length; ++index)
    {
      // The row's id column, not the row index, decides the slot, so counts and dates are read by
      // id minus 1 while the this-run character is read by row index.
      int index1 = int.Parse(nekoStringArray[index, 0]) - 1;
      GlobalData.nekoDataList[index1] = new NekoData();
      GlobalData.nekoDataList[index1].SetId(int.Parse(nekoStringArray[index, 0]));
      GlobalData.nekoDataList[index1].SetNekoId(nekoStringArray[index, 1]);
      GlobalData.nekoDataList[index1].SetNekoName(nekoStringArray[index, 2]);
      GlobalData.nekoDataList[index1].SetImgName(nekoStringArray[index, 3]);
      GlobalData.nekoDataList[index1].SetRarity(int.Parse(nekoStringArray[index, 4]));
      GlobalData.nekoDataList[index1].SetNekoImg(Resources.Load<Sprite>("Cat/" + nekoStringArray[index, 3]));
      GlobalData.nekoDataList[index1].SetNekoNum(arrayInt[index1]);
      GlobalData.nekoDataList[index1].SetFirstDate(dateTimeArray[index1]);
      if (savedGettingCatThisTime[index] == '1')
        GlobalData.nekoDataList[index1].SetThisTimeFlag(true);
      else
        GlobalData.nekoDataList[index1].SetThisTimeFlag(false);
    }
  }

  /// <summary>
  /// Draws one cat of the given rarity from those whose arr entry, indexed by id minus 1, is 0,
  /// returning its id or 0 for no hit. A roll of GetRandom(probRange) below 100 hits, so the chance
  /// is 100 in probRange: a range of 400 gives 25%, and any range of 100 or less always hits.
  /// probRange comes from CommonData tables by streak offset and today's love fortune minus 1. A
  /// hit picks uniformly among the candidates.
  /// </summary>
  public static int LotteryCat(GlobalData.CAT_RARITY rarity, int[] arr, bool flag = false)
  {
    int catId = 0;
    int[] candidates = new int[arr.Length];
    int candidateCount = 0;
    int minWin = 0;
    int maxWin = 0;
    int successionWin = GlobalData.GetGmSuccessionWin();
    int hitLimit = 100;
    int probRange = 0;
    for (int index = 0; index < GlobalData.nekoDataList.Length; ++index)
    {
      if (arr[index] == 0 && GlobalData.nekoDataList[index].GetRarity() == (int) rarity)
      {
        candidates[candidateCount] = GlobalData.nekoDataList[index].GetId();
        ++candidateCount;
      }
    }
    switch (rarity)
    {
      case GlobalData.CAT_RARITY.NORMAL:
        maxWin = (int) CommonData.CAT_SUCCESSWIN.NORMAL_HIGH;
        // flag forces a streak of 1 and a roll of 0, so the normal draw hits whenever the window
        // check passes.
        if (flag)
          successionWin = 1;
        if (successionWin <= maxWin)
        {
          probRange = CommonData.GetNekoNProbOne(successionWin - 1, GlobalData.GetTypeFortune(GlobalData.FORTUNE_TODAY, GlobalData.FORTUNE_LOVE) - 1);
          int random = GlobalData.GetRandom(probRange);
          if (flag)
            random = 0;
          if (random < hitLimit)
          {
            int index = GlobalData.GetRandom(candidateCount);
            catId = candidates[index];
          }
        }
        break;
      case GlobalData.CAT_RARITY.RARE:
        minWin = (int) CommonData.CAT_SUCCESSWIN.RARE_LOW;
        maxWin = (int) CommonData.CAT_SUCCESSWIN.RARE_HIGH;
        // Rare and super-rare rolls only happen while the streak lies in that rarity's window; the
        // table row is the streak's offset from the low end.
        if (minWin <= successionWin && successionWin <= maxWin)
        {
          probRange = CommonData.GetNekoRProbOne(successionWin - minWin, GlobalData.GetTypeFortune(GlobalData.FORTUNE_TODAY, GlobalData.FORTUNE_LOVE) - 1);
          int random = GlobalData.GetRandom(probRange);
          if (random < hitLimit)
          {
            int index = GlobalData.GetRandom(candidateCount);
            catId = candidates[index];
          }
        }
        break;
      case GlobalData.CAT_RARITY.SUPERRARE:
        minWin = (int) CommonData.CAT_SUCCESSWIN.SUPERRARE_LOW;
        maxWin = (int) CommonData.CAT_SUCCESSWIN.SUPERRARE_HIGH;
        if (minWin <= successionWin && successionWin <= maxWin)
        {
          probRange = CommonData.GetNekoSRProbOne(successionWin - minWin, GlobalData.GetTypeFortune(GlobalData.FORTUNE_TODAY, GlobalData.FORTUNE_LOVE) - 1);
          int random = GlobalData.GetRandom(probRange);
          if (random < hitLimit)
          {
            int index = GlobalData.GetRandom(candidateCount);
            catId = candidates[index];
          }
        }
        break;
      case GlobalData.CAT_RARITY.LEGEND:
        catId = GlobalData.LotteryLegendCat(arr);
        break;
    }
    return catId;
  }

  /// <summary>
  /// Only ids 17, 18, 19, 29, 30 and 31 are legend candidates, each with its own streak window and
  /// a 1 in probRange chance. Example: id 17 needs 7 or 8 wins and then hits 1 time in 96. The first hit
  /// is returned.
  /// </summary>
  public static int LotteryLegendCat(int[] arr)
  {
    int catId = 0;
    int successionWin = GlobalData.GetGmSuccessionWin();
    int probRange = 0;
    int hitLimit = 1;
    int maxWin = 0;
    int minWin = 0;
    for (int index1 = 0; index1 < arr.Length; ++index1)
    {
      // Only cats still marked 0 in arr are rolled, and a streak outside a cat's window skips it
      // without drawing a random number.
      if (arr[index1] == 0)
      {
        int id = index1 + 1;
        switch (id)
        {
          case 17:
          case 18:
          case 19:
          case 29:
          case 30:
          case 31:
            if (id == 17)
            {
              probRange = (int) CommonData.CAT_LEGEND_PROB.CAT017;
              minWin = (int) CommonData.CAT_SUCCESSWIN.CAT017_LOW;
              maxWin = (int) CommonData.CAT_SUCCESSWIN.CAT017_HIGH;
            }
            else if (id == 18)
            {
              probRange = (int) CommonData.CAT_LEGEND_PROB.CAT018;
              minWin = (int) CommonData.CAT_SUCCESSWIN.CAT018_LOW;
              maxWin = (int) CommonData.CAT_SUCCESSWIN.CAT018_HIGH;
            }
            else if (id == 19)
            {
              probRange = (int) CommonData.CAT_LEGEND_PROB.CAT019;
              minWin = (int) CommonData.CAT_SUCCESSWIN.CAT019_LOW;
              maxWin = (int) CommonData.CAT_SUCCESSWIN.CAT019_HIGH;
            }
            else if (id == 29)
            {
              probRange = (int) CommonData.CAT_LEGEND_PROB.CAT029;
              minWin = (int) CommonData.CAT_SUCCESSWIN.CAT029_LOW;
              maxWin = (int) CommonData.CAT_SUCCESSWIN.CAT029_HIGH;
            }
            else if (id == 30)
            {
              probRange = (int) CommonData.CAT_LEGEND_PROB.CAT030;
              minWin = (int) CommonData.CAT_SUCCESSWIN.CAT030_LOW;
              maxWin = (int) CommonData.CAT_SUCCESSWIN.CAT030_HIGH;
            }
            else if (id == 31)
            {
              probRange = (int) CommonData.CAT_LEGEND_PROB.CAT031;
              minWin = (int) CommonData.CAT_SUCCESSWIN.CAT031_LOW;
              maxWin = (int) CommonData.CAT_SUCCESSWIN.CAT031_HIGH;
            }
            if (minWin <= successionWin && successionWin <= maxWin)
            {
              int random = GlobalData.GetRandom(probRange);
              if (random < hitLimit)
                catId = id;
            }
            break;
        }
      }
      if (catId != 0)
        break;
    }
    return catId;
  }

  /// <summary>
  /// Draws up to GET_ALREADYCAT_MAX owned cats, stopping at the first failed roll or when owned
  /// cats run out. Draw n succeeds when GetRandom(probMax) is below the CommonData table entry for
  /// the owned count and column n, with every draw after the third using column 2. The first
  /// debugNekoGetNum draws are forced to succeed. Unused result slots stay 0.
  /// </summary>
  public static int[] LotteryAlreadylCat(int[] arr)
  {
    int[,] nekoAlreadyProb = CommonData.GetNekoAlreadyProb();
    int probMax = CommonData.GetNekoAlreadyProbMax();
    int[] ownedIds = new int[arr.Length];
    int ownedCount = 0;
    for (int index = 0; index < GlobalData.nekoDataList.Length; ++index)
    {
      if (GlobalData.nekoDataList[index].GetNekoNum() > 0)
      {
        ownedIds[ownedCount] = GlobalData.nekoDataList[index].GetId();
        ++ownedCount;
      }
    }
    GlobalData.debugText = GlobalData.debugText + "\n所持済抽選(" + ownedCount + ")：";
    // The owned count is capped at 32, the highest row used in the probability table.
    if (ownedCount >= 32)
      ownedCount = 32;
    int drawnCount = 0;
    int[] drawnIds = new int[GlobalData.GET_ALREADYCAT_MAX];
    for (int draw = 0; draw < GlobalData.GET_ALREADYCAT_MAX; ++draw)
    {
      int column = draw;
      if (draw >= 3)
        column = 2;
      if (draw < ownedCount)
      {
        int random = GlobalData.GetRandom(probMax);
        GlobalData.debugText = GlobalData.debugText + "\n" + nekoAlreadyProb[ownedCount - 1, column] + "/" + probMax + "(" + random.ToString() + ") ";
        if (draw < GlobalData.debugNekoGetNum)
          random = 0;
        if (random < nekoAlreadyProb[ownedCount - 1, column])
        {
          // Picks without repeats: the chosen slot is overwritten by the last live entry. With
          // live ids {4, 7, 9}, picking index 1 returns 7 and leaves {4, 9} for the next draw.
          int pick = GlobalData.GetRandom(ownedCount - draw);
          drawnIds[drawnCount] = ownedIds[pick];
          GlobalData.debugText = GlobalData.debugText + "〇[" + drawnIds[drawnCount].ToString() + "] |";
          ++drawnCount;
          ownedIds[pick] = ownedIds[ownedCount - 1 - draw];
        }
        else
          break;
      }
      else
        break;
    }
    return drawnIds;
  }

  /// <summary>
  /// Reorders cat ids by rarity from 4 down to 1, keeping input order within a rarity, and modifies
  /// neko as it goes by shifting matched entries out. Entries of 0 or less are never consumed; they
  /// are written into the next free output slot as placeholders that later matches overwrite. If
  /// cat 8 has rarity 4 and cat 5 rarity 1, {5, 0, 8} returns {8, 5, 0}.
  /// </summary>
  public static int[] SortGetNeko(int[] neko)
  {
    int[] numArray = new int[neko.Length];
    int sortedCount = 0;
    for (int rarity = 4; rarity > 0; --rarity)
    {
      int index1 = 0;
      while (index1 < neko.Length - sortedCount)
      {
        if (neko[index1] <= 0)
        {
          numArray[sortedCount] = neko[index1];
          ++index1;
        }
        else if (GlobalData.nekoDataList[neko[index1] - 1].GetRarity() == rarity)
        {
          numArray[sortedCount] = neko[index1];
          for (int index2 = index1 + 1; index2 < neko.Length; ++index2)
            neko[index2 - 1] = neko[index2];
          ++sortedCount;
        }
        else
          ++index1;
      }
      if (sortedCount == neko.Length)
        break;
    }
    return numArray;
  }

  /// <summary>
  /// flag 0 marks every cat as owned, giving unowned ones a count of 1 and today's date; any other
  /// value clears all counts and dates and also resets the tutorial bits. The this-run string is
  /// left as it is.
  /// </summary>
  public static void DebugNekoZukan(int flag)
  {
    int[] numArray = new int[GlobalData.nekoDataList.Length];
    DateTime[] dateTimeArray = new DateTime[GlobalData.nekoDataList.Length];
    for (int index = 0; index < GlobalData.nekoDataList.Length; ++index)
    {
      if (flag == 0)
      {
        numArray[index] = GlobalData.nekoDataList[index].GetNekoNum();
        dateTimeArray[index] = GlobalData.nekoDataList[index].GetFirstDate();
        if (numArray[index] == 0)
        {
          numArray[index] = 1;
          dateTimeArray[index] = GlobalData.GetNowTimeDateTime();
        }
      }
      else
      {
        numArray[index] = 0;
        dateTimeArray[index] = new DateTime(0L);
      }
      GlobalData.nekoDataList[index].SetNekoNum(numArray[index]);
      GlobalData.nekoDataList[index].SetFirstDate(dateTimeArray[index]);
    }
    GlobalData.SetSaveGettingCat(GlobalData.ArrayIntToString(numArray));
    GlobalData.SetSaveGettingCatDate(GlobalData.ArrayDateToString(dateTimeArray));
    if (flag == 0)
      return;
    GlobalData.TutorialFlag = 0;
    GlobalData.SetPlayerPrefsInt(GlobalData.SaveKeyType.SAVEKEY_TUTORIAL_FLAG, 0);
  }

  /// <summary>
  /// Appends a fixed download line and TOP_LINK_URL_TWITTER to the message and passes it with
  /// argUrl and null to PostTwitterAndroid.TwitterShareStart.
  /// </summary>
  public static void SendTwitter(string argMessage, string argUrl, string argTexture)
  {
    string message = argMessage + "\n\nダウンロードはコチラから！\n" + GlobalData.TOP_LINK_URL_TWITTER;
    PostTwitterAndroid.TwitterShareStart(message, argUrl, null);
  }

  /// <summary>
  /// Returns exactly UNITYADS_HINT_SIZE slots, each "0" for free or an encoded play time. An unset
  /// key is created as twenty "0" entries; a stored list of another length is padded with "0" or
  /// cut to twenty and saved back.
  /// </summary>
  private static string[] GetSaveUnityAdsPlayTime()
  {
    string saved = GlobalData.GetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_UNITYADS_PLAYTIME, "0");
    string[] playTimes;
    if (saved.CompareTo("0") == 0)
    {
      string joined = string.Empty;
      playTimes = new string[GlobalData.UNITYADS_HINT_SIZE];
      for (int index = 0; index < GlobalData.UNITYADS_HINT_SIZE; ++index)
      {
        joined = joined + "," + "0";
        playTimes[index] = "0";
      }
      // The loop builds a leading comma, which Substring(1) drops.
      GlobalData.SetSaveUnityAdsPlayTime(joined.Substring(1));
    }
    else
    {
      string[] savedPlayTimes = GlobalData.StringToArrayString(saved);
      if (savedPlayTimes.Length != GlobalData.UNITYADS_HINT_SIZE)
      {
        string joined = string.Empty;
        for (int index = 0; index < GlobalData.UNITYADS_HINT_SIZE; ++index)
        {
          if (index < savedPlayTimes.Length)
            joined = joined + "," + savedPlayTimes[index];
          else
            joined = joined + "," + "0";
        }
        GlobalData.SetSaveUnityAdsPlayTime(joined.Substring(1));
        playTimes = GlobalData.StringToArrayString(joined.Substring(1));
      }
      else
        playTimes = savedPlayTimes;
    }
    return playTimes;
  }

  private static void SetSaveUnityAdsPlayTime(string str)
  {
    GlobalData.SetPlayerPrefsString(GlobalData.SaveKeyType.SAVEKEY_UNITYADS_PLAYTIME, str);
  }

  /// <summary>
  /// Records a play in the first free slot, preferring network time when it has nonzero ticks; when
  /// every slot is taken the list is saved unchanged.
  /// </summary>
  public static void SetUnityAdsMoviePlayTime(DateTime now)
  {
    string time = GlobalData.EncodeDateString(now);
    DateTime ntcTime = GlobalData.GetNTCTime();
    if (ntcTime.Ticks > 0L)
      time = GlobalData.EncodeDateString(ntcTime);
    string[] playTimes = GlobalData.GetSaveUnityAdsPlayTime();
    bool unrecorded = true;
    for (int index = 0; index < playTimes.Length; ++index)
    {
      if (playTimes[index].CompareTo("0") == 0 && unrecorded)
      {
        playTimes[index] = time;
        unrecorded = false;
      }
    }
    GlobalData.SetSaveUnityAdsPlayTime(GlobalData.ArrayStringToString(playTimes));
  }

  /// <summary>
  /// Frees slots older than UNITYADS_RECOVER_TIME seconds, such as a play 90,000 seconds ago; while
  /// the time check has failed nothing is freed.
  /// </summary>
  private static string[] CleanUnityAdsMoviePlayTime(DateTime now)
  {
    string[] playTimes = GlobalData.GetSaveUnityAdsPlayTime();
    for (int index = 0; index < playTimes.Length; ++index)
    {
      if (playTimes[index].CompareTo("0") != 0 && GlobalData.systemTimeErrorFlag)
      {
        long ticks = GlobalData.DecodeDateString(playTimes[index]).Ticks;
        long elapsed = (now.Ticks - ticks) / GlobalData.LONG_CULC_TIMER;
        if (elapsed > GlobalData.UNITYADS_RECOVER_TIME)
          playTimes[index] = "0";
      }
    }
    GlobalData.SetSaveUnityAdsPlayTime(GlobalData.ArrayStringToString(playTimes));
    return playTimes;
  }

  /// <summary>
  /// Returns seconds until the earliest recorded play expires: the smallest of 86,400 minus elapsed
  /// over filled slots, starting from 86,400, so no recorded plays also gives 86,400. A failed time
  /// check counts elapsed as 0. A negative result means a slot has expired, so the list is cleaned
  /// and 0 returned.
  /// </summary>
  public static long GetUnityAdsMovieNextPlayTime(DateTime now)
  {
    string[] playTimes = GlobalData.GetSaveUnityAdsPlayTime();
    long secondsLeft = GlobalData.UNITYADS_RECOVER_TIME;
    for (int index = 0; index < playTimes.Length; ++index)
    {
      if (playTimes[index].CompareTo("0") != 0)
      {
        long elapsed = (now.Ticks - GlobalData.DecodeDateString(playTimes[index]).Ticks) / GlobalData.LONG_CULC_TIMER;
        if (!GlobalData.systemTimeErrorFlag)
          elapsed = 0L;
        if (secondsLeft > GlobalData.UNITYADS_RECOVER_TIME - elapsed)
          secondsLeft = GlobalData.UNITYADS_RECOVER_TIME - elapsed;
      }
    }
    if (secondsLeft < 0L)
    {
      GlobalData.CleanUnityAdsMoviePlayTime(now);
      secondsLeft = 0L;
    }
    return secondsLeft;
  }

  /// <summary>
  /// Formats as hh:mm:ss, so 3,725 seconds shows 01:02:05; no wait returns "0".
  /// </summary>
  public static string GetUnityAdsMovieNextPlayTimeString()
  {
    long secondsLeft = GlobalData.GetUnityAdsMovieNextPlayTime(GlobalData.GetNowTimeDateTime());
    string str = "0";
    if (secondsLeft > 0L)
    {
      long minutes = secondsLeft / 60L;
      long hours = minutes / 60L;
      str = hours.ToString().PadLeft(2, '0') + ":" + (minutes % 60L).ToString().PadLeft(2, '0') + ":" + (secondsLeft % 60L).ToString().PadLeft(2, '0');
    }
    return str;
  }

  /// <summary>
  /// Counts free slots after expiring old ones, which is how many ad plays are available now.
  /// </summary>
  public static int CheckUnityAdsMoviePlayTime(DateTime now)
  {
    int freeSlots = 0;
    foreach (string str in GlobalData.CleanUnityAdsMoviePlayTime(now))
    {
      if (str.CompareTo("0") == 0)
        ++freeSlots;
    }
    return freeSlots;
  }

  public static DateTime GetNTCTime()
  {
    return DateTimeNist.Now;
  }

  /// <summary>
  /// Backdates the daily-win date by one day (864,000,000,000 ticks), so the next UpdateDailyWin
  /// after a passed time check resets the daily table.
  /// </summary>
  public static void checkTitle()
  {
    GlobalData.SetSaveDailyWinDate(new DateTime(GlobalData.GetNowTimeDateTime().Ticks - 864000000000L));
  }

  /// <summary>
  /// Compares device time with network time and stores the result in systemTimeErrorFlag. A
  /// difference beyond SYSTEM_DIFFERENCE_TIME either way fails; if network time comes back with
  /// zero ticks the check passes.
  /// </summary>
  public static bool CheckSystemNTCTime()
  {
    DateTime time = GlobalData.GetNTCTime();
    DateTime nowTimeDateTime = GlobalData.GetNowTimeDateTime();
    bool flag = true;
    if (time.Ticks > 0L)
    {
      long allowedTicks = GlobalData.SYSTEM_DIFFERENCE_TIME * GlobalData.LONG_CULC_TIMER;
      if (-allowedTicks > nowTimeDateTime.Ticks - time.Ticks || nowTimeDateTime.Ticks - time.Ticks > allowedTicks)
        flag = false;
    }
    GlobalData.systemTimeErrorFlag = flag;
    return flag;
  }

  public static bool GetSystemTimeErrorFlag()
  {
    return GlobalData.systemTimeErrorFlag;
  }

  public static void SetSystemTimeErrorFlag(bool flag)
  {
    GlobalData.systemTimeErrorFlag = flag;
  }

  /// <summary>
  /// On a failed time check, raises systemNtcCheckFlag and sends MoveScene with TITLESCENE to the
  /// current scene's main object, named by swapping Scene for Main, so GameScene becomes GameMain.
  /// If no such object is found nothing moves.
  /// </summary>
  public static void CheckSystemTimer()
  {
    if (GlobalData.CheckSystemNTCTime())
      return;
    GlobalData.SetSystemNtcCheckFlag(true);
    string mainName = GlobalData.GetSceneName(GlobalData.GetNowSceneNumber()).Replace("Scene", "Main");
    GameObject gameObject = GameObject.Find(mainName);
    if (gameObject == null)
      return;
    UnityEngine.Debug.Log(mainName + " notnull");
    gameObject.SendMessage("MoveScene", GlobalData.GD_SCENE_NUMBER.TITLESCENE);
  }

  public enum SIGN_TYPE
  {
    NON,
    ARIES,
    TAURUS,
    GEMINI,
    CANCER,
    LEO,
    VIRGO,
    LIBRA,
    SCORPIO,
    SAGITTARIUS,
    CAPRICORN,
    AQUARIUS,
    PISCES,
    SIGN_MAX,
  }

  /// <summary>
  /// Values 1 to 4 match the rarity numbers in the cat table and CAT_RARITY_NAME's indexes;
  /// SortGetNeko walks them from 4 down.
  /// </summary>
  public enum CAT_RARITY
  {
    NORMAL = 1,
    RARE = 2,
    SUPERRARE = 3,
    LEGEND = 4,
    RARITY_MAX = 5,
  }

  /// <summary>
  /// Indexes into the flag array EndSuccessGame returns; REWARD_MAX sizes it.
  /// </summary>
  public enum RewardType
  {
    MESSAGE_NON = -1,
    LOOPWIN = 0,
    TOTALPLAY = 1,
    MAX_WIN = 2,
    MAX_HIGH = 3,
    MAX_COIN = 4,
    NEW_CAT = 5,
    REWARD_MAX = 6,
  }

  public enum DebugHusumaSetting
  {
    LEFT,
    RIGHT,
    RANDOM,
    RANDOM_U,
    MAX,
  }

  /// <summary>
  /// Order has to match GD_SCENE_NAME.
  /// </summary>
  public enum GD_SCENE_NUMBER
  {
    TITLESCENE,
    SIGNSCENE,
    GAMESCENE,
    NEKOSCENE,
    RECORDSCENE,
    FORTUNESCENE,
    LOADSCENE,
    SCENE_MAX,
  }

  /// <summary>
  /// Order has to match BGM_TITLE; members before BGM_MAIN01 are effects and the rest music.
  /// </summary>
  public enum BGM_TYPE
  {
    SE_ENTER,
    SE_CANSEL,
    SE_PAGE,
    SE_START,
    SE_CORRECT,
    SE_UNCORRECT,
    SE_REWARD,
    SE_HUSUMA,
    SE_COIN,
    SE_PUSH,
    BGM_MAIN01,
    BGM_MAIN02,
    BGM_SIGN,
    BGM_MAX,
  }

  public enum BuyItemType
  {
    ITEM_NON,
    ITEM_HINT1,
    ITEM_HINT2,
    ITEM_HINT3,
    ITEM_HINT4,
  }

  /// <summary>
  /// Each member indexes SavekeyName, so this order and that array's order have to agree.
  /// </summary>
  private enum SaveKeyType
  {
    SAVEKEY_INITFLAG,
    SAVEKEY_HEARTNUM,
    SAVEKEY_COMPRECOVERYTIME,
    SAVEKEY_LASTRECOVERYTIME,
    SAVEKEY_SOUND,
    SAVEKEY_UNITYADS_PLAYTIME,
    SAVEKEY_SIGNTYPE,
    SAVEKEY_TUTORIAL_FLAG,
    SAVEKEY_FIRSTPLAY_FLAG,
    SAVEKEY_SUCCESSION_WIN,
    SAVEKEY_MAXSUCCESSION_WIN,
    SAVEKEY_TOTAL_HIGHER,
    SAVEKEY_HIGHER,
    SAVEKEY_HIGHER_BONUS,
    SAVEKEY_MAX_HIGHER,
    SAVEKEY_TOTAL_COIN,
    SAVEKEY_COIN,
    SAVEKEY_COIN_BONUS,
    SAVEKEY_MAX_COIN,
    SAVEKEY_TOTAL_PLAY,
    SAVEKEY_NEWCAT_FLAG,
    SAVEKEY_GETTING_CAT,
    SAVEKEY_GETTING_CAT_DATE,
    SAVEKEY_GETTING_CAT_THISTIME,
    SAVEKEY_HISTORY_WIN,
    SAVEKEY_DAILY_WIN,
    SAVEKEY_DAILY_WIN_DATE,
    SAVEKEY_FORTUNE1,
    SAVEKEY_FORTUNE2,
    SAVEKEY_CHECKFORTUNE_DATE,
    SAVEKEY_SEND_SIGNTYPE,
  }
}
