/*
 * Popup manager for the night room, adding one scene-specific popup object to the base manager.
 */
using UnityEngine;

public class PopupManager_RoomNight : PopupManager
{
	public GameObject popupIsBuyLookChangeItem;  //강제선물 구매팝업
}
