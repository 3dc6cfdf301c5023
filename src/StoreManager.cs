/*
 * Forwards store calls to a platform object chosen once in Awake: an IOSStoreManager on iPhone, an
 * AndroidStoreManager on any other platform. Product_id keeps the last id passed to
 * PurchaseProduct; nothing here clears it.
 */
using UnityEngine;

/// <summary>
/// ストアを管理するコンポーネントです
/// プラットフォームに合わせたストアに処理を渡します
/// </summary>
public class StoreManager : MonoBehaviour {

	// 現在のプラットフォームのストア
	private StoreManagerBase _store;

	// 購入中の商品ID
	public string Product_id { get; private set; }

	/// <summary>
	/// Every method calls into _store, so none may run before Awake has set it.
	/// </summary>
	void Awake(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			_store = new IOSStoreManager();
		} else {
			_store = new AndroidStoreManager();
		}
	}

	/// <summary>
	/// ストアの初期化を行います
	/// </summary>
	public void Initialize(
		StoreResultCallback purchase_callback,
		StoreResultCallback consume_callback,
		StoreResultCallback initialize_callback
	){
		_store.Initialize(purchase_callback, consume_callback, initialize_callback);
	}

	/// <summary>
	/// 購入をリクエストします
	/// </summary>
	public void PurchaseProduct(string product_id){
		Product_id = product_id;
		_store.PurchaseProduct(product_id);
	}

	/// <summary>
	/// 商品を消費します
	/// </summary>
	public void ConsumeProduct(string product_id){
		_store.ConsumeProduct(product_id);
	}

	/// <summary>
	/// 消費していない商品を取得します
	/// </summary>
	public void GetUnConsumeProduct(string product_id, GetUnconsumeProductCallback callback){
		_store.GetUnconsumedProduct(product_id, callback);
	}
}
