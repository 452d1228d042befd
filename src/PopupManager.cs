/*
 * Opens popup layers: a layer flagged as a prefab is instantiated under parentPopupObj at unit
 * scale and zero local position, while a scene object is reactivated in place. Either way the
 * callback and data are handed to the layer. When currentScene is set, the layer is registered
 * with it as an active or a waiting layer.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
	public delegate void CALLBACK(PopupRespond respond, object obj);
	public Transform parentPopupObj;
	
	public BCScene currentScene;
	
	public virtual void OpenPopup(GameObject popupObj, CALLBACK callback = null, object data = null, bool isWaitLayer = false, BCScene _currentScene = null)
	{
        GameObject popup = null;

		if(popupObj.GetComponent<BCLayer>().isPrefab)
		{
			popup = CreatePopupPrefab(popupObj);
		}
		else
		{
			popup = popupObj;

			Debug.Log("obj.activeSelf : " + popup.activeSelf);
			
			if(!popup.activeSelf)
				popup.SetActive(true);
		}

        popup.GetComponent<BCLayer>().SetBaseData(callback, data);

        if (currentScene != null)
        {
            if (isWaitLayer == false)
            {
                currentScene.AddLayer(popup.GetComponent<BCLayer>());
            }
            else
            {
                currentScene.AddWaitLayer(popup.GetComponent<BCLayer>());
            }
        }
    }


	protected GameObject CreatePopupPrefab(GameObject popupObj)
	{
		GameObject popup = Instantiate(popupObj);
		Transform popupTrans = popup.transform;
		popupTrans.parent = parentPopupObj;
		popupTrans.localScale = Vector3.one;
		popupTrans.localPosition = Vector3.zero;

		return popup;
	}
}
