/// <summary>
/// 引数なしの完了通知 (AssetBundleManager の読み込み完了)
/// </summary>
public delegate void Callback();
