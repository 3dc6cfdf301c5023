/*
 * Lets the player pick a zodiac sign once and then starts the game scene. Tapping a sign button
 * shows that sign in the center and enables the center button. Tapping the center locks every sign
 * button and starts a per-frame counter in Update. Once the counter reaches 20, Update opens a
 * SIGN_CONFIRM dialog. In that dialog, Yes saves the sign and moves on, and Close resets
 * everything through InitSign. The fields nowSigntype, centerFlashCnt and centerFlashFlag carry
 * the state between the button handlers and Update.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// サインシーン用のメインスクリプト
/// </summary>
public class SignMain : MonoBehaviour
{
	//サインテキスト種類
	private enum SIGN_TEXT_TYPE
	{
		SIGN1,
		SIGN2,
		SIGN_TEXT_MAX
	}
	//サインオブジェクト種類
	private enum SignObjectType
	{
		//中央のボタン
		CENTER_BUTTON,
		//中央の画像
		CENTER_SPRITE,
		//中央の枠2
		CENTER_WAKU2,
		//星座名
		SIGN_NAME,
		//説明文
		SIGN_TEXT,
		//現在の星座
		CURRENT_SIGN,
		/// <summary>
		/// Parent of the sign layout; Start scales and offsets it as a whole.
		/// </summary>
		SIGN_SET,
		/// <summary>
		/// Equals the count of entries before it (7); m_signObject is indexed by these values, so
		/// its order must follow this enum.
		/// </summary>
		OBJECT_MAX
	}

    //中央の各種ボタンの基本位置
    private readonly Vector3 DEFAULT_CENTERBUTTON_POSITION = new Vector3(0,0,0);

    //通常レイアウトに変更する最大連打数
    private const int CENTER_FLASH_COUNT_MAX = 20;

    /// <summary>
    /// Indexed by SignObjectType.
    /// </summary>
    public GameObject[] m_signObject;

    public GameObject m_dialogBox;

    /// <summary>
    /// Sign type t uses the entry at index t - 1, so type 1 is m_signButton[0].
    /// </summary>
    public GameObject[] m_signButton;

    public Sprite[] m_signSprite;

	// 選択された星座の種類
	private int nowSigntype;

	//中央ボタンを連打した数
	private int centerFlashCnt;

	//中央ボタン連打が認められているかどうか
	private bool centerFlashFlag;

	/// <summary>
	/// Fetched once when the component is created; only the banner call uses it here.
	/// </summary>
	private IMobileManager imManager = IMobileManager.GetInstance();

    //説明文章
	private readonly string[] SignText = new string[]{
		"あなたの星座を\n選んでください。",
		"星座は後から変更できません。\nよろしければ中央を\nタップしてください。"
	};

    /// <summary>
    /// InitSign runs before any button can be tapped, so the center button starts disabled and the
    /// sign buttons start enabled.
    /// </summary>
    void Start()
    {
        Input.multiTouchEnabled = false;

		//広告表示
		imManager.VisibleBanner(true);        

		//ダイアログ初期化
        m_dialogBox.GetComponent<DialogBox>().DialogInit();

		//サインシーンの初期化
		InitSign();
		//BGM再生
        GlobalData.SoundPlay(GlobalData.BGM_TYPE.BGM_SIGN);
		//このシーンを保存
		GlobalData.SetNowSceneNumber( GlobalData.GD_SCENE_NUMBER.SIGNSCENE);

        //端末が4：3の場合表示を小さくする
        if ( GlobalData.CheckCanvasHWSizeFlag( 1.4f))
        {
            // On screens matched by CheckCanvasHWSizeFlag(1.4f), the set shrinks to 0.9 and moves
            // up 30 units; otherwise the scale is reset to 1.
            m_signObject[ (int)SignObjectType.SIGN_SET].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            m_signObject[ (int)SignObjectType.SIGN_SET].transform.localPosition += new Vector3( 0, 30, 0);
        }
        else
        {
            m_signObject[ (int)SignObjectType.SIGN_SET].transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    
    void Update()
    {
		//中央ボタン連打フラグがたっていたら
		if( centerFlashFlag)
		{
			//連打した数が最大数に達したら
			if( centerFlashCnt >= CENTER_FLASH_COUNT_MAX)
			{
				//連打中断
				centerFlashFlag = false;
				//ダイアログでの処理へ
				//文章列を作成
				m_dialogBox.GetComponent<DialogBox>().SetDialogMessage( DialogBox.DialogType.SIGN_CONFIRM, new string[] {GlobalData.GetSignTypeName(nowSigntype)} );
			}
			// The count advances once per frame, not per tap. It starts at 0 from CenterBtnEvent
			// and reaches 20 after 20 frames, so the dialog opens on the 21st Update.
			centerFlashCnt++;
		}
        //ダイアログチェック
        ClickEventDialog();
    }

    /// <summary>
    /// 全般的終了処理
    /// </summary>
    private void CloseScene()
    {
        // Found by name, so nothing is sent if no object called "NcmbConn" exists in the scene.
        GameObject gmConn = GameObject.Find("NcmbConn");
        if (gmConn != null)
        {
            //セーブした星座の種類を送る
            gmConn.GetComponent<NcmbDataStore>().SendForSignType();
        }
    }

    /// <summary>
    /// シーン移動
    /// </summary>
    /// <param name="num">移動先シーンの番号</param>
    private void MoveScene( GlobalData.GD_SCENE_NUMBER num)
    {
        //ローカルに保存しているデータが存在しないかつ移動先がタイトルシーンならば、データロードシーンに変更
        if( num == GlobalData.GD_SCENE_NUMBER.TITLESCENE && !GlobalData.UpdateDailyData() )
        {
            // The short-circuit && calls UpdateDailyData only for the title scene, and a false
            // result sends the player to the load scene.
            num = GlobalData.GD_SCENE_NUMBER.LOADSCENE;
        }
        CloseScene();
        // CloseScene runs first, so the sign type is sent before the new scene loads.
        Application.LoadLevel( GlobalData.GetSceneName(num));
    }
    
    /// <summary>
    /// ダイアログボタンイベント
    /// </summary>
    public void ClickEventDialog()
    {
        //ダイアログタイプが指定されていなかったら処理しない
        if( m_dialogBox.GetComponent<DialogBox>().GetDialogTypeFlag() == DialogBox.DialogType.MESSAGE_NON)
        {
            // Returns before reading any button state when no dialog is set.
            return;
        }

        DialogBox.DialogButtonType buttonType = m_dialogBox.GetComponent<DialogBox>().GetButtonTypeFlag();
        // OK does nothing, not even closing the dialog; only Yes and Close act.
        switch (buttonType)
        {
            //OKボタンを押されたイベント
            case DialogBox.DialogButtonType.EVENT_OK:
                break;

            //yesボタンを押されたイベント
            case DialogBox.DialogButtonType.EVENT_YES:
                //星座のボタンを選んだ場合はセーブ
                GlobalData.SetSaveSignType( nowSigntype);
                // The sign is saved before MoveScene, whose CloseScene then sends the saved value.
                m_dialogBox.GetComponent<DialogBox>().CloseDialog();
                MoveScene( GlobalData.GD_SCENE_NUMBER.GAMESCENE);
                break;

            //closeボタンを押されたイベント
            case DialogBox.DialogButtonType.EVENT_CLOSE:
                //初期化
				InitSign();
                // InitSign has already cleared the selection and re-enabled the sign buttons
                // before the dialog closes.
                m_dialogBox.GetComponent<DialogBox>().CloseDialog();
                break;
        }
    }

	/// <summary>
	/// サインシーンを初期化
	/// </summary>
	private void InitSign()
	{
		//現在選ばれている星座を初期化
		nowSigntype = (int)GlobalData.SIGN_TYPE.NON;

		//現在の星座ボタンを非表示
		m_signObject[ (int)SignObjectType.CENTER_SPRITE].SetActive( false);

		//中央のボタンを非表示
		m_signObject[ (int)SignObjectType.CENTER_BUTTON].GetComponent< Button >().interactable = false;

		//説明文章を初期化
		m_signObject[ (int)SignObjectType.SIGN_TEXT].GetComponent<Text>().text = SignText[ (int)SIGN_TEXT_TYPE.SIGN1];

		//星座名を初期化
		m_signObject[ (int)SignObjectType.SIGN_NAME].GetComponent<Text>().text = GlobalData.GetSignTypeName( nowSigntype);

		//中央演出フラグをfalseに
		centerFlashFlag = false;

		//中央連打演出カウントを初期化
		centerFlashCnt = 0;

		//中央ボタンの位置を見えない所に
		m_signObject[ (int)SignObjectType.CENTER_WAKU2].transform.localPosition = new Vector3( 1000, 0, 0);
        //クリック演出オブジェクト
        m_signObject[ (int)SignObjectType.CURRENT_SIGN].transform.localPosition = new Vector3( 1000, 0, 0);

		//ボタン全てを初期化
		for (int i = 0; i < m_signButton.Length; i++)
		{
			// Re-enables every sign button that CenterBtnEvent disabled.
			m_signButton[i].GetComponent< Button >().interactable = true;
		}
	}

	/// <summary>
	/// 12星座のボタンを押した時
	/// </summary>
	/// <param name="type">押された星座のタイプ</param>
	public void SignTypeBtnEvent( int type)
	{			
		// type is 1-based, as the type - 1 indexing below shows; the same value becomes
		// nowSigntype, which CenterBtnEvent and the Yes handler rely on.
		GlobalData.SoundPlay( GlobalData.BGM_TYPE.SE_ENTER);
		//現在表示している星座用ボタンを変更
		m_signObject[ (int)SignObjectType.CENTER_SPRITE].GetComponent<Image>().sprite = m_signButton[type-1].GetComponent<Image>().sprite;

		//星座名を表示
		m_signObject[ (int)SignObjectType.SIGN_NAME].GetComponent<Text>().text = GlobalData.GetSignTypeName(type);

		//現在の星座用ボタンを表示
		m_signObject[ (int)SignObjectType.CENTER_SPRITE].SetActive( true);

		//中央ボタンを有効に
		m_signObject[ (int)SignObjectType.CENTER_BUTTON].GetComponent< Button >().interactable = true;

		//選ばれた星座を保存
		nowSigntype = type;

		//説明文章
		m_signObject[ (int)SignObjectType.SIGN_TEXT].GetComponent<Text>().text = SignText[ (int)SIGN_TEXT_TYPE.SIGN2];

		//クリックした位置に演出表示開始
        m_signObject[ (int)SignObjectType.CURRENT_SIGN].GetComponent< Image>().sprite = m_signButton[type-1].GetComponent<Button >().spriteState.pressedSprite; 
        // The highlight overlay takes the tapped button's pressed sprite and moves onto that
        // button's position.
        m_signObject[ (int)SignObjectType.CURRENT_SIGN].transform.localPosition = m_signButton[type-1].transform.localPosition;
		// The center frame stays parked at x 1000 until the center is tapped, even when the player
		// switches signs.
		m_signObject[ (int)SignObjectType.CENTER_WAKU2].transform.localPosition = new Vector3( 1000, 0, 0);
	}

    /// <summary>
    /// 中央ボタンを押したイベント
    /// </summary>
	public void CenterBtnEvent()
	{
		// The center button is enabled only after SignTypeBtnEvent runs, so nowSigntype is a valid
		// 1-based type here.
		GlobalData.SoundPlay( GlobalData.BGM_TYPE.SE_ENTER);

        //中央ボタンを無効に
        m_signObject[ (int)SignObjectType.CENTER_BUTTON].GetComponent< Button >().interactable = false;

        //押された星座のスプライトを表示する
		m_signObject[ (int)SignObjectType.CENTER_SPRITE].GetComponent<Image>().sprite =	m_signButton[nowSigntype - 1].GetComponent<Button >().spriteState.pressedSprite;
		// The center frame appears only at this point, marking the confirmation step.
		m_signObject[ (int)SignObjectType.CENTER_WAKU2].transform.localPosition = DEFAULT_CENTERBUTTON_POSITION;

		//星座ボタンを全て押せなくする
		for( int i = 0; i < m_signButton.Length; i++)
		{
			// All sign buttons stay locked through the countdown and the dialog, until Close calls
			// InitSign.
			m_signButton[i].GetComponent< Button >().interactable = false;
		}
	
		//中央ボタン演出フラグをたてる
		centerFlashFlag = true;

		//中央演出カウントを初期化
		centerFlashCnt = 0;
	}
}
