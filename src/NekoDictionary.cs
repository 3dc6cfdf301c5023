/*
 * Fills one page of cat cells. Each entry of the id array goes to the matching NekoState cell, and
 * cells past the array's end get id 0. Clicks on cells that received an entry are forwarded, with
 * flag true, to the callback passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoDictionary : MonoBehaviour {
	public delegate void NekoStateTouchEvent(int num,bool flag);


	//--Object--
	public GameObject[] m_nekoObject;
	//--Object--


	protected NekoStateTouchEvent _nekoTouchEvent;
	//猫リストセット
	public void SetNekoObjectData(int[] arr,NekoStateTouchEvent met=null){
		_nekoTouchEvent = met;
		//ID1～5
		for(int i=0;i<m_nekoObject.Length;i++){
			if(arr.Length <= i){
				m_nekoObject[i].GetComponent<NekoState>().SetStateData(0);
			}
			else{
				m_nekoObject[i].GetComponent<NekoState>().SetStateData(arr[i]);
				// Copied into a local so each listener keeps its own id instead of sharing the
				// loop variable.
				int ids = arr[i];
				Debug.Log("SetNekoObjectData():" + ids);
				m_nekoObject[i].GetComponent<Button>().onClick.AddListener(() => NekoTouchEvent(ids));
			}
			m_nekoObject[i].transform.localScale = new Vector3(0.84f,0.84f,1.0f);
		}
	}


	public void NekoTouchEvent(int num){
		Debug.Log("NekoTouchEvent(" + num + ")");
		if(_nekoTouchEvent != null){
			Debug.Log("NekoTouchEvent(" + num + ") notNull");
			_nekoTouchEvent(num,true);
		}
	}
}
