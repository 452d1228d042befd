/*
 * Holds the description popup object that Skinship shows and hides.
 */
using UnityEngine;

public class PopupManager_Skinship : MonoBehaviour {

  public GameObject popupSkinshipDescriptionObj;
}
