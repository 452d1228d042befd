/*
 * Shows an item's title and duration as minutes:seconds, e.g. 95 s gives (1:35), and its play
 * click asks the linked ItemData to switch to PLAY.
 */
using UnityEngine;

public class Item_None : MonoBehaviour
{
    public ItemData itemData;

    public UILabel labelTitle;
    public UILabel labelPlayTime;

    public void SetValue(string _title, double _playtime)
    {
        // item_Animation애 해당하는 title값 넣기
        System.TimeSpan playtimeAsTimeSpan = System.TimeSpan.FromSeconds(_playtime);

        labelTitle.text = _title;
        labelPlayTime.text = string.Format("({0}:{1})", playtimeAsTimeSpan.Minutes, playtimeAsTimeSpan.Seconds);
    }


    public void OnClickBtPlay()
    {
        itemData.ChangeItemState(ItemState.PLAY);
    }
}
