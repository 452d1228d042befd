/*
 * Popup manager for the party room, adding one scene-specific popup object to the base manager.
 */
using UnityEngine;

public class PopupManager_RoomParty : PopupManager
{
	public GameObject popupRoomPartyIsBuyItemObj;
}
