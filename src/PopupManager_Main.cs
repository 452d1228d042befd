/*
 * Popup manager for the title screen that adds the setting, name-change and coupon popup objects.
 */
using UnityEngine;

public class PopupManager_Main : PopupManager {

    public GameObject PopupSettingObj;
    public GameObject PopupChangeNameObj;
    public GameObject PopupCupon;
    
}
