/*
 * Runs one round of a Unity game scene. The player drags the ZABUTON object onto HUSUMA_L or
 * HUSUMA_R, and the pick is checked against a side chosen at random (or fixed during the
 * tutorial). Update runs each frame. It polls flags on GUIDrag, DropCatScript, FadeScript and
 * DialogBox, and steps nowGameMode through these modes in order: pick, sliding result, cat drop,
 * fade, and coin count-up. A correct pick adds height and coin through GlobalData and draws cats.
 * A wrong pick captures the streak figures and fills a result panel. Dialog buttons, ad callbacks
 * and store callbacks lead to scene changes, rewards or added hearts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameMain : MonoBehaviour{
	/// <summary>
	/// Indexed by DebugObjectType. It is only touched at the end of GameLotteryCat, when
	/// GlobalData.debugNekoLotteryView is true.
	/// </summary>
	public GameObject[] m_debugObject;

	private enum DebugObjectType{
		 DEBUG_BOARD,		//デバッグボード(GUIDebug_1)
		 DEBUG_TEXT,		//テキスト(GUIDebug_TEXT_1)
		 DEBUG_TEXT_HUSUMA	//ガチャ文字(GUIDebugHSMText)
	}

	/// <summary>
	/// Holds the cat ids drawn by GameLotteryCat; 0 means an empty slot. A positive id n is looked
	/// up as GlobalData.GetNekoDataListOne(n - 1). The field initializer lets Update and
	/// AnimatorSetCorCatSprite read getNeko[0] before any lottery has run.
	/// </summary>
	int[] getNeko = new int[GlobalData.GET_ALREADYCAT_MAX];

	string bgmName;
	IMobileManager imManager = IMobileManager.GetInstance();

	/// <summary>
	/// ClickEventScene casts its int argument to this enum, so the member order fixes the meaning
	/// of each int: 1 is retry, 2 is OK and 3 is title.
	/// </summary>
	private enum GameEventType{
		EVENT_NON,
		EVENT_RETRY,
		EVENT_OK,
		EVENT_TITLE,
	}

	/// <summary>
	/// LEFT and RIGHT are both the values of nowSelectH and nowSuccess and the row indexes into
	/// HUSUMA_POSITION, RESULTBG_POSITION and RESULTENGAWA_POSITION. NON marks that no side is
	/// selected. X, Y and Z index the columns of those tables, and also the two slots of
	/// husumaSizeState and zabutonSizeState.
	/// </summary>
	public const int HUSUMA_LEFT = 0;
	public const int HUSUMA_RIGHT = 1;
	public const int HUSUMA_NON = -1;
	public const int HUSUMA_X = 0;
	public const int HUSUMA_Y = 1;
	public const int HUSUMA_Z = 2;

	//-------- 定数 --------
	private const bool GAME_CORRECT = true;
	/// <summary>
	/// CheckSuccess returns GAME_CORRECT whenever a pick is accepted and the result sequence
	/// starts, whether it matched or not. It returns GAME_INCORRECT only when the cushion must go
	/// back to its start position.
	/// </summary>
	private const bool GAME_INCORRECT = false;
	private const int POINT_PADNUM = 4;

	/// <summary>
	/// Indexed by GameMainObjectType, so the order of objects in this array has to match that enum
	/// member for member.
	/// </summary>
	public GameObject [] m_gameMainObject = null;
	public GameObject m_dialogBox;
	public GameObject[] m_coinObject;

	public Sprite[] m_resultBGSprite;
	public Sprite[] m_rareSprite;

	public GameObject m_SakuraEff;
	public GameObject m_storeManager;

	// ■座布団表示座標
	public static readonly Vector3 ZABUTON_POSITION = new Vector3(0.0f, -460.0f, 0.0f);


	/// <summary>
	/// Code does arithmetic on these values, as in RES_ZABUTON1 + i, INCOR_ZABUTON1 + i,
	/// RESULT_NEKO1 + i and RESULT_NEKOZAB1 + i. Each of those runs must stay consecutive. The
	/// explicit values from 44 to 54 equal the implicit ones, so inserting a member earlier would
	/// make them collide.
	/// </summary>
	private enum GameMainObjectType
	{
		// 0	背景
		BG,
		// 1	背景UI  結果画面
		ATARI_BG,
		// 2	左膨らませ棒
		HUSUMA_L,
		// 3	右膨らませ棒
		HUSUMA_R,
		// 4	膨らましUI
		HUSUMA_FRAME,
		// 5	ゲームベース
		ENGAWA_TSUIKA,
		// 6	持ち出しUI
		HUSUMA_SET,
		// 7	座布団
		ZABUTON,
		// 8	座布団の影
		ZABUTON_KAGE,
		// 9	積み坐布団数
		TUMI_POINT,
		// 10	にゃん両の数
		RYO_POINT,
		// 11	重ね番号
		KASANE_POINT,
		// 12	Status関係
		STATUS_SET,
		// 13	おわり座布団
		INCOR_ZABUTON1,
		// 14	おわり座布団
		INCOR_ZABUTON2,
		// 15	おわり座布団
		INCOR_ZABUTON3,
		// 16	おわり座布団
		INCOR_ZABUTON4,
		// 17	おわり座布団
		INCOR_ZABUTON5,
		// 18	おわり座布団
		INCOR_ZABUTON6,
		// 19	はっぴょうWindow
		CORRECT_WINDOW,
		// 20	はっぴょう文字
		CORR_FONT,
		// 21	はっぴょうWindowフレーム上延長線
		CORRECT_WINDOW_ENGAWA,
		// 22	はっぴょう文字延長線
		CORR_FONT_ENGAWA,
		// 23	猫名前Window
		CATNAME_WINDOW,
		//24	はっぴょう猫名前文字
		CATNAME_TEXT,
		// 25	結果座布団1枚
		RES_ZABUTON1,
		// 26	結果座布団2枚
		RES_ZABUTON2,
		// 27	結果座布団3枚
		RES_ZABUTON3,
		// 28	座布団影2枚
		RES_ZABKAGE2,
		// 29	座布団影3枚
		RES_ZABKAGE3,
		// 30	結果GUIObj
		RESULT_SET,
		//	31	成功ダイアログG
		SUCCESS_MES,
		//	32	数字テキスト（高さ）
		TUMI_TAKASA,
		//	33	数字テキスト（ボーナス高さ）
		TUMI_BONUS,
		//	34	数字テキスト（にゃんりょう）
		NYAN,
		//	35	数字テキスト（ボーナスにゃんりょう）
		NYAN_BONUS,
		//	36	数字テキスト（デイリー記録）
		DAILY_WIN,
		//	37	Tipsテキスト
		TIPS_TEXT,
		//	38　猫GUIObj/Image
		DROPCAT,
		//	39　猫GUIObj/Image（卵カバー）
		DROPCAT_COVER,
		//	40　NEWマーク
		NEW_MARK,
		//	41　激レアマーク
		RARE_MARK,
		//	42	結果GUIObj2
		RESULT_SET2,
		//	43	結果時のUI画面（テキスト、テクスチャ）バランスを取るためのグループ
		RESULT2_CATSET,
		//	44	ゲーム終了時のOKボタン
		RESULT_OK_BUTTON = 44,
		// 45 結果座布団1枚
		RESULT_NEKOZAB1 = 45,
		// 46 結果座布団2枚
		RESULT_NEKOZAB2 = 46,
		// 47 結果座布団3枚
		RESULT_NEKOZAB3 = 47,
		// 48 結果座布団4枚
		RESULT_NEKOZAB4 = 48,
		// 49 結果座布団5枚
		RESULT_NEKOZAB5 = 49,
		// 50 結果猫1枚目
		RESULT_NEKO1 = 50,
		// 51 結果猫2枚目
		RESULT_NEKO2 = 51,
		// 52 結果猫3枚目
		RESULT_NEKO3 = 52,
		// 53 結果猫4枚目
		RESULT_NEKO4 = 53,
		// 54 結果猫5枚目
		RESULT_NEKO5 = 54,
		//	55　フェードイン・フェードアウトできるやつ
		FADE,
		//	56　コインの親
		COIN_PARENT,
	}

	
	//-------- Enum --------
	private enum GameModeType
	{
		/// <summary>
		/// The order matters: Update and OnApplicationPause test nowGameMode &lt; MODE_RESULT1 to
		/// mean that the pick phase is still open, so MODE_INIT, MODE_START, MODE_GAME and
		/// MODE_TUTRIAL must stay before MODE_RESULT1.
		/// </summary>
		MODE_INIT,			// 初期化
		MODE_START,			// ゲーム開始待ち
		MODE_GAME,			// ゲーム開始：高さを選択
		MODE_TUTRIAL,		// 一回目攻略法表示
		MODE_RESULT1,		// 結果表示：不正解：棒を伸ばして定規で長さを計る
		MODE_RESULT2,		// 結果表示：不正確：棒を伸ばして定規で長さを計る
		MODE_FADECOUNT,		// 結果次フェードイン待ち
		MODE_DROPCAT,		// 猫がドロップ
		MODE_FADE1,			// フェードアウト
		MODE_RESULT3,		// 結果表示：認定証表示（フェードイン中に入力禁止・結果データ更新）
		MODE_RESULT3COUNT,	// 結果表示：コイン数計算表示

	}
	
	//-------- Enum --------
	private enum GameAnimetionType
	{
		DUMMY,				// 何もしない
		CORRECT,			// あたりアニメ開始
		INCORRECT,			// はずれアニメ開始
	}
	
	/// <summary>
	/// Animator state names, indexed by GameAnimetionType and passed to gameAnime.Play at frame 14
	/// of SetHusumaAndBackScale.
	/// </summary>
	private readonly string[] m_gameAnimetion = 
	{
		"game_dummy",
		"game_correct",
		"game_incorrect",
	};
	
	/// <summary>
	/// Indexes m_resultBGSprite. CheckSuccess picks INCORRECT for a wrong pick, and CORRECT1 to
	/// CORRECT3 by the streak length.
	/// </summary>
	private enum GameResultBGSprite
	{
		INCORRECT,
		CORRECT1,
		CORRECT2,
		CORRECT3,
	}
	

	//-------- フィールド --------
	private DateTime fadeCountTime;
	/// <summary>
	/// DateTime ticks are 100 ns each, so 15000000 ticks is 1.5 seconds of wall-clock time measured
	/// from fadeCountTime.
	/// </summary>
	private const long TOFADE_COUNTTIME = 15000000;

	private Animator gameAnime;
	private Sprite catSprite;

	/// <summary>
	/// Drives Update, SetHusumaAndBackScale and the pick-phase tests. CheckSuccess,
	/// SetHusumaAndBackScale, AnimatorSetCorCatSprite and the fade handlers in Update each move it
	/// forward.
	/// </summary>
	private GameModeType nowGameMode;

	// 左が選択されているか、右が選択されているかフラグ。
	private int nowSelectH;

	// 左の膨らませ棒か、右の膨らませ棒か正解フラグ
	private int nowSuccess;

	// 膨らまし回数カウンタ
	private int husumaCount;

	// 縦に膨らませて設置させるもの
	private const int HUSUMA_SET_SCALE_FRAME = 16;
	/// <summary>
	/// SetHusumaAndBackScale moves HUSUMA_SET by 96 / 16 = 6 units per frame, so it reaches ±96 on
	/// frame 16 and is clamped there.
	/// </summary>
	private const float HUSUMA_SET_MAX_SCALE = 1.74f;
	private const float HUSUMA_SET_MAX_X = 96.0f;
	
	// 横に膨らませて設置させるもの
	private const float HUSUMA_SELECT_MAX_X = 500.0f;
	/// <summary>
	/// The selected rod moves outward by 500 / 16 = 31.25 units per frame. The unselected one moves
	/// by this 0, so it stays in place.
	/// </summary>
	private const float HUSUMA_NONSELECT_MAX_X = 0.0f;

	// 正解かどうか
	private bool nowCorrectFlag;

	// 今回新猫がでたかどうか
	private bool newGetFlag;

	/// <summary>
	/// Used as the display scale of the HUSUMA objects and also in the half-size hit box kept in
	/// husumaSizeState.
	/// </summary>
	public const float HUSUMA_SCALE = 0.57f;



	public const float ZABUTON_SCALE = 1.0f;
	public const float ZABUTON_SCALE_MIN = 0.5f;
	// 前の情報
	private int lastWinNum;




	/// <summary>
	/// Display copies of height and coin, loaded in InitGame. During MODE_RESULT3COUNT, lastCoin
	/// climbs by 1 per frame toward the rounded GlobalData coin total, so the RYO_POINT text counts
	/// up.
	/// </summary>
	private float lastTakasa;
	private float lastCoin;

	/// <summary>
	/// Set when coin 0 first reaches the STATUS_SET height. It gates the lastCoin count-up, so the
	/// number starts moving only when the first coin arrives.
	/// </summary>
	private bool coinCountUpFlag;

	/// <summary>
	/// These bonus and experience figures, along with lastWinNum and lastGetCat, are captured in
	/// the wrong-pick branch of CheckSuccess before GlobalData.EndSuccessGame runs.
	/// SetAnimatorIncorOpenResult and CallReward display them.
	/// </summary>
	private float lastHigherBonus;
	private float lastCoinBonus;

	private float lastHigherExp;
	private float lastCoinExp;

	private int lastGetCat;

	/// <summary>
	/// Half width at [HUSUMA_X] and half height at [HUSUMA_Y] of HUSUMA_L after HUSUMA_SCALE.
	/// InitGame computes them once, and CheckHusumaTouch reuses them for both rods.
	/// </summary>
	private float[] husumaSizeState;

	//　今回入手にゃん両
	private float nowAddTakasa;
	/// <summary>
	/// This round's gains from CulcTakasa and CulcCoin. SetEngawaOpen(DRAW_WINDOW) shows them; they
	/// stay 0 after a wrong pick.
	/// </summary>
	private float nowAddCoin;
	
	// 報酬用フラグ
	private bool[] rewardArr;
	
	bool newMaxWin;

	/// <summary>
	/// Used in two ways. In MODE_FADECOUNT it is compared with CORRECT_FADE_COUNTMAX. In
	/// MODE_RESULT3COUNT it schedules the coin spawns. AnimatorSetCorCatSprite(2) and the fade-in
	/// handler reset it.
	/// </summary>
	int resultFadeCounter;


	/// <summary>
	/// Passed as an int to SetEngawaOpen. INIT runs while the screen is faded out, and DRAW_WINDOW
	/// runs once the fade-in ends.
	/// </summary>
	private enum EngawaStaging{
		INIT,
		DRAW_WINDOW,
	}

	//	コインのプレハブ
	private const string PASS_COIN_PREFAB = "Prefab/37Coin";

	// 結果座布団の位置
	public static readonly Vector3[] RESZABUTON_POSITION = 
	{new Vector3(112.0f, -190.0f, 0.0f),
	 new Vector3(112.0f, -264.0f, 0.0f),
	 new Vector3(112.0f, -338.0f, 0.0f),
	};

	/// <summary>
	/// Shadow slots between the cushion slots. CheckSuccess puts [1] under RES_ZABKAGE2 and [0]
	/// under RES_ZABKAGE3, and mirrors x for a left pick.
	/// </summary>
	public static readonly Vector3[] RESZABUTON_KAGE_POSITION = 
	{new Vector3(112.0f, -227.0f, 0.0f),
	 new Vector3(112.0f, -301.0f, 0.0f),
	};

	/// <summary>
	/// Rows are HUSUMA_LEFT and HUSUMA_RIGHT; columns are HUSUMA_X, HUSUMA_Y and HUSUMA_Z. The two
	/// tables below use the same layout and are indexed by nowSelectH.
	/// </summary>
	public static readonly float[,] HUSUMA_POSITION = 
	{{-114.0f, 10.0f, 0.0f},
	 {114.0f, 10.0f, 0.0f},
	};

	public static readonly float[,] RESULTBG_POSITION = 
	{{-104.0f, 10.0f, 0.0f},
	 {104.0f, 10.0f, 0.0f},
	};	


	public static readonly float[,] RESULTENGAWA_POSITION = 
	{{-114.0f, -220.0f, 0.0f},
	 {114.0f, -220.0f, 0.0f},
	};

	private static readonly Vector3 RESULT_KASANE_POSITION = new Vector3(0.0f, 434.0f, 0.0f);
	private static readonly Vector3 RESULT_CATNAME_POSITION = new Vector3(0.0f, 314.0f, 0.0f);

	private static readonly Vector3 ENGAWA_KASANE_POSITION = new Vector3(0.0f, 434.0f, 0.0f);
	private static readonly Vector3 ENGAWA_GOHOUBI_POSITION = new Vector3(0.0f, 314.0f, 0.0f);

	private static readonly Vector3 NEWMARK_HUSUMA_POSITION		= new Vector3(2.0f, 186.0f, 0.0f);
	private static readonly Vector3 NEWMARK_RESULT_POSITION		= new Vector3(210.0f, 300.0f, 0.0f);
	private static readonly Vector3 RAREMARK_HUSUMA_POSITION	= new Vector3(2.0f, 103.0f, 0.0f);

	private static readonly Vector3 RESULT_SET_FONT_POSITION	= new Vector3(0.0f, 260.0f, 0.0f);

	/// <summary>
	/// Objects are hidden by moving them to x = 3000 rather than by deactivating them, so they keep
	/// their active state and components.
	/// </summary>
	private static readonly Vector3 FRAMEOUT_POSITION			= new Vector3(3000.0f, 0.0f, 0.0f);

	private static readonly Vector3 DROPCAT_COVER_POSITION	= new Vector3(0.0f, 114.0f, 0.0f);

	public static readonly Vector3 OK_POSITION				= new Vector3(0.0f, -390.0f, 0.0f);
	/// <summary>
	/// Caps how many INCOR_ZABUTON objects AnimatorSetIncorZabuton turns on; there are six of them,
	/// from INCOR_ZABUTON1 to INCOR_ZABUTON6.
	/// </summary>
	private const int INCORRECT_MAX_ZABUTON					= 6;

	private const int CORRECT_FADE_COUNTMAX					= 80;
	/// <summary>
	/// Four coins spawn when resultFadeCounter hits COIN_COUNTMAX + k * COIN_ACTIVECOUNT, that is
	/// at 60, 66, 72 and 78. Each active coin rises COIN_MOVEY per frame.
	/// </summary>
	private const int COIN_ANIMATION						= 4;
	private const int COIN_COUNTMAX							= 60;
	private const int COIN_ACTIVECOUNT						= 6;
	private const float COIN_MOVEY							= 40.0f;
	// コイン演出開始までの時間
	private const long COIN_COUNTTIME						= 15000000;
	// カウントアップ間隔
	private const long COIN_COUNT_STARTTIME					= 1500000;


	/// <summary>
	/// Scene setup. It hides multi-touch, shows the banner, starts the BGM chosen by the current
	/// streak, and hands this object's purchase, consume and init callbacks to StoreManager when
	/// one exists. It then builds four inactive coins under COIN_PARENT and calls InitGame. Last,
	/// it shows the next tutorial dialog while the first-play flag is at SETLEFT or SETRIGHT.
	/// </summary>
	private void Start () {
		//	マルチタッチを禁止
		Input.multiTouchEnabled = false;

		//	バナー広告表示を指示
		imManager.VisibleBanner(true);

		//　BGMを再生
		bgmName = GlobalData.GetGameStageBGM(GlobalData.GetGmSuccessionWin());
		GlobalData.SoundPlayBGM(bgmName);

		//　StoreManagerの取得と初期化処理を行う
		m_storeManager = GameObject.Find("StoreManager");
		if(m_storeManager != null)
		{
			m_storeManager.GetComponent<StoreManager>().Initialize(PurchaseCallback, ConsumeCallback, InitializeComplete);
		}


		// A streak of 0 means a fresh run rather than a retry after a win, so the daily data is
		// refreshed only then.
		if(GlobalData.GetGmSuccessionWin() == 0){
			GlobalData.UpdateDailyData();
		}

		this.gameAnime = this.GetComponent<Animator>();

		// Replaces whatever the inspector assigned with COIN_ANIMATION fresh instances of the coin
		// prefab.
		m_coinObject = new GameObject[COIN_ANIMATION];

		UnityEngine.Object coinPrefab = Resources.Load(PASS_COIN_PREFAB);

		GameObject coinParent = m_gameMainObject[(int)GameMainObjectType.COIN_PARENT];
		for(int i = 0; i < m_coinObject.Length; i++){
			m_coinObject[i] = (GameObject)Instantiate(coinPrefab);
			m_coinObject[i].transform.SetParent(coinParent.transform, false);
			m_coinObject[i].SetActive(false);
		}

		m_SakuraEff.SetActive(true);

		m_gameMainObject[(int)GameMainObjectType.RESULT_SET2].SetActive(false);

		//変数を初期化します。
		InitGame();

		//ダイアログの初期化
		m_dialogBox.GetComponent<DialogBox>().DialogInit();
		// AddFirstPlayFlag moves the tutorial forward, so the same message is not shown again on
		// the next Start.
		if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_SETLEFT || GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_SETRIGHT){
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.TUTOLIAL_WINDOW, new string[]{GlobalData.GetFirstPlayFlag().ToString()});

			GlobalData.AddFirstPlayFlag();
		}

		GlobalData.SetNowSceneNumber (GlobalData.GD_SCENE_NUMBER.GAMESCENE);
	}
	

	/// <summary>
	/// Runs once per frame in this order: drag hit test, drag flags, the mode-specific step, fade
	/// end flags, the result slide, and dialog button handling. CheckSuccess can switch to
	/// MODE_RESULT1 in the same frame, so SetHusumaAndBackScale starts sliding at once.
	/// </summary>
	private void Update () {
		
		//　膨らませを押してるか確認
		CheckHusumaTouch();

		// Each GUIDrag flag is cleared after it is read, so every press or release is handled
		// exactly once.
		if(m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<GUIDrag>().isPointerDownFlag() == true)
		{
			m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<GUIDrag>().SetPointerDownFlag(false);
			m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].SetActive(false);
		}
		if(m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<GUIDrag>().isDragEndFlag() == true)
		{
			m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<GUIDrag>().SetDragEndFlag(false);
			// The pick only counts during the pick phase. A rejected pick puts the cushion and its
			// shadow back at the start.
			if(nowGameMode < GameModeType.MODE_RESULT1){
				bool isCheck = CheckSuccess();
				if(isCheck == GAME_INCORRECT){
					SetZabutonPosition();
					m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].SetActive(true);
				}
			}else{
				m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].SetActive(false);
			}
		}



		// Once more than 1.5 s has passed since AnimatorSetCorCatSprite(2) stamped fadeCountTime,
		// the counter is forced past CORRECT_FADE_COUNTMAX. That switches to MODE_RESULT3 and
		// starts the fade-out in this same frame.
		if(nowGameMode == GameModeType.MODE_FADECOUNT){
			DateTime work = GlobalData.GetNowTimeDateTime();
			//	ロード重いときに時間をとらないようにカウント進める
			if(work.Ticks - fadeCountTime.Ticks > TOFADE_COUNTTIME){
				resultFadeCounter = CORRECT_FADE_COUNTMAX + 1;
			}
			if(resultFadeCounter > CORRECT_FADE_COUNTMAX){
				nowGameMode = GameModeType.MODE_RESULT3;

				m_gameMainObject[(int)GameMainObjectType.FADE].GetComponent<FadeScript>().StartFadeOut();
			}
		}else
		if(nowGameMode == GameModeType.MODE_DROPCAT){
			//	DropCatScriptのisEndにアクセスして猫が終わったかどうか確認
			if(m_gameMainObject[(int)GameMainObjectType.DROPCAT].GetComponent<DropCatScript>().isDropCatEndFlag() == true ||
			   getNeko[0] <= 0)
			{
				m_gameMainObject[(int)GameMainObjectType.DROPCAT].GetComponent<DropCatScript>().SetDropCatEndFlag(false);
				
				AnimatorSetCorCatSprite(2);
			}
		}else
		if(nowGameMode == GameModeType.MODE_RESULT3COUNT){
			// Counter 0 waits 1.5 s and then jumps to COIN_COUNTMAX. After that, every 0.15 s it
			// gains 5, and each spawn below adds 1. Trace: 60 spawns coin 0 and becomes 61, then
			// 66 spawns coin 1 and becomes 67, then 72, then 78 spawns coin 3 and becomes 79.
			if(resultFadeCounter == 0){
				DateTime work = GlobalData.GetNowTimeDateTime();
				//	一定時間経過でコイン演出開始
				if(work.Ticks - fadeCountTime.Ticks > COIN_COUNTTIME){
					resultFadeCounter = COIN_COUNTMAX;
					fadeCountTime = GlobalData.GetNowTimeDateTime();
				}
			}else if(GlobalData.GetNowTimeDateTime().Ticks - fadeCountTime.Ticks > COIN_COUNT_STARTTIME){
				resultFadeCounter += 5;
				fadeCountTime = GlobalData.GetNowTimeDateTime();
			}

			// コインをステータス表示まで移動させる
			Vector3 defTakasaPoint = m_gameMainObject[(int)GameMainObjectType.STATUS_SET].transform.localPosition;
			// Each active coin rises 40 units per frame. It is clamped exactly to STATUS_SET's y,
			// which the equality test relies on, and it is switched off on the next frame. When
			// the last coin lands during the two tutorial result steps, the next tutorial dialog
			// opens.
			for(int i = 0 ; i < COIN_ANIMATION ; i++){
				if(m_coinObject[i].activeSelf == true){
					Vector3 _pos = m_coinObject[i].transform.localPosition;
					if(_pos.y == defTakasaPoint.y){
						m_coinObject[i].SetActive(false);
						if(i == COIN_ANIMATION-1){
							if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_1STRESULTMES || GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_2NDRESULTMES){
								m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.TUTOLIAL_WINDOW, new string[]{GlobalData.GetFirstPlayFlag().ToString()});
								GlobalData.AddFirstPlayFlag();
							}
						}
					}else{
						_pos.y += COIN_MOVEY;
						if(_pos.y >= defTakasaPoint.y){
							_pos.y = defTakasaPoint.y;
							if(i == 0){
								coinCountUpFlag = true;
							}
						}
						m_coinObject[i].transform.localPosition = _pos;
					}
				}
			}


			// 一定間隔ごとにコインを出す
			if(resultFadeCounter <= COIN_COUNTMAX + COIN_ACTIVECOUNT * (COIN_ANIMATION - 1)){
				if(resultFadeCounter >= COIN_COUNTMAX ){
					Debug.Log ("count :" + resultFadeCounter);
					// The modulo check spawns a coin only on exact multiples of the step, and the
					// increment right after it prevents a second spawn in the next frame.
					if(((resultFadeCounter-COIN_COUNTMAX)%COIN_ACTIVECOUNT) == 0){
						int coinCount = (resultFadeCounter-COIN_COUNTMAX) / COIN_ACTIVECOUNT;
						
						GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_COIN);
						
						m_coinObject[coinCount].transform.localPosition = new Vector3(0.0f, -250.0f, 0.0f);
						m_coinObject[coinCount].SetActive(true);
						resultFadeCounter++;
					}
				}
			}else{
				resultFadeCounter = COIN_COUNTMAX + COIN_ACTIVECOUNT * (COIN_ANIMATION - 1) + 1;
			}
			
			// Counts up by one unit per frame until the display matches the coin total rounded by
			// ChangeRoundToInt.
			if(coinCountUpFlag == true && lastCoin < GlobalData.ChangeRoundToInt(GlobalData.GetGmCoin())){
				lastCoin++;
				// ゲーム内表示のテキストを進めていく
				m_gameMainObject[(int)GameMainObjectType.RYO_POINT].GetComponent<Text>().text = GlobalData.DrawCoinString(lastCoin);
			}
		}

		// The fade-out end is the moment to rebuild the screen as the SetEngawaOpen(INIT) result
		// layout while it is hidden. The fade-in end then shows the gains window and starts the
		// coin count-up with a fresh timer and counter.
		if(m_gameMainObject[(int)GameMainObjectType.FADE].GetComponent<FadeScript>().isFadeOutEndFlag() == true){
			m_gameMainObject[(int)GameMainObjectType.FADE].GetComponent<FadeScript>().SetFadeOutEndFlag(false);
			SetEngawaOpen((int)EngawaStaging.INIT);
			
			m_gameMainObject[(int)GameMainObjectType.FADE].GetComponent<FadeScript>().StartFadeIn();
		}
		if(m_gameMainObject[(int)GameMainObjectType.FADE].GetComponent<FadeScript>().isFadeInEndFlag() == true){
			m_gameMainObject[(int)GameMainObjectType.FADE].GetComponent<FadeScript>().SetFadeInEndFlag(false);
			m_gameMainObject[(int)GameMainObjectType.FADE].SetActive(false);
			
			SetEngawaOpen((int)EngawaStaging.DRAW_WINDOW);
			nowGameMode = GameModeType.MODE_RESULT3COUNT;

			fadeCountTime = GlobalData.GetNowTimeDateTime();
			resultFadeCounter = 0;
			coinCountUpFlag = false;
		}

		SetHusumaAndBackScale();

		ClickEventDialog();
	}
	
	private void CloseScene(){
		imManager.VisibleBanner(false);
	}

	/// <summary>
	/// A title request becomes LOADSCENE when UpdateDailyData returns false. CloseScene hides the
	/// banner before the level is loaded.
	/// </summary>
	private void MoveScene(GlobalData.GD_SCENE_NUMBER num){
        if(num == GlobalData.GD_SCENE_NUMBER.TITLESCENE)
        {
            if (GlobalData.UpdateDailyData() == false)
                num = GlobalData.GD_SCENE_NUMBER.LOADSCENE;
        }


		CloseScene();
		Application.LoadLevel(GlobalData.GetSceneName(num));
	}

	/// <summary>
	/// Retry and OK both need a heart from CheckHeart; without one, the HEART_ZERO dialog opens
	/// instead. Title and retry also show an interstitial first. OK loads the game scene directly,
	/// not through MoveScene.
	/// </summary>
	public void ClickEventScene(int eventType){
		switch((GameEventType)eventType){
		case GameEventType.EVENT_TITLE:
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			imManager.VisibleInterstitial();
			MoveScene(GlobalData.GD_SCENE_NUMBER.TITLESCENE);
			break;
		case GameEventType.EVENT_RETRY:
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			if(GlobalData.CheckHeart() == true){
				imManager.VisibleInterstitial();
				GlobalData.UpdateDailyData();
				MoveScene(GlobalData.GD_SCENE_NUMBER.GAMESCENE);
			}else{
				m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.HEART_ZERO, null);
			}
			break;
		case GameEventType.EVENT_OK:
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			if(GlobalData.CheckHeart() == true){
				Application.LoadLevel (GlobalData.GetSceneName(GlobalData.GD_SCENE_NUMBER.GAMESCENE));
			}else{
				m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.HEART_ZERO, null);
			}
			break;
		}
	}

	/// <summary>
	/// Polled every frame from Update. It does nothing until a dialog is open, then acts on the
	/// pair of dialog type and pressed button.
	/// </summary>
	public void ClickEventDialog(){
		DialogBox.DialogType no = m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag();
		if(no == DialogBox.DialogType.MESSAGE_NON){
			return;
		}

		DialogBox.DialogButtonType type = m_dialogBox.GetComponent<DialogBox>().GetButtonTypeFlag();
		//ボタンタイプフラグを初期化。ボタンタイプは一回のみの受付にしてあるため。
		m_dialogBox.GetComponent<DialogBox>().SetButtonTypeFlag(DialogBox.DialogButtonType.EVENT_NON);
		
		string itemId;
		switch(type){
		case DialogBox.DialogButtonType.EVENT_OK:		//はいボタン
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
			// Each OK on a reward dialog calls CallReward again, so pending rewards are shown one
			// after another until rewardArr has no true flag left.
			if(no == DialogBox.DialogType.REWARD_WINDOW){
				CallReward();
			}else if(no == DialogBox.DialogType.UNITYADS_SKIP || no == DialogBox.DialogType.UNITYADS_ERROR){
				MoveScene(GlobalData.GD_SCENE_NUMBER.TITLESCENE);
			}else if(no == DialogBox.DialogType.HEART_GET){
				MoveScene(GlobalData.GD_SCENE_NUMBER.GAMESCENE);
			}else if(no == DialogBox.DialogType.TUTOLIAL_WINDOW){
				// The tutorial steps SETLEFT2 and 2NDRESULTMES2 show a follow-up message before
				// the flag advances. SETRIGHT restarts the game scene for the second tutorial
				// round, and END returns to the title.
				if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_SETLEFT2 || GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_2NDRESULTMES2){
					m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.TUTOLIAL_WINDOW, new string[]{GlobalData.GetFirstPlayFlag().ToString()});

					//	ダイアログ表示経過を進める
					GlobalData.AddFirstPlayFlag();
				}else if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_SETRIGHT){
					MoveScene(GlobalData.GD_SCENE_NUMBER.GAMESCENE);
				}else if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_END){
					MoveScene(GlobalData.GD_SCENE_NUMBER.TITLESCENE);
				}
			}

			break;
		case DialogBox.DialogButtonType.EVENT_YES:
			break;
		case DialogBox.DialogButtonType.EVENT_CLOSE:	//閉じるボタン
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
			// Closing the no-hearts dialog leaves the game, because a retry can't start without a
			// heart.
			if(no == DialogBox.DialogType.HEART_ZERO){
				MoveScene(GlobalData.GD_SCENE_NUMBER.TITLESCENE);
			}
			break;
		case DialogBox.DialogButtonType.EVENT_HEARTMOVIE:
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
			Debug.Log("GameScene 動画再生呼び出し");
			PlayAdMovie();
			break;
		case DialogBox.DialogButtonType.EVENT_BUY1:
		case DialogBox.DialogButtonType.EVENT_BUY2:
		case DialogBox.DialogButtonType.EVENT_BUY3:
		case DialogBox.DialogButtonType.EVENT_BUY4:
			// The purchase buttons map to store item indexes by their offset from EVENT_BUY1. This
			// needs EVENT_BUY1 to EVENT_BUY4 to stay consecutive.
			itemId =  StoreSetting.GetStoreItemId((int)type - (int)DialogBox.DialogButtonType.EVENT_BUY1);
			Debug.Log("bType:" + type + "   itemID:" + itemId);
			m_storeManager.GetComponent<StoreManager>().PurchaseProduct(itemId);
			break;
		}
	}

	/// <summary>
	/// When the app is paused mid-drag, the selection and highlight are cleared, and during the
	/// pick phase the cushion goes back to its start. GUIDrag.ChangeFlag is then called so that the
	/// drag state resets too.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus){
		if(pauseStatus == true)
		{
			Debug.Log("GameMain 中断");
			nowSelectH = -1;
			m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].SetActive(false);
			if(nowGameMode < GameModeType.MODE_RESULT1){
				SetZabutonPosition();
				m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].SetActive(true);
			}else{
				m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].SetActive(false);
			}
			
			m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<GUIDrag>().ChangeFlag();
		}else{
			Debug.Log("GameMain 復帰");
		}
	}

	/// <summary>
	/// Resets the per-round state and layout. It picks the correct side, puts both rods at their
	/// table positions, measures the rod hit box, places the cushion, and shows the current streak,
	/// height and coin. It enters MODE_GAME before it returns.
	/// </summary>
	private void InitGame(){
		nowGameMode = GameModeType.MODE_INIT;
		nowSelectH = -1;
		newGetFlag = false;

		nowAddTakasa = 0.0f;
		nowAddCoin = 0.0f;
		
		newMaxWin = false;
		
		// The parity of GetRandom(100) gives 0 (HUSUMA_LEFT) or 1 (HUSUMA_RIGHT).
		nowSuccess = GlobalData.GetRandom(100) % 2;

		Debug.Log ("GlobalData.GetFirstPlayFlag()=" + GlobalData.GetFirstPlayFlag());

		// GetSaveFirstPlayFlag runs between the two logs, and the tutorial checks below use the
		// flag value after this call.
		GlobalData.GetSaveFirstPlayFlag();
		Debug.Log ("GlobalData.GetFirstPlayFlag()after=" + GlobalData.GetFirstPlayFlag());

		// チュートリアル中は正解を固定する
		if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_SETLEFT){
			nowSuccess = HUSUMA_LEFT;
		}else if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_SETRIGHT){
			nowSuccess = HUSUMA_RIGHT;
		}

		m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<GUIDrag>().SetDragEndFlag(false);
		m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<GUIDrag>().SetDragingFlag(false);

		m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].SetActive(false);
		m_gameMainObject[(int)GameMainObjectType.ENGAWA_TSUIKA].transform.localScale = new Vector3(HUSUMA_SCALE, HUSUMA_SCALE, 1.0f);

		m_gameMainObject[(int)GameMainObjectType.HUSUMA_L].transform.localScale = new Vector3(HUSUMA_SCALE, HUSUMA_SCALE, 1.0f);
		m_gameMainObject[(int)GameMainObjectType.HUSUMA_L].transform.localPosition = new Vector3(HUSUMA_POSITION[HUSUMA_LEFT, HUSUMA_X], HUSUMA_POSITION[HUSUMA_LEFT, HUSUMA_Y], HUSUMA_POSITION[HUSUMA_LEFT, HUSUMA_Z]);

		m_gameMainObject[(int)GameMainObjectType.HUSUMA_R].transform.localScale = new Vector3(HUSUMA_SCALE, HUSUMA_SCALE, 1.0f);
		m_gameMainObject[(int)GameMainObjectType.HUSUMA_R].transform.localPosition = new Vector3(HUSUMA_POSITION[HUSUMA_RIGHT, HUSUMA_X], HUSUMA_POSITION[HUSUMA_RIGHT, HUSUMA_Y], HUSUMA_POSITION[HUSUMA_RIGHT, HUSUMA_Z]);


		// Example: if HUSUMA_L's sizeDelta were 200 by 400, the half sizes would be 200 * 0.57 / 2
		// = 57 and 400 * 0.57 / 2 = 114.
		husumaSizeState = new float[2];
		husumaSizeState[HUSUMA_Y] = m_gameMainObject[(int)GameMainObjectType.HUSUMA_L].GetComponent<RectTransform>().sizeDelta.y * HUSUMA_SCALE / 2;
		husumaSizeState[HUSUMA_X] = m_gameMainObject[(int)GameMainObjectType.HUSUMA_L].GetComponent<RectTransform>().sizeDelta.x * HUSUMA_SCALE / 2;

		SetZabutonPosition();
		m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].SetActive(true);

		nowGameMode = GameModeType.MODE_GAME;


		husumaCount = 0;
		nowCorrectFlag = false;

		lastCoin = GlobalData.GetGmCoin();
		lastTakasa = GlobalData.GetGmHigher();

		m_gameMainObject[(int)GameMainObjectType.KASANE_POINT].GetComponent<Text>().text = GlobalData.ChangeKanSuji(GlobalData.GetGmSuccessionWin());

		m_gameMainObject[(int)GameMainObjectType.TUMI_POINT].GetComponent<Text>().text = GlobalData.DrawHigherString(lastTakasa);
		m_gameMainObject[(int)GameMainObjectType.RYO_POINT].GetComponent<Text>().text = GlobalData.DrawCoinString(lastCoin);
	}
	
	/// <summary>
	/// Runs only while the cushion is held. It tests the cushion's scaled box against both rod
	/// boxes and highlights the side it overlaps. When both overlap, the rod whose x is nearer the
	/// cushion wins, and a tie goes to the right.
	/// </summary>
	public void CheckHusumaTouch(){
		//	現在つかんでいるかどうか
		if(m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<GUIDrag>().isDragingFlag() == false)
		{
			return;
		}

		float[] zabutonSizeState = new float[2];
		zabutonSizeState[HUSUMA_X] = m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<RectTransform>().sizeDelta.x * m_gameMainObject[(int)GameMainObjectType.ZABUTON].transform.localScale.x / 2.0f;
		zabutonSizeState[HUSUMA_Y] = m_gameMainObject[(int)GameMainObjectType.ZABUTON].GetComponent<RectTransform>().sizeDelta.y * m_gameMainObject[(int)GameMainObjectType.ZABUTON].transform.localScale.y / 2.0f;

		//	座布団真上にある膨らませ棒を検出する
		int checkNum = HUSUMA_NON;
		// Both rod positions are shifted by HUSUMA_SET's local y before the comparison, so the hit
		// boxes follow HUSUMA_SET's vertical offset.
		Vector3 drawOfY = new Vector3(0.0f, m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localPosition.y, 0.0f);

		Vector3 zabutonPos = m_gameMainObject[(int)GameMainObjectType.ZABUTON].transform.localPosition;
		Vector3 husumaLPos = m_gameMainObject[(int)GameMainObjectType.HUSUMA_L].transform.localPosition;
		Vector3 husumaRPos = m_gameMainObject[(int)GameMainObjectType.HUSUMA_R].transform.localPosition;
		
		husumaLPos += drawOfY;
		husumaRPos += drawOfY;
		

		//	左膨らませ棒が座布団と重なったら左を選んでいる
		if(((husumaLPos.x - husumaSizeState[HUSUMA_X]) <= (zabutonPos.x + zabutonSizeState[HUSUMA_X])) && ((husumaLPos.x + husumaSizeState[HUSUMA_X]) >= (zabutonPos.x - zabutonSizeState[HUSUMA_X])) &&
		   ((husumaLPos.y - husumaSizeState[HUSUMA_Y]) <= (zabutonPos.y + zabutonSizeState[HUSUMA_Y])) && ((husumaLPos.y + husumaSizeState[HUSUMA_Y]) >= (zabutonPos.y - zabutonSizeState[HUSUMA_Y])))
		{
			checkNum = HUSUMA_LEFT;
		}

		//	右膨らませ棒が座布団と重なったら右を選んでいる
		if(((husumaRPos.x - husumaSizeState[HUSUMA_X]) <= (zabutonPos.x + zabutonSizeState[HUSUMA_X])) && ((husumaRPos.x + husumaSizeState[HUSUMA_X]) >= (zabutonPos.x - zabutonSizeState[HUSUMA_X])) &&
		   ((husumaRPos.y - husumaSizeState[HUSUMA_Y]) <= (zabutonPos.y + zabutonSizeState[HUSUMA_Y])) && ((husumaRPos.y + husumaSizeState[HUSUMA_Y]) >= (zabutonPos.y - zabutonSizeState[HUSUMA_Y])))
		{
			if(checkNum != HUSUMA_NON)
			{
				// Absolute x distances from the cushion. Because of <=, an exactly centered
				// cushion selects the right rod.
				float rightDistance = husumaRPos.x - zabutonPos.x;
				if(rightDistance < 0.0f)
				{
					rightDistance *= -1.0f;
				}

				float leftDistance = zabutonPos.x - husumaLPos.x;
				if(leftDistance < 0.0f)
				{
					leftDistance *= -1.0f;
				}
				
				if(rightDistance <= leftDistance)
				{
					checkNum = HUSUMA_RIGHT;
				}	
			}
			else
			{
				checkNum = HUSUMA_RIGHT;
			}
		}
		// HUSUMA_FRAME is repositioned only when the selection changes, not every frame.
		if(checkNum != nowSelectH)
		{
			switch(checkNum)
			{
			case HUSUMA_NON:
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].SetActive(false);
				break;
				
			case HUSUMA_LEFT:
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].SetActive(true);
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].transform.localScale = new Vector3(HUSUMA_SCALE, HUSUMA_SCALE, 1.0f);
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].transform.localPosition = new Vector3(HUSUMA_POSITION[HUSUMA_LEFT, HUSUMA_X], HUSUMA_POSITION[HUSUMA_LEFT, HUSUMA_Y], HUSUMA_POSITION[HUSUMA_LEFT, HUSUMA_Z]);
				break;
				
			case HUSUMA_RIGHT:
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].SetActive(true);
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].transform.localScale = new Vector3(HUSUMA_SCALE, HUSUMA_SCALE, 1.0f);
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].transform.localPosition = new Vector3(HUSUMA_POSITION[HUSUMA_RIGHT, HUSUMA_X], HUSUMA_POSITION[HUSUMA_RIGHT, HUSUMA_Y], HUSUMA_POSITION[HUSUMA_RIGHT, HUSUMA_Z]);
				break;
			}

			nowSelectH = checkNum;
		}
	}
	
	//	正解判定結果を出さないといけないのでBool
	private bool CheckSuccess(){
		// 無効状態の配置時は外に出す
		if(nowSelectH == HUSUMA_NON){
			// Dropping the cushion without touching a rod is rejected, and the caller sends it
			// back.
			return GAME_INCORRECT;
		}
		
		// チュートリアル中に正解以外を選んだ場合
		if(GlobalData.GetFirstPlayFlag() < GlobalData.FIRSTPLAY_2NDRESULTMES2 && nowSelectH != nowSuccess){
			// Until the first-play flag reaches 2NDRESULTMES2, picking the side that isn't the
			// answer is refused with a tutorial message. stringTop[0] stays null when the flag is
			// neither of the two RESULTMES values.
			nowSelectH = HUSUMA_NON;
			string[] stringTop = new string[1];
			if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_1STRESULTMES){
				stringTop[0] = GlobalData.FIRSTPLAY_LEFTOUT;
			}else if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_2NDRESULTMES){
				stringTop[0] = GlobalData.FIRSTPLAY_RIGHTOUT;
			}
			
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_CANSEL);
			
			//	ダイアログ表示開始
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.TUTOLIAL_WINDOW, stringTop);
			
			m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].SetActive(false);
			return GAME_INCORRECT;
		}

		// From here the pick is accepted. The cushion, shadow and highlight are hidden, and
		// MODE_RESULT1 starts the slide in SetHusumaAndBackScale.
		GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_HUSUMA);

		m_gameMainObject[(int)GameMainObjectType.STATUS_SET].SetActive(false);
		nowGameMode = GameModeType.MODE_RESULT1;
		

		m_gameMainObject[(int)GameMainObjectType.ZABUTON].SetActive(false);
		m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].SetActive(false);
		m_gameMainObject[(int)GameMainObjectType.HUSUMA_FRAME].SetActive(false);

		// Places the result background and ENGAWA_TSUIKA on the chosen side, using nowSelectH as
		// the table row.
		m_gameMainObject[(int)GameMainObjectType.ATARI_BG].transform.localPosition = new Vector3(RESULTBG_POSITION[nowSelectH,0], RESULTBG_POSITION[nowSelectH,1], RESULTBG_POSITION[nowSelectH,2]);
		m_gameMainObject[(int)GameMainObjectType.ENGAWA_TSUIKA].transform.localPosition = new Vector3(RESULTENGAWA_POSITION[nowSelectH,0], RESULTENGAWA_POSITION[nowSelectH,1], RESULTENGAWA_POSITION[nowSelectH,2]);

		//	正解の場合
		if(nowSelectH == nowSuccess){
			// The streak is incremented first, so the counts below include this win.
			nowCorrectFlag = true;
			m_gameMainObject[(int)GameMainObjectType.CORR_FONT].GetComponent<FontSprite>().SetFontObject("天晴！");
			GlobalData.AddGmSuccessionWin();

			// 座布団は３枚まで
			int setNum = GlobalData.GetGmSuccessionWin() > 3 ? 3 : GlobalData.GetGmSuccessionWin();

			int sabun = 3 - setNum;

			for(int i = 0 ; i < setNum ; i++){
				Vector3 workPos = RESZABUTON_POSITION[sabun+i];
				// 左を選んだ場合x値を反対にする
				if(nowSelectH == HUSUMA_LEFT){
					workPos.x = workPos.x * -1;
				}
				m_gameMainObject[(int)GameMainObjectType.RES_ZABUTON1 + i].transform.localPosition = workPos;
			}
			
			// Two cushions need one shadow (slot [1]) and three need two; a single cushion gets
			// none.
			if(setNum >= 2){
				Vector3 workPos2 = RESZABUTON_KAGE_POSITION[1];
				Vector3 workPos3 = RESZABUTON_KAGE_POSITION[0];

				// 左を選んだ場合x値を反対にする
				if(nowSelectH == HUSUMA_LEFT){
					workPos2.x = workPos2.x * -1;
					workPos3.x = workPos3.x * -1;
				}

				m_gameMainObject[(int)GameMainObjectType.RES_ZABKAGE2].transform.localPosition = workPos2;
				if(setNum == 3){
					m_gameMainObject[(int)GameMainObjectType.RES_ZABKAGE3].transform.localPosition = workPos3;
				}
			}
			
			// Streaks of 1 to 2 use CORRECT1, 3 to 4 use CORRECT2, and 5 or more use CORRECT3.
			if(GlobalData.GetGmSuccessionWin() <= 2){
				m_gameMainObject[(int)GameMainObjectType.ATARI_BG].GetComponent<Image>().sprite = m_resultBGSprite[(int)GameResultBGSprite.CORRECT1];
			}else if(GlobalData.GetGmSuccessionWin() <=4){
				m_gameMainObject[(int)GameMainObjectType.ATARI_BG].GetComponent<Image>().sprite = m_resultBGSprite[(int)GameResultBGSprite.CORRECT2];
			}else{
				m_gameMainObject[(int)GameMainObjectType.ATARI_BG].GetComponent<Image>().sprite = m_resultBGSprite[(int)GameResultBGSprite.CORRECT3];
			}
			
			// Height and coin gains are saved to GlobalData right away, and the lottery fills
			// getNeko for the cat-drop steps.
			nowAddTakasa = CulcTakasa();
			
			Debug.Log("nowAddTakasa:" + nowAddTakasa);
			GlobalData.AddGmHigher(nowAddTakasa);
			
			nowAddCoin = CulcCoin(); 
			GlobalData.AddGmCoin(nowAddCoin);
			
			getNeko = new int[GlobalData.GET_ALREADYCAT_MAX];
			GameLotteryCat();

			// Only the first slot is shown here. GetRarity is read as 1-based, so rarity r uses
			// m_rareSprite[r - 1].
			if(getNeko[0] > 0){
				NekoData setNeko = GlobalData.GetNekoDataListOne(getNeko[0]-1);

				// 猫の立ち絵を設定
				catSprite = setNeko.GetNekoImg();

				// 猫の名前等を入力
				m_gameMainObject[(int)GameMainObjectType.CATNAME_TEXT].GetComponent<Text>().text = setNeko.GetNekoName() + "に出会った";

				// レアリティ表示
				m_gameMainObject[(int)GameMainObjectType.RARE_MARK].SetActive(true);
				m_gameMainObject[(int)GameMainObjectType.RARE_MARK].GetComponent<Image>().sprite = m_rareSprite[setNeko.GetRarity()-1];
			}
			
		}else{
			// On a miss, the figures the result panel needs are captured before EndSuccessGame.
			// Each experience value is shown as a percentage offset: (exp - RES_EXP_DIVISION) /
			// 10. The returned flags drive CallReward.
			m_SakuraEff.SetActive(false);
			
			m_gameMainObject[(int)GameMainObjectType.ATARI_BG].GetComponent<Image>().sprite = m_resultBGSprite[(int)GameResultBGSprite.INCORRECT];
			m_gameMainObject[(int)GameMainObjectType.CORR_FONT].GetComponent<FontSprite>().SetFontObject("重ねならず");

			lastWinNum = GlobalData.GetGmSuccessionWin();
			
			lastHigherExp = (GetMaxSuccessExp() - CommonData.RES_EXP_DIVISION) / 10.0f;
			lastCoinExp = (GetTotalPlayNumExp() - CommonData.RES_EXP_DIVISION) / 10.0f;
			
			lastGetCat = GlobalData.GetGmNewCat();
			
			lastHigherBonus = GlobalData.GetHigherBonus();
			lastCoinBonus = GlobalData.GetCoinBonus();
			
			rewardArr = GlobalData.EndSuccessGame();
		}

		return GAME_CORRECT;
	}

	/// <summary>
	/// Acts only in MODE_RESULT1, once per frame for 16 frames. HUSUMA_SET slides toward the side
	/// not picked, the picked rod slides outward, and HUSUMA_SET grows. 0.04625 * 16 = 0.74, so an
	/// x scale starting at 1.0 reaches 1.74 on frame 16.
	/// </summary>
	private void SetHusumaAndBackScale(){
		float workScale = 0.04625f;

		if(nowGameMode != GameModeType.MODE_RESULT1){
			return;
		}

		float setScaleX = HUSUMA_SET_MAX_X / HUSUMA_SET_SCALE_FRAME;

		if(nowSelectH == HUSUMA_LEFT){
			m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localPosition += new Vector3(setScaleX, 0.0f, 0.0f);
			Vector3 husumaSetPos = m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localPosition;
			
			if(husumaSetPos.x >= HUSUMA_SET_MAX_X){
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localPosition = new Vector3(HUSUMA_SET_MAX_X, 0.0f, 0.0f);
			}

			m_gameMainObject[(int)GameMainObjectType.HUSUMA_R].transform.localPosition += new Vector3(HUSUMA_NONSELECT_MAX_X, 0.0f, 0.0f);
			
			//	選んだ膨らませ棒を画面外へ動かす
			m_gameMainObject[(int)GameMainObjectType.HUSUMA_L].transform.localPosition -= new Vector3(HUSUMA_SELECT_MAX_X / HUSUMA_SET_SCALE_FRAME, 0.0f, 0.0f);
			
		}else{
			// 右回答時は+=-を入れ替える
			m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localPosition -= new Vector3(setScaleX, 0.0f, 0.0f);
			
			Vector3 husumaSetPos = m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localPosition;
			if(husumaSetPos.x <= -HUSUMA_SET_MAX_X){
				m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localPosition = new Vector3(-HUSUMA_SET_MAX_X, 0.0f, 0.0f);
			}

			m_gameMainObject[(int)GameMainObjectType.HUSUMA_L].transform.localPosition -= new Vector3(HUSUMA_NONSELECT_MAX_X, 0.0f, 0.0f);

			//	選んだ膨らませ棒を画面外へ動かす
			m_gameMainObject[(int)GameMainObjectType.HUSUMA_R].transform.localPosition += new Vector3(HUSUMA_SELECT_MAX_X / HUSUMA_SET_SCALE_FRAME, 0.0f, 0.0f);
		}

		//	中心の膨らみが太くなっていく
		m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localScale += new Vector3(workScale, workScale, 1.0f);
		
		if(m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localScale.x >= HUSUMA_SET_MAX_SCALE){
			m_gameMainObject[(int)GameMainObjectType.HUSUMA_SET].transform.localScale = new Vector3(HUSUMA_SET_MAX_SCALE, HUSUMA_SET_MAX_SCALE, 1.0f);
		}


		// The count is tested after it is incremented. Frame 14 fires the result window and
		// animation once, and frame 16 ends the slide with MODE_RESULT2.
		husumaCount++;
 		if(husumaCount >= HUSUMA_SET_SCALE_FRAME){
			nowGameMode = GameModeType.MODE_RESULT2;
		}
 		if(husumaCount == 14){
			SetDisplayUIPosition((int)GameMainObjectType.CORRECT_WINDOW, RESULT_KASANE_POSITION);
			SetDisplayUIPosition((int)GameMainObjectType.CORR_FONT, RESULT_KASANE_POSITION);			
 			// On a correct pick, the SE_CORRECT sound plays only when a cat was drawn, but the
 			// correct animation always plays.
 			if(nowCorrectFlag){
				if(getNeko[0] > 0){
					// 猫がいる場合
					GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_CORRECT);
				}

				gameAnime.Play(m_gameAnimetion[(int)GameAnimetionType.CORRECT]);
			}else{
				GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_UNCORRECT);
				gameAnime.Play(m_gameAnimetion[(int)GameAnimetionType.INCORRECT]);
			}
		}
	}

	//	Animationにアタッチされています。
	public void AnimatorSetIncorZabuton(){
		// Shows lastWinNum + 1 of the INCOR_ZABUTON objects, capped at six. A streak of 2 shows
		// INCOR_ZABUTON1 to INCOR_ZABUTON3, and a streak of 7 shows all six.
		int incNum = (int)(GameMainObjectType.INCOR_ZABUTON1);

		int zabutonCount = lastWinNum + 1;
		
		if(zabutonCount > INCORRECT_MAX_ZABUTON){
			zabutonCount = INCORRECT_MAX_ZABUTON;
		}
		
		for(int i = 0 ; i < zabutonCount ; i++){
			m_gameMainObject[(incNum + i)].SetActive(true);
		}
	}
	
	/// <summary>
	/// Fills the miss result panel from the captured figures and moves the result window and
	/// cat-name window off screen. CallReward then opens the first pending reward dialog.
	/// </summary>
	public void SetAnimatorIncorOpenResult(){
		m_gameMainObject[(int)GameMainObjectType.RESULT_SET].SetActive(true);

		m_gameMainObject[(int)GameMainObjectType.CORR_FONT].GetComponent<FontSprite>().SetFontObject(GlobalData.ChangeKanSuji(lastWinNum)+"重ね！");
		m_gameMainObject[(int)GameMainObjectType.CORR_FONT].transform.localPosition = RESULT_SET_FONT_POSITION;
		
		m_gameMainObject[(int)GameMainObjectType.SUCCESS_MES].GetComponent<Text>().text = CommonData.GetWinMessage(lastWinNum);
		m_gameMainObject[(int)GameMainObjectType.TUMI_TAKASA].GetComponent<Text>().text = "積重ね高さ " + GlobalData.DrawHigherString(lastTakasa);
		m_gameMainObject[(int)GameMainObjectType.TUMI_BONUS].GetComponent<Text>().text = "経験値ボーナス（ " + GlobalData.DrawBonusString(lastHigherExp) + "%）　" + GlobalData.RoundToFloatString(lastHigherBonus);
		
		m_gameMainObject[(int)GameMainObjectType.NYAN].GetComponent<Text>().text = "にゃん両 " + GlobalData.DrawCoinString(lastCoin);
		m_gameMainObject[(int)GameMainObjectType.NYAN_BONUS].GetComponent<Text>().text = "経験値ボーナス（ " + GlobalData.DrawBonusString(lastCoinExp) + "%）　" + GlobalData.RoundToFloatString(lastCoinBonus);
		
		m_gameMainObject[(int)GameMainObjectType.DAILY_WIN].GetComponent<Text>().text = "本日の最高重ね数　＝　" + GlobalData.GetDailyMax();
		
		// newテクスチャ
		if(newMaxWin == true){
			m_gameMainObject[(int)GameMainObjectType.NEW_MARK].transform.localPosition = NEWMARK_RESULT_POSITION;
		}
		
		m_gameMainObject[(int)GameMainObjectType.CORRECT_WINDOW].transform.localPosition = FRAMEOUT_POSITION;
		m_gameMainObject[(int)GameMainObjectType.CATNAME_WINDOW].transform.localPosition = FRAMEOUT_POSITION;
		
		CallReward();
	}
	
	/// <summary>
	/// INIT builds the five-slot cat row, hides the play-field objects and places the OK button,
	/// which stays hidden during the two tutorial result steps. DRAW_WINDOW shows the streak banner
	/// and the gains text.
	/// </summary>
	public void SetEngawaOpen(int type = 0){
		switch((EngawaStaging)type){
		case EngawaStaging.INIT:
			SetDisplayUIPosition((int)GameMainObjectType.RESULT2_CATSET, Vector3.zero);

			// Each index i of getNeko needs matching RESULT_NEKO1 + i and RESULT_NEKOZAB1 + i
			// objects, and there are five of each. An empty slot hides its cushion and its cat.
			for(int i = 0 ; i < getNeko.Length ; i++){
				if(getNeko[i] > 0){
					NekoData work = GlobalData.GetNekoDataListOne(getNeko[i] - 1);
					
					m_gameMainObject[(int)GameMainObjectType.RESULT_NEKO1 + i].GetComponent<Image>().sprite = work.GetNekoImg();
				}else{
					//	残った座布団の消去処理
					m_gameMainObject[(int)GameMainObjectType.RESULT_NEKOZAB1 + i].SetActive(false);
					m_gameMainObject[(int)GameMainObjectType.RESULT_NEKO1 + i].SetActive(false);
				}
			}

			m_gameMainObject[(int)GameMainObjectType.CORRECT_WINDOW].transform.localPosition = FRAMEOUT_POSITION;
			m_gameMainObject[(int)GameMainObjectType.CORR_FONT].transform.localPosition = FRAMEOUT_POSITION;
			m_gameMainObject[(int)GameMainObjectType.CATNAME_WINDOW].transform.localPosition = FRAMEOUT_POSITION;
			
			m_gameMainObject[(int)GameMainObjectType.ZABUTON].SetActive(false);
			m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].SetActive(false);
			m_gameMainObject[(int)GameMainObjectType.NEW_MARK].SetActive(false);
			
			if(GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_1STRESULTMES || GlobalData.GetFirstPlayFlag() == GlobalData.FIRSTPLAY_2NDRESULTMES){
				m_gameMainObject[(int)GameMainObjectType.RESULT_OK_BUTTON].SetActive(false);
			}
			
			m_gameMainObject[(int)GameMainObjectType.RESULT_SET2].SetActive(true);

			// 結果画面のOKボタン配置
			SetDisplayUIPosition((int)GameMainObjectType.RESULT_OK_BUTTON, OK_POSITION);
			break;

		case EngawaStaging.DRAW_WINDOW:
			m_gameMainObject[(int)GameMainObjectType.CORRECT_WINDOW_ENGAWA].SetActive(true);
			m_gameMainObject[(int)GameMainObjectType.CORR_FONT_ENGAWA].GetComponent<FontSprite>().SetFontObject(GlobalData.ChangeKanSuji(GlobalData.GetGmSuccessionWin())+"重ね！");
			
			SetDisplayUIPosition((int)GameMainObjectType.CORRECT_WINDOW_ENGAWA, ENGAWA_KASANE_POSITION);
			SetDisplayUIPosition((int)GameMainObjectType.CATNAME_WINDOW, ENGAWA_GOHOUBI_POSITION);
			
			m_gameMainObject[(int)GameMainObjectType.CATNAME_TEXT].GetComponent<Text>().text = "高さ　　＋" + GlobalData.DrawHigherString(nowAddTakasa) + "\nほうび　＋" + GlobalData.ChangeRoundToInt(nowAddCoin) + "にゃん両";
			break;
		}
	}

	/// <summary>
	/// Steps through the correct-pick sequence by number. Step 0 loads the cat sprite and places
	/// its cover 114 above RES_ZABUTON1. Step 1 shows the cat and marks and sets MODE_DROPCAT, with
	/// or without a cat. Step 2, which Update also calls, stamps the timer and sets MODE_FADECOUNT.
	/// </summary>
	public void AnimatorSetCorCatSprite(int num){
		switch(num){
		case 0:
			if(getNeko[0] > 0){
				m_gameMainObject[(int)GameMainObjectType.DROPCAT].GetComponent<Image>().sprite = catSprite;
				m_gameMainObject[(int)GameMainObjectType.DROPCAT_COVER].transform.localPosition = m_gameMainObject[(int)GameMainObjectType.RES_ZABUTON1].transform.localPosition;
				m_gameMainObject[(int)GameMainObjectType.DROPCAT_COVER].transform.localPosition += DROPCAT_COVER_POSITION;
			}
			break;
			
		case 1:
			if(getNeko[0] > 0){
				m_gameMainObject[(int)GameMainObjectType.DROPCAT].SetActive(true);
				
				if(newGetFlag == true){
					m_gameMainObject[(int)GameMainObjectType.NEW_MARK].transform.localPosition = NEWMARK_HUSUMA_POSITION;
				}
				
				// 激レア表示
				if(m_gameMainObject[(int)GameMainObjectType.RARE_MARK].activeSelf == true){
					m_gameMainObject[(int)GameMainObjectType.RARE_MARK].transform.localPosition = RAREMARK_HUSUMA_POSITION;
				}
			}
			nowGameMode = GameModeType.MODE_DROPCAT;
			break;
			
		case 2:
			fadeCountTime = GlobalData.GetNowTimeDateTime();
			nowGameMode = GameModeType.MODE_FADECOUNT;
			
			if(getNeko[0] > 0){
				SetDisplayUIPosition((int)GameMainObjectType.CATNAME_WINDOW, RESULT_CATNAME_POSITION);
				
				resultFadeCounter = 0;
			}else{
				resultFadeCounter = -10;
			}
			break;
		}
	}

	/// <summary>
	/// Draws a new cat only while GetGmNewCat is 0. The three tutorial wins each get a guaranteed
	/// NORMAL draw, set in the order FIRSTWIN, 4THWIN, 6THWIN. After those, the draw tries LEGEND,
	/// SUPERRARE, RARE and then NORMAL, stopping at the first nonzero id. With no new cat,
	/// LotteryAlreadylCat fills getNeko from owned cats.
	/// </summary>
	public void GameLotteryCat()
	{
		getNeko = new int[GlobalData.GET_ALREADYCAT_MAX];

		//	取得済みの猫
		int[] ownedNeko = GlobalData.StringToArrayInt(GlobalData.GetSaveGettingCat());

		//	新しい猫の抽選
		if(GlobalData.GetGmNewCat() == 0)
		{
			if(GlobalData.CheckTutorialFlag(GlobalData.TUTORIALFLAG_6THWIN) == false)
			{
				if(GlobalData.CheckTutorialFlag(GlobalData.TUTORIALFLAG_FIRSTWIN) == false)
				{
					getNeko[0] = GlobalData.LotteryCat(GlobalData.CAT_RARITY.NORMAL, ownedNeko, true);
					GlobalData.OnTutorialFlag(GlobalData.TUTORIALFLAG_FIRSTWIN);

				}else if(GlobalData.CheckTutorialFlag(GlobalData.TUTORIALFLAG_4THWIN) == false)
				{
					getNeko[0] = GlobalData.LotteryCat(GlobalData.CAT_RARITY.NORMAL, ownedNeko, true);
					GlobalData.OnTutorialFlag(GlobalData.TUTORIALFLAG_4THWIN);

				}else if(GlobalData.CheckTutorialFlag(GlobalData.TUTORIALFLAG_6THWIN) == false)
				{
					getNeko[0] = GlobalData.LotteryCat(GlobalData.CAT_RARITY.NORMAL, ownedNeko, true);
					GlobalData.OnTutorialFlag(GlobalData.TUTORIALFLAG_6THWIN);
				}
				
			}else{

				getNeko[0] = GlobalData.LotteryCat(GlobalData.CAT_RARITY.LEGEND, ownedNeko, false);
				
				if(getNeko[0] == 0){
					getNeko[0] = GlobalData.LotteryCat(GlobalData.CAT_RARITY.SUPERRARE, ownedNeko, false);
				}
				if(getNeko[0] == 0){
					getNeko[0] = GlobalData.LotteryCat(GlobalData.CAT_RARITY.RARE, ownedNeko, false);
				}
				
				if(getNeko[0] == 0){
					getNeko[0] = GlobalData.LotteryCat(GlobalData.CAT_RARITY.NORMAL, ownedNeko, false);
				}
			}
		}

		//	新猫がでていたらNEWマークを出す
		if(getNeko[0] != 0){
			newGetFlag = true;
			GlobalData.SetSaveGmNewCat(getNeko[0]);
		}

		//	新猫が出なかったときの処理
		if(getNeko[0] == 0){
			getNeko = GlobalData.LotteryAlreadylCat(ownedNeko);
		}

		//	抽選結果を獲得する
		for(int i = 0 ; i < getNeko.Length ; i++){
			GlobalData.AddGettingCat(getNeko[i]);
		}
		
		getNeko = GlobalData.SortGetNeko(getNeko);
		
		if(GlobalData.debugNekoLotteryView == true){
			m_debugObject[(int)DebugObjectType.DEBUG_BOARD].SetActive(true);
			
			m_debugObject[(int)DebugObjectType.DEBUG_TEXT].GetComponent<Text>().text = GlobalData.debugText;
		}
	}
	
	/// <summary>
	/// Coin gain = (RES_BASE_COIN + random / 10) * (RES_COIN_ADDWIN + capped streak) * a fortune
	/// multiplier. It is rounded through DrawCoinString so the stored value matches the displayed
	/// precision. The experience bonus is added on top and also recorded with AddCoinBonus.
	/// fortuneStar must be at least 1.
	/// </summary>
	private float CulcCoin()
	{
		int successWin = GlobalData.GetGmSuccessionWin();
		if(successWin > CommonData.RES_COIN_SUCCESSWINMAX){
			successWin = CommonData.RES_COIN_SUCCESSWINMAX;
		}

		float moneyLPart = GlobalData.GetRandom(CommonData.RES_RANDOM_COIN) / 10.0f;
		float moneyRPart = 0.0f;
		
		int binBorder = GlobalData.GetRandom(256);
		int sumBoader = 0;
		
		int fortuneStar = GlobalData.GetTypeFortune(GlobalData.FORTUNE_TODAY, GlobalData.FORTUNE_MONEY);
		int[,] moneyProbArray = CommonData.GetMoneyLuckProb();
		
		// This is a weighted pick from row fortuneStar - 1. The weights are summed until the random
		// 0-255 value falls below the running total. If no weight range matches, the multiplier
		// stays 0.
		for(int y = 0 ; y < moneyProbArray.GetLength(1) ; y++){
			sumBoader += moneyProbArray[fortuneStar - 1, y];
			if(binBorder < sumBoader){
				moneyRPart = CommonData.GetMoneyLuckBonusOne(y);
				break;
			}
		}
		
		int exp = GetTotalPlayNumExp();
		float doubleMoney = (CommonData.RES_BASE_COIN + moneyLPart) * (CommonData.RES_COIN_ADDWIN + successWin) * moneyRPart;
		doubleMoney = float.Parse(GlobalData.DrawCoinString(doubleMoney));
		
		// The bonus is the fraction by which exp exceeds RES_EXP_DIVISION. If exp equals the
		// divisor, the bonus is 0; at 1.2 times the divisor, it is 20% of doubleMoney.
		float bonusExp= (doubleMoney) * (exp - CommonData.RES_EXP_DIVISION) / CommonData.RES_EXP_DIVISION; 
		bonusExp = float.Parse(GlobalData.DrawCoinString(bonusExp));
		
		float result = doubleMoney + bonusExp;
		
		GlobalData.AddCoinBonus(bonusExp);
		
		return result;
	}


	/// <summary>
	/// Same weighted fortune pick as CulcCoin, using the work row. base * exp / D equals base +
	/// base * (exp - D) / D, so the returned height already includes the bonus it records. Unlike
	/// coin, it is not rounded.
	/// </summary>
	private float CulcTakasa()
	{
		int[,] workLuckProbArray = CommonData.GetWorkLuckProb();
		float heightLPart = GlobalData.GetRandom(CommonData.RES_RANDOM_HIGHER) / 100.0f;
		float heightRPart = 0.0f;
		
		int binBorder = GlobalData.GetRandom(256);
		int sumBoader = 0;
		
		int fortuneStar = GlobalData.GetTypeFortune(GlobalData.FORTUNE_TODAY, GlobalData.FORTUNE_WORK);

		for(int y = 0 ; y < workLuckProbArray.GetLength(1) ; y++){
			sumBoader += workLuckProbArray[fortuneStar-1, y];
			
			if(binBorder < sumBoader){
				heightRPart = CommonData.GetWorkLuckBonusOne(y);
				break;
			}
		}
		
		int exp = GetMaxSuccessExp();
		float baseHeight = (CommonData.RES_BASE_HIGHER + heightLPart) * heightRPart;
		float normalExp = baseHeight * exp / CommonData.RES_EXP_DIVISION;
		float bonusExp= baseHeight * (exp - CommonData.RES_EXP_DIVISION) / CommonData.RES_EXP_DIVISION; 
		
		GlobalData.AddHigherBonus(bonusExp);

		return normalExp;
	}
	
	//		累計プレイ回数ボーナス
	private int GetTotalPlayNumExp()
	{
		// The + 1 counts the play in progress. The first border that is at least total picks the
		// entry at the same index, and anything past the last border uses the last entry. Example:
		// borders [10, 50] with values [100, 110] give 100 for 5 plays and 110 for 30 or 80.
		int total = GlobalData.GetTotalPlay() + 1;
		int[] workExpArray = CommonData.GetTotalPlayNumExp2();
		int[] workBorderArray = CommonData.GetTotalPlayNum();
		
		int exp = workExpArray[workExpArray.Length - 1];
		if(total <= workBorderArray[workBorderArray.Length - 1])
		{
			for(int i = 0 ; i < workBorderArray.Length ; i ++)
			{
				if(total <= workBorderArray[i])
				{
					exp = workExpArray[i];
					break;
				}
			}
		}

		return exp;
	}
	
	//		過去最大成功重ね回数ボーナス
	private int GetMaxSuccessExp()
	{
		// Same banded lookup as GetTotalPlayNumExp, but keyed on the best streak as stored,
		// without the + 1.
		int maxWin = GlobalData.GetGmMaxSuccessionWin();
		int[] workExpArray = CommonData.GetMaxSuccessExp2();
		int[] workBorderArray = CommonData.GetMaxSuccess();

		int exp = workExpArray[workExpArray.Length - 1];
		if(maxWin <= workBorderArray[workBorderArray.Length - 1])
		{
			for(int i = 0 ; i < workBorderArray.Length ; i ++)
			{
				if(maxWin <= workBorderArray[i])
				{
					exp = workExpArray[i];
					break;
				}
			}
		}
		
		return exp;
	}

	//　新記録の報酬を与える
	public bool CallReward()
	{
		// Scans rewardArr in RewardType order, opens a dialog for the first flag set, clears that
		// flag and stops. It returns false when none is left. rewardArr is only filled by the miss
		// branch of CheckSuccess.
		bool result = false;
		for(int i = 0 ; i < (int)GlobalData.RewardType.REWARD_MAX ; i++)
		{
			if(rewardArr[i] == true)
			{
				rewardArr[i] = false;

				string[] work = null;
				switch((GlobalData.RewardType)i){
				case GlobalData.RewardType.LOOPWIN:
					int[] history = GlobalData.NewHistoryData();
					string drawStr = GlobalData.ChangeKanSuji(history[0]) + "重ね！";
					
					work = new string[]{history[1].ToString(), drawStr};
					break;

				case GlobalData.RewardType.TOTALPLAY:
					int[] borderArr = CommonData.GetTotalPlayNum();

					int nowN = GlobalData.GetTotalPlay();
					
					// drawN becomes the largest border that nowN has reached, or 0 below the
					// first. With borders [10, 50, 100] and 60 plays it is 50.
					int drawN = 0;

					for(int j = 0 ; j < borderArr.Length ; j++)
					{
						if(nowN < borderArr[j])
						{
							break;
						}
						// 到達済みの閾値
						drawN = borderArr[j];
					}
					work = new string[]{drawN.ToString()};
					break;
					
				case GlobalData.RewardType.MAX_WIN:
					work = new string[]{string.Empty, GlobalData.ChangeKanSuji(GlobalData.GetGmMaxSuccessionWin()) + "重ね！"};
					break;
					
				case GlobalData.RewardType.MAX_HIGH:
					work = new string[]{GlobalData.DrawBonusString(GlobalData.GetSaveMaxHigher())};
					break;
					
				case GlobalData.RewardType.MAX_COIN:
					work = new string[]{GlobalData.DrawCoinString(GlobalData.GetSaveMaxCoin())};
					break;
					
				case GlobalData.RewardType.NEW_CAT:
					// Converts the stored cat id to a zero-based index, the same shift used with
					// GetNekoDataListOne.
					work = new string[]{(lastGetCat-1).ToString()};
					break;
				}

				m_dialogBox.GetComponent<DialogBox>().SetRewardDialog((GlobalData.RewardType)i,work);
				result = true;
				
				break;
			}
		}
		
		return result;
	}
	
	//　座布団カーソルの位置をリセットする
	public void SetZabutonPosition(){
		// Restores the cushion and its shadow to full scale at (0, -460). When
		// CheckCanvasHWSizeFlag(1.4f) holds, y is raised by 50 to -410.
		Vector3 position = ZABUTON_POSITION;
			
		if(GlobalData.CheckCanvasHWSizeFlag(1.4f) == true)
		{
			position.y = position.y + 50;
		}	

		m_gameMainObject[(int)GameMainObjectType.ZABUTON].transform.localScale = new Vector3(ZABUTON_SCALE, ZABUTON_SCALE, 1.0f);
		m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].transform.localScale = new Vector3(ZABUTON_SCALE, ZABUTON_SCALE, 1.0f);
		m_gameMainObject[(int)GameMainObjectType.ZABUTON].transform.localPosition = position;
		m_gameMainObject[(int)GameMainObjectType.ZABUTON_KAGE].transform.localPosition = position;
	}
	

	//	画面の縦横比に合わせて対象GUIの位置を調整する
	public void SetDisplayUIPosition(int num, Vector3 defPos){
		// Handles only the OK button, the four banner windows and RESULT2_CATSET; other indexes
		// change nothing. When CheckCanvasHWSizeFlag(1.49f) holds, the OK button moves to y -310,
		// a window at 434 drops to 400 and shrinks to 0.8, and RESULT2_CATSET only shrinks.
		bool doChange = GlobalData.CheckCanvasHWSizeFlag(1.49f);
		
		Vector3 convPosition = defPos;
		if(num == (int)GameMainObjectType.RESULT_OK_BUTTON){
			if(doChange == true)
			{
				convPosition.y = -310.0f;
			}

			m_gameMainObject[num].transform.localPosition = convPosition;
		}else if(num == (int)GameMainObjectType.CORRECT_WINDOW ||
				 num == (int)GameMainObjectType.CORR_FONT ||
				 num == (int)GameMainObjectType.CORRECT_WINDOW_ENGAWA ||
				 num == (int)GameMainObjectType.CATNAME_WINDOW)
		{
			if(doChange == true)
			{
				convPosition.y = convPosition.y - 34.0f;
				m_gameMainObject[num].transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
			}

			m_gameMainObject[num].transform.localPosition = convPosition;
		}else if(num == (int)GameMainObjectType.RESULT2_CATSET){
			if(doChange == true)
			{
				m_gameMainObject[num].transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
			}
		}
	}
	
	/// <summary>
	/// The system time error flag is cleared before playback. Finished, failed and skipped outcomes
	/// each arrive through one of the three callbacks.
	/// </summary>
	public void PlayAdMovie(){
		if(SingletonMonoBehaviour<UnityAdsObject>.Instance.CanPlay()) {
			GlobalData.SetSystemTimeErrorFlag(false);
			SingletonMonoBehaviour<UnityAdsObject>.Instance.Play(OnFinished, OnFailed, OnSkipped);
		} else {
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.UNITYADS_ERROR, null);
		}
	}

	private void OnFinished()
	{
		Debug.Log("完了");
		Debug.Log("GameScene OnFinished()");
		GlobalData.SetUnityAdsMoviePlayTime(GlobalData.GetNowTimeDateTime());

		// The dialog shows the value returned by AddHeartNum. The play time is recorded first, and
		// CheckSystemTimer runs after the dialog opens.
		int heart = 0;
		// A finished ad grants UNITYADS_ADDHEART hearts. The dialog shows the value that AddHeartNum
		// returns.
		heart = GlobalData.AddHeartNum(GlobalData.UNITYADS_ADDHEART);

		m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.HEART_GET, new string[]{heart.ToString()});
		GlobalData.CheckSystemTimer();
	}
	
	private void OnFailed()
	{
		Debug.Log("失敗");
		m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.UNITYADS_ERROR, null);
		GlobalData.CheckSystemTimer();
	}
	
	private void OnSkipped()
	{
		Debug.Log("キャンセル");
		// A skip records the play time like a finish but gives no hearts. Pressing OK on the
		// UNITYADS_SKIP dialog leads to the title scene.
		GlobalData.SetUnityAdsMoviePlayTime(GlobalData.GetNowTimeDateTime());
		m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.UNITYADS_SKIP, null);
		GlobalData.CheckSystemTimer();
	}
	


	/// <summary>
	/// A null error means the purchase succeeded and the product is consumed next; hearts are
	/// granted in ConsumeCallback. An error containing "Item Already Owned" queries the unconsumed
	/// purchases and consumes through UnconsumeProductCallback. Any other error shows
	/// ITEM_BUY_ERROR.
	/// </summary>
	public void PurchaseCallback(string error){
		Debug.Log("TitleScene PurchaseCallback() " + error);
		if(error == null)
		{
			string itemId = m_storeManager.GetComponent<StoreManager>().Product_id;
			int itemNum = StoreSetting.GetStoreItemIdNum(itemId);
			Debug.Log("PurchaseCallback()  _itemID:" + itemNum + "  _itemName:" + itemId);
			m_storeManager.GetComponent<StoreManager>().ConsumeProduct(itemId);
			
		}else if(error.IndexOf("Item Already Owned") != -1)
		{
			Debug.Log("PurchaseCallback()Error" + "   Item Already Owned");
			string itemId = m_storeManager.GetComponent<StoreManager>().Product_id;
			m_storeManager.GetComponent<StoreManager>().GetUnConsumeProduct(itemId, UnconsumeProductCallback);
		}else
		{
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.ITEM_BUY_ERROR, null);
		}
	}
	
	public void InitializeComplete(string error){
		Debug.Log("TitleScene InitializeComplete() " + error);
	}
	
	public void ConsumeCallback(string error){
		Debug.Log("TitleScene ConsumeCallback() " + error);
		
		if(error == null)
		{
			int heart = 0;
			string itemId = m_storeManager.GetComponent<StoreManager>().Product_id;
			//　消耗完了後の処理
			int itemNum = StoreSetting.GetStoreItemIdNum(itemId);
			Debug.Log("_itemID:" + itemNum + "  _itemName:" + itemId);
			
			// BuyItemNum is indexed one past the store item number that GetStoreItemIdNum returns.
			heart = GlobalData.AddHeartNum(GlobalData.BuyItemNum[itemNum+1]);
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.HEART_GET, new string[]{heart.ToString()});
		}else
		{
			//	購入物品消費エラー発生
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.ITEM_BUY_ERROR, null);
		}
	}
	
	/// <summary>
	/// With a list, the order ids are logged and the current Product_id is consumed, which leads to
	/// ConsumeCallback. A null list only logs.
	/// </summary>
	public void UnconsumeProductCallback (string[] orderIdList){
		if(orderIdList != null)
		{
			Debug.Log("UnconsumeProductCallback list有り");
			for(int i = 0 ; i < orderIdList.Length ; i++)
			{
				Debug.Log ("orderId["+i+"]"+orderIdList[i]);
			}
			
			string itemId = m_storeManager.GetComponent<StoreManager>().Product_id;
			m_storeManager.GetComponent<StoreManager>().ConsumeProduct(itemId);

		}else{
			Debug.Log("UnconsumeProductCallback list無し");
		}
	}
}
