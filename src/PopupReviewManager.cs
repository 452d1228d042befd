/*
 * Review popup that hides the main-screen ad icon while open on the Main scene, shows the icon
 * again on close, and closes with YES when OK is pressed.
 */
using UnityEngine;
using SA.Common.Pattern;
public class PopupReviewManager : BCLayer
{
    void OnEnable()
    {
        if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString() )
        {
            Day7ADLib.Instance.HideADMainIcon();
        }        
    }

    void OnDisable()
    {
        if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString() )
        {
            Day7ADLib.Instance.ShowADMainIcon();
        }
    }


    public void OnClickOk()
    {       
        EndLayer(PopupRespond.YES);
    }

}
