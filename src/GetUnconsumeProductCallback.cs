/// <summary>
/// 消費していない商品の注文IDの通知 (取得できなかった場合は null)
/// </summary>
public delegate void GetUnconsumeProductCallback(string[] orderIdList);
