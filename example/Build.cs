using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers the scene builders share: objects with an image, a text or a button, arrays laid out by the enum that
/// indexes them, and the parts every scene has (the root, its Canvas and the dialog set).
/// </summary>
public static class Build
{
	public static GameObject Make(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>An object with an Image showing a blank placeholder sprite named after it.</summary>
	public static GameObject Img(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<Image>().sprite = new Sprite { name = name.ToLowerInvariant() };
		return go;
	}

	public static GameObject Txt(string name, GameObject parent, float x = 0, float y = 0, string text = "")
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<Text>().text = text;
		return go;
	}

	public static GameObject Btn(string name, GameObject parent, float x = 0, float y = 0, UnityAction onClick = null)
	{
		GameObject go = Img(name, parent, x, y);
		Button button = go.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return go;
	}

	/// <summary>A private enum nested in a script, such as TitleMain.TitleMainObjectType.</summary>
	public static Type Nested(Type script, string enumName)
	{
		return script.GetNestedType(enumName, BindingFlags.Public | BindingFlags.NonPublic);
	}

	/// <summary>An array sized and ordered by an enum: each slot is made from the name of the value that indexes it. A
	/// last value named ..OBJECT_MAX only counts the slots.</summary>
	public static GameObject[] Slots(Type enumType, Func<string, GameObject> make)
	{
		Array values = Enum.GetValues(enumType);
		object last = values.GetValue(values.Length - 1);
		bool counted = Enum.GetName(enumType, last).EndsWith("OBJECT_MAX");
		GameObject[] slots = new GameObject[Convert.ToInt32(last) + (counted ? 0 : 1)];
		foreach (object v in values)
			if (Convert.ToInt32(v) < slots.Length && slots[Convert.ToInt32(v)] == null) slots[Convert.ToInt32(v)] = make(Enum.GetName(enumType, v));
		return slots;
	}

	/// <summary>The scene's root, named after its main script, and its Canvas at the centre of the screen.</summary>
	public static GameObject Canvas(GameObject root)
	{
		GameObject canvas = Make("Canvas", root, Screen.width / 2f, Screen.height / 2f);
		canvas.AddComponent<CanvasGround>();
		GameObject background = Img("Background", root);
		background.AddComponent<Background>();
		return canvas;
	}

	/// <summary>Canvas/DialogSet: DialogBox with its 14 dialog objects, the 13 objects of the buy window and the font sprite.</summary>
	public static GameObject DialogSet(GameObject canvas)
	{
		GameObject set = Make("DialogSet", canvas);
		DialogBox box = set.AddComponent<DialogBox>();
		box.m_dialogObject = Slots(typeof(DialogBox.DialogObjectType), name =>
		{
			if (name.StartsWith("TEXT")) return Txt(name, set);
			if (name.EndsWith("BUTTON")) return Btn(name, set);
			if (name == "FONT_SPRITE") return FontSprite(set);
			return Img(name, set);
		});
		GameObject buySet = box.m_dialogObject[(int)DialogBox.DialogObjectType.BUY_SET];
		box.m_buyWindowObject = Slots(typeof(DialogBox.BuyWindowObject), name =>
		{
			int row = name.EndsWith("NUM") ? 0 : name[name.Length - 1] - '0';
			GameObject go = name.StartsWith("PRICE") ? Btn(name, buySet, 120, 200 - row * 120) : Txt(name, buySet, name.StartsWith("BTN") ? 120 : -120, 200 - row * 120);
			// The shop sells three packs (StoreSetting); the fourth row of the window stays hidden.
			if (row == 4) go.SetActive(false);
			return go;
		});
		return set;
	}

	/// <summary>FontSprite with eight glyph slots.</summary>
	public static GameObject FontSprite(GameObject parent, string name = "FONT_SPRITE")
	{
		GameObject go = Make(name, parent);
		FontSprite font = go.AddComponent<FontSprite>();
		font.m_reportSprite = Resources.LoadAll<Sprite>("Texture/36-appare-font01");
		font.m_fontObject = new GameObject[8];
		for (int i = 0; i < font.m_fontObject.Length; i++) font.m_fontObject[i] = Img("GLYPH" + i, go);
		return go;
	}
}
