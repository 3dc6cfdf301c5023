/*
 * Keeps a single object alive across scene loads and uses it to watch for the app moving to and
 * from the background.
 */
using UnityEngine;

public class BpofObject : MonoBehaviour {

    /// <summary>
    /// Shared by every instance, so only the first Awake sees it as false.
    /// </summary>
    static bool _isInitialized;

    // Use this for initialization
    virtual public void Awake() {
        //DontDestroyOnLoadにしなければApp Pauseの対策不要だけど、
        //ロード途中にホーム戻れるのみ回避
        if (_isInitialized == false)
        {
            _isInitialized = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else {
            // Any later copy, such as one from reloading the starting scene, removes itself so
            // only the first copy persists.
            Destroy(this.gameObject);
        }
    }
	
	void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus)
        {
            Debug.Log("BpofObject バックグランドに移行したよ");

            //システム時刻変更フラッグを初期化
            GlobalData.SetSystemTimeErrorFlag(false);
        }
        else {
            Debug.Log("BpofObject バックグランドから復帰したよ");

            GlobalData.CheckSystemTimer();
        }
	}
}
