/// <summary>
/// ストア処理の結果通知 (成功時は error が null)
/// </summary>
public delegate void StoreResultCallback(string error);
