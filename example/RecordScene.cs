/*
 * Assembles the record scene: RecordMain's array is filled in two passes, first buttons, label and
 * sets by name, then the remaining slots from index 7 as text lines. Slots 0 and 1 then parent
 * twenty history and twenty daily rows, each a RecordPanel whose parts come from its own enum.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// RecordScene: RecordMain with its objects by RecordMainObjectType, twenty history and twenty daily rows (each a
/// RecordPanel with its five parts), the row sprites, the buttons and Canvas/DialogSet.
/// </summary>
public static class RecordScene
{
	public static void Build()
	{
		GameObject root = Make("RecordMain", null);
		RecordMain main = root.AddComponent<RecordMain>();
		GameObject canvas = Canvas(root);
		int row = 0;
		main.m_gameMainObject = Slots(Nested(typeof(RecordMain), "RecordMainObjectType"), name =>
		{
			switch (name)
			{
			case "HISTORY_BUTTON": return Btn(name, canvas, 0, 0, () => main.ClickEventScene(20));
			case "DAILY_BUTTON": return Btn(name, canvas, 0, 0, () => main.ClickEventScene(21));
			case "OTHER_BUTTON": return Btn(name, canvas, 0, 0, () => main.ClickEventScene(22));
			case "LABEL_TEXT": return Txt(name, canvas, 0, 500);
			}
			if (name.EndsWith("_SET")) return Img(name, canvas);
			// Null leaves the slot empty; slots from index 7 up are filled in the loop below.
			return null;
		});
		// Slot 2 parents the text lines made below.
		GameObject other = main.m_gameMainObject[2];
		for (int i = 7; i < main.m_gameMainObject.Length; i++)
			main.m_gameMainObject[i] = Txt(Enum.GetName(Nested(typeof(RecordMain), "RecordMainObjectType"), i), other, 0, -60 * row++);
		// History rows go under slot 0 and daily rows under slot 1.
		main.m_historyObject = Enumerable.Range(1, 20).Select(i => Row("HISTORY" + i, main.m_gameMainObject[0])).ToArray();
		main.m_dailyObject = Enumerable.Range(1, 20).Select(i => Row("DAILY" + i, main.m_gameMainObject[1])).ToArray();
		main.m_gameSprite = Enumerable.Range(0, 8).Select(i => new Sprite { name = "record_row" + i }).ToArray();
		Btn("RETURN_BUTTON", canvas, -280, 560, () => main.ClickEventScene(1));
		main.m_dialogBox = DialogSet(canvas);
	}

	/// <summary>A row: RecordPanel with its five parts, by PanelObjectType.</summary>
	static GameObject Row(string name, GameObject parent)
	{
		GameObject row = Make(name, parent);
		// Text parts starting with LEFT sit at x -196, other texts at x 59; the rest are images.
		row.AddComponent<RecordPanel>().m_panelObject = Slots(Nested(typeof(RecordPanel), "PanelObjectType"), part =>
			part.EndsWith("TEXT") ? Txt(part, row, part.StartsWith("LEFT") ? -196 : 59) : Img(part, row));
		return row;
	}
}
