/*
 * Lets a UI element follow the pointer and exposes its pointer state as flags for other code to
 * poll. Event-system callbacks set the flags. They stay set until the caller clears them with the
 * setters or ChangeFlag, so each drag end is seen once only if the caller resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUIDrag : MonoBehaviour, IBeginDragHandler,  IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private bool dragingFlag;       //ドラッグフラグ.
    private bool dragEndFlag;       //ドラッグ終了フラグ.
    private bool pointerDownFlag;   //ポインターダウンフラグ.
    /// <summary>
    /// Shrinks the element to half size and snaps it to 10 units below the touch point, even if no
    /// drag follows.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        //ドラッグ状態の表示.
        this.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 1.0f);
        // This flag is not cleared by OnPointerUp, so it stays true until the caller resets it.
        pointerDownFlag = true;
        this.GetComponent<RectTransform>().position = new Vector3(eventData.position.x, eventData.position.y - 10.0f, 0);

    }

    /// <summary>
    /// Releasing also marks a drag end, so a plain tap sets dragEndFlag as well.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {

        dragEndFlag = true;
        dragingFlag = false;

    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        //これからドラッグをするので、ドラッグフラグをtrue
        dragingFlag = true;

    }

    public void OnDrag(PointerEventData eventData)
    {

        //カーソルの位置に移動させる.
        this.GetComponent<RectTransform>().position = new Vector3(eventData.position.x, eventData.position.y - 10.0f, 0);
        // Set here too, so the flag is true even if OnBeginDrag was missed.
        dragingFlag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        //ドラッグ終了処理(ドラッグをやめたら、ドラッグフラグをfalse
        dragEndFlag = true;
        dragingFlag = false;
    }
    /// <summary>
    /// ドラッグ中かを返す
    /// </summary>
    /// <returns><c>true</c>, ドラッグをしている<c>, false</c> ドラッグしていない.</returns>
    public bool isDragingFlag()
    {
        return dragingFlag;
    }

    /// <summary>
    /// TryDragオブジェクトのドラッグ終了処理フラグを設定する(ドラッグ終了の処理が終わったら、trueにしてあげて)
    /// </summary>
    /// <param name="flag">終了フラグ通知値.</param>
    public void SetDragEndFlag(bool flag)
    {
        dragEndFlag = flag;
    }

    /// <summary>
    /// ドラッグ終了したかを返す
    /// </summary>
    /// <returns><c>true</c>, ドラッグを終了した場合, <c>false</c> 終了していない.</returns>
    public bool isDragEndFlag()
    {
        return dragEndFlag;
    }

    /// <summary>
    /// TryDragオブジェクトのドラッグフラグを設定.
    /// </summary>
    /// <param name="flag">Flag.</param>
    public void SetDragingFlag(bool flag)
    {
        dragingFlag = flag;
    }
    /// <summary>
    /// ドラッグされたかを返す
    /// </summary>
    /// <returns><c>true</c>, ドラッグされた場合, <c>false</c> その他.</returns>
    public bool isPointerDownFlag()
    {
        return pointerDownFlag;
    }

    public void SetPointerDownFlag(bool flag)
    {
        pointerDownFlag = flag;
    }

    /// <summary>
    /// Puts all three flags back to false so the next press starts from a clean state. Scale and
    /// position are left as they are.
    /// </summary>
    public void ChangeFlag()
    //全部のフラグを元に戻す
    {

        dragingFlag = false;
        dragEndFlag = false;
        pointerDownFlag = false;
    }
}
