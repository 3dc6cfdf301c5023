/*
 * Holds fixed game data as static tables and constants: a cat roster, weight tables by rarity,
 * legend and luck weights, bonus multipliers, milestone thresholds, reward constants, tips and win
 * messages. Each table usually has a getter that returns the whole array and a One getter that
 * reads a single cell. Both kinds of getter hand out the shared static array, so a caller that
 * writes into it changes the table for every later reader. Random picks for tips and win messages
 * come from GlobalData.GetRandom.
 */
using UnityEngine;

/// <summary>
/// The class derives from MonoBehaviour, but every member shown is static or const, so callers read
/// it through the class name and need no instance in a scene.
/// </summary>
public class CommonData : MonoBehaviour {

    /// <summary>
    /// Members come in LOW/HIGH pairs, and LOW never exceeds HIGH in any pair. Several members
    /// share a value, for example CAT019_LOW, CAT019_HIGH and CAT029_LOW are all 10. C# allows
    /// this, but converting 10 back to this enum cannot tell those members apart.
    /// </summary>
    public enum CAT_SUCCESSWIN{
        NORMAL_LOW = 1,
        NORMAL_HIGH = 6,
        RARE_LOW = 3,
        RARE_HIGH = 8,
        SUPERRARE_LOW = 5,
        SUPERRARE_HIGH = 10,
		CAT017_LOW = 7,
		CAT017_HIGH = 8,
		CAT018_LOW = 9,
		CAT018_HIGH = 10,
		CAT019_LOW = 10,
		CAT019_HIGH = 10,
		CAT029_LOW = 10,
		CAT029_HIGH = 10,
		CAT030_LOW = 10,
		CAT030_HIGH = 10,
		CAT031_LOW = 12,
		CAT031_HIGH = 12
    }

    /// <summary>
    /// This equals the 32 rows of NekoStringArray and the 32 rows of CAT_ALREADY_PROB.
    /// </summary>
    public const int START_CAT_NUM = 32;	//開始時にねこがこにれくしょんされている数

	/// <summary>
	/// Together with CAT_NEW_PROB_DIVISION this forms the ratio 1/100.
	/// </summary>
	public const int CAT_NEW_PROB_HIT = 1;
	public const int CAT_NEW_PROB_DIVISION= 100;

	/// <summary>
	/// The cat numbers here (017 to 019 and 029 to 031) are exactly the NekoStringArray rows whose
	/// last column is "4".
	/// </summary>
	public enum CAT_LEGEND_PROB
	{
		CAT017 = 96,
		CAT018 = 24,
		CAT019 = 8,
		CAT029 = 8,
		CAT030 = 8,
		CAT031 = 8
	};

    /// <summary>
    /// Each row holds five strings: the number 1 to 32, the same nya key twice, a display name, and
    /// a tier from "1" to "4". Column 0 is the row index plus one, so row r describes cat r+1.
    /// </summary>
    public static readonly string[,] NekoStringArray = new string[,]
    {
		{"1","nya001","まろみ","nya001","1"},
		{"2","nya002","スコ麻呂","nya002","2"},
		{"3","nya003","ハッチ","nya003","1"},
		{"4","nya004","アレックス","nya004","1"},
		{"5","nya005","ぺロたん","nya005","3"},
		{"6","nya006","きゃりこ","nya006","1"},
		{"7","nya007","つーとん","nya007","2"},
		{"8","nya008","くつしたたん","nya008","1"},
		{"9","nya009","ちゃー坊","nya009","1"},
		{"10","nya010","ぷっち","nya010","1"},
		{"11","nya011","ミキャン","nya011","3"},
		{"12","nya012","くろちゃん","nya012","1"},
		{"13","nya013","ミミ","nya013","1"},
		{"14","nya014","とら次","nya014","1"},
		{"15","nya015","フクちゃん","nya015","1"},
		{"16","nya016","あくび","nya016","2"},
		{"17","nya017","ちゃとらん＆シャム","nya017","4"},
		{"18","nya018","にゃんこ三兄弟","nya018","4"},
		{"19","nya019","アメママ＆蒼","nya019","4"},
		{"20","nya020","ぬんちゃん","nya020","1"},
		{"21","nya021","わーぐまー","nya021","2"},
		{"22","nya022","フッサー","nya022","2"},
		{"23","nya023","ハッチ母","nya023","1"},
		{"24","nya024","テンちゃん","nya024","3"},
		{"25","nya025","さくら","nya025","3"},
		{"26","nya026","まゆゆ","nya026","1"},
		{"27","nya027","花男","nya027","2"},
		{"28","nya028","カラカルさん","nya028","3"},
		{"29","nya029","りおん","nya029","4"},
		{"30","nya030","カッツェ","nya030","4"},
		{"31","nya031","のびにゃん","nya031","4"},
		{"32","nya032","べんちゃん","nya032","3"},
    };

	public static string[,] GetNekoStringArray() { return NekoStringArray; }


	/// <summary>
	/// num1 selects a row (0 to 5) and num2 a column (0 to 4). Each row scales a middle value by
	/// 1.2, 1.1, 1.0, 0.9 and 0.8; for example, 32000 gives 38400, 35200, 32000, 28800, 25600. Rows
	/// 0 to 4 halve going down, and row 5 uses a base of 1250.
	/// </summary>
	public static readonly int[,] CAT_SUPERRARE_PROB = new int[,]
	{
		{38400, 35200, 32000, 28800, 25600},
		{19200, 17600, 16000, 14400, 12800},
		{9600, 8800, 8000, 7200, 6400},
		{4800, 4400, 4000, 3600, 3200},
		{2400, 2200, 2000, 1800, 1600},
		{1500, 1375, 1250, 1125, 1000},
	};
	public static int[,] GetNekoSRProb() { return CAT_SUPERRARE_PROB; }	//応答多次元配列
	/// <summary>
	/// Indices outside 6x5 throw IndexOutOfRangeException, and the same holds for the other One
	/// getters over 6x5 tables.
	/// </summary>
	public static int GetNekoSRProbOne(int num1,int num2) { return CAT_SUPERRARE_PROB[num1,num2]; }	//応答単独数値


	/// <summary>
	/// This has the same 6x5 shape and 1.2 to 0.8 column scaling as the super rare table, with
	/// middle values 96000, 64000, 32000, 16000, 8000, 8000.
	/// </summary>
	public static readonly int[,] CAT_RARE_PROB = new int[,]
	{
		{115200, 105600, 96000, 86400, 76800},
		{76800, 70400, 64000, 57600, 51200},
		{38400, 35200, 32000, 28800, 25600},
		{19200, 17600, 16000, 14400, 12800},
		{9600, 8800, 8000, 7200, 6400},
		{9600, 8800, 8000, 7200, 6400},
	};
	public static int[,] GetNekoRProb() { return CAT_RARE_PROB; }	//応答多次元配列
	public static int GetNekoRProbOne(int num1,int num2) { return CAT_RARE_PROB[num1,num2]; }	//応答単独数値


	/// <summary>
	/// The layout is the same again, with middle values 256000, 128000, 64000, 32000, 24000, 24000.
	/// So in every cell the normal weight exceeds the rare weight, which exceeds the super rare
	/// weight.
	/// </summary>
	public static readonly int[,] CAT_NORMAL_PROB = new int[,]
	{
		{307200, 281600, 256000, 230400, 204800},
		{153600, 140800, 128000, 115200, 102400},
		{76800, 70400, 64000, 57600, 51200},
		{38400, 35200, 32000, 28800, 25600},
		{28800, 26400, 24000, 21600, 19200},
		{28800, 26400, 24000, 21600, 19200},
	};
	public static int[,] GetNekoNProb() { return CAT_NORMAL_PROB; }	//応答多次元配列
	public static int GetNekoNProbOne(int num1,int num2) { return CAT_NORMAL_PROB[num1,num2]; }	//応答単独数値


	/// <summary>
	/// This equals every entry in column 0 of CAT_ALREADY_PROB (rows 0 to 31). Column 1 grows by
	/// 384 per row from row 1, and column 2 grows by 512 from row 2 until the last three rows,
	/// which step by 1024.
	/// </summary>
	private const int CAT_ALREADY_PROB_MAX = 65536;
	/* 個数,      [0],[1],[2]（※[0]の数値は変えない事） */ 
	public static readonly int[,] CAT_ALREADY_PROB = new int[,]
	{ //1～32ねこ
		{65536, 0, 0},
		{65536, 4864, 0},
		{65536, 5248, 16384},
		{65536, 5632, 16896},
		{65536, 6016, 17408},
		{65536, 6400, 17920},
		{65536, 6784, 18432},
		{65536, 7168, 18944},
		{65536, 7552, 19456},
		{65536, 7936, 19968},
		{65536, 8320, 20480},
		{65536, 8704, 20992},
		{65536, 9088, 21504},
		{65536, 9472, 22016},
		{65536, 9856, 22528},
		{65536, 10240, 23040},
		{65536, 10624, 23552},
		{65536, 11008, 24064},
		{65536, 11392, 24576},
		{65536, 11776, 25088},
		{65536, 12160, 25600},
		{65536, 12544, 26112},
		{65536, 12928, 26624},
		{65536, 13312, 27136},
		{65536, 13696, 27648},
		{65536, 14080, 28160},
		{65536, 14464, 28672},
		{65536, 14848, 29184},
		{65536, 15232, 29696},
		{65536, 15616, 30720},
		{65536, 16000, 31744},
		{65536, 16384, 32768},
	};

	public static int[,] GetNekoAlreadyProb() { return CAT_ALREADY_PROB; }	//応答多次元配列
	public static int GetNekoAlreadyProbOne(int num1,int num2) { return CAT_ALREADY_PROB[num1,num2]; }	//応答単独数値
	public static int GetNekoAlreadyProbMax() { return CAT_ALREADY_PROB_MAX; }	//応答単独数値


	/* Tips文字取得 */
	public static readonly string[] TipsString = new string[] 
	{
		"プレイに必要なハートは時間で回復するぞ。",
		"毎日の運勢とゲームで得られるコインや距離は連動している。",
		"プレイすればするほど1ゲームの獲得にゃん両や高さがアップする。",
		"恋愛運の良い日はねこが少しだけ出現しやすくなるらしい。",
		"集めたネコは図鑑でチェックしよう。",
		"イニシャルはメニュー内から変更が可能。",
		"「個人Records画面」で過去の成績を見ることができる。",
		"運勢は毎日更新される。",
	};
	/// <summary>
	/// The draw size comes from TipsString.Length (currently 8), so adding a tip widens the pick
	/// with no other change.
	/// </summary>
	public static string GetTipsMessage() { return TipsString[GlobalData.GetRandom(TipsString.Length)]; }	//文字取得

	/* 運試しの成功報酬 */


	private static readonly float[] RES_WORKLUCK_BONUS = new float[]{
		1.0f,		//star0
		1.2f,		//star1
		1.3f,		//star2
		1.4f,		//star3
		1.5f,		//star4
		1.6f,		//star5
	};
	/// <summary>
	/// There are six multipliers, star0 to star5, so indices 0 to 5 are valid here; that is one
	/// more than RES_WORKLUCK_PROB has rows.
	/// </summary>
	public static float[] GetWorkLuckBonus() { return RES_WORKLUCK_BONUS; }	//応答配列
	public static float GetWorkLuckBonusOne(int num) { return RES_WORKLUCK_BONUS[num]; }	//応答単独数値

	/* worklucksuccessprob,		//仕事運の成功報酬割合 */
	//prob256:randomresult,prob0resutl,prob1result,prob2result,prob3result,prob4result,	//仕事運５段階成功時報酬
	private static readonly int[,] RES_WORKLUCK_PROB = new int[,]
	{
		{256,	0,	0,	0,	0,	0},		//star0
		{192,	64,	0,	0,	0,	0},		//star1
		{160,	64,	16,	16,	0,	0},		//star2
		{128,	64,	32,	24,	8,	0},		//star3
		{88,	64,	48,	32,	16,	8},		//star4
	};
	/// <summary>
	/// Every row sums to 256 (star3 is 128+64+32+24+8), so each column weight is a share out of 256
	/// and edits must keep that sum. Valid rows are 0 to 4 and valid columns are 0 to 5.
	/// </summary>
	public static int[,] GetWorkLuckProb() { return RES_WORKLUCK_PROB; }	//応答多次元配列
 	public static int GetWorkLuckProbOne(int num1,int num2) { return RES_WORKLUCK_PROB[num1,num2]; }	//応答単独数値


	/* 小遣い運の成功時報酬 */
	private static readonly float[] RES_MONEYLUCK_BONUS = new float[]{
		1.0f,		
		1.5f,	
		2.0f,
		2.5f,
		3.0f,
		5.0f,
	};
	/// <summary>
	/// Six multipliers, from 1.0 up to 5.0, cover indices 0 to 5, while the money luck outcome
	/// table has only five rows.
	/// </summary>
	public static float[] GetMoneyLuckBonus() { return RES_MONEYLUCK_BONUS; }	//応答配列
	public static float GetMoneyLuckBonusOne(int num) { return RES_MONEYLUCK_BONUS[num]; }	//応答単独数値

	/// <summary>
	/// This reads RES_MONEYLUCK_PROB, which is declared further down. The type's static
	/// initializers have run before any static method body reads the field, so the table is already
	/// filled.
	/// </summary>
	public static int[,] GetMoneyLuckProb() { return RES_MONEYLUCK_PROB; }	//応答多次元配列
	/// <summary>
	/// Each row of that table also sums to 256; for example, star4 is 64+64+32+32+32+32.
	/// </summary>
	public static int GetMoneyLuckProbOne(int num1,int num2) { return RES_MONEYLUCK_PROB[num1,num2]; }	//応答単独数値

	/* moneyluckstarup,			//小遣い運の成功報酬割合 */
							//prob256:randomresult,prob0resutl,prob1result,prob2result,prob3result,prob4result	//	小遣い運５段階成功時報酬
	private static readonly int[,] RES_MONEYLUCK_PROB = new int[,]
	{
		{256,	0,	0,	0,	0,	0},		//star0
		{192,	64,	0,	0,	0,	0},		//star1
		{128,	64,	32,	32,	0,	0},		//star2
		{96,	64,	32,	32,	32,	0},		//star3	
		{64,	64,	32,	32,	32,	32},		//star4
	};
	/* 成功版 */
	private static readonly int[] RES_MAX_SUCCESS = new int[]{1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25};
	/// <summary>
	/// RES_MAX_SUCCESS holds 25 thresholds, 1 to 25, so valid indices are 0 to 24.
	/// </summary>
	public static int[] GetMaxSuccess() { return RES_MAX_SUCCESS; }	//応答配列
	public static int GetMaxSuccessOne(int num) { return RES_MAX_SUCCESS[num]; }	//応答単独数値
	/// <summary>
	/// This has 26 entries, from 1000 to 1250 in steps of 10, which is one more than
	/// RES_MAX_SUCCESS. Its first value equals RES_EXP_DIVISION.
	/// </summary>
	private static readonly int[] RES_MAX_SUCCESS_EXP2 = new int[]{1000,1010,1020,1030,1040,1050,1060,1070,1080,1090,1100,1110,1120,1130,1140,1150,1160,1170,1180,1190,1200,1210,1220,1230,1240,1250};
	public static int[] GetMaxSuccessExp2() { return RES_MAX_SUCCESS_EXP2; }	//応答配列
	public static int GetMaxSuccessExp2One(int num) { return RES_MAX_SUCCESS_EXP2[num]; }	//応答単独数値

	/* 累計プレイ数 */
	private static readonly int[] RES_TOTAL_PLAYNUM = new int[]{100,200,300,500,1000,2000,3000,5000,10000,20000,30000,50000,100000};
	/// <summary>
	/// There are 13 thresholds, from 100 to 100000, at indices 0 to 12.
	/// </summary>
	public static int[] GetTotalPlayNum() { return RES_TOTAL_PLAYNUM; }	//応答配列
	public static int GetTotalPlayNumOne(int num) { return RES_TOTAL_PLAYNUM[num]; }	//応答単独数値
	/// <summary>
	/// There are 14 entries, from 1000 to 1065 in steps of 5, which is one more than
	/// RES_TOTAL_PLAYNUM.
	/// </summary>
	private static readonly int[] RES_TOTAL_PLAYNUM_EXP2 = new int[]{1000,1005,1010,1015,1020,1025,1030,1035,1040,1045,1050,1055,1060,1065};
	public static int[] GetTotalPlayNumExp2() { return RES_TOTAL_PLAYNUM_EXP2; }	//応答配列
	public static int GetTotalPlayNumExp2One(int num) { return RES_TOTAL_PLAYNUM_EXP2[num]; }	//応答単独数値

	//勝った時の報酬数値
	public const int RES_BASE_HIGHER = 2;
	public const int RES_RANDOM_HIGHER = 256;
	public const int RES_BASE_COIN = 10;
	public const int RES_RANDOM_COIN = 256;
	/// <summary>
	/// Because this divisor is a float, dividing an int by it gives a float instead of truncating
	/// integer division.
	/// </summary>
	public const float RES_EXP_DIVISION = 1000.0f;
	public const int RES_COIN_ADDWIN = 4;
	public const int RES_COIN_SUCCESSWINMAX = 16;

	//勝った時のメッセージ群
	public const int WINMESSAGE_NUM_UNDER10 = 10;
	/// <summary>
	/// These counts match the literals 10 and 20 that GetWinMessage passes to GlobalData.GetRandom.
	/// </summary>
	public const int WINMESSAGE_NUM_OVER11 = 20;
	/// <summary>
	/// There are 130 entries: eleven blocks of 10 at indices 0 to 109, then one block of 20 at
	/// indices 110 to 129. Block w starts at w*10.
	/// </summary>
	public static readonly string[] WinMessage = new string[]{	//10個単位で入力-----▼▼セクション
		"残念ニャリ。","惜しいニャ。","惜しいニャ。おいしいニャ。","まだまだニャリ。",
		"こんなもんじゃないニャリ。","今度は本気出すニャ。","今のは練習ニャリね。","寝起きニャリ？",
		"休憩はまだ先ニャ。","ごはん、食べてくるニャ・・・。",

		"一重ねニャ。","やったニャ！","いいニャ！","その調子ニャ。",
		"知ってるニャ。","撫でてもいいニャリよ。","次につなげるニャ。","直に床には、寝ないニャ。",
		"続けていいニャリ。","おめでとニャリ。",

		"やったニャ、二重ね！","朝飯前ニャ。","この座布団は、新しいニャリね。","もっと高いところに行きたいニャー。",
		"ほどよい厚みニャ。","庭先は気持ちいいニャ。","今日の占い見たニャリ？","やる気ニャリね！",
		"グッド！ニャ。","もっといけるニャ！",
		"やったニャ、三重ね！","昼飯前ニャ。","ラッキーアイテムはマタタビニャー。","今日はついてるニャ！",
		"星座は、何座ニャリ？","ごはんの器、替えたニャリか？","コツをつかんだニャリ。","眺めのよい景色ニャー。",
		"エクセレント！ニャ。","ノッてきたニャ！",
		"やったニャ、四重ね！","おやつちょーだいニャ。","いつものカリカリと違うニャ・・・。","いつも新鮮なお水、ありがとニャ。",
		"兄弟はいっぱいいるニャ。","偶然じゃない、必然ニャリ。","春の宵は値千にゃん両ニャ。","コングラッチュレイション！ニャ。",
		"ときどき、休憩するニャ。","次も期待してるニャ。",
		"やったニャ、五重ね！","春になると出かけたくなるニャ。","昨日のお土産見てくれたニャリ？","食べても、食べても足りにゃいニャ。",
		"今日のごはんはしっとり系ニャ・・・。","あっ、そういえば！！\n・・・ニャンだっけ？","絶景かニャ、絶景かニャー。","オーサム！！ニャーー。",
		"確率1/2。5重ねは、えーっと、ニャ？","充足理由律ニャ。",

		"やったニャ、六重ね！","実力ニャリ。","ときどき里帰りしてるニャ。","ニャ、ニャ、ニャ、ニャ！ニャ？",
		"可能性は無限大ニャ。","運動会は毎晩開催ニャ。","君も運動会に参加したらいいニャリ。","座布団、ふっかふっかニャリよ。",
		"今日は、がんばったニャ。","ベストを尽くしたニャリね。",

		"やったニャ、七重ね！","奇跡ニャリ！","ちょっと頭をこすらせてニャ。","なんだか、いい匂いがするニャ。",
		"余裕ニャリニャリ。","君も、狩りできるニャリ？","今度、狩りのしかたを教えるニャ。","占って、良いことだけ信じてるニャ。",
		"桜って、ウキウキ気分になるニャ。","君がウキウキすることって、\n何ニャリ？",

		"やったニャ、八重ね！","記録ものニャリねー。","寝るって素晴らしいニャ。","充実した一日は、\nごはんがおいしいニャ。",
		"食後は、顔を洗いたいニャ。","知ってると思うけど、\nキレイ好きニャ。","このくらいの高さなんて\n怖くないニャ。","和室って、風情がありますニャ。",
		"富士山って、美しいですニャ。","高みにのぼりたいですニャ。",

		"やったニャ、九重ね！","メダル級ニャリね。","あきらめたら試合終了ニャリ。","最近、見えない力を感じるニャ。",
		"名声とかには、興味なしニャ。","ごほうびは、期待してるニャ。","一度、鮪とやらを\nいただけませんかニャ？","ルンルン、お隣さんが\nカリカリくれましたニャ。",
		"はぁー。今日は集中しましたニャ。","次はもっと頑張れるニャリっ。",

		"おめでとニャ、一〇重ね！","神さまはいるニャリね！","限界は決めないニャ。","実は、ドキドキしてるニャ。",
		"値万にゃん両、万々にゃん両！！","いよいよ伝説のねこになるかニャ。","海外旅行って、どのくらい遠いニャリ？","もっと座布団を積重ねた\nねこがいるニャ！？",
		"一〇重ねって\n富士山と同じくらい高いニャ！","もうすぐ、お月さまにもとどくニャー！",

		"うみゃ、うみゃ、うみゃ・・・。","うみゃい、ごはんちょーだい。","バリバリバリバリ、バリバリ・・・\n（爪とぎの音）","出かけてくるけど、\n20分後には戻るニャ。",
		"次は友だちも連れてくるニャ。","実は、結婚してるニャ。","魚はアジが好きニャ。","脂っこいものに目がないニャ・・・。",
		"ちょっとパトロールに\n行ってくるニャ。","ネズミのおもちゃ投げて、投げて、\nニャー！",

		"紐を使って、ヘビ遊びしてニャ。",
		"ここがいちばん居心地がいいニャ。","そうそう。\nここに住んでもいいニャリよ。","ときどき、お母さんのことを\n思い出すニャ。","君の部屋、いますぐ見せてニャ！",
		"階段って、追い越し際、\nテンションあがるニャー。","どこ行ってたニャ？\nさみしかったニャ。ごはん。",

		"ニャー、そこそこ。\nわかってるニャー。さすが。","どれどれ、お膳の様子を\n見させてくださいニャ。","声の出ない「ニャー」は、\n演技ですニャ。"

	};	//終了
	/// <summary>
	/// The method clamps win to 11 to choose a block, then adds a random draw. For example, win 3
	/// with a draw of 4 gives index 34, and win 10 reads indices 100 to 109.
	/// </summary>
	public static string GetWinMessage(int win) { 
		int winmsg = win;
		if(winmsg >= 11 ){ winmsg = 11; }
		int randmesg = GlobalData.GetRandom(10);
		// The test win > 10 matches the clamp at 11, so the draw of 20 only ever pairs with block
		// 11, reaching indices 110 to 129 when the draw is 0 to 19.
		if(win > 10 ){ randmesg = GlobalData.GetRandom(20); }
		return WinMessage[winmsg*10 + randmesg]; 
	}	//文字取得
    
}
