/*
 * Shows one cat cell from an id. Ids above zero load that cat's data by id - 1; zero or less shows
 * the blank image with every other part hidden and the button disabled. A cat with a positive
 * count, or any cat when the debug flag is set, shows its name, date and count and can be tapped.
 * Other cats show a black silhouette and a placeholder date. SetIrregularCat then places the image
 * for the given id.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoState : MonoBehaviour {

	/// <summary>
	/// Parts are indexed by NekoObjectType, so the array must be filled in that order.
	/// </summary>
	public GameObject[] m_nekoObject;

	private int nekoId;

	//--NekoStateのパーツ名
	enum NekoObjectType{
		WAKU=0,
		NEKO_IMG,
		NAME_TEXT,
		DATE_TEXT,
		NUM_TEXT,
		BRANK_IMG
	}

	//--データモードセット
	public void SetStateData(int id){
		nekoId = id;
		if (id > 0) {
			NekoData nk = GlobalData.GetNekoDataListOne (id-1);
			m_nekoObject[(int)NekoObjectType.NEKO_IMG].GetComponent<Image>().sprite = nk.GetNekoImg();
			
			if(nk.GetNekoNum() >0 || GlobalData.debugNekoKageView){
				m_nekoObject[(int)NekoObjectType.NEKO_IMG].GetComponent<Image>().color = Color.white;
				m_nekoObject[(int)NekoObjectType.NAME_TEXT].GetComponent<Text>().text = nk.GetNekoName();
				m_nekoObject[(int)NekoObjectType.DATE_TEXT].GetComponent<Text>().text = nk.GetFirstDateString();
				// N0 adds group separators and no decimals, so 1234 shows as 1,234 under a culture
				// that uses commas.
				m_nekoObject[(int)NekoObjectType.NUM_TEXT].GetComponent<Text>().text = nk.GetNekoNum().ToString("N0") + "回";
				
				m_nekoObject[(int)NekoObjectType.NAME_TEXT].SetActive(true);
				m_nekoObject[(int)NekoObjectType.NUM_TEXT].SetActive(true);
				// Only seen cats accept taps, which is what lets NekoDictionary's listener open
				// the zoom view.
				this.gameObject.GetComponent<Button>().interactable =true;
				
			}		
			else{
				// The seen branch sets the color back to white, so a reused cell does not stay
				// black.
				m_nekoObject[(int)NekoObjectType.NEKO_IMG].GetComponent<Image>().color = Color.black;	//--暗転用に黒で塗る
				m_nekoObject[(int)NekoObjectType.DATE_TEXT].GetComponent<Text>().text = "？？？";
				
				m_nekoObject[(int)NekoObjectType.NAME_TEXT].SetActive(false);
				m_nekoObject[(int)NekoObjectType.NUM_TEXT].SetActive(false);
				this.gameObject.GetComponent<Button>().interactable =false;
			}
			
			m_nekoObject[(int)NekoObjectType.WAKU].SetActive(true);
			m_nekoObject[(int)NekoObjectType.NEKO_IMG].SetActive(true);
			m_nekoObject[(int)NekoObjectType.DATE_TEXT].SetActive(true);
			m_nekoObject[(int)NekoObjectType.BRANK_IMG].SetActive(false);
			
			//--個別調整(大きさ、座標等)
			SetIrregularCat(id);
		} 
		else {
			//--暗転状態(_nekoObject[0]が透過状態)
			m_nekoObject[(int)NekoObjectType.WAKU].SetActive(false);
			m_nekoObject[(int)NekoObjectType.NEKO_IMG].SetActive(false);
			m_nekoObject[(int)NekoObjectType.NAME_TEXT].SetActive(false);
			m_nekoObject[(int)NekoObjectType.DATE_TEXT].SetActive(false);
			m_nekoObject[(int)NekoObjectType.NUM_TEXT].SetActive(false);
			
			m_nekoObject[(int)NekoObjectType.BRANK_IMG].SetActive(true);
			this.gameObject.GetComponent<Button>().interactable =false;
		}
	}

	//--例外の猫が居る場合の調整用
	private void SetIrregularCat(int id){
		// Position and scale are reset before each per-id offset, so a cell reused for another cat
		// does not keep earlier adjustments. Id 9 ends at y 96; id 31 ends at y 36 with scale 0.5.
		m_nekoObject [(int)NekoObjectType.NEKO_IMG].transform.localPosition = new Vector3(0,66.0f,0);
		m_nekoObject [(int)NekoObjectType.NEKO_IMG].transform.localScale = new Vector3(0.8f,0.8f,1.0f);
		switch(id){
		case 9://オヤビン
			m_nekoObject[(int)NekoObjectType.NEKO_IMG].transform.localPosition += new Vector3(0,30,0);
			break;
		case 26://ひま
			m_nekoObject[(int)NekoObjectType.NEKO_IMG].transform.localPosition += new Vector3(0,15,0);
			break;
		case 28://さちこ
		case 29://さき
			m_nekoObject[(int)NekoObjectType.NEKO_IMG].transform.localPosition += new Vector3(0,-5,0);
			break;
		// These ids keep the default placement.
		case 27://みりん
		case 30://マルメガという一番背の低いメス
			break;
		case 31://キチ
			m_nekoObject[(int)NekoObjectType.NEKO_IMG].transform.localPosition += new Vector3(0,-30,0);
			m_nekoObject[(int)NekoObjectType.NEKO_IMG].transform.localScale = new Vector3(0.5f,0.5f,1.0f);
			break;
		}
	}

	//--立絵制作用フォント
	public void SetFontSize(int num){
		// NekoMain calls this with 18 for the zoom cell.
		m_nekoObject[(int)NekoObjectType.NAME_TEXT].GetComponent<Text>().fontSize = num;
		m_nekoObject[(int)NekoObjectType.DATE_TEXT].GetComponent<Text>().fontSize = num;
		m_nekoObject[(int)NekoObjectType.NUM_TEXT].GetComponent<Text>().fontSize = num;
	}
	
	//--猫ID(無限側が-1)
	public int GetNekoId(){
		// The last id given to SetStateData; 0 or -1 marks a blank cell.
		return nekoId;
	}
}
