/*
 * Queries a cloud data store for one month's fortune record and exposes the result through polled
 * getters, and also sends the user's sign type to the installation record. A caller starts with
 * ConnectFortuneDataStart, polls GetConnectState until it reads CONNECT_END, reads
 * GetFortuneString, and then resets both. The static flag in Awake keeps only the first instance
 * alive across scene loads and destroys any later copies.
 */
using UnityEngine;
using NCMB;
using System.Collections.Generic;


public class NcmbDataStore : MonoBehaviour
{
	/// <summary>
	/// Records which request is in flight; only the fortune query sets it.
	/// </summary>
	enum CONNECT_TYPE
	{
		CONNECT_NON,
		CONNECT_FORTUNE,
	}

	public enum CONNECT_STATE
	{
		CONNECT_NON,
		CONNECT_ING,
		CONNECT_END,
	}

	const int	ERROR_COUNTER_MAX = 4;		// エラーカウンタ最大数

	/// <summary>
	/// Static, so it is shared by every instance and is never set back to false.
	/// </summary>
	static bool _isInitialized = false;

	string      m_fortune;

	int			errorCount;
	CONNECT_TYPE	nowConnect;
	CONNECT_STATE	connectState;
	int			connData;
	bool		errorRetryFlag;

	public virtual void Awake()
	{
		if( !_isInitialized ){
			_isInitialized = true;

			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	void Start()
	{
	    // "0" is also the value left after a failed or empty query, so before any request
	    // GetFortuneString reads the same as a failure.
	    m_fortune = "0";
		errorCount = 0;
		nowConnect = CONNECT_TYPE.CONNECT_NON;
		errorRetryFlag = false;
		connectState = CONNECT_STATE.CONNECT_NON;
	}

	void Update()
	{
	}

	//-	機能	：NCMBDataStoreから今月の運勢情報を取得し文字列に入れる
	//-	出力	：	成功	values
	//-				失敗	""
	public void ConnectFortuneDataStart( int data )
	{
		// The result is cleared and CONNECT_ING is set before the query starts, so pollers never
		// read a stale value as finished.
		connData = data;
		m_fortune = "";
		errorCount = 0;
		nowConnect = CONNECT_TYPE.CONNECT_FORTUNE;
		connectState = CONNECT_STATE.CONNECT_ING;
		errorRetryFlag = false;
		ConnFortuneData( data );
 	}
    public void ConnFortuneData( int data )
	{
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("FortuneData");

            query.WhereEqualTo("month", data);

            // The callback arrives later; every branch ends in CONNECT_END, and errors and empty
            // results both leave "0".
            query.FindAsync((List<NCMBObject> objectList, NCMBException e) => {

                if (e != null)
                {
                    Debug.Log("[error]:errorCount:" + errorCount + "\n e:" + e.ToString());

                    errorRetryFlag = true;
                    if (errorRetryFlag)
                    {
                        Debug.Log("NcmbDataStore:errorなのでアクション起こす");

                        errorRetryFlag = false;

                        Debug.Log("NcmbDataStore:errorCount 過ぎたので次へ");
                        m_fortune = "0";
                        errorCount = 0;
                        connectState = CONNECT_STATE.CONNECT_END;
                    }

                }

                else
                {
                    Debug.Log("errorなし");

                    Debug.Log("objectList.Count:" + objectList.Count);
                    if (objectList.Count != 0)
                    {
                        Debug.Log("リストあり");
                        NCMBObject obj = objectList[0];

                        // Only the first matching object is used; the string is the month, then
                        // GlobalData.DELIM_WARD, then the fortune value.
                        m_fortune = obj["month"].ToString() + GlobalData.DELIM_WARD + obj["fortune"].ToString();

                        errorCount = 0;
                        connectState = CONNECT_STATE.CONNECT_END;
                    }
                    else
                    {
                        Debug.Log("リストなし");

                        m_fortune = "0";
                        errorCount = 0;
                        connectState = CONNECT_STATE.CONNECT_END;
                    }
                }
            });

    }

	//-	入力	：int num
	//-	出力	：なし
	public void SignSendSave( int num )
	{
	}

	//-	機能	：運勢情報を返す
	//-	入力	：なし
	//-	出力	：	成功	values
	public string GetFortuneString()
	{
		return( m_fortune );
	}

	//-	機能	：運勢string情報をリセットする
	//-	入力	：なし
	//-	出力	：	なし
	public void ResetFortuneString()
	{
		m_fortune = "";
	}

	//-	機能	：接続状態を返す
	//-	入力	：なし
	//-	出力	：	成功	values
	public CONNECT_STATE GetConnectState()
	{
		return( connectState );
	}
	
	//-	機能	：接続状態をリセットする
	//-	入力	：なし
	//-	出力	：なし
	public void ResetConnectState()
	{
		connectState = CONNECT_STATE.CONNECT_NON;
	}

    //-	機能	：サイン送信時のSignTypeを送る
    //				送信しない場合はそのまま
    //-	入力	：なし
    //-	出力	：なし
    public void SendForSignType()
    {
        // サインタイプ送信が完了していれば何もしない
        if (GlobalData.GetSaveSendSignType() == 1)
            return;

        // Nothing is sent when the sign type is 0 or the saved flag already reads 1;
        // ToString("00") pads the type to two digits.
        int type = GlobalData.GetSignType();
        if (type == 0)
            return;

        // 送信方法 ＝ 07japan みたいな文字列でSignTypeを送る
        string sendSignType = type.ToString("00") + GlobalData.GetSignTypeNameEng(type);
        // ＩＮＳの新規作成
        NCMBInstallation installation = new NCMBInstallation();
        // 現在記録されているＩＮＳを取り出す
        installation = NCMBInstallation.getCurrentInstallation();
        // ＩＮＳを取得しSignTypeを送信
        installation.Remove( "signtype" );
        installation.Add("signtype", sendSignType);
        // The saved flag becomes 1 only on success and 0 on failure, so a later call tries the
        // send again.
        installation.SaveAsync((NCMBException e) =>
        {
            // 送信成功
            if (e == null)
            {
                // 送信したことを記録
                GlobalData.SetSaveSendSignType(1);
            }
            else
            {
                // 送信しれないことを記録
                GlobalData.SetSaveSendSignType(0);
            }
        });
    }

}
