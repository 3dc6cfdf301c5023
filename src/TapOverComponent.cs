/*
 * Tints this object's Image red while the pointer is over it and back to white when the pointer
 * leaves, through the event system's enter and exit callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
 
[RequireComponent(typeof(Image))]
public class TapOverComponent : 
	MonoBehaviour, 
	IPointerEnterHandler, 
	IPointerExitHandler {
 
 
	public Image image {
		// Looked up on every access rather than cached; RequireComponent makes sure an Image is
		// present.
		get { return GetComponent<Image>(); }
	}
 
	/// <summary>
	/// マウスカーソルが重なったら呼ばれるインターフェイス
	/// </summary>
	/// <param name="eventData"></param>
	public void OnPointerEnter(PointerEventData eventData)
	{
		image.color = Color.red;
	}
 
	/// <summary>
	/// マウスカーソルが外れたら呼ばれるインターフェイス
	/// </summary>
	/// <param name="eventData"></param>
	public void OnPointerExit(PointerEventData eventData)
	{
		image.color = Color.white;
	}
}
