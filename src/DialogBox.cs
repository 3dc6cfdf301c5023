/*
 * Drives one reusable popup dialog in a Unity UI. A fixed set of child objects (two windows, three
 * text fields, buttons, a buy panel, a cat image and a digit sprite) is shown, placed and filled
 * according to the requested DialogType. SetDialogMessage picks the message text and a frame
 * layout, SetDialogType lays that frame out, and SetRewardDialog builds the reward variant itself.
 * Button clicks arrive through listeners wired once in DialogInit and go to ClickEventDialogBtn,
 * which switches to another dialog, quits the app, or stores the press in ButtonTypeFlag, where
 * GetButtonTypeFlag exposes it. DialogTypeFlag is the shared state: click handling and the
 * per-frame Update both branch on it, and Update keeps countdown texts live while the heart-zero
 * or movie-limit dialog is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DialogBox : MonoBehaviour {

	//=============================================================================
	//Member
	//=============================================================================

	//enum==========================================================================
	public enum DialogObjectType {
		/// <summary>
		/// Each value is an index into m_dialogObject, so the inspector array must list its objects
		/// in this order and hold at least DIALOG_OBJECT_MAX (14) entries. AllUnVisible also relies
		/// on this order, because it moves every entry from CLOSE_BUTTON onward off-screen.
		/// </summary>
		WINDOW1 = 0,
		WINDOW2,				//1
		TEXT1,					//2
		TEXT2,					//3
		TEXT3,
		CLOSE_BUTTON,			//5
		OK_BUTTON,				//6
		YES_BUTTON,				//7
		HEARTBUY_BUTTON,		//8
		HEARTMOVIE_BUTTON,		//9
		HEART_SET,
		BUY_SET,
		CAT_SPRITE,
		FONT_SPRITE,
		DIALOG_OBJECT_MAX
	}

	/// <summary>
	/// Identifies which dialog is showing. It is stored in DialogTypeFlag and decides how
	/// SetDialogMessage lays the dialog out and how ClickEventDialogBtn and Update react.
	/// MESSAGE_NON means nothing is set. SetDialogMessage has no case for MESSAGE_NON,
	/// REWARD_WINDOW or DEVICE_ERROR, so for those values it only stores the flag.
	/// </summary>
	public enum DialogType {
		MESSAGE_NON = 0,		//未定義時
		SIGN_CONFIRM,			//サイン設定確認時
		ALLDELETE_CONFIRM,		//全削除の確認時
		ALLDELETE_COMPLETE,		//全削除完了時

		TUTOLIAL_WINDOW,		//チュートリアル説明時

		REWARD_WINDOW,			//報酬獲得時

		HEART_ZERO,				//残ハート０の確認時
		HEART_GET,				//動画ボタンでのハート獲得時
		HEART_OVER,				//最大ハート超過時

		BUY_WINDOW,				//ハート購入画面時

		UNITYADS_ERROR,			//動画表示エラー時
		UNITYADS_SKIP,			//動画アダルト設定等の途中スキップ時
		UNITYADS_EMPTY_PLAYTIME,//動画再生回数が０時
		UNITYADS_RECOVER_PLAYTIME,//追加回数回復時

		LOAD_ERROR,				//ロードエラー発生時

		ITEM_BUY_ERROR,			//商品購入失敗
		ITEM_BUY_CANSEL,		//商品購入中止

		IOS_STORE_ERROR,		//ios課金処理 出来ない端末だった時

		APPLI_QUIT,						//アプリを終了する

		NTCTIMER_ERROR,
		DEVICE_ERROR
	}

	/// <summary>
	/// Frame layouts used by SetDialogType. WINDOW1_YES is window 1 with yes and close buttons.
	/// WINDOW2_OK is window 2 with only OK. WINDOW2_ERROR is a squashed window 2 with only close.
	/// HEART_ZERO is the out-of-hearts layout with buy and movie buttons. BUY_FIRST is the heart
	/// shop panel.
	/// </summary>
	public enum DialogWakuType {
		MESSAGE_NON = 0,		//未定義時
		WINDOW1_YES,			//座布団タイプ
		WINDOW2_OK,				//ハートタイプ
		WINDOW2_ERROR,			//エラーハートタイプ
		HEART_ZERO,				//ハートゼロタイプ
		BUY_FIRST,
	}

	/// <summary>
	/// The button that was pressed, held in ButtonTypeFlag. EVENT_BUY1 to EVENT_BUY4 must stay
	/// consecutive: DialogInit builds them as EVENT_BUY1 + i, and ClickEventDialogBtn turns them
	/// back into a 1-based item number by subtraction.
	/// </summary>
	public enum DialogButtonType {
		EVENT_NON = 0,			//未定義時
		EVENT_OK,				//OKボタン
		EVENT_YES,				//はいボタン
		EVENT_CLOSE,			//バツボタン
		EVENT_HEARTBUY,			//ハート購入ボタン
		EVENT_HEARTMOVIE,		//動画再生ボタン
		EVENT_BUY1,				//購入ボタン
		EVENT_BUY2,
		EVENT_BUY3,
		EVENT_BUY4,
	}

	/// <summary>
	/// Indexes into m_buyWindowObject. The HEART_TEXT, PRICE_BUTTON and BTN_TEXT groups are each
	/// reached as their first member plus an item offset, so each group must stay contiguous and in
	/// item order.
	/// </summary>
	public enum BuyWindowObject{
		HEART_NUM = 0,
		HEART_TEXT1,
		HEART_TEXT2,
		HEART_TEXT3,
		HEART_TEXT4,
		PRICE_BUTTON1,
		PRICE_BUTTON2,
		PRICE_BUTTON3,
		PRICE_BUTTON4,
		BTN_TEXT1,
		BTN_TEXT2,
		BTN_TEXT3,
		BTN_TEXT4,
	}

	/// <summary>
	/// Index into MessageString: each value is cast to int and used as the array position, so
	/// MessageString entries must stay in exactly this order. TUTORIAL_MESSAGE01 to 06 must also
	/// sit at 1 to 6, because SetDialogMessage computes them as a step number plus one. Strings
	/// containing &lt;A&gt; get that placeholder filled by GlobalData.ReplaceString.
	/// </summary>
	private enum MessageType {
		MESSAGE_NON = 0,					//非表示用
		TUTORIAL_MESSAGE01,					//チュートリアル用
		TUTORIAL_MESSAGE02,
		TUTORIAL_MESSAGE03,
		TUTORIAL_MESSAGE04,
		TUTORIAL_MESSAGE05,
		TUTORIAL_MESSAGE06,
		TUTORIAL_MESSAGE02_OUT,
		TUTORIAL_MESSAGE04_OUT,
		SIGN_CONFIRM,						//サインの有無の確認
		ALLDELETE_CONFIRM,					//全削除の確認
		ALLDELETE_COMPLETE,					//全削除完了
		HEART_ZERO,							//ハート残数がゼロの場合
		HEART_RECOVERY,						//ハート回復まで
		HEART_GET,							//ハート獲得時
		HEART_OVER,							//ハート数超過時
		HEART_REMAINNUM,					//ハート残数
		UNITYADS_ERROR,						//動画表示エラー
		UNITYADS_SKIP,						//動画スキップ
		UNITYADS_EMPTY_PLAYTIME,			//動画再生回数が０時
		UNITYADS_RECOVER_PLAYTIME,			//動画再生回数復活
		LOAD_ERROR,							//ロードエラー発生時
		ITEM_BUY_ERROR,						//ハート購入失敗
		ITEM_BUY_CANSEL,					//ハート購入中止
		APPLI_QUIT,							//アプリを終了する
		IOS_STORE_ERROR,					//ios課金処理 出来ない端末だった時
		NTCTIMER_ERROR,
		DIALOG_MAX
	}

	//Array=========================================================================
	public GameObject[] m_dialogObject;
	/// <summary>
	/// Filled in the inspector; m_dialogObject is indexed by DialogObjectType and this array by
	/// BuyWindowObject.
	/// </summary>
	public GameObject[] m_buyWindowObject;

	//Field==========================================================================
	private readonly Vector3 DEFAULT_GAMEOBJECT_POSITION = new Vector3 ( 0 , 100 , 0 );
	/// <summary>
	/// Local positions used when laying out the dialog. The whole box moves to
	/// DEFAULT_GAMEOBJECT_POSITION when shown and to x = 2000 when hidden. Children are placed
	/// relative to the box, and hidden children from CLOSE_BUTTON onward sit at x = 1000.
	/// </summary>
	private readonly Vector3 DEFAULT_WINDOW1_POSITION = new Vector3 ( 0 , 50 , 0 );
	private readonly Vector3 DEFAULT_TEXT1_POSITION = new Vector3( 0 , 50 , 0 );
	private readonly Vector3 DEFAULT_CENTER_BUTTON_POSITION = new Vector3(0, -160, 0);
	private readonly Vector3 DEFAULT_CLOSE_BUTTON_POSITION = new Vector3(250, 288, 0);
	private readonly Vector3 DEFAULT_BUY_SET_POSITION = new Vector3(0, 115, 0);
	private readonly Vector3 DEFAULT_HEARTBUY_POSITION = new Vector3(0, 60, 0);
	private readonly Vector3 DEFAULT_HEARTMOVIE_POSITION = new Vector3(0, -80, 0);
	private readonly Vector3 DEFAULT_HEARTSET_POSITION = new Vector3(0, 0, 0);
	private readonly Vector3 HEARTZERO_TEXT_POSITION2 = new Vector3(0f, 130f, 0f);
	private readonly Vector3 HEARTZERO_TEXT_POSITION1 = new Vector3(0f, 20f, 0f);
	
	/// <summary>
	/// The current dialog kind. ClickEventDialogBtn and Update branch on it, and SetDialogType
	/// reads it to decide whether to clear the previous layout, so it must be set before that call.
	/// </summary>
	private DialogType DialogTypeFlag;
	/// <summary>
	/// The last button press recorded for the current dialog. It is EVENT_NON until a press is
	/// stored, and it is reset to EVENT_NON whenever a new message or reward dialog is shown or
	/// CloseDialog runs.
	/// </summary>
	private DialogButtonType ButtonTypeFlag;
	/// <summary>
	/// The reward kind passed to the most recent SetRewardDialog call.
	/// </summary>
	private GlobalData.RewardType RewardTypeFlag;

	private DialogType lastDialogType;

	/// <summary>
	/// Set once DialogInit has wired the button listeners. Without it, a second DialogInit call
	/// would add every listener again, and one press would then run ClickEventDialogBtn twice.
	/// </summary>
	private bool initFlag = false;

	//表示するメッセージ
	public readonly string[] MessageString = new string[] {
		string.Empty ,
		//F=============================================================
		//チュートリアル
		//F=============================================================
		"左右どちらかのふすまを\n選んでください。\n当たる確率は" + "2分の1" + "！" ,
		"今回は特別に正解を\nお教えします。\n左のふすままで座布団を\nドラッグしてください。" ,
		"正解するとねこが\n落ちてきます。\n運勢の良い日は、\n新しいねこに出会えるかも\nしれませんよ。" ,
		"次は右のふすまが正解です。\n右のふすままで座布団を\nドラッグしてください。" ,
		"連続して座布団を\n積重ねたらラッキー！\nその日は良いことが起こりそう。\nいろんなねこを\n探し当ててくださいね。" ,
		"練習はここまで。\n積重ね記録を伸ばすには\nとにかく数をこなすこと。\nどんどんプレイしましょう。" ,
		"今回は左のふすまを\n選んでください。",
		"今回は右のふすまを\n選んでください。",
		//F=============================================================
		//セーブ関係
		//F=============================================================
		"<A>でよろしいですか？" ,
		"これまでにプレイしたゲームの\n全データを消去します。\n購入したハートも\nリセットされます。\n本当によろしいですか？" ,
		"全データを消去しました。" ,
		//F=============================================================
		//ハート関係
		//F=============================================================
		"ハートがなくなりました。" ,
		"ハート回復まで " + "<A>" ,
		"ハートを" + "<A>" + "個獲得しました。" ,
		"<A>" + "個を超えるハートを\n所有することはできません。" ,
		"残りハート数：" + "<A>" ,
		//F=============================================================
		//動画関係
		//F=============================================================
		"動画の再生に失敗しました" ,
		"動画が最後まで\n再生されなかったため、\nハート数は増えません。" ,
		"現在動画を視聴することは\n" + "できません。\n" + "視聴できる回数は\n24時間で最大" + GlobalData.UNITYADS_HINT_SIZE + "回です。\n" + "回復まで " + "<A>" ,
		"動画再生が可能になりました。" ,
		//F=============================================================
		//アプリ動作関係
		//F=============================================================
		"読み込みに失敗しました" ,
		"購入に失敗しました。" ,
		"購入をキャンセルしました。" ,
		"アプリを終了しますか？" ,
		"<A>" ,//iosStore通信エラー文
		"時刻を合わせてください。" ,
		"お使いの機種には対応していません。" ,
	};

	//報酬内容表示
	public readonly string[,] RewardString = new string[ (int)GlobalData.RewardType.REWARD_MAX , 3 ] {
		{ string.Empty , "<A>ゲーム連続" , "達成" },
		{ "総プレイ回数が" , "<A>回" , "に到達！" },
		{ "最高連勝記録を更新！" , string.Empty , string.Empty },
		{ "1ゲームでの\n積重ね高さの記録を更新！" , "<A>" , "cm!" },
		{ "1ゲームでの\n総獲得コインの記録を更新！" , "<A>" , "にゃん両！" },
		{ "<A>に\n初めて出会った！" , string.Empty , string.Empty },
	};

	//=============================================================================
	//Private, protected method
	//=============================================================================

	//すべてのオブジェクトを無表示
	private void AllUnVisible () {
		// Hides the dialog without destroying anything. Every child except FONT_SPRITE is
		// deactivated, every child from CLOSE_BUTTON onward is moved to x = 1000, all scales
		// return to 1, TEXT1 and TEXT2 styles are reset, and the box moves to x = 2000.
		// FONT_SPRITE keeps its active state and is only moved away. Both flags are left
		// unchanged; CloseDialog resets them.
		Debug.Log ( "AllUnVisible()" );
		for ( int i = 0 ; i < (int)DialogObjectType.DIALOG_OBJECT_MAX ; i++ ) {
			if(i!=(int)DialogObjectType.FONT_SPRITE)m_dialogObject[i].SetActive ( false );
			if(i>=(int)DialogObjectType.CLOSE_BUTTON)m_dialogObject[i].transform.localPosition = new Vector3(1000f,0f,0f);
			m_dialogObject[i].transform.localScale = new Vector3(1,1,1);
		}
		// TEXT3's style is not reset here; SetDialogType resets all three text styles when the
		// next message dialog is shown.
		SetDefaultText1();	//フォントを元に戻す
		SetDefaultText2();
		gameObject.transform.localPosition = new Vector3(2000f,0f,0f);
	}

	//=============================================================================
	//PUblic method
	//=============================================================================
	//UIの初期化
	public void DialogInit () {
		// The box is activated on every call, but the rest of the method runs only once per
		// instance, guarded by initFlag.
		gameObject.SetActive ( true );
		if ( initFlag ) return;
		DialogTypeFlag = DialogType.MESSAGE_NON;
		ButtonTypeFlag = DialogButtonType.EVENT_NON;
	
		// Each listener forwards a fixed DialogButtonType to ClickEventDialogBtn.
		m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].GetComponent<Button>().onClick.AddListener ( () => { ClickEventDialogBtn( DialogButtonType.EVENT_CLOSE ); } );
		m_dialogObject[(int)DialogObjectType.YES_BUTTON].GetComponent<Button>().onClick.AddListener ( () => { ClickEventDialogBtn( DialogButtonType.EVENT_YES ); } );
		m_dialogObject[(int)DialogObjectType.OK_BUTTON].GetComponent<Button>().onClick.AddListener ( () => { ClickEventDialogBtn( DialogButtonType.EVENT_OK ); } );

		m_dialogObject[(int)DialogObjectType.HEARTBUY_BUTTON].GetComponent<Button>().onClick.AddListener ( () => { ClickEventDialogBtn( DialogButtonType.EVENT_HEARTBUY); } );
		m_dialogObject[(int)DialogObjectType.HEARTMOVIE_BUTTON].GetComponent<Button>().onClick.AddListener ( () => { ClickEventDialogBtn( DialogButtonType.EVENT_HEARTMOVIE); } );

		// Wires one price button per entry of GlobalData.BuyItemNum. Button i reports EVENT_BUY1 +
		// i, so i = 2 gives EVENT_BUY3.
		for ( int i = 0 ; i < GlobalData.BuyItemNum.Length ; i++ ) {
			// eventNum is a fresh local on each iteration, so each lambda captures its own value.
			// Capturing i directly would make every button report the value i holds after the loop
			// ends.
			int eventNum = (int)DialogButtonType.EVENT_BUY1 + i;
			m_buyWindowObject[(int)BuyWindowObject.PRICE_BUTTON1+i].GetComponent<Button>().onClick.AddListener ( () => { ClickEventDialogBtn( (DialogButtonType)eventNum ); } );
		}

		// Initialisation ends with everything hidden and off-screen.
		AllUnVisible();
		initFlag = true;
	}

	//=============================================================================
	//ダイアログの種類判定用フラグの変更・取得
	//=============================================================================
	public void SetDialogTypeFlag ( DialogType num ) {
		// Changes only how clicks and Update interpret the current dialog, not what is drawn.
		DialogTypeFlag = num;
	}
	public DialogType GetDialogTypeFlag ( ) {
		return DialogTypeFlag;
	}
	//=============================================================================
	//プッシュしたボタン種類フラグの変更・取得
	//=============================================================================
	public void SetButtonTypeFlag ( DialogButtonType num ) {
		ButtonTypeFlag = num;
	}
	public DialogButtonType GetButtonTypeFlag ( ) {
		return ButtonTypeFlag;
	}

	//=============================================================================
	//ダイアログを閉じる
	//=============================================================================
	public void CloseDialog () {
		// Unlike AllUnVisible alone, this also clears both flags. Update then stops refreshing
		// countdowns, and GetButtonTypeFlag reports EVENT_NON.
		AllUnVisible();
		DialogTypeFlag = DialogType.MESSAGE_NON;
		ButtonTypeFlag = DialogButtonType.EVENT_NON;
	}

	//ボタン押した時の処理
	public void ClickEventDialogBtn ( DialogButtonType type ) {

		// Handles every dialog button. Most cases store the press in ButtonTypeFlag and leave the
		// dialog on screen. Some switch straight to another dialog instead; SetDialogMessage then
		// resets ButtonTypeFlag to EVENT_NON, so that press is not recorded.
		switch ( type ) {
		case DialogButtonType.EVENT_OK:
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			// OK on the HEART_OVER dialog returns to the shop (BUY_WINDOW) instead of recording
			// the press.
			if(DialogTypeFlag == DialogType.HEART_OVER){
				SetDialogMessage(DialogType.BUY_WINDOW);
			}else{
				ButtonTypeFlag = type;
			}
			break;
		case DialogButtonType.EVENT_YES:
			ButtonTypeFlag = type;
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			// Only APPLI_QUIT acts here; for every other dialog, storing EVENT_YES is the whole
			// effect.
			switch(DialogTypeFlag){
			case DialogType.APPLI_QUIT:
				Application.Quit();
				break;
			}
			break;
		case DialogButtonType.EVENT_CLOSE:
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_CANSEL);
			ButtonTypeFlag = type;
			//閉じるボタンの場合、メッセージによって挙動を変える
			switch(DialogTypeFlag){
				// SIGN_CONFIRM is only hidden: DialogTypeFlag stays SIGN_CONFIRM and
				// ButtonTypeFlag keeps EVENT_CLOSE. BUY_WINDOW is fully closed, which resets
				// ButtonTypeFlag to EVENT_NON. Other dialogs stay visible with EVENT_CLOSE
				// recorded.
				case DialogType.SIGN_CONFIRM:
				AllUnVisible();
				break;
			case DialogType.BUY_WINDOW:
				CloseDialog();
				break;
			}
			break;
		case DialogButtonType.EVENT_HEARTBUY:
			// Switches to the shop, with no sound and no recorded press.
			SetDialogMessage( DialogType.BUY_WINDOW );
			break;
		case DialogButtonType.EVENT_HEARTMOVIE:
			// A positive remaining movie count records the press. Otherwise the limit dialog is
			// shown, and Update then keeps its countdown current.
			if(GlobalData.CheckUnityAdsMoviePlayTime(GlobalData.GetNowTimeDateTime())>0){
				ButtonTypeFlag = type;
			}else{
				SetDialogMessage( DialogType.UNITYADS_EMPTY_PLAYTIME );
			}
			break;
		case DialogButtonType.EVENT_BUY1:
		case DialogButtonType.EVENT_BUY2:
		case DialogButtonType.EVENT_BUY3:
		case DialogButtonType.EVENT_BUY4:
			// Converts the button to a 1-based item number: EVENT_BUY3 is 8, minus EVENT_BUY1 (6),
			// plus 1 gives 3.
			if(GlobalData.CanBuyHeart((int)type - (int)DialogButtonType.EVENT_BUY1 + 1)){
				ButtonTypeFlag = type;
				// After an accepted press, all price buttons are disabled so a second purchase
				// cannot start. Showing BUY_WINDOW again re-enables them.
				for ( int i = 0 ; i < GlobalData.BuyItemNum.Length ; i++ ) {
					m_buyWindowObject[(int)BuyWindowObject.PRICE_BUTTON1+i].GetComponent<Button>().interactable = false;
				}
			}else{
				// A refused purchase shows HEART_OVER, whose OK button leads back to the shop.
				SetDialogMessage(DialogType.HEART_OVER);
			}
			break;
		}
	}

	//=============================================================================
	//メッセージ表示 Update()で表示回数分ループさせる
	//=============================================================================
	void Update() {
		// Runs every frame but only works while one of two dialogs is open. For HEART_ZERO, while
		// GlobalData.GetSystemTimeErrorFlag() is true, it rewrites the recovery countdown in
		// TEXT1. Once the heart count is above 0, it replaces the dialog with HEART_GET for that
		// count. That switch changes DialogTypeFlag, which stops this branch.
		if(DialogTypeFlag == DialogType.HEART_ZERO){
			if(GlobalData.GetSystemTimeErrorFlag()){
				int num = GlobalData.GetHeartNum();
				m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().text = GlobalData.ReplaceString (MessageString[(int)MessageType.HEART_RECOVERY] , new string[1]{GlobalData.GetRecoveryTimeString2()});
				if(GlobalData.GetHeartNum()>0)SetDialogMessage( DialogType.HEART_GET , new string[1]{GlobalData.GetHeartNum().ToString()} );
			}
		}else if(DialogTypeFlag == DialogType.UNITYADS_EMPTY_PLAYTIME){
			// A next-play string of "0" counts as recovered: the dialog switches to
			// UNITYADS_RECOVER_PLAYTIME, which ends this branch. Any other value is written into
			// the limit message in TEXT2 on every frame.
			string str = GlobalData.GetUnityAdsMovieNextPlayTimeString();
			if(str.Equals("0")){
				SetDialogMessage(DialogType.UNITYADS_RECOVER_PLAYTIME);
			}else{
				m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().text = GlobalData.ReplaceString (MessageString[(int)MessageType.UNITYADS_EMPTY_PLAYTIME] , new string[1]{str});
			}
		}
	}

	//=============================================================================
	//ダイアログ内容表示
	//=============================================================================
	public void SetDialogMessage ( DialogType type, string[] arr = null ) {
		// Shows a message dialog of the given kind. Both flags are updated before SetDialogType is
		// called, because SetDialogType clears the previous layout only when DialogTypeFlag is not
		// MESSAGE_NON. arr supplies the <A> values for the cases that use it.
		Debug.Log ( "SetDialogMessage():" + type );

		ButtonTypeFlag = DialogButtonType.EVENT_NON;
		DialogTypeFlag = type;
		string tempStr;

		int num;
		string[] arr2;
		switch ( type ) {
		case DialogType.SIGN_CONFIRM:
			tempStr = GlobalData.ReplaceString ( MessageString[(int)MessageType.SIGN_CONFIRM] , arr );
			SetDialogType ( DialogWakuType.WINDOW1_YES , tempStr );
			break;
		case DialogType.ALLDELETE_CONFIRM:
			SetDialogType ( DialogWakuType.WINDOW1_YES , MessageString[(int)MessageType.ALLDELETE_CONFIRM]);
			break;
		case DialogType.ALLDELETE_COMPLETE:
			SetDialogType ( DialogWakuType.WINDOW2_OK , MessageString[(int)MessageType.ALLDELETE_COMPLETE]);
			break;
		case DialogType.TUTOLIAL_WINDOW:
			num = 0;
			// arr[0] is either one of the two GlobalData out markers or a tutorial step number; a
			// null arr throws here. Step s selects MessageString[s + 1], so "0" gives
			// TUTORIAL_MESSAGE01 and "5" gives TUTORIAL_MESSAGE06. Any other text makes int.Parse
			// throw.
			if(arr[0].Equals(GlobalData.FIRSTPLAY_LEFTOUT)){
				num = (int)MessageType.TUTORIAL_MESSAGE02_OUT;
			}else if(arr[0].Equals(GlobalData.FIRSTPLAY_RIGHTOUT)){
				num = (int)MessageType.TUTORIAL_MESSAGE04_OUT;
			}else{
				num = int.Parse(arr[0]) + 1;
			}
			SetDialogType ( DialogWakuType.WINDOW2_OK ,MessageString[num]);
			break;

		case DialogType.HEART_ZERO:
			SetDialogType ( DialogWakuType.HEART_ZERO ,MessageString[(int)MessageType.HEART_ZERO]);
			//テキストに回復カウンターを入れておく
			m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().text = GlobalData.ReplaceString (MessageString[(int)MessageType.HEART_RECOVERY] , new string[1]{GlobalData.GetRecoveryTimeString2()});
			break;
		case DialogType.HEART_GET:
			tempStr = GlobalData.ReplaceString ( MessageString[(int)MessageType.HEART_GET] , arr );
			SetDialogType ( DialogWakuType.WINDOW2_OK , tempStr);
			break;
		case DialogType.HEART_OVER:
			// The caller's arr is ignored here. The limit shown in the text is always HEART_BUY_MAX.
			arr = new string[1];
			arr[0] = GlobalData.HEART_BUY_MAX.ToString();
			tempStr = GlobalData.ReplaceString ( MessageString[(int)MessageType.HEART_OVER] , arr );
			SetDialogType ( DialogWakuType.WINDOW2_OK , tempStr);
			break;
		case DialogType.UNITYADS_SKIP:
			SetDialogType ( DialogWakuType.WINDOW2_OK , MessageString[(int)MessageType.UNITYADS_SKIP]);
			break;
		case DialogType.UNITYADS_ERROR:
			SetDialogType ( DialogWakuType.WINDOW2_ERROR , MessageString[(int)MessageType.UNITYADS_ERROR]);
			break;
		case DialogType.UNITYADS_EMPTY_PLAYTIME:
			// The caller's arr is replaced with the current wait until the next movie play, which
			// Update then keeps refreshing.
			arr = new string[1];
			arr[0] = GlobalData.GetUnityAdsMovieNextPlayTimeString();
			tempStr = GlobalData.ReplaceString ( MessageString[(int)MessageType.UNITYADS_EMPTY_PLAYTIME] , arr );
			SetDialogType ( DialogWakuType.WINDOW2_OK , tempStr);
			break;
		case DialogType.UNITYADS_RECOVER_PLAYTIME:
			SetDialogType(DialogWakuType.WINDOW2_ERROR , MessageString[(int)MessageType.UNITYADS_RECOVER_PLAYTIME]);
			break;

		case DialogType.BUY_WINDOW:
			// A separate array keeps the caller's arr untouched; the shop header shows the current
			// heart count.
			arr2 = new string[1];
			arr2[0] = GlobalData.GetHeartNum().ToString();
			tempStr = GlobalData.ReplaceString ( MessageString[(int)MessageType.HEART_REMAINNUM] , arr2 );
			SetDialogType ( DialogWakuType.BUY_FIRST , tempStr);
			//焚くメッセージ表示
			for(int i=0;i<StoreSetting.GetStoreItemLength();i++){
				m_buyWindowObject[(int)BuyWindowObject.HEART_TEXT1+i].GetComponent<Text>().text = "×"+GlobalData.BuyItemNum[(i+1)];
				m_buyWindowObject[(int)BuyWindowObject.BTN_TEXT1+i].GetComponent<Text>().text = GlobalData.BuyItemPrice[(i+1)];
			}

			// Re-enables every price button that an earlier accepted purchase press disabled.
			for ( int i = 0 ; i < GlobalData.BuyItemNum.Length ; i++ ) {
				m_buyWindowObject[(int)BuyWindowObject.PRICE_BUTTON1+i].GetComponent<Button>().interactable = true;
			}

			break;

		case DialogType.ITEM_BUY_ERROR:
			SetDialogType(DialogWakuType.WINDOW2_OK,MessageString[(int)MessageType.ITEM_BUY_ERROR]);
			break;
		case DialogType.ITEM_BUY_CANSEL:
			SetDialogType(DialogWakuType.WINDOW2_OK, MessageString[(int)MessageType.ITEM_BUY_CANSEL]);
			break;
		case DialogType.APPLI_QUIT:
			SetDialogType ( DialogWakuType.WINDOW1_YES , MessageString[(int)MessageType.APPLI_QUIT]);
			break;
		case DialogType.LOAD_ERROR:
			SetDialogType ( DialogWakuType.WINDOW2_ERROR , MessageString[(int)MessageType.LOAD_ERROR]);
			break;
		case DialogType.IOS_STORE_ERROR:
			// The store error text is nothing but the placeholder, so arr[0] supplies the whole
			// message.
			tempStr = GlobalData.ReplaceString ( MessageString[(int)MessageType.IOS_STORE_ERROR] , arr );
			SetDialogType ( DialogWakuType.WINDOW2_ERROR , tempStr);
			break;
		case DialogType.NTCTIMER_ERROR:
			SetDialogType ( DialogWakuType.WINDOW2_OK , MessageString[(int)MessageType.NTCTIMER_ERROR]);
			break;
		}
	}

	//メッセージ枠の設定をする
	private void SetDialogType ( DialogWakuType type, string mainText ) {

		// Lays out one frame type and writes mainText into it. When a dialog is set, every child
		// is first deactivated and rescaled to 1 and the three text styles are reset, so nothing
		// carries over from the previous layout, such as the squashed error window. Positions are
		// not reset here; each case sets the ones it uses. The box is then brought back on screen.
		if ( DialogTypeFlag != DialogType.MESSAGE_NON ) {
			for ( int i = 0 ; i < (int)DialogObjectType.DIALOG_OBJECT_MAX ; i++ ) {
				m_dialogObject[i].SetActive ( false );
				m_dialogObject[i].transform.localScale = new Vector3(1,1,1);
			}
			SetDefaultText1();	//フォントも戻す
			SetDefaultText2();
			SetDefaultText3();
		}

		gameObject.SetActive ( true );
		gameObject.transform.localPosition = DEFAULT_GAMEOBJECT_POSITION;
		switch ( type ) {
		case DialogWakuType.WINDOW1_YES:
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].SetActive ( true );	//閉じるボタン
			m_dialogObject[(int)DialogObjectType.WINDOW1].SetActive ( true );		//ウィンドウ1
			m_dialogObject[(int)DialogObjectType.YES_BUTTON].SetActive ( true );	//はいボタン
			m_dialogObject[(int)DialogObjectType.WINDOW1].transform.localPosition = DEFAULT_WINDOW1_POSITION;
			m_dialogObject[(int)DialogObjectType.YES_BUTTON].transform.localPosition = DEFAULT_CENTER_BUTTON_POSITION;
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].transform.localPosition = DEFAULT_CLOSE_BUTTON_POSITION;
			m_dialogObject[(int)DialogObjectType.TEXT2].SetActive ( true );			//テキスト２
			m_dialogObject[(int)DialogObjectType.TEXT2].transform.localPosition = DEFAULT_TEXT1_POSITION;
			m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().text = mainText;
			break;
		case DialogWakuType.WINDOW2_OK:
			// This layout has no close button, so OK is the only way to respond.
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].SetActive ( false );	//閉じるボタン
			m_dialogObject[(int)DialogObjectType.WINDOW2].SetActive ( true );		//ウィンドウ２
			m_dialogObject[(int)DialogObjectType.TEXT2].SetActive ( true );			//テキスト２
			m_dialogObject[(int)DialogObjectType.OK_BUTTON].SetActive ( true );		//OKボタン
			m_dialogObject[(int)DialogObjectType.WINDOW2].transform.localPosition = DEFAULT_WINDOW1_POSITION;
			m_dialogObject[(int)DialogObjectType.TEXT2].transform.localPosition = DEFAULT_TEXT1_POSITION;
			m_dialogObject[(int)DialogObjectType.OK_BUTTON].transform.localPosition = DEFAULT_CENTER_BUTTON_POSITION;
			m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().text = mainText;
			break;
		case DialogWakuType.WINDOW2_ERROR:
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].SetActive ( true );	//閉じるボタン
			m_dialogObject[(int)DialogObjectType.WINDOW2].SetActive ( true );		//ウィンドウ２
			m_dialogObject[(int)DialogObjectType.TEXT2].SetActive ( true );			//テキスト２
			m_dialogObject[(int)DialogObjectType.WINDOW2].transform.localPosition = DEFAULT_WINDOW1_POSITION;
			// The error frame squashes window 2 to 40% height and drops the close button 150
			// lower, from y 288 to 138, so it sits on the smaller window. There is no OK button.
			m_dialogObject[(int)DialogObjectType.WINDOW2].transform.localScale = new Vector3(1.0f,0.4f,1.0f);
			m_dialogObject[(int)DialogObjectType.TEXT2].transform.localPosition = DEFAULT_TEXT1_POSITION;
			m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().text = mainText;
			m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].transform.localPosition = DEFAULT_CLOSE_BUTTON_POSITION;
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].transform.localPosition -= new Vector3(0f,150f,0f);
			break;

		case DialogWakuType.BUY_FIRST:
			m_dialogObject[(int)DialogObjectType.WINDOW1].SetActive ( true );
			m_dialogObject[(int)DialogObjectType.BUY_SET].SetActive ( true );
			m_dialogObject[(int)DialogObjectType.BUY_SET].transform.localPosition = DEFAULT_BUY_SET_POSITION;
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].SetActive ( true );
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].transform.localPosition = DEFAULT_CLOSE_BUTTON_POSITION;
			// In the shop layout, mainText goes to the heart-count label in the buy panel, not to
			// TEXT2.
			m_buyWindowObject[(int)BuyWindowObject.HEART_NUM].GetComponent<Text>().text = mainText;
			break;

		case DialogWakuType.HEART_ZERO:
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].SetActive(true);
			m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].transform.localPosition = DEFAULT_CLOSE_BUTTON_POSITION;
			m_dialogObject[(int)DialogObjectType.WINDOW1].SetActive ( true );		//ウィンドウ1
			m_dialogObject[(int)DialogObjectType.WINDOW1].transform.localPosition = DEFAULT_WINDOW1_POSITION;
			m_dialogObject[(int)DialogObjectType.TEXT2].SetActive ( true );			//テキスト2
			// The main message sits at y 130, with TEXT1 below it at y 20 for the countdown that
			// the caller fills.
			m_dialogObject[(int)DialogObjectType.TEXT2].transform.localPosition = HEARTZERO_TEXT_POSITION2;
			m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().text = mainText;
			//テキスト２の下にもう１つテキストを用意してある
			m_dialogObject[(int)DialogObjectType.TEXT1].SetActive ( true );			//テキスト1
			m_dialogObject[(int)DialogObjectType.TEXT1].transform.localPosition = HEARTZERO_TEXT_POSITION1;
			m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().alignment = TextAnchor.UpperCenter;
			m_dialogObject[(int)DialogObjectType.HEARTBUY_BUTTON].SetActive ( true );		//ボタン
			m_dialogObject[(int)DialogObjectType.HEARTBUY_BUTTON].transform.localPosition = DEFAULT_HEARTBUY_POSITION;
			m_dialogObject[(int)DialogObjectType.HEARTMOVIE_BUTTON].SetActive ( true );		//ボタン
			m_dialogObject[(int)DialogObjectType.HEARTMOVIE_BUTTON].transform.localPosition = DEFAULT_HEARTMOVIE_POSITION;
			m_dialogObject[(int)DialogObjectType.HEART_SET].SetActive(true);
			m_dialogObject[(int)DialogObjectType.HEART_SET].transform.localPosition = DEFAULT_HEARTSET_POSITION;
			break;
		}
	}


	//=============================================================================
	//報酬ダイアログ内容表示
	//=============================================================================
	public void SetRewardDialog ( GlobalData.RewardType type , string[] arr = null ) {
		// Shows the reward dialog for one GlobalData.RewardType. Each RewardString row holds the
		// top, middle and bottom texts for TEXT1, TEXT2 and TEXT3, indexed by reward type; its six
		// initialiser rows must match REWARD_MAX or the array does not compile. It does not go
		// through SetDialogType, so it sets the styles and positions it needs itself, and
		// SetDefaultText1 to 3 undo them later.
		ButtonTypeFlag = DialogButtonType.EVENT_NON;
		DialogTypeFlag = DialogType.REWARD_WINDOW;
		RewardTypeFlag = type;
		gameObject.SetActive ( true );
		gameObject.transform.localPosition = DEFAULT_GAMEOBJECT_POSITION;
		//テキスト１を調整
		m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().color = Color.black;
		m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().fontSize = 32;
		m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().alignment = TextAnchor.UpperCenter;
		m_dialogObject[(int)DialogObjectType.TEXT1].transform.localPosition = DEFAULT_WINDOW1_POSITION;
		//テキスト２を調整
		m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().color = Color.red;
		m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().fontSize = 66;
		m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().alignment = TextAnchor.LowerCenter;
		m_dialogObject[(int)DialogObjectType.TEXT2].transform.localPosition = DEFAULT_WINDOW1_POSITION;
		// TEXT2 ends at y 50 + 144 = 194 and TEXT3 at 50 - 144 = -94, above and below the window
		// centre.
		m_dialogObject[(int)DialogObjectType.TEXT2].transform.localPosition += new Vector3(0,144f,0);
		//テキスト３を調整
		m_dialogObject[(int)DialogObjectType.TEXT3].GetComponent<Text>().color = Color.red;
		m_dialogObject[(int)DialogObjectType.TEXT3].GetComponent<Text>().fontSize = 48;
		m_dialogObject[(int)DialogObjectType.TEXT3].GetComponent<Text>().alignment = TextAnchor.UpperCenter;
		m_dialogObject[(int)DialogObjectType.TEXT3].transform.localPosition = DEFAULT_WINDOW1_POSITION;
		m_dialogObject[(int)DialogObjectType.TEXT3].transform.localPosition += new Vector3(0,-144f,0);
		//全体を調整
		m_dialogObject[(int)DialogObjectType.CLOSE_BUTTON].SetActive( false );
		m_dialogObject[(int)DialogObjectType.WINDOW2].SetActive ( true );		//ウィンドウ２
		m_dialogObject[(int)DialogObjectType.OK_BUTTON].SetActive ( true );		//OKボタン
		m_dialogObject[(int)DialogObjectType.WINDOW2].transform.localPosition = DEFAULT_WINDOW1_POSITION;
		m_dialogObject[(int)DialogObjectType.OK_BUTTON].transform.localPosition = new Vector3(0,-156f,0);
		//フォントスプライトを消しておく
		m_dialogObject[(int)DialogObjectType.FONT_SPRITE].transform.localPosition = new Vector3(1000f,0f,0f);
		//この時点でテキストを出す
		string tempString = GlobalData.ReplaceString ( RewardString[(int)type,0] , arr );
		m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().text = tempString;
		tempString = GlobalData.ReplaceString ( RewardString[(int)type,1] , arr );
		m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().text = tempString;
		tempString = GlobalData.ReplaceString ( RewardString[(int)type,2] , arr );
		m_dialogObject[(int)DialogObjectType.TEXT3].GetComponent<Text>().text = tempString;
		//すべてのテキストを消しておく
		m_dialogObject[(int)DialogObjectType.TEXT1].SetActive(false);
		m_dialogObject[(int)DialogObjectType.TEXT2].SetActive(false);
		m_dialogObject[(int)DialogObjectType.TEXT3].SetActive(false);

		switch ( type ) {
		// LOOPWIN shows the middle and bottom lines at size 48, moved apart to y 244 and -144,
		// with the number drawn by FONT_SPRITE from arr[1] at the centre. arr therefore needs at
		// least two entries.
		case GlobalData.RewardType.LOOPWIN:
			m_dialogObject[(int)DialogObjectType.TEXT2].SetActive(true);
			m_dialogObject[(int)DialogObjectType.TEXT3].SetActive(true);
			m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().fontSize = 48;
			m_dialogObject[(int)DialogObjectType.TEXT3].GetComponent<Text>().fontSize = 48;
			m_dialogObject[(int)DialogObjectType.TEXT2].transform.localPosition += new Vector3(0,50,0);
			m_dialogObject[(int)DialogObjectType.TEXT3].transform.localPosition += new Vector3(0,-50,0);
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].SetActive(true);
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].GetComponent<FontSprite>().SetFontColor(255f,0f,0f,255f);
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].transform.localPosition = DEFAULT_WINDOW1_POSITION;
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].GetComponent<FontSprite>().SetFontObject(arr[1]);
			break;
		// MAX_WIN shows the top and bottom lines, with the font sprite at y 90, again reading
		// arr[1].
		case GlobalData.RewardType.MAX_WIN:
			m_dialogObject[(int)DialogObjectType.TEXT1].SetActive(true);
			m_dialogObject[(int)DialogObjectType.TEXT3].SetActive(true);
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].SetActive(true);
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].GetComponent<FontSprite>().SetFontColor(255f,0f,0f,255f);
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].transform.localPosition = DEFAULT_WINDOW1_POSITION;
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].transform.localPosition += new Vector3(0,40f,0);
			m_dialogObject[(int)DialogObjectType.FONT_SPRITE].GetComponent<FontSprite>().SetFontObject(arr[1]);
			break;
		case GlobalData.RewardType.NEW_CAT:
			// NEW_CAT reads a cat id from arr[0], puts that cat's name into the top line and shows
			// its image. int.Parse throws on non-numeric input.
			int id = int.Parse(arr[0]);
			NekoData nekoData = GlobalData.GetNekoDataListOne(id);
			tempString = GlobalData.ReplaceString ( RewardString[(int)type,0] , new string[1]{nekoData.GetNekoName()} );
			m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().text = tempString;
			m_dialogObject[(int)DialogObjectType.TEXT1].SetActive(true);
			//ねこスプライト調整
			m_dialogObject[(int)DialogObjectType.CAT_SPRITE].transform.localPosition = DEFAULT_WINDOW1_POSITION;
			m_dialogObject[(int)DialogObjectType.CAT_SPRITE].transform.localPosition -= new Vector3(0,2,0);//微調整
			// Scale is reset to 1 here so that an adjustment made by SetIrregularCat for an
			// earlier cat does not carry over.
			m_dialogObject[(int)DialogObjectType.CAT_SPRITE].transform.localScale = new Vector3(1,1,1);
			m_dialogObject[(int)DialogObjectType.CAT_SPRITE].GetComponent<Image>().sprite = nekoData.GetNekoImg();
			m_dialogObject[(int)DialogObjectType.CAT_SPRITE].SetActive(true);
			//不規則だった場合は調整する
			SetIrregularCat(nekoData.GetId());
			break;
		// Other reward types show all three lines as filled from the table.
		default:
			m_dialogObject[(int)DialogObjectType.TEXT1].SetActive(true);
			m_dialogObject[(int)DialogObjectType.TEXT2].SetActive(true);
			m_dialogObject[(int)DialogObjectType.TEXT3].SetActive(true);
			break;
		}
		GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_REWARD);
	}

	//ねこ名の不規則なものだけ別処理
	private void SetIrregularCat(int id){
		// Per-id tweaks applied after the cat sprite is placed at y 48. Id 9 moves it up 20 to y
		// 68, and id 31 shrinks it to 75%. All other ids keep the default placement.
		switch(id){
		case 9://ばるたん
			m_dialogObject[(int)DialogObjectType.CAT_SPRITE].transform.localPosition += new Vector3(0,20f,0);//微調整
			break;
		case 31://うきよ
			m_dialogObject[(int)DialogObjectType.CAT_SPRITE].transform.localScale = new Vector3(0.75f,0.75f,1.0f);
			break;
		}
	}

	//フォントを初期状態に戻す
	private void SetDefaultText1(){
		// Restores TEXT1 to black, size 30 and top-centre alignment, undoing SetRewardDialog's
		// size 32.
		m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().color = Color.black;
		m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().fontSize = 30;
		m_dialogObject[(int)DialogObjectType.TEXT1].GetComponent<Text>().alignment = TextAnchor.UpperCenter;
	}
	/// <summary>
	/// Same defaults for TEXT2, undoing the reward dialog's red size-66 text and the error layout's
	/// middle-centre alignment.
	/// </summary>
	private void SetDefaultText2(){
		m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().color = Color.black;
		m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().fontSize = 30;
		m_dialogObject[(int)DialogObjectType.TEXT2].GetComponent<Text>().alignment = TextAnchor.UpperCenter;
	}
	/// <summary>
	/// Same defaults for TEXT3, undoing the reward dialog's red size-48 text. Only SetDialogType
	/// calls this.
	/// </summary>
	private void SetDefaultText3(){
		m_dialogObject[(int)DialogObjectType.TEXT3].GetComponent<Text>().color = Color.black;
		m_dialogObject[(int)DialogObjectType.TEXT3].GetComponent<Text>().fontSize = 30;
		m_dialogObject[(int)DialogObjectType.TEXT3].GetComponent<Text>().alignment = TextAnchor.UpperCenter;
	}
}
