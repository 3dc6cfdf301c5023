using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the host's part that Unity and the scene files would do: registers the placeholder resources and the scene
/// builders, starts the time-server replacement, loads LoadScene and carries out the typed commands.
/// </summary>
public static class Host
{
	public static void Start(int width = 720, int height = 1280)
	{
		Player.SetScreenSize(width, height);
		RegisterResources();
		Player.RegisterScene("LoadScene", LoadScene.Build);
		Player.RegisterScene("TitleScene", TitleScene.Build);
		Player.RegisterScene("SignScene", SignScene.Build);
		Player.RegisterScene("GameScene", GameScene.Build);
		GameScene.Register();
		Player.RegisterScene("NekoScene", NekoScene.Build);
		NekoScene.Register();
		Player.RegisterScene("RecordScene", RecordScene.Build);
		Player.RegisterScene("FortuneScene", FortuneScene.Build);
		DateTimeNist.Url = TimeServer.Start();
		Player.LoadScene("LoadScene");
	}

	/// <summary>Blank placeholders for the build's Resources folder.</summary>
	static void RegisterResources()
	{
		string[,] cats = CommonData.GetNekoStringArray();
		for (int i = 0; i < cats.GetLength(0); i++) Player.RegisterResource("Cat/" + cats[i, 3], new Sprite());
		// The glyph sheet's slices, in the order of the sheet: each placeholder is named after its glyph.
		Player.RegisterSheet("Texture/36-appare-font01", "天晴重ねならず！一二三四五六七八九〇".Select(c => new Sprite { name = "glyph " + c }).ToArray());
		foreach (string clip in GlobalData.BGM_TITLE) Player.RegisterResource("Sound/" + clip, new AudioClip());
	}

	/// <summary>The loaded scene's main script, on the root object named after it ("TitleScene" has "TitleMain").</summary>
	public static MonoBehaviour MainScript()
	{
		string name = Player.SceneName.Replace("Scene", "Main");
		return (MonoBehaviour)GameObject.Find(name).GetComponent(typeof(GlobalData).Assembly.GetType(name));
	}

	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
		case "frame":
			Player.Frame(w.Length > 1 ? int.Parse(w[1]) : 1);
			break;
		case "wait":
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < double.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture))
			{
				Player.Frame();
				Thread.Sleep(1000 / 60);
			}
			break;
		case "call":
			MonoBehaviour main = MainScript();
			MethodInfo method = main.GetType().GetMethod(w[1]);
			if (method == null) Console.WriteLine(main.GetType().Name + " has no method " + w[1]);
			else method.Invoke(main, w.Length > 2 ? new object[] { int.Parse(w[2]) } : null);
			break;
		case "tap":
			Button button = Find(w[1])?.GetComponent<Button>();
			if (button == null) Console.WriteLine("no button at " + w[1]);
			else if (!button.interactable) Console.WriteLine(w[1] + " is locked");
			else button.onClick.Invoke();
			break;
		case "drag":
			Drag(Find(w[1]), new Vector2(float.Parse(w[2]), float.Parse(w[3])));
			break;
		case "touch":
			Touch(new Vector2(float.Parse(w[1]), float.Parse(w[2])), new Vector2(float.Parse(w[3]), float.Parse(w[4])), w.Length > 5 ? int.Parse(w[5]) : 6);
			break;
		case "hover":
		case "leave":
			GameObject target = Find(w[1]);
			if (target == null) break;
			PointerEventData pointer = new PointerEventData { position = target.transform.position };
			if (w[0] == "hover") Player.Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(pointer));
			else Player.Send<IPointerExitHandler>(target, h => h.OnPointerExit(pointer));
			break;
		case "key":
			Player.KeyUp(KeyCode.Escape);
			Player.Frame();
			break;
		case "pause":
		case "resume":
			Player.Pause(w[0] == "pause");
			break;
		case "screen":
			Console.Write(Player.PrintScreen());
			break;
		case "scene":
			Console.WriteLine(Player.SceneName);
			break;
		default:
			Console.WriteLine("commands: frame [N], wait <s>, call <method> [int], tap <path>, drag <path> <x> <y>, touch <x1> <y1> <x2> <y2> [frames], hover <path>, leave <path>, key escape, pause, resume, screen, scene");
			break;
		}
	}

	/// <summary>The object at the path; of several with the same path, the first on the screen.</summary>
	static GameObject Find(string path)
	{
		List<GameObject> all = Player.FindAll(path);
		GameObject go = all.FirstOrDefault(Player.OnScreen) ?? all.FirstOrDefault();
		if (go == null) Console.WriteLine("nothing at " + path);
		return go;
	}

	/// <summary>Press the object, drag it to the point, release it, a frame between the steps.</summary>
	static void Drag(GameObject target, Vector2 to)
	{
		if (target == null) return;
		PointerEventData data = new PointerEventData { position = target.transform.position };
		Player.SetPointer(true, data.position);
		Player.Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
		Player.Frame();
		data.position = to;
		Player.SetPointer(true, to);
		Player.Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
		Player.Send<IDragHandler>(target, h => h.OnDrag(data));
		Player.Frame();
		Player.SetPointer(false, to);
		Player.Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
		Player.Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
		Player.Frame();
	}

	/// <summary>Press at one point, move to the other over some frames (6 when not given), release.</summary>
	static void Touch(Vector2 from, Vector2 to, int steps)
	{
		for (int i = 0; i <= steps; i++)
		{
			Player.SetPointer(true, from + (to - from) * ((float)i / steps));
			Player.Frame();
		}
		Player.SetPointer(false, to);
		Player.Frame();
	}
}
