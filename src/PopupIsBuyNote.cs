/*
 * Shows a buy prompt for one character's hint at a fixed price of 3000. StartLayer takes the
 * character from the layer data and fills the labels. The buy button sets that character's
 * isBuyHint flag, takes the money and closes with YES, or closes with NO if IsEnoughMoney fails.
 */
using UnityEngine;

public class PopupIsBuyNote : BCLayer
{
    public UILabel labelDescription;
    public UILabel labelPrice;

    private CharacterList who;
    const long notePrice = 3000L;

    public override void StartLayer()
    {
		base.StartLayer ();

        // The layer data must be a CharacterList. StoryBoxManager passes its current character
        // here, and the cast throws on any other type.
        who = (CharacterList)data;

        labelPrice.text = notePrice.ToString();
        labelDescription.text = string.Format(Localization.Get("text175"), Singleton<Strings>.Instance.BoyNames[(int)who]);
    }

    public void OnClickBtBuy()
    {
        PopupRespond respond = PopupRespond.NO;

        if (Singleton<BaseSingleton>.Instance.IsEnoughMoney(notePrice, true))
        {
            Singleton<SaveData>.Instance.characterdata[who].isBuyHint = true;
            Singleton<SaveData>.Instance.money -= notePrice;
            respond = PopupRespond.YES;
        }

        EndLayer(respond);
    }
}
