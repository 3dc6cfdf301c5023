/*
 * Assembles the sign scene: SignMain's slots inside SIGN_SET, then twelve sign buttons placed
 * round a circle of radius 250, each with a normal and pressed sprite and wired to
 * SignTypeBtnEvent with its sign type, plus the twelve large sign sprites and the dialog set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// SignScene: SignMain with its objects by SignObjectType inside SIGN_SET, twelve sign buttons with a pressed sprite,
/// the centre button, twelve sign sprites, and Canvas/DialogSet.
/// </summary>
public static class SignScene
{
	public static void Build()
	{
		GameObject root = Make("SignMain", null);
		SignMain main = root.AddComponent<SignMain>();
		GameObject canvas = Canvas(root);
		GameObject set = Img("SIGN_SET", canvas);
		main.m_signObject = Slots(Nested(typeof(SignMain), "SignObjectType"), name =>
		{
			switch (name)
			{
			// The method group converts to the UnityAction that Btn expects.
			case "CENTER_BUTTON": return Btn(name, set, 0, 0, main.CenterBtnEvent);
			case "SIGN_NAME": return Txt(name, set, 0, 420);
			case "SIGN_TEXT": return Txt(name, set, 0, -420);
			case "SIGN_SET": return set;
			}
			return Img(name, set);
		});
		main.m_signButton = new GameObject[12];
		main.m_signSprite = new Sprite[12];
		for (int i = 0; i < 12; i++)
		{
			// A copy made inside the loop, so each click handler keeps its own sign type instead
			// of the shared loop variable.
			int type = i + 1;
			string sign = GlobalData.GetSignTypeNameEng(type).ToLowerInvariant();
			// Starts at the top and steps 30 degrees clockwise: i = 0 gives (0, 250), i = 3 gives
			// (250, 0), i = 6 gives (0, -250).
			double angle = Math.PI / 2 - i * Math.PI / 6;
			main.m_signButton[i] = Btn("SIGN" + type, set, (float)(250 * Math.Cos(angle)), (float)(250 * Math.Sin(angle)), () => main.SignTypeBtnEvent(type));
			main.m_signButton[i].GetComponent<Image>().sprite = new Sprite { name = "sign_" + sign };
			main.m_signButton[i].GetComponent<Button>().spriteState = new SpriteState { pressedSprite = new Sprite { name = "sign_" + sign + "_pressed" } };
			main.m_signSprite[i] = new Sprite { name = "sign_" + sign + "_big" };
		}
		main.m_dialogBox = DialogSet(canvas);
	}
}
