/*
 * Runs the cat collection screen. Start sorts GlobalData's cat list by rarity, builds pages of
 * nine cells from a prefab on one scroll panel per rarity, and shows only the current rarity's
 * panel by parking the others at y 2000. Touch handlers from TouchManager drive that panel's
 * NekoScroll. When an automatic scroll ends it calls ChangeNextPage, which derives nowPage from
 * the panel's x and refreshes the arrows and page text. Tapping a seen cat opens the zoom view
 * through SetNekoZoom; while it is open, nowNekoZoom makes the drag, touch-end and flick handlers
 * return at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoMain : MonoBehaviour {
	//--Define--
	private const int NEKO_PAGE_STATE_NUM = 9;	//---猫ページパーツの数

	private const string PASS_NEKOPAGE_PREFAB = "Prefab/nekoPage9";		//---プレファブパス
	private const float PAGE_WIDTH = 720.0f;		//---ページ１ページの幅
	private const float PAGE_HEIGHT = 700.0f;		//---ページ１ページの高さ
	private const float PAGE_LEAD_X = 0.0f;		//---ページ１パネルの初め１ページ目に出る場所
	/// <summary>
	/// Offset that moves hidden panels (on y) and page arrows (on x) out of view; ChangeRarity and
	/// SetPageText show an item by setting that coordinate back.
	/// </summary>
	private const float CAT_SCROLL_HIDE = 2000.0f;	//---非表示位置
	//----定義分-----
	//---イベント項目
	enum NekoEventType{
		/// <summary>
		/// Values must match the integers the UI passes to ClickEventScene; EVENT_ZOOM_CLOSE has
		/// its own explicit value.
		/// </summary>
		EVENT_NON=0,
		EVENT_RETURN,
		EVENT_RARE_LEFT,
		EVENT_RARE_RIGHT,
		EVENT_ZOOM_CLOSE=54
	}
	
	//--シーンで使用するオブジェクト名
	enum NekoMainObjectType{
		/// <summary>
		/// Indices into m_gameMainObject, so that array must be filled in this order. The four
		/// panels are contiguous, so NEKOPANEL_N plus a rarity index selects a panel.
		/// </summary>
		NEKOPANEL_N=0,
		NEKOPANEL_R,
		NEKOPANEL_SR,
		NEKOPANEL_L,
		RARITY_TEXT,
		PAGE_TEXT,
		TURNPAGE_L,
		TURNPAGE_R,
		NEKOZOOM_SET,
		NEKOZOOM_STATE,
		NEKOZOOM_CLOSE,
		OBJECT_MAX
	}
	
	//--定義分---
	//--メソッド--
	//シーンを閉じる前の通過処理
	void CloseScene(){
		imManager.VisibleBanner (false);
		// Drops the ChangeNextPage handlers that SetRarityPage added to each rarity panel before
		// the scene is left.
		for (int i = 0; i < rarityNum.Length; i++) {
			m_gameMainObject[(int)NekoMainObjectType.NEKOPANEL_N+i].GetComponent<NekoScroll>().OnAutoMoveEnd = null;
		}
	}
	
	//指定シーンに移動する用データ
	private void MoveScene(GlobalData.GD_SCENE_NUMBER num)
	{
		// The title scene triggers the daily-data check; if it returns false the load scene is
		// opened instead.
		if (num == GlobalData.GD_SCENE_NUMBER.TITLESCENE) {
			//ログインデータの見直し-----
			if (GlobalData.UpdateDailyData () == false) {
				//メンテナンスバージョンならロードシーンへ移行
				num = GlobalData.GD_SCENE_NUMBER.LOADSCENE;
			}
		}
		CloseScene ();
		Application.LoadLevel (GlobalData.GetSceneName(num));
	}


	//----クリックイベント判定
	public void ClickEventScene(int eventType){
		//----シーンイベント判定
		switch((NekoEventType)eventType){
		// The interstitial is shown before the move to the title scene; any other value falls to
		// default and does nothing.
		case NekoEventType.EVENT_RETURN:
			//--SE
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_ENTER);
			//--
			imManager.VisibleInterstitial();
			MoveScene(GlobalData.GD_SCENE_NUMBER.TITLESCENE);
			break;
			
		case NekoEventType.EVENT_RARE_LEFT:
			//--SE
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_PAGE);
			//--
			ChangeRarity(-1);
			break;
			
		case NekoEventType.EVENT_RARE_RIGHT:
			//--SE
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_PAGE);
			//--
			ChangeRarity(1);
			break;

		// Clearing nowNekoZoom lets the drag, touch-end and flick handlers react again.
		case NekoEventType.EVENT_ZOOM_CLOSE:
			//--SE
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_CANSEL);
			//--
			m_gameMainObject[(int)NekoMainObjectType.NEKOZOOM_SET].SetActive(false);
			nowNekoZoom = false;
			break;
			
		default:
			break;
		}
	}

	//--ダイアログイベント判定用
	public void ClickEventDialog(){
		//--ダイアログが開いてない場合
		if (m_dialogBox.GetComponent<DialogBox> ().GetDialogTypeFlag () == DialogBox.DialogType.MESSAGE_NON) {
			// Nothing to do while no dialog is open; this check runs every frame from Update.
			return;
		}
		
		//--ダイアログ判定
		switch (m_dialogBox.GetComponent<DialogBox> ().GetButtonTypeFlag ()) {
		// OK, YES and CLOSE all simply close the dialog.
		case DialogBox.DialogButtonType.EVENT_OK:
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
			break;
			
		case DialogBox.DialogButtonType.EVENT_YES:
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
			break;
			
		case DialogBox.DialogButtonType.EVENT_CLOSE:
			m_dialogBox.GetComponent<DialogBox>().CloseDialog();
			break;
			
		default:
			break;
		}
	}

	//--ゲーム固有の設定
	public GameObject[] m_gameMainObject;


	//--ダイアログ関係---
	public GameObject m_dialogBox;
	
	//----パーツオブジェクト
	public GameObject[] m_nekoObject;

	/// <summary>
	/// Loaded in Start; SetRarityPage instantiates one copy per page.
	/// </summary>
	private Object pagePrefab;

	public GameObject m_scrollObj;



	/// <summary>
	/// Positions SetPageText gives an arrow when it is shown.
	/// </summary>
	private readonly Vector3 TURNPAGE_R_POSITION = new Vector3(310.0f,0,0);
	private readonly Vector3 TURNPAGE_L_POSITION = new Vector3(-310.0f,0,0);


	//--変数
	private int[] rarityNum;					//---レア毎のエントリー数
	/// <summary>
	/// Pages per rarity: rarityNum divided by nine, rounded up.
	/// </summary>
	private int[] pageMaxArr;					//---レア毎のページMax数
	/// <summary>
	/// Index in m_nekoObject of each rarity's first page.
	/// </summary>
	private int[] nekoLeadArr;					//---レア毎のページ番号開始地
	private int nowPage;						//---現在のスクロールページ数
	private int nowRarity;						//--現在表示中のレアリティ
	/// <summary>
	/// True while the zoom view is open; blocks scrolling input.
	/// </summary>
	private bool nowNekoZoom;					//---現在の立ち絵表示
	
	private IMobileManager imManager = IMobileManager.GetInstance();
	
	//--開始時の処理
	void Start() {
		// Single touch only, so the touch handlers see one finger.
		Input.multiTouchEnabled = false;
		imManager.VisibleBanner (true);
		
		GlobalData.SoundPlay(GlobalData.BGM_TYPE.BGM_SIGN);
		
		m_dialogBox.GetComponent<DialogBox> ().DialogInit ();
		
		// Must be loaded before InitNekoZukanData, which instantiates it.
		pagePrefab = Resources.Load (PASS_NEKOPAGE_PREFAB);
		//--猫データ初期化
		InitNekoZukanData ();
		// ChangeRarity(0) then applies this rarity without changing it; it reads rarityNum and
		// pageMaxArr, so InitNekoZukanData must run first.
		nowRarity = (int)GlobalData.CAT_RARITY.NORMAL;
		nowPage = 0;
		nowNekoZoom = false;
		m_gameMainObject [(int)NekoMainObjectType.NEKOZOOM_SET].SetActive (false);
		
		//--レアリティを初期化
		ChangeRarity (0);
		
		//--このシーン呼び出しのシーン番号を出す
		GlobalData.SetNowSceneNumber(GlobalData.GD_SCENE_NUMBER.NEKOSCENE);
	}
	
	//--毎フレームの処理
	void Update () {
		//--ダイアログ
		ClickEventDialog();
	}


	/// <summary>
	/// Splits cats into one id list per rarity, derives page counts and each rarity's first page
	/// index, then builds every page. Rarity values serve as 1-based indexes: rare-1 selects the
	/// count slot, so every cat's rarity must lie from 1 to LEGEND.
	/// </summary>
	private void InitNekoZukanData(){
		NekoData[] nekoArr = GlobalData.GetNekoDataList ();

		// Each list is sized for the whole cat list, so entries past a rarity's count stay 0.
		int[] arrN = new int[nekoArr.GetLength (0)];
		int[] arrR = new int[nekoArr.GetLength (0)];
		int[] arrSR = new int[nekoArr.GetLength (0)];
		int[] arrL = new int[nekoArr.GetLength (0)];
		//--レアリティのエントリー格納配列
		rarityNum = new int[(int)GlobalData.CAT_RARITY.LEGEND];
		for(int i=0;i<rarityNum.Length;i++)rarityNum[i] = 0;
		
		//--ページの最大値を算出
		pageMaxArr = new int[(int)GlobalData.CAT_RARITY.LEGEND];
		//--ページで左から猫を配置した場合のスタート値
		nekoLeadArr = new int[(int)GlobalData.CAT_RARITY.LEGEND];
		int rNum=0;;
		
		//--振り分け作業
		for (int i = 0; i < nekoArr.Length; i++) {
			// Zeroing index i never erases a stored id. An id lands at index rarityNum[rare-1],
			// which is at most i, and index i is zeroed before any write to it.
			arrN[i] = 0;
			arrR[i] = 0;
			arrSR[i] = 0;
			arrL[i] = 0;
			int rare = nekoArr[i].GetRarity ();
			switch((GlobalData.CAT_RARITY)rare){
			case GlobalData.CAT_RARITY.NORMAL:
				arrN[rarityNum[rare-1]] = nekoArr[i].GetId();
				break;
			case GlobalData.CAT_RARITY.RARE:
				arrR[rarityNum[rare-1]] = nekoArr[i].GetId();
				break;
			case GlobalData.CAT_RARITY.SUPERRARE:
				arrSR[rarityNum[rare-1]] = nekoArr[i].GetId();
				break;
			case GlobalData.CAT_RARITY.LEGEND:
				arrL[rarityNum[rare-1]] = nekoArr[i].GetId();
				break;
			}
			rarityNum [rare-1]++;
		}
			
		for(int i=0;i<rarityNum.Length;i++){
			// Ceiling division: 20 cats give 20/9 = 2 with remainder 2, so 3 pages. A rarity with
			// no cats gets 0 pages.
			int pNum = rarityNum[i]/NEKO_PAGE_STATE_NUM;
			//余り計算
			if(rarityNum[i]%NEKO_PAGE_STATE_NUM!=0)pNum+=1;
			//リストにセット
			pageMaxArr[i] = pNum;
			// Running total of earlier pages: page counts 3, 2 and 1 give first indexes 0, 3 and
			// 5, with rNum at 6 after them.
			nekoLeadArr[i] = rNum;
			Debug.Log("ページセット[" + i + "] pageMax:" + pNum + "   pageNum:" + rNum);
			rNum+=pNum;
			// Every panel starts hidden; ChangeRarity shows one.
			m_gameMainObject[(int)NekoMainObjectType.NEKOPANEL_N+i].transform.localPosition = new Vector3(0,CAT_SCROLL_HIDE,0);
		}
		
		
		//--ページ管理作成
		m_nekoObject = new GameObject[rNum];
		
		// The literals 1 to 4 must equal the rarity values whose ids went into arrN, arrR, arrSR
		// and arrL.
		SetRarityPage (1, arrN);
		SetRarityPage (2, arrR);
		SetRarityPage (3, arrSR);
		SetRarityPage (4, arrL);
		
		//ログ
		string idStr = string.Empty;
		for(int i=0;i<rarityNum.Length;i++){
			idStr += "[" + (i+1) + "]" + rarityNum[i] + ", ";
		}
		Debug.Log("レアリティごとの取得数:" + idStr);
	}
	
	//----レアリティのデータを入れ替える
	private void ChangeRarity(int add){
		// Wraps around. Going left from the first rarity (1 + -1 = 0) lands on LEGEND, and going
		// right past LEGEND lands on NORMAL. The page resets to 0 either way.
		nowRarity += add;
		if (nowRarity <= 0) {
			nowRarity = (int)GlobalData.CAT_RARITY.LEGEND;
		} else if (nowRarity >= (int)GlobalData.CAT_RARITY.LEGEND + 1) {
			nowRarity = (int)GlobalData.CAT_RARITY.NORMAL;
		}
		nowPage = 0;
		Debug.Log("GlobalData.GetCatRarityName (" + nowRarity + ")" + GlobalData.GetCatRarityName (nowRarity));
		m_gameMainObject [(int)NekoMainObjectType.RARITY_TEXT].GetComponent<Text> ().text = GlobalData.GetCatRarityName (nowRarity);
		for(int i=0;i<rarityNum.Length;i++){
			float posY = CAT_SCROLL_HIDE;
			// Only the current rarity's panel sits at y 0.
			if(i==nowRarity-1)posY=0;
			m_gameMainObject[(int)NekoMainObjectType.NEKOPANEL_N+i].transform.localPosition = new Vector3(0,posY,0);
		}
		
		SetPageText ();
	}
	
	//----ページのデータを入れ替える
	private void SetPageText(){
		Debug.Log ("SetPageText() start");
		// Arrows are hidden by moving them to x 2000. With 3 pages and nowPage 2, the left arrow
		// shows, the right one hides, and the text reads 3 / 3. A rarity with 0 pages hides both
		// arrows and reads 1 / 0.
		if (nowPage <= 0) {
			//--左矢印消す
			Debug.Log ("SetPageText() Left");
			m_gameMainObject [(int)NekoMainObjectType.TURNPAGE_L].transform.localPosition = new Vector3 (CAT_SCROLL_HIDE, 0, 0);
		} else if (nowPage > 0) {
			//--左矢印表示
			Debug.Log ("SetPageText() RIGHT");
			m_gameMainObject [(int)NekoMainObjectType.TURNPAGE_L].transform.localPosition = TURNPAGE_L_POSITION;
		}
		if (nowPage >= pageMaxArr [nowRarity - 1] - 1) {
			//--右矢印消す
			m_gameMainObject [(int)NekoMainObjectType.TURNPAGE_R].transform.localPosition = new Vector3 (CAT_SCROLL_HIDE, 0, 0);
		} else if (nowPage < pageMaxArr [nowRarity - 1] - 1) {
			//--右矢印表示
			m_gameMainObject [(int)NekoMainObjectType.TURNPAGE_R].transform.localPosition = TURNPAGE_R_POSITION;
		}
		m_gameMainObject[(int)NekoMainObjectType.PAGE_TEXT].GetComponent<Text> ().text = (nowPage + 1) + " / " + pageMaxArr [nowRarity - 1];
	}
		
	//--ぺージごとの猫配置を決める
	private void SetRarityPage(int rare,int[] idArr){
		// Pages sit side by side at x = 720 * i on the rarity's panel and are stored from
		// m_nekoObject[leadNum]. Slot j of page i shows idArr[9 * i + j]. Slots past idArr get -1;
		// both -1 and the trailing 0 entries render as blank cells in NekoState.
		int r = rare - 1;
		int maxPage = pageMaxArr[r];
		int leadNum = nekoLeadArr [r];
		int renderNum = (int)NekoMainObjectType.NEKOPANEL_N + r;
		
		for(int i=0;i<maxPage;i++){
			//--生成
			m_nekoObject[leadNum+i] = (GameObject)Instantiate (pagePrefab);
			//--パネルに作製
			m_nekoObject[leadNum+i].transform.SetParent(m_gameMainObject[renderNum].transform, false);
			//--場所を決める
			m_nekoObject[leadNum+i].transform.localPosition = new Vector3(PAGE_WIDTH*i,PAGE_LEAD_X,0);

			//--猫データ
			int[] idColomn = new int[NEKO_PAGE_STATE_NUM];
			for(int j=0;j<NEKO_PAGE_STATE_NUM;j++){
				int num = NEKO_PAGE_STATE_NUM*i+j;
				//---表示データ
				if(num < idArr.Length){
					idColomn[j] = idArr[num];
				}
				//---レアリティだけ表示
				else{
					idColomn[j] = -1;	//--暗転猫を当てはめる
				}
			}
			//--猫イベントにメソッドを与える
			m_nekoObject[leadNum+i].GetComponent<NekoDictionary>().SetNekoObjectData(idColomn,SetNekoZoom);
		}
		//--スクロール設定をセットする
		m_gameMainObject[renderNum].GetComponent<NekoScroll> ().SetCulPageMoveMin (maxPage, PAGE_WIDTH);
		// SetCulPageMoveMin gives the scroll its left bound. ChangeNextPage updates nowPage each
		// time an automatic scroll on this panel ends.
		m_gameMainObject[renderNum].GetComponent<NekoScroll> ().OnAutoMoveEnd += ChangeNextPage;
	}

	//次のページへ切り替える
	private void ChangeNextPage(){
		// After an automatic move the panel rests on a page edge, so x divided by 720, made
		// positive, is the page: x -1440 gives page 2.
		int panelIndex = (int)NekoMainObjectType.NEKOPANEL_N + nowRarity - 1;
		Vector3 pos = m_gameMainObject [panelIndex].transform.localPosition;
		int px = (int)(pos.x / PAGE_WIDTH);
		if (px < 0)
			px *= -1;
		Debug.Log ("NekoMain.ChangeNextPage()  px:" + px);
		nowPage = px;
		SetPageText ();
	}
	
	//--立ち絵表示
	private void SetNekoZoom(int num,bool flag){
		// Passed to every page as the cell tap callback. NekoDictionary sends flag true, so a tap
		// always takes the first branch.
		Debug.Log("SetNekoZoom(" + num + "," + flag + ")");
		if (flag) {
			//--SE
			GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_CORRECT);
			//--
			Debug.Log("SetNekoZoom() true");
			m_gameMainObject[(int)NekoMainObjectType.NEKOZOOM_STATE].GetComponent<NekoState>().SetStateData(num);
			// Larger text for the zoomed cell.
			m_gameMainObject[(int)NekoMainObjectType.NEKOZOOM_STATE].GetComponent<NekoState>().SetFontSize(18);
			m_gameMainObject[(int)NekoMainObjectType.NEKOZOOM_SET].SetActive(true);
			nowNekoZoom = true;
		} else {
			Debug.Log("SetNekoZoom() false");
			m_gameMainObject[(int)NekoMainObjectType.NEKOZOOM_SET].SetActive(false);
			nowNekoZoom = false;
		}
	}
	
	
	
	//タッチイベントの組み込み/削除
	void OnEnable()
	{
		// Handlers are added on enable and removed on disable. Removal with a fresh delegate works
		// because C# delegates compare equal by target and method.
		TouchManager.Instance.Drag += new System.EventHandler<CustomInputEventArgs>(OnSwipe);
		TouchManager.Instance.TouchStart += new System.EventHandler<CustomInputEventArgs>(OnTouchStart);
		TouchManager.Instance.TouchEnd += new System.EventHandler<CustomInputEventArgs>(OnTouchEnd);
		
		//-------スワイプ対応を書き足し！----------
		// フリック開始
		TouchManager.Instance.FlickStart+= new System.EventHandler<FlickEventArgs>(OnFlickStart);
		
		// フリック終了. 
		TouchManager.Instance.FlickComplete+= new System.EventHandler<FlickEventArgs>(OnFlickComplete);
	}
	
	void OnDisable()
	{
		// Skips unsubscribing when the TouchManager instance is gone.
		if (TouchManager.Instance != null)
		{
			TouchManager.Instance.Drag -= new System.EventHandler<CustomInputEventArgs>(OnSwipe);
			TouchManager.Instance.TouchStart -= new System.EventHandler<CustomInputEventArgs>(OnTouchStart);
			TouchManager.Instance.TouchEnd -= new System.EventHandler<CustomInputEventArgs>(OnTouchEnd);
			
			//-------スワイプ対応を書き足し！----------
			// フリック開始
			TouchManager.Instance.FlickStart-= new System.EventHandler<FlickEventArgs>(OnFlickStart);
			
			// フリック終了. 
			TouchManager.Instance.FlickComplete-= new System.EventHandler<FlickEventArgs>(OnFlickComplete);

		}
	}
	
	//--スクロールのスワイプ演算-------------↓
	void OnTouchStart(object sender, CustomInputEventArgs e)
	{
		Debug.Log("OnTouchStart() screenPostion:" + e.Input.ScreenPosition);
		Debug.Log("OnTouchStart() localPostion:" + transform.InverseTransformPoint(e.Input.ScreenPosition));
		//--スワイプの左右どちかを決める
		Vector3 pos = e.Input.ScreenPosition;
		// Records where the touch began; CheckSwipePosition later compares the flick end against
		// it.
		m_gameMainObject[(int)NekoMainObjectType.NEKOPANEL_N+(nowRarity-1)].GetComponent<NekoScroll>().SetSwipeStartPos(pos);
	}
	
	void OnTouchEnd(object sender, CustomInputEventArgs e)
	{
		Debug.Log("NekoMain.OnTouchEnd()");
		// While the zoom view is open, a touch end leaves the scroll alone. Otherwise the panel
		// snaps to the nearest page, which NekoScroll refuses while a flick move is running.
		if (nowNekoZoom) {
			return;
		}
		//--誤差修正
		m_gameMainObject[(int)NekoMainObjectType.NEKOPANEL_N+(nowRarity-1)].GetComponent<NekoScroll>().SetAutoMove(nowPage);
	}
	
	void OnSwipe(object sender, CustomInputEventArgs e)
	{
		Debug.Log("NekoMain.OnSwipe()");

		if (nowNekoZoom) {
			return;
		}
		//--ドラッグでページを任意にスクロールさせる
		m_gameMainObject[(int)NekoMainObjectType.NEKOPANEL_N+(nowRarity-1)].GetComponent<NekoScroll>().MoveCatList(e.Input);
	}
	
	
	void OnFlickStart(object sender, FlickEventArgs e)
	{
		Debug.Log("NekoMain.OnFlickStart()");
	}
	
	void OnFlickComplete(object sender, FlickEventArgs e)
	{
		Debug.Log("NekoMain.OnFlickComplete()");
		if (nowNekoZoom) {
			return;
		}
		//---左方向か右方向かのチェック
		int move = m_gameMainObject[(int)NekoMainObjectType.NEKOPANEL_N+(nowRarity-1)].GetComponent<NekoScroll>().CheckSwipePosition(e.EndInput.ScreenPosition);
		// move is +1 for a rightward flick, which goes back one page, and -1 for a leftward flick,
		// which goes forward one page.
		m_gameMainObject[(int)NekoMainObjectType.NEKOPANEL_N+(nowRarity-1)].GetComponent<NekoScroll>().SetFlickMove(move,nowPage);
		//--SE
		GlobalData.SoundPlay(GlobalData.BGM_TYPE.SE_PAGE);
		//--
	}

}
