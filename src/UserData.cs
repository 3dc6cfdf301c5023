using UnityEngine;

public class UserData : MonoBehaviour {

    /// <summary>
    /// Static, so every instance shares these values. Nothing here saves them past a restart.
    /// </summary>
    static int SignType;
    static bool TutorialFlag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void SetSignType(int b)
    {
        SignType = b;
    }

    public static int GetSignType()
    {
        return SignType;
    }
	public static void SetTutorialFlag(bool b)
    {
        TutorialFlag = b;
    }

    public static bool GetTutorialFlag()
    {
        return TutorialFlag;
    }
}
