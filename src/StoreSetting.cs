/// <summary>
/// ストアで販売する商品の設定です
/// 番号 0～2 が GlobalData.BuyItemNum[1～3] のハート数に対応します
/// </summary>
public class StoreSetting {

	// 商品ID (ハート10個、40個、100個)
	private static readonly string[] STORE_ITEM_ID = { "heart10", "heart40", "heart100" };

	public static int GetStoreItemLength(){
		return STORE_ITEM_ID.Length;
	}

	public static string GetStoreItemId(int num){
		return STORE_ITEM_ID[num];
	}

	/// <summary>
	/// 商品IDの番号を返します (見つからない場合は -1)
	/// </summary>
	public static int GetStoreItemIdNum(string product_id){
		return System.Array.IndexOf(STORE_ITEM_ID, product_id);
	}
}
