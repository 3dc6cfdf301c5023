using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// NekoScene: NekoMain with the four rarity panels carrying NekoScroll, the rarity and page texts, the page arrows,
/// the zoom set with its NekoState, the buttons, Canvas/DialogSet, and the page prefab Prefab/nekoPage9.
/// </summary>
public static class NekoScene
{
	public static void Build()
	{
		GameObject root = Make("NekoMain", null);
		NekoMain main = root.AddComponent<NekoMain>();
		GameObject canvas = Canvas(root);
		GameObject zoom = Img("NEKOZOOM_SET", canvas);
		main.m_gameMainObject = Slots(Nested(typeof(NekoMain), "NekoMainObjectType"), name =>
		{
			switch (name)
			{
			case "RARITY_TEXT": return Txt(name, canvas, 0, 480);
			case "PAGE_TEXT": return Txt(name, canvas, 0, -420);
			case "TURNPAGE_L": return Btn(name, canvas, -310, 0);
			case "TURNPAGE_R": return Btn(name, canvas, 310, 0);
			case "NEKOZOOM_SET": return zoom;
			case "NEKOZOOM_STATE": return Cell(name, zoom);
			case "NEKOZOOM_CLOSE": return Btn(name, zoom, 250, 300, () => main.ClickEventScene(54));
			}
			GameObject panel = Make(name, canvas);
			panel.AddComponent<NekoScroll>();
			return panel;
		});
		Btn("RETURN_BUTTON", canvas, -280, 560, () => main.ClickEventScene(1));
		Btn("RARE_LEFT_BUTTON", canvas, -200, 480, () => main.ClickEventScene(2));
		Btn("RARE_RIGHT_BUTTON", canvas, 200, 480, () => main.ClickEventScene(3));
		main.m_dialogBox = DialogSet(canvas);
	}

	/// <summary>A cell: NekoState with its six parts (by NekoObjectType) and a Button.</summary>
	static GameObject Cell(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject cell = Btn(name, parent, x, y);
		cell.AddComponent<NekoState>().m_nekoObject = Slots(Nested(typeof(NekoState), "NekoObjectType"), part =>
			part.EndsWith("TEXT") ? Txt(part, cell, 0, part == "NAME_TEXT" ? -40 : part == "DATE_TEXT" ? -70 : -100) : Img(part, cell));
		return cell;
	}

	/// <summary>Prefab/nekoPage9: NekoDictionary with nine cells in a 3 by 3 grid.</summary>
	public static void Register()
	{
		Player.RegisterResource("Prefab/nekoPage9", Player.MakePrefab(() =>
		{
			GameObject page = Make("nekoPage9", null);
			NekoDictionary dictionary = page.AddComponent<NekoDictionary>();
			dictionary.m_nekoObject = new GameObject[9];
			for (int i = 0; i < 9; i++) dictionary.m_nekoObject[i] = Cell("CELL" + (i + 1), page, -220 + 220 * (i % 3), 220 - 220 * (i / 3));
			return page;
		}));
	}
}
