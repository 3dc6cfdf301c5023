/*
 * Fetches fortune data at startup before the title scene opens. Start sets up shared data and ads,
 * finds the NcmbConn object, and reads the fortune months for the current date. If the read flag
 * is not yet set, it requests fortuneMonth[0]; otherwise it goes straight to the title scene.
 * Update polls that object's NcmbDataStore every frame. When a request ends, it saves the string
 * under countLoad, resets the store, and then either requests fortuneMonth[1] or moves on, so the
 * two fetches always run one after the other.
 */
using System;
using UnityEngine;

public class LoadMain : MonoBehaviour {
	//----------------変数--------------
	private GameObject m_ncmbObject;

	private int[] fortuneMonth;
	/// <summary>
	/// Index into fortuneMonth and the save slot for the running request: 0 for the first fetch, 1
	/// for the second.
	/// </summary>
	private int countLoad;

	private IMobileManager imManager = IMobileManager.GetInstance();

	void Start() {
		//データ初期化
		GlobalData.InitMethod();
		imManager.VisiblePopUp ();
		
		imManager.InitInterstitial ();

		//ノードデータ取得
		m_ncmbObject = GameObject.Find("NcmbConn");

		countLoad = 0;
		DateTime getDate = GlobalData.GetNowTimeDateTime();

		fortuneMonth = GlobalData.GetFortuneMonth (getDate.Year, getDate.Month);
		//今月
		if(GlobalData.GetFortuneReadFlag() == false){
			LoadFortuneData();
		}
		else{
			//シーン移行
			MoveScene (GlobalData.GD_SCENE_NUMBER.TITLESCENE);
		}

		GlobalData.SetNowSceneNumber(GlobalData.GD_SCENE_NUMBER.LOADSCENE);
	}

	// Update is called once per frame
	void Update () {
		if(m_ncmbObject.GetComponent<NcmbDataStore>().GetConnectState() == NcmbDataStore.CONNECT_STATE.CONNECT_END){
			Debug.Log("LoadScene() CONNECT_END");
			// The string is read and saved before the two reset calls clear the store for the next
			// request.
			string fortuneString = m_ncmbObject.GetComponent<NcmbDataStore>().GetFortuneString();
			//データ保存
			GlobalData.SetSaveFortuneData(countLoad, fortuneString);
			m_ncmbObject.GetComponent<NcmbDataStore>().ResetFortuneString();
			m_ncmbObject.GetComponent<NcmbDataStore>().ResetConnectState();

			if(countLoad==0){
				Debug.Log("LoadScene() 翌月");
				countLoad = 1;
				LoadFortuneData();
			}
			else{
				Debug.Log("LoadScene() タイトルヘ");
				//シーン移行
				MoveScene (GlobalData.GD_SCENE_NUMBER.TITLESCENE);
			}
		}
		
	}
	
	//シーン閉じる前の処理
	void CloseScene(){
	}
	
	//--指定したシーン番号へ移動
	private void MoveScene(GlobalData.GD_SCENE_NUMBER num)
	{
		CloseScene ();
		Application.LoadLevel (GlobalData.GetSceneName(num));
	}
	

	//占いデータをセットする
	private void LoadFortuneData (){
		//次の月のデータ取得
		m_ncmbObject.GetComponent<NcmbDataStore>().ConnectFortuneDataStart(fortuneMonth[countLoad]);
	}
}
