/*
 * Assembles the fortune scene's object tree in code: a root carrying FortuneMain, the shared
 * Canvas, an image named FORTUNE_SET that parents most slots, then stars, sprites, buttons and the
 * dialog set. Slots fills FortuneMain's object array in enum order, and the row counter only
 * advances for names the switch does not match.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// FortuneScene: FortuneMain with its objects by FortuneMainObjectType inside FORTUNE_SET, fifteen stars, twelve sign
/// sprites, five face sprites, the buttons, Canvas/IMobileNativePanel with the native ad panel and Canvas/DialogSet.
/// </summary>
public static class FortuneScene
{
	public static void Build()
	{
		GameObject root = Make("FortuneMain", null);
		FortuneMain main = root.AddComponent<FortuneMain>();
		GameObject canvas = Canvas(root);
		GameObject set = Img("FORTUNE_SET", canvas);
		int row = 0;
		main.m_gameMainObject = Slots(Nested(typeof(FortuneMain), "FortuneMainObjectType"), name =>
		{
			switch (name)
			{
			case "DAY_TEXT": return Txt(name, set, 0, 420);
			case "SIGN_TEXT": return Txt(name, set, 0, 340);
			case "SIGN_SPRITE": return Img(name, set, -200, 200);
			case "FACE_SPRITE": return Img(name, set, 200, 200);
			case "TODAY_BUTTON": return Btn(name, canvas, 0, 0, () => main.ClickEventScene(30));
			case "TOMORROW_BUTTON": return Btn(name, canvas, 0, 0, () => main.ClickEventScene(31));
			case "TWITTER_BUTTON": return Btn(name, set, 0, -200, () => main.ClickEventScene(32));
			case "FORTUNE_SET": return set;
			}
			// Unmatched names become placeholder text lines stacked 80 apart downward from y 60:
			// the first at 60, the second at -20, the third at -100, in enum order.
			return Txt(name, set, 0, 60 - 80 * row++, "-");
		});
		// Stars run five to a row, 80 apart: star 7 (i = 6) lands at x -160 + 80 = -80 and y 60 -
		// 80 = -20.
		main.m_starObject = Enumerable.Range(0, 15).Select(i => Img("STAR" + (i + 1), set, -160 + 80 * (i % 5), 60 - 80 * (i / 5))).ToArray();
		// Sign types run from 1 to 12, so index 0 holds the sprite for sign type 1.
		main.m_signSprite = Enumerable.Range(1, 12).Select(i => new Sprite { name = "sign_" + GlobalData.GetSignTypeNameEng(i).ToLowerInvariant() + "_big" }).ToArray();
		main.m_faceSprite = Enumerable.Range(0, 5).Select(i => new Sprite { name = "face" + i }).ToArray();
		Btn("RETURN_BUTTON", canvas, -280, 560, () => main.ClickEventScene(1));
		Img("IMobileNativePanel", canvas, 0, -420).AddComponent<IMobileAdNative>();
		main.m_dialogBox = DialogSet(canvas);
	}
}
