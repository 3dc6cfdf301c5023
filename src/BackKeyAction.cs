/*
 * Listens for the Android back key and asks the current scene's dialog box to show the quit
 * prompt.
 */
using UnityEngine;

public class BackKeyAction : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.Log("BackKey up");
            string sceneName = GlobalData.GetSceneName(GlobalData.GetNowSceneNumber());
            // The canvas root is the scene name with "Scene" replaced by "Main", so "TitleScene"
            // gives the path "TitleMain/Canvas/DialogSet".
            string canvasName = sceneName.Replace("Scene", "Main");
            Debug.Log(canvasName + "/Canvas/DialogSet");
            GameObject dialogBox = GameObject.Find(canvasName + "/Canvas/DialogSet");
            // If no dialog is found at that path, the key press is ignored.
            if (dialogBox != null)
            {
                dialogBox.GetComponent<DialogBox>().SetDialogMessage(DialogBox.DialogType.APPLI_QUIT, null);
            }
        }
    }
}
