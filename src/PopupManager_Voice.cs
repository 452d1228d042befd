using UnityEngine;

/// <summary>
/// Popup set for the sleep (voice) scene.
/// </summary>
public class PopupManager_Voice : PopupManager
{
    public GameObject popupIsWatchVideoObj;
    public GameObject popupIsBuyAudioItemObj;
}
