/*
 * Settings popup that shows the player's name and code. It refreshes them each time the popup
 * opens and after a successful rename, and hides the main-screen ad icon while open.
 */
using UnityEngine;
using SA.Common.Pattern;

public class PopupSetting : BCLayer {

    public PopupManager_Main popupManager;

    public UILabel LabelName;
    public UILabel LabelNumber;
    public GameObject btChagneObj;

    void OnEnable()
    {
        SetName();    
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

    void SetName()
    {
        string name = string.Empty;
        string number = string.Empty;
        // A null user name means no account: the labels show GUEST with no number, and the
        // change-name button is hidden.
        if(Singleton<SaveData>.Instance.GetUserName() != null) // 데이터 있을때.
        {
            name = Singleton<SaveData>.Instance.GetUserName().GetFullName();
            number = Singleton<SaveData>.Instance.GetUserName().GetCodeString();
            if(btChagneObj.activeSelf == false)
            {
                btChagneObj.SetActive(true);
            }
        }
        else    // 비회원 상태
        {
            name = "GUEST";
            number = string.Empty;
            if(btChagneObj.activeSelf == true)
            {
                btChagneObj.SetActive(false);
            }
        }

        LabelName.text = name;
        LabelNumber.text = number;
    }

    public void OnClickBtChangeName()
    {
        // Opens the shared popup manager's name popup; only a YES response, which PopupChangeName
        // sends after a valid name, triggers SetName.
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupChangeNameObj, CallbackChangeName, null);        
    }
    void CallbackChangeName(PopupRespond respond, object data)
    {
        if(respond == PopupRespond.YES)
        {
            SetName();
        }        
    }
}
