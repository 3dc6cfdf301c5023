/*
 * Drives the title screen. Start connects the StoreManager callbacks, lays out and hides UI parts,
 * and runs either the clock check or the normal title setup before drawing the heart meter. Update
 * polls dialog buttons each frame, refreshes the heart recovery countdown, and while checkNtcFlag
 * is set waits until the clock has moved 0.3 seconds before checking the clock again. Title
 * buttons arrive as integers cast to TitleEventType, including a debug panel. A heart purchase
 * runs dialog button, PurchaseProduct, PurchaseCallback, ConsumeProduct, then ConsumeCallback,
 * which adds hearts. The ad path pauses time-based recovery, and each ad result calls
 * CheckSystemTimer.
 */
using UnityEngine;
using UnityEngine.UI;

// 広告表示有りなら
using UnityEngine.Advertisements;

/// <summary>
/// タイトル画面処理を扱います
/// </summary>
public class TitleMain : MonoBehaviour {
	// -------------------------------------------
	const int HEART_ON = 0;
	/// <summary>
	/// HEART_ON and HEART_OFF index m_spriteList, so its first two sprites must be the lit and
	/// unlit heart.
	/// </summary>
	const int HEART_OFF = 1;
	/// <summary>
	/// These positions are in canvas local units; SetDisplayUIPosition and SetZabutonPosition
	/// adjust copies of them, so the static values themselves never change.
	/// </summary>
	public static readonly Vector3 ZABUTON_POSITION = new Vector3(0, -460, 0);
	public static readonly Vector3 MENUBUTTON_POSITION = new Vector3(-310, -370, 0);
	public static readonly Vector3 CREDIT_POSITION = new Vector3(0, -390, 0);
	public const float ZABUTON_SCALE = 1f;

	// タイトル画面オブジェクトを扱う列挙型
	enum TitleMainObjectType{
		/// <summary>
		/// Each value indexes m_gameMainObject, so the Inspector array must follow this order;
		/// HEART1 to HEART10 must stay consecutive because DrawHeart addresses them as HEART1 + n.
		/// </summary>
		FORTUNE_BUTTON = 0,		// 占いボタン
		NEKO_BUTTON,			// 猫ボタン
		RECORD_BUTTON,			// 記録ボタン
		MENU_BUTTON,			// メニューボタン
		BUY_BUTTON,				// ハートを購入するボタン
		MENU_SET,				// メニューオブジェクトセット
		SOUNDON_BUTTON,			// サウンドオンボタン
		SOUNDOFF_BUTTON,		// サウンドオフボタン
		NEWMARK,				// 新着マーク
		ZABUTON,				// 座布団
		ZABUTON_KAGE,			// 座布団の影
		CREDIT,					// クレジット
		NOT_TOUCH_IMAGE,		// 非接触用
		HEART1,					// ハートビット
		HEART2,					// ハートビット
		HEART3,					// ハートビット
		HEART4,					// ハートビット
		HEART5,					// ハートビット
		HEART6,					// ハートビット
		HEART7,					// ハートビット
		HEART8,					// ハートビット
		HEART9,					// ハートビット
		HEART10,				// ハートビット
		HEART_TEXT				// ハートのテキスト
	}
	
	// デバッグデータ(メッセージなど)を扱う列挙型
	enum DebugObject{
		/// <summary>
		/// Values index m_debugObject; LOVE_TEXT, WORK_TEXT and MONEY_TEXT must stay consecutive
		/// because the code reaches them as LOVE_TEXT + n.
		/// </summary>
		DEBUG_BUTTON = 0,		// デバッグボタン
		DEBUG_SET,				// デバッグメニュー画面
		VERSION_TEXT,			// version
		HUSUMA_TEXT,			// うらない
		LOVE_TEXT,				// 恋愛運
		WORK_TEXT,				// 仕事運
		MONEY_TEXT,				// 金運
		NEKOLOT_TEXT,			// 抽選
		HEART_TEXT,				// ハート
		NEKOKAGE_TEXT,			// 影画像
		NEKOGET_TEXT,			// ゲットブロック変更
		NEKOZUKAN_LABEL,		// 図鑑ラベル
	}

	// タイトルシーンのボタンタイプを扱う列挙型
	enum TitleEventType{
		/// <summary>
		/// Buttons pass these values as plain integers; the three ranges start at 0, 101 and 1001,
		/// and members inside a range count up by one, which the love, work and money arithmetic
		/// relies on.
		/// </summary>
		EVENT_NON = 0,			// なし
		EVENT_START,			// スタート
		EVENT_MENU,				// メニュー
		EVENT_NEKO,				// ねこあつめ
		EVENT_RECORD,			// ここまでのきろく
		EVENT_FORTUNE,			// 今日のうらない
		EVENT_BUY,				// ハートを購入する
		EVENT_MENU_CLOSE = 101,	// メニューボタン(とじる)
		EVENT_MENU_SOUNDON,		// サウンドボタン(on)
		EVENT_MENU_SOUNDOFF,	// サウンドボタン(off)
		EVENT_MENU_WEBLINK,		// 作者のサイト
		EVENT_MENU_ALLDELETE,	// データの削除

		/// <summary>
		/// EVENT_DEBUG_LOVE, EVENT_DEBUG_WORK and EVENT_DEBUG_MONEY are 1004, 1005 and 1006, so
		/// subtracting EVENT_DEBUG_LOVE gives column 0, 1 or 2.
		/// </summary>
		EVENT_DEBUG_1 = 1001,	// デバッグ画面を開く
		EVENT_DEBUG_ALLDELETE,	// データの削除
		EVENT_DEBUG_CLOSE,		// デバッグ画面を閉じる
		EVENT_DEBUG_HUSUMA,		// 占いの変更
		EVENT_DEBUG_LOVE,		// 恋愛運
		EVENT_DEBUG_WORK,		// 仕事
		EVENT_DEBUG_MONEY,		// マネー
		EVENT_DEBUG_LOTTERYVIEW,// くじの有り無し
		EVENT_DEBUG_HEART,		// ハート
		EVENT_DEBUG_NEKOKAGE,	// ネコ影
		EVENT_DEBUG_NEKOGET,	// ネコ取得数
		EVENT_DEBUG_ZUKAN,		// ねこ図鑑
		EVENT_DEBUG_HEARTZERO,	// ハートを0に
	}

	// -------------------------------------------
	// オブジェクト
	public GameObject[] m_gameMainObject;		// 占い画面にあるゲームオブジェクト
	public GameObject m_dialogBox;			// ダイアログボックス
	public Sprite[] m_spriteList;				// ハートの画像を取得用
	private IMobileManager imManager = IMobileManager.GetInstance();
	/// <summary>
	/// True only while the NTC warning has been acknowledged and Update is waiting for the clock to
	/// move before checking again.
	/// </summary>
	private bool checkNtcFlag;
	public GameObject m_storeManager;

	// システム時計が改ざんされる可能性もあるので、
	// 時間差を保存するメンバ変数を用意しておく
	private System.DateTime counterTime;
	
	// ハートの描画数
	private int drawHeartNum;

	// デバッグ用
	public GameObject[] m_debugObject;

	// -------------------------------------------
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start () {
		// マルチタッチ禁止
		Input.multiTouchEnabled = false;
		// 画面上部にバナーを表示
		imManager.VisibleBanner(true);

		// タイトルシーンなどの起動時するBGMを処理する
		GlobalData.SoundPlay(GlobalData.BGM_TYPE.BGM_MAIN01);

		// ストアマネージャを参照する
		m_storeManager = GameObject.Find("StoreManager");
		// Without a StoreManager object in the scene, the store is never initialized and
		// m_storeManager stays null.
		if(m_storeManager != null){
			// The store reports its results through these three methods: purchase, consume, then
			// initialization.
			m_storeManager.GetComponent<StoreManager>().Initialize(this.PurchaseCallback, this.ConsumeCallback, this.InitializeComplete);
		}

		// UIの表示調整
		SetDisplayUIPosition();

		// ダイアログボックスのクリア処理
		m_dialogBox.GetComponent<DialogBox>().DialogInit();

		// デバッグ画面のクリア
		m_debugObject[(int)DebugObject.DEBUG_SET].SetActive(false);			// デバッグの見えなくするよ。
		m_debugObject[(int)DebugObject.DEBUG_BUTTON].SetActive(false);		// デバッグの見えなくするよ。

		// 余計なメニューを非表示にする
		m_gameMainObject[(int)TitleMainObjectType.MENU_SET].SetActive(false);
		// Only one sound button stays visible: the ON button while sound is enabled, the OFF
		// button while it is disabled.
		if(GlobalData.GetSoundFlag()){
			m_gameMainObject[(int)TitleMainObjectType.SOUNDOFF_BUTTON].SetActive(false);	// 非表示
		} else {
			m_gameMainObject[(int)TitleMainObjectType.SOUNDON_BUTTON].SetActive(false);	// 非表示
		}
		m_gameMainObject[(int)TitleMainObjectType.NEWMARK].SetActive(false);			// 非表示

		// NTC問題
		// システム時刻変更機能が、一端、静的変数に保存された判定結果を利用する
		if(GlobalData.GetSystemNtcCheckFlag()){
			// When a clock check is pending, CheckSystemDateError runs it and calls InitTitleState
			// itself once the clock is accepted, so the normal setup is not run twice.
			CheckSystemDateError();
		} else {
			// タイトルシーン起動時の処理
			InitTitleState();
		}

		// ハートのメーターを更新する
		DrawHeart();

		// Sign type data is sent only when a network connection object exists in the scene.
		GameObject ncmb = GameObject.Find("NcmbConn");
		// ネットワーク存在確認
		if(ncmb != null){
			// サインタイプの存在確認
			ncmb.GetComponent<NcmbDataStore>().SendForSignType();
		}

		// 初期シーンを設定する
		GlobalData.SetNowSceneNumber(GlobalData.GD_SCENE_NUMBER.TITLESCENE);
		// FirstState runs last so that, in the sign-skip state, it hides buttons after every other
		// setup step has run.
		FirstState();
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () {
		// Dialogのボタンイベント用
		ClickEventDialog();
		
		// ハートが最大でない間の回復残り時間表示
		if((GlobalData.GetHeartNum() <= GlobalData.DEFAULT_HEARTNUM)&&(GlobalData.GetSystemTimeErrorFlag())&&(m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag()==DialogBox.DialogType.MESSAGE_NON)){
			// ハートの回復時間を取得して
			string recoveryString2 = GlobalData.GetRecoveryTimeString2();
			// 文字として表示する
			m_gameMainObject[(int)TitleMainObjectType.HEART_TEXT].GetComponent<Text>().text = recoveryString2;
			// ちょっとしたチェックハート量と描画済みハート量とを比較して、描画量が少なかったら、
			// ハートを更新する。
			if(drawHeartNum < GlobalData.GetHeartNum()){
				// The meter is redrawn only when more hearts are held than are drawn, such as
				// after timed recovery; a lower count does not trigger a redraw here.
				DrawHeart();
			}
			// ハートが最大になっていたら、文字もリセットする
			if(GlobalData.GetHeartNum() >= GlobalData.DEFAULT_HEARTNUM){
				// When the count reaches the default maximum, the countdown text is cleared
				// instead of showing a recovery time.
				recoveryString2 = string.Empty;
			}
			// 文字として表示する
			m_gameMainObject[(int)TitleMainObjectType.HEART_TEXT].GetComponent<Text>().text = recoveryString2;
		}

		// システム時刻がおかしい場合に、一度、赤枠などを消して、警告した時刻から
		// 0.3秒以上ずれた時に、再度、現在時刻判定を行う
		if(checkNtcFlag){
			// counterTime was stamped when the user acknowledged the warning or when the last
			// check flagged the clock.
			System.DateTime currentTime = GlobalData.GetNowTimeDateTime();
			long defaulttime = 3000000;
			// DateTime ticks are 100 nanoseconds, so 3,000,000 ticks is 0.3 seconds; both
			// directions count, so with counterTime at 10:00:00.0 a clock reading of 10:00:00.4 or
			// 09:59:59.6 triggers the recheck.
			if((currentTime.Ticks - counterTime.Ticks <= -defaulttime) || (currentTime.Ticks - counterTime.Ticks) >= defaulttime){
				// The flag is cleared first so the recheck runs once; CheckSystemDateError clears
				// it again at its end.
				checkNtcFlag = false;
				CheckSystemDateError();
				// 何らかの表示物がでてきていたら消す。
				if(m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag()==DialogBox.DialogType.MESSAGE_NON){
					// 若干怪しい、逃げ方ではあるけど。。。
					m_gameMainObject[(int)TitleMainObjectType.NOT_TOUCH_IMAGE].SetActive(false);
					// 今日の運勢を取得できていなかった場合、必ず、ロード失敗ダイアログを再表示する。
					if(!GlobalData.GetFortuneReadFlag()){
						// 新標マークを非表示
						m_gameMainObject[(int)TitleMainObjectType.NEWMARK].SetActive(false);
						// ロードエラー表示を行う
						m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.LOAD_ERROR, null);					
					}
				}
			}
		}
	}

	/// <summary>
	/// シーン閉鎖処理用
	/// </summary>
	private void CloseScene(){
		imManager.VisibleBanner(false);
	}
	
	/// <summary>
	/// シーン変更用
	/// </summary>
	/// <param name="num">変更シーン番号</param>
	private void MoveScene(GlobalData.GD_SCENE_NUMBER num){
		// The banner is hidden before the scene is left, because Start shows it on entry.
		CloseScene();
		
		Application.LoadLevel( GlobalData.GetSceneName( num ) );
	}
	
	/// <summary>
	/// タイトル画面のボタン毎のイベント処理
	/// </summary>
	/// <param name="eventType">ボタンの種類をあらわす番号</param>
	public void ClickEventTitleScene(int eventType){
		// ----------------------------------------
		// ボタンの情報を取得する
		// ----------------------------------------
		// デバッグの日付ボタン名称
		string[] dayNameList = new string[]{"左 固定", "右 固定", "ランダム　有", "ランダム　無"};
		// デバッグの図鑑名称
		string[] zukanNameList = new string[]{"全ねこ\nキャッチ", "全ねこ\nリリース"};

		// ボタン処理
		switch((TitleEventType)eventType){
		// ----------------
		// まずはメインメニュー
		// ----------------
		case TitleEventType.EVENT_START:
			// A sign type of 0 sends the player to the sign selection scene; any other value needs
			// a heart before the game scene loads.
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_START);
			// スタートボタン
			// 選択している性別によって処理が違う
			if(GlobalData.GetSignType() == 0){		// サインスキップの場合
				// 選択画面を表示する
				MoveScene(GlobalData.GD_SCENE_NUMBER.SIGNSCENE);
			} else {
				// ハートが足りているかをチェックする
				if(GlobalData.CheckHeart()){
					MoveScene(GlobalData.GD_SCENE_NUMBER.GAMESCENE);
				} else {
					// ダイアログメッセージを表示する
					m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.HEART_ZERO, null);
				}
			}
			break;
		case TitleEventType.EVENT_MENU:
			// メニューボタン
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			m_gameMainObject[(int)TitleMainObjectType.MENU_SET].SetActive(true);
			break;
		case TitleEventType.EVENT_NEKO:
			// ねこあつめボタン
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			MoveScene(GlobalData.GD_SCENE_NUMBER.NEKOSCENE);
			break;
		case TitleEventType.EVENT_RECORD:
			// きろくボタン
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			MoveScene(GlobalData.GD_SCENE_NUMBER.RECORDSCENE);
			break;
		case TitleEventType.EVENT_FORTUNE:
			// 今日のうらないボタン
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			MoveScene(GlobalData.GD_SCENE_NUMBER.FORTUNESCENE);
			break;
		case TitleEventType.EVENT_BUY:
			// ハートを購入するボタン
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.BUY_WINDOW, null);
			break;
		// ----------------
		// メニューボタンを押したら開く画面
		// ----------------
		case TitleEventType.EVENT_MENU_CLOSE:
			// とじるボタン
			Debug.Log("EVENT_MENU_CLOSE");
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_CANSEL);
			m_gameMainObject[(int)TitleMainObjectType.MENU_SET].SetActive(false);
			break;
		case TitleEventType.EVENT_MENU_SOUNDON:
		case TitleEventType.EVENT_MENU_SOUNDOFF:
			// サウンドボタン
			// ゲームサウンドフラグを切り替える
			Debug.Log("EVENT_MENU_SOUND");
			// The button swap reads the flag before ChangeStateSound flips it, so the button for
			// the new state is the one shown.
			if(GlobalData.GetSoundFlag()){
				m_gameMainObject[(int)TitleMainObjectType.SOUNDON_BUTTON].SetActive(false);
				m_gameMainObject[(int)TitleMainObjectType.SOUNDOFF_BUTTON].SetActive(true);
			} else {
				m_gameMainObject[(int)TitleMainObjectType.SOUNDON_BUTTON].SetActive(true);
				m_gameMainObject[(int)TitleMainObjectType.SOUNDOFF_BUTTON].SetActive(false);
			}
			// サウンド切り替え
			GlobalData.ChangeStateSound();
			break;
		case TitleEventType.EVENT_MENU_WEBLINK:
			// WEBサイトへ飛ぶ
			// 作者サイトへのリンク
			Application.OpenURL("http://www.gamesite.example/game-list/game0004/");
			break;
		case TitleEventType.EVENT_MENU_ALLDELETE:
			// 全データ削除処理
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			// Nothing is deleted yet; deletion happens in ClickEventDialog when YES is pressed on
			// this confirmation.
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.ALLDELETE_CONFIRM, null);
			break;

		// ----------------
		// バグ修正用ボタン
		// ----------------
		case TitleEventType.EVENT_DEBUG_1:
			// デバッグ画面を表示する
			m_debugObject[(int)DebugObject.DEBUG_SET].SetActive(true);
			// バージョン名を表示する
			m_debugObject[(int)DebugObject.VERSION_TEXT].GetComponent<Text>().text = "Ver:" + GlobalData.VERSION_TEXT;
			// 日付情報を表示する
			m_debugObject[(int)DebugObject.HUSUMA_TEXT].GetComponent<Text>().text = dayNameList[GlobalData.debugHusumaState];
			// 運勢情報を表示する
			int[,] fortune = GlobalData.GetFoFortune();
			// Row 0 of the fortune table holds love, work and money in columns 0 to 2, shown in
			// LOVE_TEXT, WORK_TEXT and MONEY_TEXT.
			for(int n=0; n<3; n++){				// 0～2
				m_debugObject[(int)DebugObject.LOVE_TEXT+n].GetComponent<Text>().text = string.Empty + fortune[0,n];
			}
			// 抽選有り無しの表示を行う
			if(GlobalData.debugNekoLotteryView == false){
				m_debugObject[(int)DebugObject.NEKOLOT_TEXT].GetComponent<Text>().text = "無";
			} else {
				m_debugObject[(int)DebugObject.NEKOLOT_TEXT].GetComponent<Text>().text = "有";
			}
			// 現在のハート持ち数を表示する
			m_debugObject[(int)DebugObject.HEART_TEXT].GetComponent<Text>().text = string.Empty + GlobalData.GetHeartNum();
			// ネコ影有り無しを表示する
			if(GlobalData.debugNekoKageView){
				m_debugObject[(int)DebugObject.NEKOKAGE_TEXT].GetComponent<Text>().text = "影無";
			} else {
				m_debugObject[(int)DebugObject.NEKOKAGE_TEXT].GetComponent<Text>().text = "影有";
			}
			// 取得済み猫数を表示する
			m_debugObject[(int)DebugObject.NEKOGET_TEXT].GetComponent<Text>().text = string.Empty + GlobalData.debugNekoGetNum;
			// 図鑑を更新する
			GlobalData.debugNekoZukanReset = 0;
			// The catch or release choice restarts at "catch all" each time the panel opens.
			m_debugObject[(int)DebugObject.NEKOZUKAN_LABEL].GetComponent<Text>().text = zukanNameList[GlobalData.debugNekoZukanReset];
			break;
		case TitleEventType.EVENT_DEBUG_ALLDELETE:
			GlobalData.DeleteAllData();
			// 初期化
			GlobalData.SetSaveFortuneData(GlobalData.FORTUNE_THIS_MONTH, "0");
			// After deletion both months' fortune data are set to "0", then FirstState and
			// DrawHeart refresh the title screen.
			GlobalData.SetSaveFortuneData(GlobalData.FORTUNE_NEXT_MONTH, "0");
			// タイトルに記載するハートの数字も初期化する必要がある
			FirstState();
			DrawHeart();
			break;
		case TitleEventType.EVENT_DEBUG_CLOSE:
			m_debugObject[(int)DebugObject.DEBUG_SET].SetActive(false);
			break;
		case TitleEventType.EVENT_DEBUG_HUSUMA:
			GlobalData.debugHusumaState += 1;
			// The state cycles through the debug settings and wraps to 0 at MAX, keeping the index
			// inside dayNameList.
			if(GlobalData.debugHusumaState >= (int)GlobalData.DebugHusumaSetting.MAX){
				GlobalData.debugHusumaState = 0;
			}
			m_debugObject[(int)DebugObject.HUSUMA_TEXT].GetComponent<Text>().text = dayNameList[GlobalData.debugHusumaState];
			break;
		case TitleEventType.EVENT_DEBUG_LOVE:
		case TitleEventType.EVENT_DEBUG_WORK:
		case TitleEventType.EVENT_DEBUG_MONEY:
			// 恋愛、仕事、金運のボタン
			// イベントが関しの運勢タイプを取得する
			int debugType = eventType - (int)TitleEventType.EVENT_DEBUG_LOVE;
			// 取得した番号から時用している情報をもってくる
			int[,] debugArray = GlobalData.GetFoFortune();
			// 現在の値を加算する
			debugArray[0, debugType] += 1;
			// 一定値をこえたら１に戻す
			if(debugArray[0, debugType] > 5){
				// Each press steps the value through 1 to 5; a 5 becomes 6 and wraps to 1.
				debugArray[0, debugType] = 1;
			}
			// 変更した情報を新たにセーブする
			GlobalData.SetFoFortune(debugArray);
			// 変更した情報を画面に提示する
			m_debugObject[(int)DebugObject.LOVE_TEXT+debugType].GetComponent<Text>().text = string.Empty + debugArray[0, debugType];
			break;
		case TitleEventType.EVENT_DEBUG_LOTTERYVIEW:
			if(GlobalData.debugNekoLotteryView){
				GlobalData.debugNekoLotteryView = false;
				m_debugObject[(int)DebugObject.NEKOLOT_TEXT].GetComponent<Text>().text = "無";
			} else {
				GlobalData.debugNekoLotteryView = true;
				m_debugObject[(int)DebugObject.NEKOLOT_TEXT].GetComponent<Text>().text = "有";
			}
			break;
		case TitleEventType.EVENT_DEBUG_HEART:
			// +10回復指示しても、ＭＡＸを超えないなら、そのまま足す
			if(GlobalData.CheckAddHeart(10)){
				GlobalData.AddHeartNum(10);
			} else {
				// MAXなら999までかさ増しする
				GlobalData.AddHeartNum(GlobalData.HEART_BUY_MAX - GlobalData.GetHeartNum());
			}
			// ハートのラベルを取得して表示する
			m_debugObject[(int)DebugObject.HEART_TEXT].GetComponent<Text>().text = string.Empty + GlobalData.GetHeartNum();
			// メーターも更新する
			DrawHeart();
			break;
		case TitleEventType.EVENT_DEBUG_HEARTZERO:
			// ハートを0にする
			GlobalData.AddHeartNum(-100000);
			// ハートのラベルを取得して表示する
			m_debugObject[(int)DebugObject.HEART_TEXT].GetComponent<Text>().text = string.Empty + GlobalData.GetHeartNum();
			// メーターも更新する
			DrawHeart();
			break;
		case TitleEventType.EVENT_DEBUG_NEKOKAGE:
			if(GlobalData.debugNekoKageView){
				GlobalData.debugNekoKageView = false;
				m_debugObject[(int)DebugObject.NEKOKAGE_TEXT].GetComponent<Text>().text = "影有";
			} else {
				GlobalData.debugNekoKageView = true;
				m_debugObject[(int)DebugObject.NEKOKAGE_TEXT].GetComponent<Text>().text = "影無";
			}
			break;
		case TitleEventType.EVENT_DEBUG_NEKOGET:
			// ネコスカ画面ですべてのねこを捕まえた証になる猫番号を更新する
			GlobalData.debugNekoGetNum += 1;
			// 規定値を超えたらリセットする
			if(GlobalData.debugNekoGetNum>GlobalData.GET_ALREADYCAT_MAX){
				// The count steps up and wraps to 1 after GET_ALREADYCAT_MAX.
				GlobalData.debugNekoGetNum = 1;
			}
			// 画面にも反映させる
			m_debugObject[(int)DebugObject.NEKOGET_TEXT].GetComponent<Text>().text = string.Empty + GlobalData.debugNekoGetNum;
			break;
		case TitleEventType.EVENT_DEBUG_ZUKAN:
			// 今の状態のままデバッグを行う
			GlobalData.DebugNekoZukan(GlobalData.debugNekoZukanReset);
			// 次の値を準備する
			GlobalData.debugNekoZukanReset = ((GlobalData.debugNekoZukanReset + 1) % 2);
			// 図鑑を更新する
			m_debugObject[(int)DebugObject.NEKOZUKAN_LABEL].GetComponent<Text>().text = zukanNameList[GlobalData.debugNekoZukanReset];
			// The label shows the action the next press will run, which alternates between 0 and
			// 1.
			break;
		}
	}
	
	/// <summary>
	/// ダイアログ毎のイベント処理
	/// </summary>
	public void ClickEventDialog(){
		// ダイアログが表示されているかどうかの取得して
		// 何かしらの表示が行われていたら続行
		if(m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag()==DialogBox.DialogType.MESSAGE_NON){
			// Without an open dialog no button can have been pressed, so nothing is read or reset.
			return;
		}
		
		// ボタンに関する取得して
		DialogBox.DialogButtonType buttonType = m_dialogBox.GetComponent<DialogBox>().GetButtonTypeFlag();
		// ボタンタイプを初期化する
		m_dialogBox.GetComponent<DialogBox>().SetButtonTypeFlag(DialogBox.DialogButtonType.EVENT_NON);
		int bType;
		string productID;

		// The pressed button was read and the stored value reset to EVENT_NON before this switch,
		// so each press is handled in one frame only.
		switch(buttonType){
		case DialogBox.DialogButtonType.EVENT_NON:
			// 何もしない
			break;
		case DialogBox.DialogButtonType.EVENT_OK:
			// OK
			// 動画再生後のハート増加の場合には、ハート描画も同時に行う
			if(m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag()==DialogBox.DialogType.HEART_GET){
				// After an ad or purchase reward the new hearts appear on the meter when the
				// player presses OK.
				DrawHeart();
			} else if(m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag()==DialogBox.DialogType.NTCTIMER_ERROR){
				// NTC警告が処理中であるなら、NTCサーバー経由での起動日時を取得する。
				if(!checkNtcFlag){
					// システム標準時は、間違っている可能性がある。
					// そのため、NTCサーバーを経由した時間を取得する
					// このあと時間が0.3秒以上ずれたらシステム判定を行う
					// 通信待ち中
					m_gameMainObject[(int)TitleMainObjectType.NOT_TOUCH_IMAGE].SetActive(true);
					// From here Update compares the clock with counterTime and rechecks once it
					// has moved 0.3 seconds; the overlay blocks touches until then.
					checkNtcFlag = true;
					counterTime = GlobalData.GetNowTimeDateTime();
				}
			}
			// Every OK press closes the dialog, whatever the dialog type.
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
			break;
		case DialogBox.DialogButtonType.EVENT_YES:
			// YES
			// 全データの削除する前の警告処理かどうかを確認して、
			// 本当に削除する
			if(m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag()==DialogBox.DialogType.ALLDELETE_CONFIRM){
				// After deleting, the screen is reset and the completion message replaces the
				// confirmation; YES on any other dialog type does nothing.
				GlobalData.DeleteAllData();
				FirstState();
				DrawHeart();
				m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.ALLDELETE_COMPLETE, null);
			}
			break;
		case DialogBox.DialogButtonType.EVENT_CLOSE:
			// 選択キャンセルボタン
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
			break;
		case DialogBox.DialogButtonType.EVENT_HEARTMOVIE:
			// 動画広告再生
			// UnityADSを起動する
			PlayAdMovie();
			break;
		case DialogBox.DialogButtonType.EVENT_BUY1:
		case DialogBox.DialogButtonType.EVENT_BUY2:
		case DialogBox.DialogButtonType.EVENT_BUY3:
		case DialogBox.DialogButtonType.EVENT_BUY4:
			// EVENT_BUY1～4
			bType = (int)buttonType - (int)DialogBox.DialogButtonType.EVENT_BUY1;
			productID = StoreSetting.GetStoreItemId(bType);
			Debug.Log("bType:" + buttonType + "   itemID:" + productID);
			// 選択したボタンによって購入する商品を決定する
			m_storeManager.GetComponent<StoreManager>().PurchaseProduct(productID);
			break;
		}
	}
	
	/// <summary>
	/// タイトルシーンでの最初の見え方。
	/// </summary>
	private void FirstState(){
		// Only the sign-skip state changes anything here; the buttons are never re-shown by this
		// method.
		if(GlobalData.GetSignType() == 0) {		// サインスキップ状態なら全ボタンが表示されない
			m_gameMainObject[(int)TitleMainObjectType.FORTUNE_BUTTON].SetActive(false);
			m_gameMainObject[(int)TitleMainObjectType.NEKO_BUTTON].SetActive(false);
			m_gameMainObject[(int)TitleMainObjectType.RECORD_BUTTON].SetActive(false);
			m_gameMainObject[(int)TitleMainObjectType.MENU_BUTTON].SetActive(false);
			m_gameMainObject[(int)TitleMainObjectType.BUY_BUTTON].SetActive(false);
			m_gameMainObject[(int)TitleMainObjectType.NEWMARK].SetActive(false);
			m_gameMainObject[(int)TitleMainObjectType.MENU_SET].SetActive(false);
		}
	}
	
	/// <summary>
	/// タイトルシーン起動時の状態設定
	/// </summary>
	private void InitTitleState(){
		// 連勝数が残っているなら連勝結果をクリアする
		if(GlobalData.GetGmSuccessionWin() > 0){
			// A remaining win streak is closed before the daily data is updated.
			GlobalData.EndSuccessGame();
		}

		// 連勝フラグの更新を行う
		GlobalData.UpdateDailyData();
		
		// 運勢情報を読み込みできていなかったら警告ダイアログを出す
		if(!GlobalData.GetFortuneReadFlag()){
			// ダイアログメッセージを表示する
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.LOAD_ERROR, null);
		} else {
			// 今日ちゃんと準備出来てたら、新標用NEWの表示を行う
			System.DateTime nowDate = GlobalData.GetNowTimeDateTime();
			System.DateTime checkDate = GlobalData.GetSaveCheckFortuneDate();
			// Only the year, month and day are compared, so the NEW mark appears when the saved
			// check date is not today, whatever the time of day.
			if(!((nowDate.Year==checkDate.Year)&&(nowDate.Month==checkDate.Month)&&(nowDate.Day==checkDate.Day))){
				// 新標を表示
				m_gameMainObject[(int)TitleMainObjectType.NEWMARK].SetActive(true);
			}
		}
		
		// ハートの前処理を行う
		GlobalData.ReloadRecoveryTime();

		// ハートを描画する
		DrawHeart();
		
		// 表示切り替え用を非表示にさせる
		m_gameMainObject[(int)TitleMainObjectType.NOT_TOUCH_IMAGE].SetActive(false); 
		// 各種初期化
		FirstState();
	}
	
	/// <summary>
	/// ハートの描画を行う
	/// </summary>
	private void DrawHeart(){
		// drawHeartNum counts the lit hearts so Update can tell when recovery has outrun the
		// meter.
		drawHeartNum = 0;
		// Each of the DEFAULT_DRAWHEART slots is set lit or unlit; with 3 hearts and 10 slots,
		// HEART1 to HEART3 are lit, the rest unlit, and drawHeartNum ends at 3.
		for(int n=0; n<GlobalData.DEFAULT_DRAWHEART; n++){
			// 規定数に合わせて、ハートの描画を行う
			if(n < GlobalData.GetHeartNum()){
				m_gameMainObject[(int)TitleMainObjectType.HEART1 + n].GetComponent<Image>().sprite = m_spriteList[HEART_ON];
				// ハートを画面に何個反映させたかを数えてく
				drawHeartNum ++;
			} else {
				m_gameMainObject[(int)TitleMainObjectType.HEART1 + n].GetComponent<Image>().sprite = m_spriteList[HEART_OFF];
			}
		}
		
		// ハートの10越えて増えた分を獲得して
		int plusHeart = GlobalData.GetHeartNum()-GlobalData.DEFAULT_HEARTNUM;
		// The text stays empty unless the count is above DEFAULT_HEARTNUM; with 15 hearts and a
		// DEFAULT_HEARTNUM of 10, plusHeart is 5 and the text reads (+5).
		string heartString = string.Empty;
		// ハートが１０を超えている数量が、ある場合に、ハートの後に追加数を表示する
		if(plusHeart>0){
			// 追加数が999を超えていた場合は999に抑える
			if(plusHeart > 999){
				// Above 999 the text stays at (+999), whatever the real count.
				plusHeart = 999;
			}
			heartString = "(+" + plusHeart + ")";
		}
		// 10を超えた数量を表示する
		m_gameMainObject[(int)TitleMainObjectType.HEART_TEXT].GetComponent<Text>().text = heartString;
	}
	
	/// <summary>
	/// オブジェクトの位置調整
	/// </summary>
	public void SetDisplayUIPosition(){
		// 座布団の表示調整を行う
		SetZabutonPosition();
		
		// Canvasの画面サイズ補正
		Vector3 menuPos = MENUBUTTON_POSITION;
		// These are copies of the static positions, so the adjustments below never change the
		// constants.
		Vector3 credit = CREDIT_POSITION;
		// このままだと、縦長の画面に置いて、メニューボタンがぎりぎりよけ。。マジックナンバーで解決します。
		if(GlobalData.CheckCanvasHWSizeFlag(1.49f)){
			// メニューボタンの位置を調整
			menuPos.y = -280;
			// クレジットも、ちょっとずらします。
			credit.y += 60; 
		}
		// メニューボタンの位置情報を設定しなおす
		m_gameMainObject[(int)TitleMainObjectType.MENU_BUTTON].transform.localPosition = menuPos;
		// クレジットの位置情報を設定しなおす
		m_gameMainObject[(int)TitleMainObjectType.CREDIT].transform.localPosition = credit;
	}
	
	/// <summary>
	/// 座布団の表示位置調整用
	/// </summary>
	public void SetZabutonPosition(){
		// 設定の作業用位置調整を行う
		Vector3 zabutonPos = ZABUTON_POSITION;
		// このままだと、縦長の画面に置いて、座布団がぎりぎりよけ。。
		// ので、その解決のマジックナンバー
		if(GlobalData.CheckCanvasHWSizeFlag(1.4f)){
			// When the canvas height-to-width ratio check passes at 1.4, the cushion moves up 50
			// units.
			zabutonPos.y += 50;
		}
		// 座布団位置の設定を行う
		m_gameMainObject[(int)TitleMainObjectType.ZABUTON].transform.localScale = new Vector3(ZABUTON_SCALE, ZABUTON_SCALE, 1f);
		// The cushion and its shadow get the same scale and position so the shadow stays under it.
		m_gameMainObject[(int)TitleMainObjectType.ZABUTON_KAGE].transform.localScale = new Vector3(ZABUTON_SCALE, ZABUTON_SCALE, 1f);
		m_gameMainObject[(int)TitleMainObjectType.ZABUTON].transform.localPosition = zabutonPos;
		m_gameMainObject[(int)TitleMainObjectType.ZABUTON_KAGE].transform.localPosition = zabutonPos;
	}
	
	/// <summary>
	/// NTC経由の時刻と端末内とであきらかに違う場合に
	/// ダイアログを表示する
	/// </summary>
	private void CheckSystemDateError(){
		// 通信待ち中
		m_gameMainObject[(int)TitleMainObjectType.NOT_TOUCH_IMAGE].SetActive(true);

		// ＮＴＣ時間を取得して、必要な情報を更新する。
		GlobalData.CheckSystemNTCTime();
		// When the error flag is false, the warning dialog opens and counterTime is stamped; when
		// it is true, the title setup runs.
		if(!GlobalData.GetSystemTimeErrorFlag()){
			// ダイアログ表示で警告をだす
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.NTCTIMER_ERROR, null);
			// 保存する時間の初期値格納
			counterTime = GlobalData.GetNowTimeDateTime();
		} else {
			// 立っていたエラー状態を解除させる
			InitTitleState();
		}
		
		// 通信待ちマークなどを非表示 にする
		m_gameMainObject[(int)TitleMainObjectType.NOT_TOUCH_IMAGE].SetActive(false);
		// 検出が重複しないようにフラグを下ろす
		GlobalData.SetSystemNtcCheckFlag(false);
		// Both the pending check and the local wait are cleared so the same check is not run
		// again.
		checkNtcFlag = false;
	}
	
	/// <summary>
	/// ＵｎｉｔｙＡＤＳの動画再生処理を行う
	/// </summary>
	public void PlayAdMovie(){
		// 動画が再生可能かどうか
		if(SingletonMonoBehaviour<UnityAdsObject>.Instance.CanPlay()){
			// ハート情報を更新するので、時間で無料回数を獲得できる部分を一時停止させる
			GlobalData.SetSystemTimeErrorFlag(false);
			// Play()を呼んだあとに、結果として呼び出してもらいたいメソッドを登録する
			SingletonMonoBehaviour<UnityAdsObject>.Instance.Play(this.OnFinished, this.OnFailed, this.OnSkipped);
		} else {
			// ダイアログメッセージを表示する
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.UNITYADS_ERROR, null);
		}
	}
	
	/// <summary>
	/// 動画再生の成功後の結果処理
	/// </summary>
	private void OnFinished(){
		// Reward path: the watch time is saved, UNITYADS_ADDHEART hearts are added, and the dialog
		// shows the value AddHeartNum returned.
		Debug.Log("完了");
		Debug.Log("GameScene OnFinished()");
		// 動画を見た時間を保存する
		GlobalData.SetUnityAdsMoviePlayTime(GlobalData.GetNowTimeDateTime());
		// とりあえず加算する前のハート数を0で初期化しておく
		int num = 0;
		// ハートを指定数追加する。
		num = GlobalData.AddHeartNum(GlobalData.UNITYADS_ADDHEART);
		// The meter is not redrawn here; that happens when OK is pressed on this HEART_GET dialog.
		m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.HEART_GET, new string[]{num.ToString()});
		// システム時刻が正しいかどうかの判定してからハート更新後のデータを反映する
		GlobalData.CheckSystemTimer();
	}
	
	/// <summary>
	/// 動画再生失敗後の結果処理
	/// </summary>
	private void OnFailed(){
		// Time-based recovery was paused in PlayAdMovie; each result handler calls
		// CheckSystemTimer before the updated heart data is used.
		Debug.Log("失敗");
		m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.UNITYADS_ERROR, null);
		// システム時刻が正しいかどうかの判定してからハート更新後のデータを反映する
		GlobalData.CheckSystemTimer();
	}

	/// <summary>
	/// 動画再生キャンセル後の結果処理
	/// </summary>
	private void OnSkipped(){
		Debug.Log("キャンセル");
		// 動画を見た時間を保存する
		GlobalData.SetUnityAdsMoviePlayTime(GlobalData.GetNowTimeDateTime());
		// A skipped ad still saves the watch time but adds no hearts.
		m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.UNITYADS_SKIP, null);
		// システム時刻が正しいかどうかの判定してからハート更新後のデータを反映する
		GlobalData.CheckSystemTimer();
	}

	/// <summary>
	/// 課金完了後に呼ばれます
	/// </summary>
	public void PurchaseCallback(string error){
		// A null error means the purchase succeeded, and the item is consumed before any hearts
		// are given.
		Debug.Log("TitleScene PurchaseCallback() " + error);
		if(error == null){
			string product_id = m_storeManager.GetComponent<StoreManager>().Product_id;
			// 購入したアイテムを消費する
			m_storeManager.GetComponent<StoreManager>().ConsumeProduct(product_id);
		} else if(error.IndexOf("Item Already Owned") != -1){
			// When the store says the item is already owned, the unconsumed purchases are queried
			// and consumed in UnconsumeProductCallback.
			string product_id = m_storeManager.GetComponent<StoreManager>().Product_id;
			m_storeManager.GetComponent<StoreManager>().GetUnConsumeProduct(product_id, UnconsumeProductCallback);
		} else {
			// Any other purchase error only shows the error dialog; no hearts change.
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.ITEM_BUY_ERROR, null);
		}
	}

	/// <summary>
	/// ストアの初期化が完了したら呼ばれます
	/// </summary>
	public void InitializeComplete(string error){
	}

	/// <summary>
	/// 消費アイテムの消費完了後に呼ばれます
	/// </summary>
	public void ConsumeCallback(string error){
		// ハートを加算する
		if(error == null){
			int num = 0;
			string product_id = m_storeManager.GetComponent<StoreManager>().Product_id;
			// The purchased product ID is mapped back to its index, and BuyItemNum at index + 1
			// gives the heart amount.
			int id = StoreSetting.GetStoreItemIdNum(product_id);
			num = GlobalData.AddHeartNum(GlobalData.BuyItemNum[id + 1]);			
			// The dialog shows the value AddHeartNum returned; the meter redraws when OK is
			// pressed.
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.HEART_GET, new string[]{num.ToString()});
		} else {
			m_dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.ITEM_BUY_ERROR, null);
		}
	}

	/// <summary>
	/// 消費していない課金アイテムの取得完了後に呼ばれます
	/// </summary>
	public void UnconsumeProductCallback(string[] orderIdList){
		// A null list means the inventory query failed and nothing is consumed; an empty list
		// still leads to a consume call.
		if(orderIdList != null){
			for(int i = 0; i < orderIdList.Length; ++i){
				Debug.Log("orderId[" + i + "]" + orderIdList[i]);
			}
			
			string product_id = m_storeManager.GetComponent<StoreManager>().Product_id;
			// The order IDs are only logged; consumption uses the stored Product_id, and its
			// success returns through ConsumeCallback, which adds hearts.
			m_storeManager.GetComponent<StoreManager>().ConsumeProduct(product_id);
		}
	}
	
}
