using UnityEngine;

/// <summary>
/// Confirms buying a voice item; opened with a VoiceItem_SendObject as data.
/// </summary>
public class PopupIsBuyAudioItem : BCLayer
{
    public UILabel labelItemName;
    public UILabel labelPrice;

    public override void StartLayer()
    {
        base.StartLayer();

        VoiceItem_SendObject sendObject = (VoiceItem_SendObject)data;
        labelItemName.text = sendObject.audioData.name;
        labelPrice.text = sendObject.audioData.price.ToString();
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
