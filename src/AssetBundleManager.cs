/*
 * Downloads asset bundles from a URL and loads named assets out of them into AssetBundleData
 * records that callers keep. BeginLoad and BeginMultiLoad fill records, give each an ID from a
 * running counter, register each one in _asset_bundle_data_array, and start LoadBundle with a list
 * whose records all share one download of the first record's URL. LoadBundle waits for the cache
 * and downloads with a timeout. It then fills _asset, _assetArr or _error on each record, unloads
 * the bundle while keeping the loaded objects, and invokes the first record's callback.
 * RemoveAsset later releases a record's objects by ID and drops the record from the registry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//*****
// アセットバンドルマネージャー
// 雛形から取ってきてメインへ変換
//*****
public class AssetBundleManager : MonoBehaviour {

	//現在使われているデータ数
	public int _asset_bundle_count = 1;
	//AssetBundleData hina系統の紐づけ確認用＆次次のデータ格納先
	public List<AssetBundleData>	_asset_bundle_data_array = new List<AssetBundleData> ();

	//初期化設定
	public void Start () {
		//キャッシュをクリア
		Caching.CleanCache();
	}

	/// <summary>
	/// Begins the load.
	/// </summary>
	/// <param name="url">URL.</param>
	/// <param name="asset_name">Asset name.</param>
	/// <param name="version">Version.</param>
	/// <param name="callback">Callback.</param>
	/// 雛形からデータを取ってきて返す
	public AssetBundleData BeginLoad(string url , string asset_name ,int version , string[] asset_namearr , Callback callback = null) {
		//識別ＩＤと引数をコピー
		List<AssetBundleData>	bundle_data_array = new List<AssetBundleData>();
		// The returned record is filled in by LoadBundle only after this method returns, because
		// the timeout coroutine yields at least once, so callers should read _asset or _error from
		// the callback.
		AssetBundleData		bundle_data = new AssetBundleData();
		bundle_data._url = url;
		bundle_data._asset_name = asset_name;
		bundle_data._version = version;
		//IDかぶり防止
		bundle_data._id = _asset_bundle_count;
		bundle_data._asset_nameArr = asset_namearr;
		bundle_data._callback = callback;

		//カウント修正
		_asset_bundle_count ++;
		//マネージャへ格納
		_asset_bundle_data_array.Add (bundle_data);
		// LoadBundle receives this one-element local list; the manager list is used only for
		// lookup and removal by ID.
		bundle_data_array.Add (bundle_data);
		//ロード開始命令
		StartCoroutine("LoadBundle", bundle_data_array);
		//返す
		return (bundle_data);
	}

	/// <summary>
	/// Creates one record per name, all fetched from the same URL in a single request, with
	/// consecutive IDs. An empty asset_names array makes bundle_data_array[0] throw before any
	/// download starts.
	/// </summary>
	public List<AssetBundleData> BeginMultiLoad( string url, string[] asset_names, int version, Callback callback = null ){
		//識別ＩＤと引数をコピー
		List<AssetBundleData>	bundle_data_array = new List<AssetBundleData>();
		AssetBundleData		bundle_data;
		
		foreach( string names in asset_names ) {
			bundle_data = new AssetBundleData();
			bundle_data._url = url;
			bundle_data._asset_name = names;
			bundle_data._version = version;
			//IDかぶり防止
			bundle_data._id = _asset_bundle_count;
			//カウント修正
			_asset_bundle_count ++;
			//マネージャへ格納
			_asset_bundle_data_array.Add (bundle_data);
			bundle_data_array.Add (bundle_data);
		}
		// Only the first record carries the callback, because LoadBundle invokes
		// data_array[0]._callback once, after every record in the list is filled.
		bundle_data_array[0]._callback = callback;
		//ロード開始命令
		StartCoroutine("LoadBundle", bundle_data_array);
		//返す
		return (bundle_data_array);
	}
	//メインデータ
	public IEnumerator LoadBundle(List<AssetBundleData> data_array) {

		//キャッシュの準備ができるまで待つ
		while (!Caching.ready) {
			yield return null;
		}
		// Guards against an empty list; BeginLoad always passes exactly one record.
		if (data_array.Count <= 0) { 
			Debug.Log( "assetbundledata not found.");
			yield break;
		}
		//url内容でインスタンス作成
		using (WWW www = new WWW(data_array[0]._url)) {
			//タイムアウトの時間終わるまでまつ
			yield return StartCoroutine (ResponceCheckForTimeOutWWW (www, 120));

			// A network error takes precedence and is copied to every record; a missing bundle is
			// recorded on every record as "timeout".
			if (www.error != null) {
				Debug.Log (" LoadBundle.error");
				for (int i = 0; i < data_array.Count; i ++) {
					data_array[i]._error = www.error;
				}
			} else if (www.assetBundle == null) {
				Debug.Log (" LoadBundle.timeout");
				for (int i = 0; i < data_array.Count; i ++) {
					data_array[i]._error = "timeout";
				}
			}else{
				Debug.Log (" LoadBundle.success");
				AssetBundle	bundle = www.assetBundle;
				//マネージャーの引数がなくなるまで回す さらにぐん数の場合も回す
				for (int i = 0; i < data_array.Count; i ++) {
					Object	asset = null;
					// A record with a name array gets a parallel _assetArr holding null at each
					// index whose name is not in the bundle, and no _error is set for those
					// missing names.
					if (data_array[i]._asset_nameArr != null) {
						Debug.Log("bundle Array");
						asset = null;
						Object[] assetarr = new Object[data_array[i]._asset_nameArr.Length];
						//マネージャ引数がなくなるまでまわす
						for (int i2 = 0; i2 < data_array[i]._asset_nameArr.Length; i2 ++) {
							asset = bundle.LoadAsset(data_array[i]._asset_nameArr[i2]);
							if (asset != null) {
								assetarr[i2] = asset;
							}else{
								assetarr[i2] = null;
							}
						}
						data_array[i]._assetArr = assetarr;
					}else{
						Debug.Log("single");
						data_array[i]._assetArr = null;
						// For a single-name record, _assetArr is cleared and a missing name is
						// reported through _error instead.
						asset = bundle.LoadAsset(data_array[i]._asset_name);
						if (asset != null) {
							Debug.Log ("single set");
							data_array[i]._asset = bundle.LoadAsset(data_array[i]._asset_name);
						} else {//元型の引数が見つからなかったとき
							data_array[i]._error = data_array[i]._asset_name + " : contains not found.";
						}
					}
				}
				//バンドルを解放
				bundle.Unload(false);
			}
			//wwwクリアー
			www.Dispose();
		}
		//コールバック呼び出し
		if (data_array [0]._callback != null) {
			// The callback runs on error paths too, after the bundle is unloaded and the WWW
			// disposed, and it is cleared so it cannot fire a second time for this record.
			data_array [0]._callback ();
			data_array [0]._callback = null;
		}
	}

	// アセット解放
	public void RemoveAsset( int data_id ) {
		// Searches linearly for the ID and stops at the first match; an unknown ID changes nothing
		// in the list.
		for(int i = 0; i < _asset_bundle_data_array.Count; i ++) {
			//対象が見つかったかのチェック
			if (_asset_bundle_data_array [i]._id == data_id) {
				if (_asset_bundle_data_array [i]._asset != null) {
					// メモリ解放.アセットを削除
					Resources.UnloadAsset(_asset_bundle_data_array [i]._asset);
					//アセットを削除したゲームオブジェクトを削除
					GameObject.Destroy (_asset_bundle_data_array [i]._asset);
					_asset_bundle_data_array [i]._asset = null;
				}
				if (_asset_bundle_data_array [i]._assetArr != null) {
					for (int i2 = 0; i2 < _asset_bundle_data_array [i]._assetArr.Length; i2 ++) {
						// メモリ解放.アセットを削除
						Resources.UnloadAsset(_asset_bundle_data_array [i]._assetArr[i2]);
						//アセットを削除したゲームオブジェクトを削除
						GameObject.Destroy (_asset_bundle_data_array [i]._assetArr[i2]);						
						_asset_bundle_data_array [i]._assetArr[i2] = null;
					}
					_asset_bundle_data_array [i]._assetArr = null;
				}
				//雛形を排除
				_asset_bundle_data_array [i].remove ();
				//マネージャから雛形を削除
				_asset_bundle_data_array.RemoveAt (i);
				break;
			}
		}
		//不要なガベージを強制的に消す　固まるから注意
		System.GC.Collect ();
		// The collection and unload calls run on every call, whether or not the ID matched.
		Resources.UnloadUnusedAssets ();
	}

	//マネージャから引数を探す
	private AssetBundleData SearchAssetBundleData( int data_id ) {
		// Returns null when no registered record has the ID.
		for(int i = 0; i < _asset_bundle_data_array.Count; i ++) {
			if (_asset_bundle_data_array [i]._id == data_id)
				return _asset_bundle_data_array [i];
		}
		return null;
	}
	private IEnumerator ResponceCheckForTimeOutWWW (WWW www, float timeout)
	{
		// Compares elapsed Time.time against timeout seconds (LoadBundle passes 120); on expiry it
		// only stops waiting and does not cancel the request.
		float requestTime = Time.time;

		while(!www.isDone)
		{
			if (Time.time - requestTime < timeout)
				yield return null;
			else
			{
				// タイムアウト   
				Debug.LogWarning("ResponceCheckForTimeOutWWW() Timeout");
				break;
			}
		}
		yield return null;
	}
}
