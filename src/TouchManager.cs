using UnityEngine;

/// <summary>
/// マウス・タッチ入力をイベントとして通知します。シーンをまたいで残ります
/// </summary>
public class TouchManager : SingletonMonoBehaviour<TouchManager> {

	public event System.EventHandler<CustomInputEventArgs> TouchStart;
	public event System.EventHandler<CustomInputEventArgs> Drag;
	public event System.EventHandler<CustomInputEventArgs> TouchEnd;
	public event System.EventHandler<FlickEventArgs> FlickStart;
	public event System.EventHandler<FlickEventArgs> FlickComplete;

	void Awake(){
		// シーン読み込みで増えた2つ目は破棄する
		if(this != Instance){
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}
}
