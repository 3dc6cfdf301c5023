using UnityEngine;

/// <summary>
/// マウス・タッチ入力をイベントとして通知します。シーンをまたいで残ります
/// 押した時 TouchStart、動かしている間 Drag、離した時 TouchEnd を通知し、
/// 短い時間で一定以上動かした場合はフリックとして FlickStart / FlickComplete を通知します
/// </summary>
public class TouchManager : SingletonMonoBehaviour<TouchManager> {

	// フリックと判定する最大の時間(秒)
	private const float FLICK_TIME = 0.3f;
	// フリックと判定する最小の移動量
	private const float FLICK_DISTANCE = 100.0f;

	public event System.EventHandler<CustomInputEventArgs> TouchStart;
	public event System.EventHandler<CustomInputEventArgs> Drag;
	public event System.EventHandler<CustomInputEventArgs> TouchEnd;
	public event System.EventHandler<FlickEventArgs> FlickStart;
	public event System.EventHandler<FlickEventArgs> FlickComplete;

	private CustomInput startInput;
	private Vector3 lastPosition;
	private float startTime;
	private bool flicking;

	void Awake(){
		// シーン読み込みで増えた2つ目は破棄する
		if(this != Instance){
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	void Update(){
		Vector3 pos = Input.mousePosition;
		// Only one branch runs per frame, and a press takes precedence over a hold or a release.
		if(Input.GetMouseButtonDown(0)){
			startInput = new CustomInput{ ScreenPosition = pos };
			lastPosition = pos;
			startTime = Time.time;
			flicking = false;
			if(TouchStart != null) TouchStart(this, new CustomInputEventArgs(startInput));
		} else if(Input.GetMouseButton(0) && startInput != null){
			// Drag fires only when the pointer has moved.
			if(pos != lastPosition){
				CustomInput input = new CustomInput{ ScreenPosition = pos, DeltaPosition = pos - lastPosition };
				lastPosition = pos;
				if(Drag != null) Drag(this, new CustomInputEventArgs(input));
				// 素早く一定以上動いたらフリック開始
				if(!flicking && IsFlick(pos)){
					flicking = true;
					if(FlickStart != null) FlickStart(this, new FlickEventArgs(startInput, input));
				}
			}
		} else if(Input.GetMouseButtonUp(0) && startInput != null){
			CustomInput endInput = new CustomInput{ ScreenPosition = pos, DeltaPosition = pos - lastPosition };
			// フリック完了はタッチ終了より先に通知する
			if(flicking && IsFlick(pos) && FlickComplete != null) FlickComplete(this, new FlickEventArgs(startInput, endInput));
			if(TouchEnd != null) TouchEnd(this, new CustomInputEventArgs(endInput));
			// Cleared so that frames before the next press report nothing.
			startInput = null;
		}
	}

	// 押してから FLICK_TIME 以内に FLICK_DISTANCE 以上動いたか
	private bool IsFlick(Vector3 pos){
		// For example, with a press at t=1.00 and the pointer 120 px away at t=1.25, this is a
		// flick. At t=1.35 it is not.
		return Time.time - startTime <= FLICK_TIME && (pos - startInput.ScreenPosition).magnitude >= FLICK_DISTANCE;
	}
}
