using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every scene's main script. It keeps the popups (layers) open on the scene. Wait layers
/// queue among themselves: one opens once the wait layer before it has closed.
/// </summary>
public class BCScene : MonoBehaviour
{
    public List<BCLayer> _activeLayers = new List<BCLayer>();
    private Queue<BCLayer> waitLayers = new Queue<BCLayer>();
    private BCLayer openWaitLayer;

    protected virtual void Awake()
    {
        BCSceneManager.Instance.AddLoadedScene(this);
    }

    /// <summary>Called once the scene is loaded, with the data of the scene change.</summary>
    public virtual void StartWithData(Dictionary<string, object> datas)
    {
    }

    public virtual void EndScene()
    {
        BCSceneManager.Instance.PopScene();
    }

    public virtual void BackPressed()
    {
        EndScene();
    }

    public void AddLayer(BCLayer layer)
    {
        _activeLayers.Add(layer);
        layer.scene = this;
        layer.StartLayer();
    }

    public void AddWaitLayer(BCLayer layer)
    {
        if (openWaitLayer == null)
        {
            openWaitLayer = layer;
            AddLayer(layer);
        }
        else
        {
            layer.gameObject.SetActive(false);
            waitLayers.Enqueue(layer);
        }
    }

    internal void RemoveLayer(BCLayer layer)
    {
        _activeLayers.Remove(layer);
        if (openWaitLayer == layer)
            openWaitLayer = null;
    }

    /// <summary>Once the open wait layer has closed, the next one in the queue opens.</summary>
    internal void OpenWaitLayer()
    {
        while (openWaitLayer == null && waitLayers.Count > 0)
        {
            BCLayer next = waitLayers.Dequeue();
            if (next != null)
            {
                openWaitLayer = next;
                next.gameObject.SetActive(true);
                AddLayer(next);
            }
        }
    }
}
