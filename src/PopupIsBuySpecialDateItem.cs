/*
 * Asks whether to buy a special look-change item for one character. It first shows an alarm view,
 * and then an item view built from the LookChangeSetData in the layer data. Buying saves item 3
 * for the character, takes its price and opens a follow-up popup whose close ends this layer with
 * YES. Declining goes through a warning popup, and the layer closes with NO only if the player
 * confirms.
 */
using UnityEngine;

public class PopupIsBuySpecialDateItem : BCLayer
{
    /// <summary>
    /// Each value indexes viewObj, so viewObj[0] is the alarm view and viewObj[1] is the item view.
    /// </summary>
    private enum PopupSpecialDateItemState
    {
        ALARM = 0,
        ITEM = 1,
    }

    public GameObject[] viewObj;

    LookChangeSetData lookChangeSetData;
    CharacterList who;

    /// <summary>
    /// This starts as ITEM so the SetView(ALARM) call in StartLayer differs from it and really
    /// switches views; starting at ALARM would make that first call do nothing.
    /// </summary>
    private PopupSpecialDateItemState viewState = PopupSpecialDateItemState.ITEM;

    public UI2DSprite spriteIcon;
    public UILabel labelItemName;
    public UI2DSprite itemImage;
    public UILabel labelHappyPoint;
    public UILabel labelMembershipPoint;
    public UILabel labelDescription;
    public UILabel labelItemPrice;

    public override void StartLayer()
    {
        base.StartLayer();

        // The layer data must be a LookChangeItem_SendObject carrying both the item data and the
        // character.
        LookChangeItem_SendObject send = (LookChangeItem_SendObject)data;
        this.lookChangeSetData = send.lookChangeSetData;
        this.who = send.who;
        SetUI();
        SetView(PopupSpecialDateItemState.ALARM);
    }

    void SetUI()
    {
        // The icon path ends in "img_c_0" followed by the character's enum number, so character 3
        // loads ".../img_c_03".
        spriteIcon.sprite2D = Resources.Load<Sprite>("Image/Common/CharacterIcon/img_c_0" + (int)who);
        labelItemName.text = this.lookChangeSetData.name;

        Sprite sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle(this.lookChangeSetData.iconImageName);
        // The item image keeps its current sprite when the bundle returns no sprite.
        if (sprite != null)
        {
            itemImage.sprite2D = sprite;
        }

        labelHappyPoint.text = string.Format("+{0}", this.lookChangeSetData.happyPoint);
        labelMembershipPoint.text = string.Format("+{0}", this.lookChangeSetData.membershipPoint);
        labelItemPrice.text = this.lookChangeSetData.price.ToString();
    }


    /// <summary>
    /// Switching to the current state does nothing, including replaying the animation. Otherwise
    /// every view is hidden before the chosen one is shown, so only one view is active at a time.
    /// </summary>
    void SetView(PopupSpecialDateItemState _changeState)
    {
        if (this.viewState != _changeState)
        {
            this.viewState = _changeState;

            for (int i = 0; i < viewObj.Length; i++)
            {
                if (viewObj[i].activeSelf)
                {
                    viewObj[i].SetActive(false);
                }
            }
            viewObj[(int)viewState].SetActive(true);
            this.ani.Play();
        }
    }

    public void OnClickOk()
    {
        SetView(PopupSpecialDateItemState.ITEM);
    }

    public void OnClickBtNo()
    {
        WarnSendData senddata = new WarnSendData();
        senddata.description = Localization.Get("text18");
        senddata.tip = Localization.Get("text19");

        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj,
                                                                    this.CallbackSpecialItemExit, senddata);
    }

    /// <summary>
    /// Any answer other than YES leaves this popup open.
    /// </summary>
    void CallbackSpecialItemExit(PopupRespond respond, object data)
    {
        if (respond == PopupRespond.YES)
        {
            Exit();
        }
    }

    void Exit()
    {
        EndLayer(PopupRespond.NO);
    }

    public void OnClickBtYes()
    {
        // The price and the item saved come from entry 3 of this character's look-change table,
        // not from the lookChangeSetData shown in the labels.
        LookChangeSetData itemdata = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][3];

        if (Singleton<BaseSingleton>.Instance.IsEnoughMoney(itemdata.price, false))
        {
            // The item is recorded and paid for before the follow-up popup opens, so closing that
            // popup cannot undo the purchase.
            Singleton<SaveData>.Instance.characterdata[who].ChangeItemData(3);
            Singleton<SaveData>.Instance.money -= itemdata.price;

			LookChangeItem_SendObject popupData = new LookChangeItem_SendObject ();
			popupData.lookChangeSetData = itemdata;
			popupData.who = who;
            Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupBuyLookChangeItem,
                this.BuyItem, popupData, true);
        }
        else
        {
            Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupLeakMoneyObj);
        }
    }

    /// <summary>
    /// This closes with YES whatever the follow-up popup answered.
    /// </summary>
    void BuyItem(PopupRespond respond, object data)
    {
        EndLayer(PopupRespond.YES);
    }
}
