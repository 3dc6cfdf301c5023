/// <summary>
/// タッチ開始・ドラッグ・タッチ終了イベントの引数
/// </summary>
public class CustomInputEventArgs : System.EventArgs {
	/// <summary>
	/// Refers to the caller's CustomInput object rather than a copy.
	/// </summary>
	public CustomInput Input;

	public CustomInputEventArgs(CustomInput input){
		Input = input;
	}
}
