/*
 * Coupon entry popup that normalizes the typed code and passes it to CouponManager.CouponCheck,
 * hiding the main-screen ad icon while it is open.
 */
using UnityEngine;
using SA.Common.Pattern;

public class PopupCupon : BCLayer {

	public UIInput InputData;
	private string code;
	void OnEnable()
    {
        if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString() )
        {
            Day7ADLib.Instance.HideADMainIcon();
        }        
    }

    void OnDisable()
    {
		// The icon comes back only on the Main scene and only when at most one layer is active
		// there, so it stays hidden while other layers remain open.
		int layerCnt = BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>()._activeLayers.Count;
        if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString() && layerCnt <= 1)
        {
            Day7ADLib.Instance.ShowADMainIcon();
        }
    }
	
	public void InputCode()
	{
		// Dashes are stripped first; input of 12 or more characters gets dashes at positions 4 and
		// 9, so ABCD1234EFGH becomes ABCD-1234-EFGH. Shorter input is sent without dashes.
		string compareCode = InputData.label.text;
		compareCode = compareCode.Replace("-","");
		code = compareCode;
		if(compareCode.Length >= 12) //space, dash 제외 12어야 함.
		{
			compareCode = compareCode.Insert(4,"-");
			compareCode = compareCode.Insert(9,"-");
			code = compareCode;
		}

		Debug.LogError("코드 ? " + code);
		CouponManager.Instance.CouponCheck(code);
	}

	void CallbackCuponRespond(PopupRespond respond, object data)
	{
		if(respond == PopupRespond.YES)
		{
			
		}

	}

	void EventGetCuponReward()
	{
		EndLayer(PopupRespond.CANCEL);
	}
}
