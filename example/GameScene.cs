/*
 * Assembles the game scene: a root with an Animator and GameMain, container objects made up front,
 * GameMain's object array filled by Slots, then sprites, debug objects and the dialog set. The
 * Away, Hidden and INCOR_ZABUTON adjustments run only after Slots, because Slot looks objects up
 * in the filled array. Register supplies the coin prefab and the per-frame handlers of the two
 * animation clips, which reach objects through the same Slot lookup.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// GameScene: GameMain with an Animator and its objects by GameMainObjectType (the doors inside HUSUMA_SET, the
/// cushion with GUIDrag, the miss result set with its retry and title buttons, the hit result set with its OK button,
/// the fade, the dropping cat), its sprites, debug objects and Canvas/DialogSet. Objects the round brings in later
/// start hidden or off the screen, as the scene file has them.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// X position used to park objects to the right of the visible area.
	/// </summary>
	const float OffScreen = 3000;

	/// <summary>
	/// Names that become Text objects; CATNAME_TEXT is caught by the switch first, so it never
	/// reaches the Texts branch.
	/// </summary>
	static readonly string[] Texts = { "TUMI_POINT", "RYO_POINT", "KASANE_POINT", "CATNAME_TEXT", "SUCCESS_MES", "TUMI_TAKASA", "TUMI_BONUS", "NYAN", "NYAN_BONUS", "DAILY_WIN", "TIPS_TEXT" };
	/// <summary>
	/// Slots switched off once the array is built.
	/// </summary>
	static readonly string[] Hidden = { "HUSUMA_FRAME", "RESULT_SET", "DROPCAT", "RARE_MARK", "CORRECT_WINDOW_ENGAWA", "FADE" };
	/// <summary>
	/// Slots moved to OffScreen once the array is built; RARE_MARK is also in Hidden, so it ends up
	/// both moved and inactive.
	/// </summary>
	static readonly string[] Away = { "ATARI_BG", "ENGAWA_TSUIKA", "CORRECT_WINDOW", "CORR_FONT", "CATNAME_WINDOW", "RES_ZABUTON1", "RES_ZABUTON2", "RES_ZABUTON3", "RES_ZABKAGE2", "RES_ZABKAGE3", "DROPCAT_COVER", "NEW_MARK", "RARE_MARK" };

	public static void Build()
	{
		GameObject root = Make("GameMain", null);
		root.AddComponent<Animator>();
		GameMain main = root.AddComponent<GameMain>();
		GameObject canvas = Canvas(root);
		GameObject doors = Make("HUSUMA_SET", canvas);
		GameObject status = Img("STATUS_SET", canvas, 0, 560);
		GameObject missSet = Make("RESULT_SET", canvas);
		GameObject hitSet = Make("RESULT_SET2", canvas);
		GameObject cats = Make("RESULT2_CATSET", hitSet, 0, 0);
		GameObject catWindow = Img("CATNAME_WINDOW", canvas);
		GameObject engawa = Img("CORRECT_WINDOW_ENGAWA", canvas);
		int textRow = 0;
		// The containers already exist, so the switch hands back those same objects for their own
		// slots instead of making new ones, and child slots can be parented to them.
		main.m_gameMainObject = Slots(Nested(typeof(GameMain), "GameMainObjectType"), name =>
		{
			switch (name)
			{
			case "HUSUMA_SET": return doors;
			case "STATUS_SET": return status;
			case "RESULT_SET": return missSet;
			case "RESULT_SET2": return hitSet;
			case "RESULT2_CATSET": return cats;
			case "CATNAME_WINDOW": return catWindow;
			case "CORRECT_WINDOW_ENGAWA": return engawa;
			case "HUSUMA_L":
			case "HUSUMA_R":
			case "HUSUMA_FRAME":
			case "ATARI_BG":
				GameObject door = Img(name, doors);
				((RectTransform)door.transform).sizeDelta = new Vector2(400, 700);
				return door;
			case "ZABUTON":
				GameObject cushion = Img(name, canvas);
				((RectTransform)cushion.transform).sizeDelta = new Vector2(200, 120);
				cushion.AddComponent<GUIDrag>();
				return cushion;
			case "CORR_FONT": return FontSprite(canvas, name);
			case "CORR_FONT_ENGAWA": return FontSprite(engawa, name);
			case "CATNAME_TEXT": return Txt(name, catWindow);
			case "DROPCAT":
				GameObject drop = Img(name, canvas, 0, 200);
				drop.AddComponent<DropCatScript>();
				return drop;
			case "FADE":
				GameObject fade = Make(name, canvas);
				fade.AddComponent<RawImage>().color = new Color(0, 0, 0, 0);
				fade.AddComponent<FadeScript>();
				return fade;
			case "COIN_PARENT": return Make(name, canvas);
			case "RESULT_OK_BUTTON": return Btn(name, hitSet, 0, 0, () => main.ClickEventScene(2));
			}
			// The last character picks the column: a name ending in '3' gives x -240 + 120 * 2 =
			// 0; names containing ZAB sit 80 lower than the others.
			if (name.StartsWith("RESULT_NEKO")) return Img(name, cats, -240 + 120 * (name[name.Length - 1] - '1'), name.Contains("ZAB") ? -80 : 0);
			// Each cushion stacks 60 above the last: one ending in '1' at y -400, one ending in
			// '6' at y -100.
			if (name.StartsWith("INCOR_ZABUTON")) return Img(name, canvas, 0, -400 + 60 * (name[name.Length - 1] - '1'));
			if (Texts.Contains(name))
			{
				bool inStatus = name.EndsWith("_POINT");
				// One counter serves both layouts, so a text's offset depends on how many Texts
				// names of either kind come before it in the enum.
				return Txt(name, inStatus ? canvas : missSet, inStatus ? -200 + 200 * textRow++ : 0, inStatus ? 560 : 160 - 60 * textRow++);
			}
			return Img(name, canvas);
		});
		// Slot parses the name, so a name missing from GameMainObjectType makes Enum.Parse throw
		// here.
		foreach (string name in Away) Slot(main, name).transform.localPosition = new Vector3(OffScreen, 0, 0);
		foreach (string name in Hidden) Slot(main, name).SetActive(false);
		// Hides the six cushions INCOR_ZABUTON1 to INCOR_ZABUTON6.
		for (int i = 1; i <= 6; i++) Slot(main, "INCOR_ZABUTON" + i).SetActive(false);
		// These two buttons have no slot in the array; they are reached only by their path under
		// RESULT_SET.
		Btn("RETRY_BUTTON", missSet, -150, -420, () => main.ClickEventScene(1));
		Btn("TITLE_BUTTON", missSet, 150, -420, () => main.ClickEventScene(3));

		// Index 0 is the miss background, indices 1 to 3 the three hit backgrounds.
		main.m_resultBGSprite = new[] { "result_bg_incorrect", "result_bg_correct1", "result_bg_correct2", "result_bg_correct3" }.Select(n => new Sprite { name = n }).ToArray();
		main.m_rareSprite = Enumerable.Range(1, 4).Select(r => new Sprite { name = "rare_mark" + r }).ToArray();
		main.m_SakuraEff = Img("SAKURA_EFF", canvas, 0, 400);
		GameObject board = Img("DEBUG_BOARD", canvas);
		main.m_debugObject = new[] { board, Txt("DEBUG_TEXT", board), Txt("DEBUG_TEXT_HUSUMA", board) };
		// The board is switched off after its texts are added, so they start inactive with it.
		board.SetActive(false);
		main.m_dialogBox = DialogSet(canvas);
	}

	static GameObject Slot(GameMain main, string name)
	{
		// Works because Slots stored each object at its enum value's integer, so the parsed value
		// is the array index.
		return main.m_gameMainObject[(int)Enum.Parse(Nested(typeof(GameMain), "GameMainObjectType"), name)];
	}

	/// <summary>The coin prefab, and the events GameMain's animation clips fire, one a frame.</summary>
	public static void Register()
	{
		// The coin is registered as a factory, so each load builds a fresh image named 37Coin.
		Player.RegisterResource("Prefab/37Coin", Player.MakePrefab(() => Img("37Coin", null)));
		// The handlers run one a frame in this order; the third reaches DROPCAT through Slot and
		// sets the drop cat's end flag.
		Player.RegisterAnimation("game_correct",
			a => a.GetComponent<GameMain>().AnimatorSetCorCatSprite(0),
			a => a.GetComponent<GameMain>().AnimatorSetCorCatSprite(1),
			a => Slot(a.GetComponent<GameMain>(), "DROPCAT").GetComponent<DropCatScript>().SetDropCatEndFlagTrue());
		Player.RegisterAnimation("game_incorrect",
			a => a.GetComponent<GameMain>().AnimatorSetIncorZabuton(),
			a => a.GetComponent<GameMain>().SetAnimatorIncorOpenResult());
	}
}
