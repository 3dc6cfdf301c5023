/// <summary>
/// フリックイベントの引数 (EndInput は指を離した位置)
/// </summary>
public class FlickEventArgs : System.EventArgs {
	/// <summary>
	/// Both fields refer to the caller's objects, so later changes to them show here.
	/// </summary>
	public CustomInput StartInput;
	public CustomInput EndInput;

	public FlickEventArgs(CustomInput startInput, CustomInput endInput){
		StartInput = startInput;
		EndInput = endInput;
	}
}
