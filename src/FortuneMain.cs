/*
 * Shows the daily fortune for the stored star sign on the fortune screen and switches between
 * today and tomorrow. Start fills in the sign, records the share button's position, renders
 * today's fortune and adjusts the layout to the canvas shape. SetDailyFortune reads the read flag
 * and star values from GlobalData. It then toggles the star, face, text and share-button objects
 * and builds the share message. Button presses arrive through ClickEventScene as integer codes.
 * Update polls the dialog every frame and closes it on any OK, Yes or Close result.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FortuneMain : MonoBehaviour
{

    //占い画面にある表示オブジェクト.
    private enum FortuneMainObjectType : int
    {
        DAY_TEXT = 0,
        SIGN_TEXT,
        SIGN_SPRITE,
        FACE_SPRITE,
        TODAY_BUTTON,
        TOMORROW_BUTTON,
        TWITTER_BUTTON,
        LOVESTAR_TEXT,
        WORKSTAR_TEXT,
        MONEYSTAR_TEXT,
        /// <summary>
        /// Each value is an index into m_gameMainObject, so the inspector array must follow this
        /// order.
        /// </summary>
        FORTUNE_SET,
		
        OBJECT_MAX,
    }

    //画面に配置されているオブジェクト.
    public GameObject[] m_gameMainObject;
    /// <summary>
    /// Holds 15 star objects in three groups of five, starting at STAR_LOVE, STAR_WORK and
    /// STAR_MONEY.
    /// </summary>
    public GameObject[] m_starObject;
    //ダイアログオブジェクト.
    public GameObject m_dialogBox;
    //星座画像.
    public Sprite[] m_signSprite;
    //顔画像.
    public Sprite[] m_faceSprite;

    //占いイベントの列挙型.
    enum FortuneEventType : int
    {
        EVENT_NON = 0,
        EVENT_RETURN = 1,
        EVENT_TODAY = 30,
        EVENT_TOMMOROW = 31,
        /// <summary>
        /// These values are passed as plain ints to ClickEventScene, so they must match the numbers
        /// the callers send.
        /// </summary>
        EVENT_TWITTER = 32,
    }

    //今日or明日占いの列挙型.
    private enum FortuneMode : int
    {
        TODAY = 0,
        TOMORROW = 1,
    }

    //18時以降に明日占いを表示.
    private const int VIEW_TOMMOROW_HOUR = 18;

    //星表示の制御.
    private const int STAR_LOVE = 0;
    private const int STAR_WORK = 5;
    private const int STAR_MONEY = 10;

    //Twitter用メッセージ.
    private const string TWITTER_BASE_MESSAGE = "『ねこどろっぷ ～占いまっしぐら！～』\n\n<A>の運勢ニャ。\n\n≪<E>≫\n\n恋愛運：<B>\n仕事運：<C>\n金銭運：<D>";
    /// <summary>
    /// Each lit star appends one of these, so a rating of 3 becomes three stars in the share text.
    /// </summary>
    private const string TWITTER_FORTUNE_STAR = "★";

    /// <summary>
    /// Set only when the shown day has a fortune to display. The share button is hidden otherwise.
    /// </summary>
    private string twitterMessage;


    private bool _readFortuneFlag;

    // The share button's place in the scene, where a read day puts it back.
    private Vector3 twitterButtonPosition;

    //定数.
    private readonly Vector3 DEFAULT_MODEBUTTON_POSITION = new Vector3(295.0f, 430.0f, 0.0f);
    /// <summary>
    /// Buttons are hidden by moving them far off screen instead of deactivating them.
    /// </summary>
    private readonly Vector3 FRAMEOUT_POSITION = new Vector3(2000.0f, 0.0f, 0.0f);

    /// <summary>
    /// プラグイン操作クラス
    /// </summary>
    IMobileManager imManager = IMobileManager.GetInstance();		//iMobileプラグイン管理クラス.

    //初期化.
    void Start()
    {
        Input.multiTouchEnabled = false;
        m_dialogBox.GetComponent<DialogBox>().DialogInit();

        imManager.VisibleRectangle(true);

        GlobalData.UpdateDailyWin();

        _readFortuneFlag = true;

        int type = GlobalData.GetSignType();

        GlobalData.SoundPlay(GlobalData.BGM_TYPE.BGM_SIGN);

        // Sign types are 1-based, so type 1 uses m_signSprite[0].
        m_gameMainObject[(int)FortuneMainObjectType.SIGN_SPRITE].GetComponent<Image>().sprite = m_signSprite[type - 1];
        m_gameMainObject[(int)FortuneMainObjectType.SIGN_TEXT].GetComponent<Text>().text = GlobalData.GetSignTypeName(type);
        // This must be captured before SetDailyFortune runs, because that call may move the button
        // off screen. A read day later puts it back here.
        twitterButtonPosition = m_gameMainObject[(int)FortuneMainObjectType.TWITTER_BUTTON].transform.localPosition;
        SetDailyFortune(FortuneMode.TODAY);


        GlobalData.SetSaveCheckFortuneDate(GlobalData.GetNowTimeDateTime());

        GlobalData.SetNowSceneNumber(GlobalData.GD_SCENE_NUMBER.FORTUNESCENE);

        imManager.VisibleNativeWide();

        //iPhoneXフラグの判定結果をログに表示.
        if (GlobalData.CheckCanvasHWSizeFlag(1.4f))
        {
            Debug.Log("true");
            m_gameMainObject[(int)FortuneMainObjectType.FORTUNE_SET].transform.localScale = new Vector3(0.85f, 0.85f, 1.0f);
            // On canvases this check flags, the whole fortune group is shrunk to 85% and raised 60
            // units.
            m_gameMainObject[(int)FortuneMainObjectType.FORTUNE_SET].transform.localPosition += new Vector3(0, 60.0f, 0);
        }
        else
        {
            Debug.Log("false");
            m_gameMainObject[(int)FortuneMainObjectType.FORTUNE_SET].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        }
    }

    //毎フレーム.
    void Update()
    {
        //ダイアログのクリック処理.
        ClickEventDialog();
    }


    //場面をアンロードして移動する.
    private void CloseScene()
    {
        // Turns off the rectangle view that Start turned on.
        imManager.VisibleRectangle(false);
        
    }

    //場面の移動.
    private void MoveScene( GlobalData.GD_SCENE_NUMBER num)
    {
        if( num == GlobalData.GD_SCENE_NUMBER.FORTUNESCENE)
        {
            // A request to reopen this scene goes to the load scene instead when UpdateDailyData
            // returns false.
            if (GlobalData.UpdateDailyData() == false)
            {
                num = GlobalData.GD_SCENE_NUMBER.LOADSCENE;
            }
        }

        CloseScene();
        Application.LoadLevel(GlobalData.GetSceneName(num));
    }

	//イベント表示.
	public void ClickEventScene(int eventType)
	{
		// Codes that match no case, such as EVENT_NON, do nothing.
		switch( eventType)
		{
		case( (int)FortuneEventType.EVENT_RETURN):
            GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
            imManager.VisibleInterstitial();
            MoveScene(GlobalData.GD_SCENE_NUMBER.TITLESCENE);
			break;
		case ( (int)FortuneEventType.EVENT_TODAY):
            GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
            SetDailyFortune(FortuneMode.TODAY);
			break;
		case( (int)FortuneEventType.EVENT_TOMMOROW):
            GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
            SetDailyFortune( FortuneMode.TOMORROW);
			break;
		case( (int)FortuneEventType.EVENT_TWITTER):
            GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
            GlobalData.SendTwitter(twitterMessage, null, null);

            break;
		}

	}
    
    public void ClickEventDialog()
    {
        // Does nothing while no dialog is open. Otherwise the three button results all close it,
        // and any other result leaves it open.
        if (m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag() == DialogBox.DialogType.MESSAGE_NON)
        {
            return;
        }

		switch( m_dialogBox.GetComponent<DialogBox>().GetButtonTypeFlag())
        {
        //ダイアログを閉じる.
        case (DialogBox.DialogButtonType.EVENT_OK):
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
            break;
            //ダイアログを閉じる.
        case (DialogBox.DialogButtonType.EVENT_YES):
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
            break;
            //ダイアログを閉じる.
        case (DialogBox.DialogButtonType.EVENT_CLOSE):
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
            break;
        default:
            break;
        }
    }

    //運勢の設定.
    private void SetDailyFortune(FortuneMode mode)
    {

        DateTime tNow = GlobalData.GetNowTimeDateTime();

        string[] dString = { "", "", "", "", "" };

        int tDay = 0;

        // Only today mode can reveal the tomorrow button, and only from 18:00 onward. Tomorrow
        // mode always offers the way back to today.
        switch (mode)
        {
            //今日占いならば.
            case (FortuneMode.TODAY):
                //今日占いのボタンは非表示
                m_gameMainObject[(int)FortuneMainObjectType.TODAY_BUTTON].transform.localPosition = FRAMEOUT_POSITION;
            
                //18時を過ぎていたら、明日占いのボタンを表示する.
                if(tNow.Hour >= VIEW_TOMMOROW_HOUR)
                {
                    m_gameMainObject[(int)FortuneMainObjectType.TOMORROW_BUTTON].transform.localPosition = DEFAULT_MODEBUTTON_POSITION;
                }
                else
                {
                    m_gameMainObject[(int)FortuneMainObjectType.TOMORROW_BUTTON].transform.localPosition = FRAMEOUT_POSITION;
                }

                break;
            
            //明日占いならば、切り替えボタンのみ設定する.
            case (FortuneMode.TOMORROW):
                tDay = 1;
                //今日占いのボタンは表示
                m_gameMainObject[(int)FortuneMainObjectType.TODAY_BUTTON].transform.localPosition = DEFAULT_MODEBUTTON_POSITION;

                //明日占いのボタンは、非表示
                m_gameMainObject[(int)FortuneMainObjectType.TOMORROW_BUTTON].transform.localPosition = FRAMEOUT_POSITION;
                break;
        }


        //占う日時を取得.
        DateTime tNextDay = GlobalData.GetOneDayFortuneDay(tDay);

        //テキストを設定.
        m_gameMainObject[(int)FortuneMainObjectType.DAY_TEXT].GetComponent<Text>().text = "あなたの\n" + tNextDay.Month + "月" + tNextDay.Day + "日の運勢";

		_readFortuneFlag = GlobalData.GetFoTodayReadFlag(tDay);
		//星座と日にちが一致しなかったら
		if (GlobalData.GetFoTodayReadFlag (tDay) == false) {
			//Twitterボタンは表示をしない.
			m_gameMainObject[(int)FortuneMainObjectType.TWITTER_BUTTON].transform.localPosition = FRAMEOUT_POSITION;
            //占い結果のテキストを表示
            m_gameMainObject[(int)FortuneMainObjectType.MONEYSTAR_TEXT].SetActive(true);
            m_gameMainObject[(int)FortuneMainObjectType.WORKSTAR_TEXT].SetActive(true);
            m_gameMainObject[(int)FortuneMainObjectType.LOVESTAR_TEXT].SetActive(true);

            //占いの評価に関するスプライトとテキストは非表示
            m_gameMainObject[(int)FortuneMainObjectType.FACE_SPRITE].SetActive(false);

            for (int i = 0; i < 5; i++)
            {
                m_starObject[STAR_LOVE + i].SetActive( false);
                m_starObject[STAR_WORK + i].SetActive(false);
                m_starObject[STAR_MONEY + i].SetActive(false);
            }

            m_gameMainObject[(int)FortuneMainObjectType.TWITTER_BUTTON].SetActive(false);
			
		}
		else
		{
            //占い結果のテキストを非表示
            m_gameMainObject[(int)FortuneMainObjectType.MONEYSTAR_TEXT].SetActive(false);
            m_gameMainObject[(int)FortuneMainObjectType.WORKSTAR_TEXT].SetActive(false);
            m_gameMainObject[(int)FortuneMainObjectType.LOVESTAR_TEXT].SetActive(false);

            //運勢.
            int[] tFortune = GlobalData.GetOneDayFortune(tDay);

            // Stars beyond the fifth are never drawn, so a value above 5 still shows five stars.
            for (int i = 0; i < 5; i++)
            {
                //恋愛運.
                if (i < tFortune[0])
                {
                    dString[1] += TWITTER_FORTUNE_STAR;
                    m_starObject[STAR_LOVE + i].SetActive(true);
                }
                else
                {
                    m_starObject[STAR_LOVE + i].SetActive(false);
                }

                //仕事運.
                if (i < tFortune[1])
                {
                    dString[2] += TWITTER_FORTUNE_STAR;
                    m_starObject[STAR_WORK + i].SetActive(true);
                }
                else
                {
                    m_starObject[STAR_WORK + i].SetActive(false);
                }

                //金銭運.
                if (i < tFortune[2])
                {
                    dString[3] += TWITTER_FORTUNE_STAR;
                    m_starObject[STAR_MONEY + i].SetActive(true);
                }
                else
                {
                    m_starObject[STAR_MONEY + i].SetActive(false);
                }

            }

            // The total of the three ratings picks the face. 0–4 gives 0, 5–6 gives 1, 7–8 gives
            // 2, 9–10 gives 3, and anything higher keeps 4. For example, 3+4+2 = 9 gives face 3.
            int tRateFortune = tFortune[0] + tFortune[1] + tFortune[2];

            //表情スプライトのインデックス値.
            int tFaceIndex = 4;

            if (tRateFortune <= 4)
            {
                tFaceIndex = 0;
            }
            else if (tRateFortune <= 6)
            {
                tFaceIndex = 1;
            }
            else if (tRateFortune <= 8)
            {
                tFaceIndex = 2;
            }
            else if (tRateFortune <= 10)
            {
                tFaceIndex = 3;
            }

            m_gameMainObject[(int)FortuneMainObjectType.FACE_SPRITE].GetComponent<Image>().sprite = m_faceSprite[tFaceIndex];
            m_gameMainObject[(int)FortuneMainObjectType.FACE_SPRITE].SetActive(true);
            //Twitter用のテキストを作る.

            //そのままだと置換がうまくいかないのでいくつかに区切って結合して行く.
            dString[0] = tNextDay.ToString("yyyy年MM月dd日");
            // dString now holds the date, the love, work and money star strings, and the sign
            // name, in that order. ReplaceString merges it into the template.
            dString[4] = GlobalData.GetSignTypeName(GlobalData.GetSignType());

            twitterMessage = GlobalData.ReplaceString(TWITTER_BASE_MESSAGE, dString);

            //占いの評価はTwitterボタンも表示.
            m_gameMainObject[(int)FortuneMainObjectType.TWITTER_BUTTON].transform.localPosition = twitterButtonPosition;
            m_gameMainObject[(int)FortuneMainObjectType.TWITTER_BUTTON].SetActive(true);
		}

    }
}
