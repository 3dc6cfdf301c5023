/*
 * Keeps one persistent object for Unity Ads rewarded video: it can report whether a video is ready
 * and can play one, then route the result to optional callbacks.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsObject : SingletonMonoBehaviour<UnityAdsObject>
{
    string _unityAdsZoneId = "rewardedVideo";

    //-----------------------------------------
    // MonoBehaviour function
    //-----------------------------------------
    void Awake()
    {
        // A duplicate created by loading another scene destroys itself and returns before
        // DontDestroyOnLoad.
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    //動画広告再生可能か
    public bool CanPlay()
    {
        Debug.Log("unityAds CanPlay() Start");
        Debug.Log("unityAds CanPlay() Advertisement.isSupported=" + Advertisement.isSupported);
        Debug.Log("unityAds CanPlay() Advertisement.IsReady(" + _unityAdsZoneId + ")=" + Advertisement.IsReady(_unityAdsZoneId));
        // Both the platform support check and the placement's readiness must be true.
        return Advertisement.isSupported && Advertisement.IsReady(_unityAdsZoneId);
    }

    //動画広告再生
    //OnFinished:動画完走した場合のコールバック
    //OnFailed:動画完走時以外のコールバック
    //OnSkipped:スキップやキャンセル。
    public void Play(System.Action OnFinished = null, System.Action OnFailed = null, System.Action OnSkipped = null)
    {
        Debug.Log("unityAds Play Start");

        //各処理終了後にとばす
        System.Action<ShowResult> OnAdsShowResult = (ShowResult result) =>
        {
            if (result == ShowResult.Finished && null != OnFinished)
            {
                Debug.Log("unityAds finish");
                OnFinished();
            }
            else if (result == ShowResult.Failed && null != OnFailed)
            {
                Debug.Log("unityAds cansel");
                OnFailed();
            }
            else if (result == ShowResult.Skipped && null != OnSkipped)
            {
                Debug.Log("unityAds skip");
                OnSkipped();
            }
        };

        Debug.Log("unityAds Play 2");
        //動画再生
        Advertisement.Show(_unityAdsZoneId, new ShowOptions { resultCallback = OnAdsShowResult });
        Debug.Log("unityAds Play end");
    }
}
