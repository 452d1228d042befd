using UnityEngine;

/// <summary>
/// Base of every popup. A prefab popup is a copy destroyed when it closes; a scene popup is
/// deactivated. Closing answers the opener's callback with the respond and the data.
/// </summary>
public class BCLayer : MonoBehaviour
{
    public bool isPrefab;
    public Animation ani;
    public object data;
    internal BCScene scene;

    private PopupManager.CALLBACK callback;
    private bool isOpen;

    public void SetBaseData(PopupManager.CALLBACK _callback, object _data)
    {
        callback = _callback;
        data = _data;
        isOpen = true;
    }

    public virtual void StartLayer()
    {
    }

    public virtual void EndLayer(PopupRespond respond = PopupRespond.CANCEL)
    {
        if (!isOpen) return;
        isOpen = false;

        if (isPrefab)
            Destroy(gameObject);
        else
            gameObject.SetActive(false);

        BCScene owner = scene;
        scene = null;
        if (owner != null)
            owner.RemoveLayer(this);

        if (callback != null)
            callback(respond, data);

        if (owner != null)
            owner.OpenWaitLayer();
    }
}
