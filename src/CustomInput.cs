using UnityEngine;

/// <summary>
/// 1フレーム分のタッチ入力 (画面座標と前フレームからの移動量)
/// </summary>
public class CustomInput {
	public Vector3 ScreenPosition;
	public Vector3 DeltaPosition;
}
