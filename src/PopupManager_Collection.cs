/*
 * Popup manager for the collection screen that adds the illustration popup object.
 */
using UnityEngine;

public class PopupManager_Collection : PopupManager {

    public GameObject PopupIllust;
}
