using UnityEngine;

/// <summary>
/// What the warn popup asks: a description and a tip below it.
/// </summary>
public class WarnSendData
{
    public string description;
    public string tip;
}

/// <summary>
/// Warning popup that asks the player to confirm; YES and NO answer the opener's callback.
/// </summary>
public class PopupWarn : BCLayer
{
    public UILabel labelDescription;
    public UILabel labelTip;

    public override void StartLayer()
    {
        base.StartLayer();

        WarnSendData warnData = (WarnSendData)data;
        labelDescription.text = warnData.description;
        labelTip.text = warnData.tip;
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
