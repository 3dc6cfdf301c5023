using UnityEngine;
/**
Ａｓｓｅｔ　雛形データ
 **/
public class AssetBundleData {
	//url ファイルのアドレス
	public string _url = "http://203.0.113.10/SampleGame/parts/body";
	//取ってきたアセットヘのアクセス名称
	public string _asset_name = "Oni_Body_X3";
	//string にぐん数でアセットヘアクセス
	public string[] _asset_nameArr;
	//バージョン
	public int _version = 1;
	//識別ＩＤ
	public int _id;
	//エラーチェックよう
	public string _error;
	//インスタンスヘの
	public Object _asset;
	//インスタンスヘのぐん数アクセス
	public Object[] _assetArr;
	public Callback _callback;

	/// <summary>
	/// Clears only the single asset and the callback; _assetArr is left for RemoveAsset to release.
	/// </summary>
	public void remove()
	{
		_asset		= null;
		_callback	= null;
	}
}
