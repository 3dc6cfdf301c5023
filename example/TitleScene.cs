/*
 * Assembles the title scene: TitleMain's slots, then the menu window's buttons placed into it, the
 * Start button, and the debug panel sized by the DebugObject enum. The button helper ties each
 * button to ClickEventTitleScene with its event number, so a click passes that number back into
 * TitleMain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// TitleScene: TitleMain with its objects by TitleMainObjectType and DebugObject, the Start button, the menu and its
/// buttons, the debug panel's buttons, heart sprites, and Canvas/DialogSet.
/// </summary>
public static class TitleScene
{
	public static void Build()
	{
		GameObject root = Make("TitleMain", null);
		TitleMain main = root.AddComponent<TitleMain>();
		GameObject canvas = Canvas(root);
		Type events = Nested(typeof(TitleMain), "TitleEventType");
		// Wraps Btn so each button sends its own event number to ClickEventTitleScene.
		Func<string, int, GameObject, float, float, GameObject> button = (name, eventType, parent, x, y) =>
			Btn(name, parent, x, y, () => main.ClickEventTitleScene(eventType));

		int heart = 0;
		main.m_gameMainObject = Slots(Nested(typeof(TitleMain), "TitleMainObjectType"), name =>
		{
			switch (name)
			{
			case "FORTUNE_BUTTON": return button(name, 5, canvas, -220, -180);
			case "NEKO_BUTTON": return button(name, 3, canvas, 0, -180);
			case "RECORD_BUTTON": return button(name, 4, canvas, 220, -180);
			case "MENU_BUTTON": return button(name, 2, canvas, 0, 0);
			case "BUY_BUTTON": return button(name, 6, canvas, 250, 500);
			case "HEART_TEXT": return Txt(name, canvas, 200, 560);
			case "CREDIT": return Txt(name, canvas, 0, 0, "(c) studio");
			case "SOUNDON_BUTTON":
			case "SOUNDOFF_BUTTON":
				// The two sound slots stay empty here and are filled below as children of the menu
				// window.
				return null;
			}
			// Hearts run in a row 45 apart from x -250: the third at -160.
			if (name.StartsWith("HEART")) return Img(name, canvas, -250 + 45 * heart++, 560);
			return Img(name, canvas, 0, name == "NEWMARK" ? -120 : 0);
		});
		// The menu window holds the sound, link, delete and close buttons.
		GameObject menu = main.m_gameMainObject[5];
		// Slots 6 and 7 receive the sound buttons, parented to the menu window in slot 5.
		main.m_gameMainObject[6] = button("SOUNDON_BUTTON", 102, menu, -100, 100);
		main.m_gameMainObject[7] = button("SOUNDOFF_BUTTON", 103, menu, 100, 100);
		button("WEBLINK_BUTTON", 104, menu, 0, 0);
		button("ALLDELETE_BUTTON", 105, menu, 0, -100);
		button("CLOSE_BUTTON", 101, menu, 0, -200);
		button("START_BUTTON", 1, canvas, 0, -340).AddComponent<TapOverComponent>();

		// Returning null only sizes the array by DebugObject; the slots are filled below.
		main.m_debugObject = Slots(Nested(typeof(TitleMain), "DebugObject"), name => null);
		main.m_debugObject[0] = button("DEBUG_BUTTON", 1001, canvas, -300, 600);
		GameObject debugSet = main.m_debugObject[1] = Img("DEBUG_SET", canvas);
		for (int i = 2; i < main.m_debugObject.Length; i++)
			main.m_debugObject[i] = Txt(Enum.GetName(Nested(typeof(TitleMain), "DebugObject"), i), debugSet, 0, 400 - 60 * i);
		// Each event button is named after its TitleEventType value and shares its y with debug
		// text e - 1000: event 1002 sits at y 280, at x -250.
		for (int e = 1002; e <= 1013; e++) button(Enum.GetName(events, e), e, debugSet, -250, 400 - 60 * (e - 1000));

		main.m_spriteList = new Sprite[] { new Sprite { name = "heart_on" }, new Sprite { name = "heart_off" } };
		main.m_dialogBox = DialogSet(canvas);
	}
}
