using UnityEngine;

/// <summary>
/// Asks whether to watch a video to preview the named voice.
/// </summary>
public class PopupIsWatchVideo : BCLayer
{
    public UILabel labelDescription;

    public override void StartLayer()
    {
        base.StartLayer();

        labelDescription.text = (string)data;
    }

    public void OnClickBtYes()
    {
        EndLayer(PopupRespond.YES);
    }

    public void OnClickBtNo()
    {
        EndLayer(PopupRespond.NO);
    }
}
