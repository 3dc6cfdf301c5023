/// <summary>
/// ストア管理の基底クラスです。対応していないストアでは何もしません
/// </summary>
public class StoreManagerBase{

	// 購入結果のコールバック
	protected StoreResultCallback _on_purchase_callback = null;
	// 消費結果のコールバック
	protected StoreResultCallback _on_consume_callback = null;
	// 初期化結果のコールバック
	protected StoreResultCallback _on_initialize_callback = null;

	/// <summary>
	/// ストアの初期化を行います
	/// シーン毎に呼ばれるので、イベントを外してから登録し直し、二重に登録しません
	/// </summary>
	public virtual void Initialize(
		StoreResultCallback purchase_callback,
		StoreResultCallback consume_callback,
		StoreResultCallback initialize_callback
	){
		_on_purchase_callback = purchase_callback;
		_on_consume_callback = consume_callback;
		_on_initialize_callback = initialize_callback;
		RemoveCallback();
		AddCallback();
	}

	/// <summary>
	/// 購入をリクエストします
	/// </summary>
	public virtual void PurchaseProduct(string product_id){
	}

	/// <summary>
	/// 商品を消費します
	/// </summary>
	public virtual void ConsumeProduct(string product_id){
	}

	/// <summary>
	/// 消費していない商品を取得します
	/// </summary>
	public virtual void GetUnconsumedProduct(string product_id, GetUnconsumeProductCallback callback){
	}

	/// <summary>
	/// コールバックを追加します
	/// </summary>
	protected virtual void AddCallback(){
	}

	/// <summary>
	/// コールバックを削除します
	/// </summary>
	protected virtual void RemoveCallback(){
	}

	/// <summary>
	/// 初期化の完了を通知します
	/// </summary>
	protected void OnInitializeComplete(string error){
		if(_on_initialize_callback != null){
			_on_initialize_callback(error);
		}
	}
}
