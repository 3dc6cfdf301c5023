/*
 * Wraps the Prime31 Google Play billing plugin behind StoreManagerBase. Each request (initialize,
 * purchase, consume, inventory query) is forwarded to the plugin and returns at once. The result
 * arrives later through GoogleIABManager events, which AddCallback subscribes to private handlers.
 * Those handlers pass null on success or the error text on failure to the matching callback.
 * Inventory results go to a callback kept in a field, so each query must be made through
 * GetUnconsumedProduct. RemoveCallback detaches the same handlers and unbinds the billing service.
 */
using System.Collections.Generic;

/// <summary>
/// Androidのストアを管理するクラスです
/// </summary>
public class AndroidStoreManager : StoreManagerBase{

	// 未管理アイテム取得用のコールバック
	private GetUnconsumeProductCallback _on_get_unconsume_products = null;
	
	/// <summary>
	/// ストアの初期化を行います
	/// Initialize()の前に、Application-Google Play IAB Android で設定しているライセンスキーを
	/// いつもの初期化に書き込みます
	/// </summary>
	public override void Initialize(
		StoreResultCallback purchase_callback,
		StoreResultCallback consume_callback,
		StoreResultCallback initialize_callback
	){
		// The base setup receives the three callbacks before the plugin is started, so they are in
		// place before any billing event can fire.
		base.Initialize(purchase_callback, consume_callback, initialize_callback);

		// The initialization outcome is not returned here; it arrives as billingSupportedEvent or
		// billingNotSupportedEvent and reaches InitializeSuccess or InitializeFailure only if
		// AddCallback has subscribed them.
		Prime31.GoogleIAB.init( "YOUR_GOOGLE_PLAY_LICENSE_KEY" );
		Prime31.GoogleIAB.setAutoVerifySignatures(true);
	}

	/// <summary>
	/// 購入をリクエストします
	/// </summary>
	public override void PurchaseProduct(string product_id){
		// The outcome arrives asynchronously through purchaseSucceededEvent or purchaseFailedEvent
		// and is reported through the purchase callback.
		Prime31.GoogleIAB.purchaseProduct(product_id);
	}

	/// <summary>
	/// 商品を消費します
	/// </summary>
	public override void ConsumeProduct(string product_id){
		// The outcome arrives through consumePurchaseSucceededEvent or consumePurchaseFailedEvent
		// and is reported through the consume callback.
		Prime31.GoogleIAB.consumeProduct(product_id);
	}

	/// <summary>
	/// 消費していない商品を取得します
	/// </summary>
	public override void GetUnconsumedProduct(string product_id, GetUnconsumeProductCallback callback){
		// The callback is stored because the answer comes later in QueryInventorySuccess or
		// QueryInventoryFailure; a second call before the first answer replaces it, so only the
		// latest caller hears back.
		_on_get_unconsume_products = callback;
		Prime31.GoogleIAB.queryInventory(new string[]{product_id});
	}
	
	/// <summary>
	/// コールバックを追加します
	/// </summary>
	protected override void AddCallback(){
		// Every += here is paired with a -= in RemoveCallback; subscribing twice without removing
		// would run each handler twice per event.
		Prime31.GoogleIABManager.billingSupportedEvent += InitializeSuccess;
		Prime31.GoogleIABManager.billingNotSupportedEvent += InitializeFailure;
		Prime31.GoogleIABManager.queryInventorySucceededEvent += QueryInventorySuccess;
		Prime31.GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailure;
		Prime31.GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
		Prime31.GoogleIABManager.purchaseFailedEvent += PurchaseFailure;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent += ConsumeSucceeded;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent += ConsumeFailure;
	}
	
	/// <summary>
	/// コールバックを削除します
	/// </summary>
	protected override void RemoveCallback(){
		Prime31.GoogleIABManager.billingSupportedEvent -= InitializeSuccess;
		Prime31.GoogleIABManager.billingNotSupportedEvent -= InitializeFailure;
		Prime31.GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySuccess;
		Prime31.GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailure;
		Prime31.GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceeded;
		Prime31.GoogleIABManager.purchaseFailedEvent -= PurchaseFailure;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= ConsumeSucceeded;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent -= ConsumeFailure;

		// これしないと、サーバーとの接続待ち状態で抜けた時に課金ダイアログが開くときがある
		Prime31.GoogleIAB.unbindService();
	}

	/// <summary>
	/// ユーザーが課金可能である場合に呼び出されます
	/// </summary>
	private void InitializeSuccess(){
		OnInitializeComplete(null);
	}

	/// <summary>
	/// ユーザーの課金が無効である場合に呼び出されます
	/// </summary>
	private void InitializeFailure(string error){
		OnInitializeComplete(error);
	}

	/// <summary>
	/// 消費していない商品を取得した際に呼び出されます
	/// </summary>
	private void QueryInventorySuccess(
		List<Prime31.GooglePurchase> purchases,
		List<Prime31.GoogleSkuInfo> skus
	){
		List<string> orderIdList = new List<string>();

		// Only the order ID of each returned purchase is kept and the SKU list is ignored; two
		// unconsumed purchases give a two-element array, and none gives an empty array rather than
		// null.
		for(int i = 0; i < purchases.Count; ++i){
			orderIdList.Add(purchases[i].orderId);
		}

		_on_get_unconsume_products(orderIdList.ToArray());
	}

	/// <summary>
	/// 消費していない商品を取得できなかった場合に呼び出されます
	/// </summary>
	private void QueryInventoryFailure(string error){
		// Null, as opposed to the empty array from a successful query, is how the caller tells a
		// failed query; the error text is dropped.
		_on_get_unconsume_products(null);
	}

	/// <summary>
	/// 課金が完了した際に呼び出されます
	/// </summary>
	private void PurchaseSucceeded(Prime31.GooglePurchase purchase){
		_on_purchase_callback(null);
	}

	/// <summary>
	/// 課金に失敗した際に呼び出されます
	/// </summary>
	private void PurchaseFailure(string error){
		_on_purchase_callback(error);
	}

	/// <summary>
	/// 課金に失敗した際に呼び出されます
	/// </summary>
	private void PurchaseFailure(string error, int response){
		// This overload takes a response code too, but only the message reaches the purchase
		// callback.
		_on_purchase_callback(error);
	}

	/// <summary>
	/// アイテムの消費処理が完了した際に呼び出されます
	/// </summary>
	private void ConsumeSucceeded(Prime31.GooglePurchase purchase){
		_on_consume_callback(null);
	}

	/// <summary>
	/// アイテムの消費に失敗した際に呼び出されます
	/// </summary>
	private void ConsumeFailure(string error){
		_on_consume_callback(error);
	}
}
