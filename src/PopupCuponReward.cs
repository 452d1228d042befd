/*
 * Coupon reward popup whose only logic hides the main-screen ad icon while it is open and restores
 * it on close, unless other layers remain active on the Main scene.
 */
using UnityEngine;
using SA.Common.Pattern;

public class PopupCuponReward : BCLayer {

	void OnEnable()
    {
        if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString() )
        {
            Day7ADLib.Instance.HideADMainIcon();
        }        
    }

    void OnDisable()
    {
		int layerCnt = BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>()._activeLayers.Count;
        if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString() && layerCnt <= 1)
        {
            Day7ADLib.Instance.ShowADMainIcon();
        }
    }
}
