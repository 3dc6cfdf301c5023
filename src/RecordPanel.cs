/*
 * Fills one row of the record lists as RecordMain directs, through one of two setters. Each setter
 * places the row, sets the base sprite and texts, lays out the base and left sprites, and turns
 * the sakura mark on for counts of 6 or more. The two layouts are mirror images: history puts the
 * base at x 59 and the left sprite at -196, while daily uses -59 and 196. When the count is -1,
 * history blanks only the base text, while daily blanks both texts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルトシーンの記録画面用スクリプト
/// </summary>
public class RecordPanel : MonoBehaviour 
{
	/// <summary>
	/// Indexed by PanelObjectType, so the inspector order must follow that enum.
	/// </summary>
	public GameObject[] m_panelObject;

	//桜マークを表示する積重ね数
	private const int SAKURA_VISIBLE_WIN = 6;

    /// <summary>
    /// The daily positions below are these two with the x sign flipped, which mirrors the row.
    /// </summary>
    private readonly Vector3 HISTORY_RECORDPANEL_POSITION = new Vector3( 59, 0, 0);
    private readonly Vector3 HISTORY_LEFTPANEL_POSITION = new Vector3( -196, 0, 0);
    private readonly Vector3 DAILY_RECORDPANEL_POSITION = new Vector3( -59, 0, 0);
    private readonly Vector3 DAILY_LEFTPANEL_POSITION = new Vector3( 196, 0, 0);

	//パネルオブジェクトの種類
	private enum PanelObjectType
	{
		//基本色のスプライト
		BASE_SPRITE,
		//左側のスプライト
		LEFT_SPRITE,
		//基本色の上の文字
		BASE_TEXT,
		//左側の文字
		LEFT_TEXT,
		//桜マーク
		SAKURA_SPRITE,
		/// <summary>
		/// Equals the count of entries before it (5).
		/// </summary>
		OBJECT_MAX
	}

	/// <summary>
	/// 「本日の記録」用の表示
	/// </summary>
	/// <param name="flag">積重ね数</param>
	/// <param name="img">積重ね数に応じた色のスプライト</param>
	/// <param name="rText">右側の文字(積重ね数)</param>
	/// <param name="lText">左側の文字(何回前か)</param>
	/// <param name="pos">表示位置</param>
	public void SetHistoryRecord( int flag, Sprite img, string rText, string lText, Vector3 pos)
	{
		//表示位置の設定
		this.gameObject.transform.localPosition = pos;
		
		//抜けの表示をしない場合、文字は空扱いに
		if( flag == -1)
		{
			// Only the base text is blanked, so the left label, such as "前回", still shows for a -1
			// entry.
			m_panelObject[ (int)PanelObjectType.BASE_TEXT].GetComponent< Text>().text = string.Empty;		
		}
		//文字を表示する場合
		else
		{
			m_panelObject[ (int)PanelObjectType.BASE_TEXT].GetComponent< Text>().text = rText;					
		}
		//画像を表示
		m_panelObject[ (int)PanelObjectType.BASE_SPRITE].GetComponent< Image>().sprite = img;

		//左側の文字を設定
		m_panelObject[ (int)PanelObjectType.LEFT_TEXT].GetComponent<Text>().text = lText;

		//位置初期化
        m_panelObject[ (int)PanelObjectType.BASE_SPRITE].transform.localPosition = HISTORY_RECORDPANEL_POSITION;
        // Both sprite positions are set on every call, so a panel's layout depends only on which
        // setter ran last.
        m_panelObject[ (int)PanelObjectType.LEFT_SPRITE].transform.localPosition = HISTORY_LEFTPANEL_POSITION;

		//積重ね数が6以上の場合は桜マークを表示
		if( flag >= SAKURA_VISIBLE_WIN)
		{
			// Both branches set the mark's state explicitly, so it always matches the latest flag;
			// for example, 6 shows it and 5 hides it.
			m_panelObject[ (int)PanelObjectType.SAKURA_SPRITE].SetActive( true);
		}
		else
		{
			m_panelObject[ (int)PanelObjectType.SAKURA_SPRITE].SetActive( false);
		}
	}    

	/// <summary>
	/// 「積重ね数別」用の表示
	/// </summary>
	/// <param name="flag">積重ね数</param>
	/// <param name="img">積重ね数に応じた色のスプライト</param>
	/// <param name="rText">右側の文字(積重ね数)</param>
	/// <param name="lText">左側の文字(プレイ回数)</param>
	/// <param name="pos">表示位置</param>
	public void SetDailyRecord( int flag, Sprite img, string rText, string lText, Vector3 pos)
	{
		//表示位置の設定
		this.gameObject.transform.localPosition = pos;

		//抜けの表示をしない場合、文字は空扱いに
		if( flag == -1)
		{
			m_panelObject[ (int)PanelObjectType.BASE_TEXT].GetComponent< Text>().text = string.Empty;		
			// Unlike the history row, a -1 entry also clears the left text, hiding the play count.
			m_panelObject[ (int)PanelObjectType.LEFT_TEXT].GetComponent<Text>().text = string.Empty;
		}
		//文字を表示する場合
		else
		{
			m_panelObject[ (int)PanelObjectType.BASE_TEXT].GetComponent< Text>().text = rText;					
			m_panelObject[ (int)PanelObjectType.LEFT_TEXT].GetComponent<Text>().text = lText;
		}
		//画像を表示
		m_panelObject[ (int)PanelObjectType.BASE_SPRITE].GetComponent< Image>().sprite = img;

		//位置設定
        m_panelObject[ (int)PanelObjectType.BASE_SPRITE].transform.localPosition = DAILY_RECORDPANEL_POSITION;
        // Mirrors the history layout by swapping the base and left sprites to opposite sides.
        m_panelObject[ (int)PanelObjectType.LEFT_SPRITE].transform.localPosition = DAILY_LEFTPANEL_POSITION;
		
        //積重ね数が6以上の場合は桜マークを表示
		if( flag >= SAKURA_VISIBLE_WIN)
		{
			m_panelObject[ (int)PanelObjectType.SAKURA_SPRITE].SetActive( true);
		}
		else
		{
			m_panelObject[ (int)PanelObjectType.SAKURA_SPRITE].SetActive( false);
		}
	}    
}
