/*
 * Runs the record scene, which shows the player's past results in three switchable lists. On Start
 * it refreshes today's data through GlobalData, selects the history mode, and fills two lists of
 * RecordPanel rows. One list comes from today's per-stack arrays and the other from the
 * recent-game arrays. It also fills the summary texts for best stack counts, heights and coins.
 * SetRecordMode switches views by moving objects in and out of place, not by deactivating them.
 * Update polls the dialog every frame, and any scene change goes through MoveScene, which hides
 * the banner and may send the player to the load scene instead of the title.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// RecordScene用メインクラス
/// </summary>
public class RecordMain : MonoBehaviour
{
    //メインスプライトオブジェクト
    public GameObject[] m_gameMainObject;

    //本日の記録
    public GameObject[] m_historyObject;

    //積重ね数別
    public GameObject[] m_dailyObject;

    //ダイアログボックス
    public GameObject m_dialogBox;

    //各ゲームのスプライト
    public Sprite[] m_gameSprite;

    /// <summary>
    /// Local position given to the single mode button that is visible in the current mode.
    /// </summary>
    private readonly Vector3 DEFAULT_MODEBUTTON_POSITION = new Vector3( 250, 430, 0);
    /// <summary>
    /// Local position of whichever of the three lists is currently shown.
    /// </summary>
    private readonly Vector3 LIST_POSIION = new Vector3( 0, 360, 0);
    

    //リザルトモード用イベントタイプ
    enum RecordEventType
    {
        //イベント無し
        EVENT_NON = 0,
        //ホームへ戻る
        EVENT_RETURN = 1,
        //本日の記録
        EVENT_HISTORY = 20,
        //積重ね数別
        EVENT_DAILY = 21,
        //その他記録
        EVENT_OTHER = 22
    };

    //リザルトシーンのモード
    enum RecordMode
    {
        /// <summary>
        /// Selected by SetRecordMode; each mode shows exactly one of the three lists.
        /// </summary>
        HISTORY,
        DAILY,
        OTHER
    };

    //リザルトシーンオブジェクトの種類
    enum RecordMainObjectType
    {
        //「本日の記録」一覧
        HISTORY_SET,
        //「積重ね数別」一覧
        DAILY_SET,
        //「その他」一覧
        OTHER_SET,
        //モード名
        LABEL_TEXT,
        //「本日の記録」ボタン
        HISTORY_BUTTON,
        //「積重ね数別」ボタン
        DAILY_BUTTON,
        //「その他」ボタン
        OTHER_BUTTON,
        //「積重ね成功数」テキスト
        DAILYMAX_TEXT,
        //「過去最高積重ね数」テキスト
        HISTORYMAX_TEXT,
        //「高さ」テキスト
        MAXHIGHER_TEXT,
        //「にゃん両」テキスト
        MAXCOIN_TEXT,
        //「総高さ」テキスト
        TOTALHIGH_TEXT,
        //「総にゃん両」テキスト
        TOTALCOIN_TEXT,
        /// <summary>
        /// Equals the count of entries before it (13); m_gameMainObject is indexed by these enum
        /// values, so its inspector order must follow this enum.
        /// </summary>
        OBJECT_MAX
    };	
    
    /// <summary>
    /// Fetched once when the component is created and shared by the banner and interstitial calls
    /// below.
    /// </summary>
    private IMobileManager imManager = IMobileManager.GetInstance();
    
    /// <summary>
    /// GlobalData.UpdateDailyWin runs before the daily arrays are read further down, so the lists
    /// are built from the refreshed data.
    /// </summary>
    void Start()
    {
        // Keeps input to a single touch while this scene is active.
        Input.multiTouchEnabled = false;

        //広告表示
        imManager.VisibleBanner(true);

        //システム音声再生
        GlobalData.SoundPlay( GlobalData.BGM_TYPE.BGM_SIGN);
        //ダイアログ初期化
        m_dialogBox.GetComponent<DialogBox>().DialogInit();

        //本日の記録データを更新
        GlobalData.UpdateDailyWin();

        //初期モードは今日の記録
        SetRecordMode(RecordMode.HISTORY);
        //このシーンを保存
        GlobalData.SetNowSceneNumber( GlobalData.GD_SCENE_NUMBER.RECORDSCENE);

        //本日の記録表示
        int[] dailyWinArr = GlobalData.GetDailyWinArr();
        // Indexed in step with dailyWinArr, so it must be at least as long; m_dailyObject needs
        // the same length.
        int[] dailyWinNumArr = GlobalData.GetDailyWinNumArr();
        // Each daily row sits 42 units below the previous one; for example, i = 3 gives y = -126.
        // m_dailyObject must have at least dailyWinArr.Length entries.
        for (int i = 0; i < dailyWinArr.Length; i++)
        {
            float height = -42 * i;
            string text = string.Empty;
            // A value of 0 is shown as "Lose", a positive value as a kanji count plus "重ね", and -1
            // keeps the text empty while SetPanelColor maps it to sprite 0.
            if (dailyWinArr[i] == 0)
            {
                text = "Lose";
            }
            else if( dailyWinArr[i] > -1)
            {
                text = GlobalData.ChangeKanSuji( dailyWinArr[i]) + "重ね";
            }
            // The play count goes in as the left text, for example "4回". RecordPanel blanks both
            // texts again when the value is -1.
            m_dailyObject[i].GetComponent< RecordPanel>().SetDailyRecord( dailyWinArr[i], m_gameSprite[ SetPanelColor( dailyWinArr[i])],
                                                                                    text, dailyWinNumArr[i].ToString() + "回",
                                                                                    new Vector3( 0, height, 0));
        }

        //過去の成績を取得して表示
        int[] historyArr = GlobalData.GetHistoryWinArr();
        // Read in step with historyArr; for a lost game, the entry holds the number shown as a
        // losing streak.
        int[] historyNumArr = GlobalData.GetHistoryWinNumArr();
        // History rows use the same 42-unit spacing as the daily rows, starting at y = 0 for the
        // latest game.
        for (int i = 0; i < historyArr.Length; i++)
        {
            float height = -42 * i;
            // General label from index 3 on, e.g. i = 3 gives "3回前"; indexes 0 to 2 are replaced
            // below.
            string rText = i.ToString() + "回前";
            if( i == 0)
            {
                rText = "今回";
            }
            else if( i == 1)
            {
                rText = "前回";
            }
            else if( i == 2)
            {
                rText = "前々回";
            }
            string lText = string.Empty;
            if (historyArr[i] == 0)
            {
                lText = "Lose";
                // Streaks above 3 are appended; for example, 5 gives "Lose(5連敗)", while 3 or fewer
                // shows just "Lose".
                if( historyNumArr[i] > 3)
                {
                    lText += "(" + historyNumArr[i] + "連敗)";
                }
            }
            else if (historyArr[i] > -1)
            {
                lText = GlobalData.ChangeKanSuji(historyArr[i]) + "重ね";
            }
            // The stack text lText goes into the rText parameter, so it lands on the panel's base
            // text, and the "how many games ago" label goes to the left text.
            m_historyObject[i].GetComponent<RecordPanel>().SetHistoryRecord(historyArr[i], m_gameSprite[SetPanelColor(historyArr[i])],
                                                                                    lText, rText,
                                                                                    new Vector3(0, height, 0));
        }

        //端末が4：3の場合表示を小さくする
        if ( GlobalData.CheckCanvasHWSizeFlag( 1.6f))
        {
            // Only the history and daily lists are scaled to 0.9 on such screens; the "other" list
            // keeps its size.
            m_gameMainObject[ (int)RecordMainObjectType.HISTORY_SET].transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            m_gameMainObject[ (int)RecordMainObjectType.DAILY_SET].transform.localScale = new Vector3( 0.9f, 0.9f, 0.9f);
        }



        //本日の最高積重ね数表示
        int dailyMax = dailyWinArr[0];
        // Element 0 is read as today's best stack count, so the daily array must not be empty; -1
        // and 0 both become 0 before being turned into kanji.
        if( dailyMax <= 0) { dailyMax = 0; }
        string dailymaxStr = GlobalData.ChangeKanSuji( dailyMax) + "重ね";
        m_gameMainObject[ (int)RecordMainObjectType.DAILYMAX_TEXT].GetComponent<Text>().text = "本日の最高積重ね数：" + dailymaxStr;

        //過去最高積重ね数表示
        if( GlobalData.GetGmMaxSuccessionWin() >= 0)
        {
            // When the stored all-time best is negative, this branch is skipped and dailymaxStr
            // still holds today's best, so the all-time text repeats today's value.
            dailymaxStr = GlobalData.ChangeKanSuji( GlobalData.GetGmMaxSuccessionWin()) + "重ね";
        }
        m_gameMainObject[ (int)RecordMainObjectType.HISTORYMAX_TEXT].GetComponent<Text>().text = "過去最高積重ね数：" + dailymaxStr;

        //最高高さ表示			
        m_gameMainObject[(int)RecordMainObjectType.TOTALHIGH_TEXT].GetComponent<Text>().text = "総高さ：" + GlobalData.DrawHigherString(GlobalData.GetTotalHigher());

        //最高にゃん両表示
        m_gameMainObject[(int)RecordMainObjectType.TOTALCOIN_TEXT].GetComponent<Text>().text = "総獲得にゃん両：" + GlobalData.DrawCoinString(GlobalData.GetTotalCoin());

        //過去最高高さ表示
        m_gameMainObject[(int)RecordMainObjectType.MAXHIGHER_TEXT].GetComponent<Text>().text = "過去最高高さ：" + GlobalData.DrawHigherString(GlobalData.GetSaveMaxHigher());

        //過去最高にゃん両表示
        m_gameMainObject[(int)RecordMainObjectType.MAXCOIN_TEXT].GetComponent<Text>().text = "過去最高にゃん両：" + GlobalData.DrawCoinString(GlobalData.GetSaveMaxCoin());
    }
    
    /// <summary>
    /// The dialog has no callback here; its button state is checked once per frame.
    /// </summary>
    void Update()
    {
        ClickEventDialog();
    }

    /// <summary>
    /// 全般的終了処理
    /// </summary>
    private void CloseScene()
    {
        // Hides the banner shown in Start before the next scene loads.
        imManager.VisibleBanner(false);
    }

    /// <summary>
    /// シーン移動
    /// </summary>
    /// <param name="num">移動先シーンの番号</param>
    private void MoveScene( GlobalData.GD_SCENE_NUMBER num)
    {
        //ローカルに保存しているデータが存在しないかつ移動先がタイトルシーンならば、データロードシーンに変更
        if( num == GlobalData.GD_SCENE_NUMBER.TITLESCENE &&
            !GlobalData.UpdateDailyData())
        {
            // Because of the short-circuit &&, UpdateDailyData is called only when the target is
            // the title scene; a false result redirects to the load scene.
            num = GlobalData.GD_SCENE_NUMBER.LOADSCENE;
        }
        CloseScene();
        // The scene name is looked up from the enum through GlobalData.GetSceneName.
        Application.LoadLevel( GlobalData.GetSceneName( num));
    }
    
    /// <summary>
    /// ボタンイベント
    /// </summary>
    public void ClickEventScene( int eventType)
    {
        // eventType comes from the UI as a raw int; only 1, 20, 21 and 22 match a case, so 0 or
        // any other value does nothing.
        RecordEventType iType = (RecordEventType)eventType;
        switch (iType)
        {
            case RecordEventType.EVENT_RETURN:
               
				GlobalData.SoundPlay( GlobalData.BGM_TYPE.SE_ENTER);
                //タイトル画面に戻る
                imManager.VisibleInterstitial();
                MoveScene( GlobalData.GD_SCENE_NUMBER.TITLESCENE);
                break;
            case RecordEventType.EVENT_HISTORY:	
				GlobalData.SoundPlay( GlobalData.BGM_TYPE.SE_ENTER);
                // Re-selecting a mode repositions the same objects again, so repeated taps have no
                // further effect.
                SetRecordMode( RecordMode.HISTORY);
                break;
            case RecordEventType.EVENT_DAILY:	
				GlobalData.SoundPlay( GlobalData.BGM_TYPE.SE_ENTER);
                SetRecordMode( RecordMode.DAILY);
                break;
            case RecordEventType.EVENT_OTHER:	
                GlobalData.SoundPlay( GlobalData.BGM_TYPE.SE_ENTER);
                SetRecordMode( RecordMode.OTHER);
                break;
        }
    }
    
    /// <summary>
    /// ダイアログボタンイベント
    /// </summary>
    public void ClickEventDialog()
    {
        //ダイアログタイプが指定されていなかったら処理しない
        if( m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag() == DialogBox.DialogType.MESSAGE_NON)
        {
            // MESSAGE_NON means no dialog is open, so no button state is read.
            return;
        }

        //押されたボタンのタイプ
        DialogBox.DialogButtonType buttonType = m_dialogBox.GetComponent<DialogBox>().GetButtonTypeFlag();

        // All three handled buttons close the dialog with no further action; any other button type
        // leaves it open and it is checked again next frame.
        switch (buttonType)
        {
            case DialogBox.DialogButtonType.EVENT_OK:
                m_dialogBox.GetComponent<DialogBox>().CloseDialog();
                break;
            case DialogBox.DialogButtonType.EVENT_YES:
                m_dialogBox.GetComponent<DialogBox>().CloseDialog();
                break;
            case DialogBox.DialogButtonType.EVENT_CLOSE:
                m_dialogBox.GetComponent<DialogBox>().CloseDialog();
                break;
        }
    }

    /// <summary>
    /// リザルトシーンの表示モードを変更
    /// </summary>
    /// <param name="mode">変更先の表示モード</param>
    private void SetRecordMode( RecordMode mode)
    {
        //表示を変更するオブジェクトを取得
        RecordMainObjectType objType1 = RecordMainObjectType.HISTORY_SET;
        // The three list slots that each case below shows or parks.
        RecordMainObjectType objType2 = RecordMainObjectType.DAILY_SET;
        RecordMainObjectType objType3 = RecordMainObjectType.OTHER_SET;
        
        // Each case sets the label, places one list at LIST_POSIION and one mode button at
        // DEFAULT_MODEBUTTON_POSITION, and parks the rest at x 2000. The button shown leads to the
        // next mode: HISTORY shows DAILY_BUTTON, DAILY shows OTHER_BUTTON, and OTHER shows
        // HISTORY_BUTTON.
        switch (mode)
        {
            case RecordMode.HISTORY:
                m_gameMainObject[ (int)RecordMainObjectType.LABEL_TEXT].GetComponent<Text>().text = "過去20ゲームの成績";
                m_gameMainObject[(int)RecordMainObjectType.HISTORY_BUTTON].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)RecordMainObjectType.DAILY_BUTTON].transform.localPosition = DEFAULT_MODEBUTTON_POSITION;
                m_gameMainObject[(int)RecordMainObjectType.OTHER_BUTTON].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)objType1].transform.localPosition = LIST_POSIION;
                m_gameMainObject[(int)objType2].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)objType3].transform.localPosition = new Vector3(2000, 0, 0);
                break;
            case RecordMode.DAILY:
                m_gameMainObject[ (int)RecordMainObjectType.LABEL_TEXT].GetComponent<Text>().text = "今日の積重ね数別成績";
                m_gameMainObject[(int)RecordMainObjectType.HISTORY_BUTTON].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)RecordMainObjectType.DAILY_BUTTON].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)RecordMainObjectType.OTHER_BUTTON].transform.localPosition = DEFAULT_MODEBUTTON_POSITION;
                m_gameMainObject[(int)objType1].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)objType2].transform.localPosition = LIST_POSIION;
                m_gameMainObject[(int)objType3].transform.localPosition = new Vector3(2000, 0, 0);
                break;
            case RecordMode.OTHER:
                m_gameMainObject[ (int)RecordMainObjectType.LABEL_TEXT].GetComponent<Text>().text = "その他の記録";
                m_gameMainObject[(int)RecordMainObjectType.HISTORY_BUTTON].transform.localPosition = DEFAULT_MODEBUTTON_POSITION;
                m_gameMainObject[(int)RecordMainObjectType.DAILY_BUTTON].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)RecordMainObjectType.OTHER_BUTTON].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)objType1].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)objType2].transform.localPosition = new Vector3(2000, 0, 0);
                m_gameMainObject[(int)objType3].transform.localPosition = LIST_POSIION;
                break;
        }
    }

    /// <summary>
    /// 積重ね数の値からスプライトの色を判断
    /// </summary>
    /// <param name="win">積重ね数</param>
    /// <returns>スプライトの色のナンバー</returns>
    private int SetPanelColor( int win)
    {
        // Shifts the count by one so that -1 maps to sprite 0, 0 to 1 and 5 to 6; any count of 6
        // or more, for example 9, maps to the last sprite. For counts up to 5, m_gameSprite needs
        // at least 7 entries.
        int retInt = win + 1;
        if( win >= 6)
        {
            retInt = m_gameSprite.Length - 1;
        }
        return retInt;
    }
}
