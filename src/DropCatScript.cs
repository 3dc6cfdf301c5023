using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a flag marking that a falling object has finished its drop; other code sets and polls it.
/// </summary>
public class DropCatScript : MonoBehaviour
{

    //落下物の落下終了フラグ.
    public bool dropCatEndFlag;

    /// <summary>
    /// 落下処理が終了したかどうかのフラグを返す
    /// </summary>
    /// <returns><c>true</c>, 落下処理が終了した場合, <c>false</c> その他.</returns>
    public bool isDropCatEndFlag()
    {
        return dropCatEndFlag;
    }

    /// <summary>
    /// Sets the drop cat end flag.
    /// </summary>
    /// <param name="flag">終了フラグ通知値.</param>
    public void SetDropCatEndFlag(bool flag)
    {
        dropCatEndFlag = flag;
    }


    public void SetDropCatEndFlagTrue()
    {
        dropCatEndFlag = true;
    }
}
