/*
 * Runs one entry in a room's outfit list. Init reads the set data by index from RoomNight, fills
 * the labels and works out a buy, wear or take-off state from save data. Buying goes through a
 * confirmation popup whose YES callback wears the item, deducts the price, notifies listeners and
 * opens a result popup. Dressing and undressing go through the same ChangeLookChange, which
 * refreshes the whole list and resets the character's look. Hovering the buy button of an unbought
 * item previews it on the character.
 */
using System;
using UnityEngine;

public class LookChangeItem : MonoBehaviour
{
    /// <summary>
    /// Static, so every subscriber hears a confirmed purchase from any item.
    /// </summary>
    public static event Action Event_BuyLookChangeItem;
    /// <summary>
    /// Raised at the end of every ChangeLookChange, whether it comes from buying, dressing or
    /// undressing.
    /// </summary>
    public static event Action Event_CreateLookChangeParticle;

    public RoomNight roomNight;

    private CharacterList who;

    public int index;

    private LookChangeSetData lookChangeSetData;

    public LookChangeState lookChangeState;

    public UILabel LabelName;
    public UI2DSprite Image;
    public UILabel LabelHappyPoint;
    public UILabel LabelMembershipPoint;
    public UILabel LabelPrice;

    public GameObject[] ButtonObjs;

    public void Init(int _index, RoomNight _roomNight)
    {
        index = _index;
        roomNight = _roomNight;
        who = roomNight.who;

        // index is both the position in RoomNight's set list and the item id passed to save data,
        // so the two must line up.
        lookChangeSetData = roomNight.listLookChangeSetData[index];

        SetUI();
        SetValue();
    }

    //버튼 상태 설정
    public void SetValue()
    {
        // Order matters: an unbought item is NBUY even if wearItemData equals its index, so only
        // bought items can be DRESS or UNDRESS.
        if (!Singleton<SaveData>.Instance.characterdata[who].IsBuyItemData(index))
            lookChangeState = LookChangeState.NBUY;
        else if (index == Singleton<SaveData>.Instance.characterdata[who].wearItemData)
            lookChangeState = LookChangeState.DRESS;
        else
            lookChangeState = LookChangeState.UNDRESS;
        
        SetButtonState();
    }

    //UI 표시
    private void SetUI()
    {
        LabelName.text = lookChangeSetData.name;

        Sprite _sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle(lookChangeSetData.iconImageName);
        if (_sprite != null)
        {
            Image.sprite2D = _sprite;
        }

        LabelHappyPoint.text = string.Format("+{0}", lookChangeSetData.happyPoint);

        LabelMembershipPoint.text = string.Format("+{0}", lookChangeSetData.membershipPoint);
        LabelPrice.text = lookChangeSetData.price.ToString();
        Image.MakePixelPerfect();
    }

    //버튼 상태에따라 활성화시키기
    private void SetButtonState()
    {
        // Buttons are matched by position: if lookChangeState casts to 2, only ButtonObjs[2] stays
        // active and all others are hidden.
        for (int i = 0; i < ButtonObjs.Length; i++)
        {
            if (i == (int)lookChangeState)
            {
                if (!ButtonObjs[i].activeSelf)
                {
                    ButtonObjs[i].SetActive(true);
                }
            }
            else
            {
                ButtonObjs[i].SetActive(false);
            }
        }
    }

    public void OnClickBtBuy()
    {
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);

        if (lookChangeState == LookChangeState.NBUY)
        {
            // Set id 1 opens the premium pajama popup instead of buying, unless save data says
            // that popup was already seen today.
            if (lookChangeSetData.id == 1 && !Singleton<SaveData>.Instance.IsNViewToday(PopupPremiumType.PAJAMA))
            {
                //프리미엄 보상 팝업
                Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupPremiumPajamaObj, null, null, true);
            }
            else
            {
                BuyItem();
            }
        }
    }

    private void BuyItem()
    {
        if (Singleton<BaseSingleton>.Instance.IsEnoughMoney(lookChangeSetData.price, true))
        {

            LookChangeItem_SendObject _sendObj = new LookChangeItem_SendObject();
            _sendObj.lookChangeSetData = lookChangeSetData;
            _sendObj.who = who;
            // The send object carries the set and the character to the confirmation popup, which
            // answers through CallbackPopupIsBuyItem.
            roomNight.popupManager.OpenPopup(roomNight.popupManager.popupIsBuyLookChangeItem, CallbackPopupIsBuyItem, _sendObj);
        }
    }

    /// <summary>
    /// 구매(확인) 버튼
    /// </summary>
    /// <param name="respond"></param>
    /// <param name="obj"></param>
    private void CallbackPopupIsBuyItem(PopupRespond respond, object obj)
    {
        // Any answer but YES leaves money and save data untouched.
        if (respond == PopupRespond.YES)
        {
            // The item is worn and the list refreshed first, and only then is the price subtracted
            // from the saved money.
            ChangeLookChange();
            Singleton<SaveData>.Instance.money -= lookChangeSetData.price;

            LookChangeItem_SendObject _sendObj = new LookChangeItem_SendObject();
            _sendObj.lookChangeSetData = lookChangeSetData;
            _sendObj.who = who;

            // Sends the character name and outfit name as one retention string, and records the
            // purchase under the outfit name for statistics.
            Day7OfferwallAds.Instance.SendRetention(string.Format("{0}의 {1}", Singleton<Strings>.Instance.BoyNames[(int)who], lookChangeSetData.name));
            Singleton<StatisticsManager>.Instance.BuyClothes(lookChangeSetData.name);

            if (Event_BuyLookChangeItem != null)
                Event_BuyLookChangeItem();

            Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupBuyLookChangeItem, null, _sendObj, true);
        }
    }

    private void CallbackPremiumPajama(PopupRespond respond, object obj)
    {
        BuyItem();
    }

    public void OnClickBtUndress()
    {
        // Undress acts only in DRESS state and Dress only in UNDRESS; both call ChangeLookChange,
        // so ChangeItemData alone decides what wearing or removing means.
        if (lookChangeState == LookChangeState.DRESS)
        {
            ChangeLookChange();
        }

        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
    }

    public void OnClickBtDress()
    {
        if (lookChangeState == LookChangeState.UNDRESS)
        {
            ChangeLookChange();
        }

        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
    }

    private void ChangeLookChange()
    {
        Singleton<SaveData>.Instance.characterdata[who].ChangeItemData(index);

        // Every item's buttons are recomputed, since wearing one outfit also changes the state of
        // the one worn before.
        roomNight.lookChangeItemManager.RefreshItemValue();
        roomNight.characterLookChangeManager.SetOriginFull();

        if (Event_CreateLookChangeParticle != null)
            Event_CreateLookChangeParticle();
    }

    public void BtBuyHoverOver()
    {
        // Previews run only for unbought items, and HoverOut ends a preview under the same
        // condition.
        if (lookChangeState == LookChangeState.NBUY)
        {
            roomNight.characterLookChangeManager.StartPreview(index);
        }
    }


    public void BtBuyHoverOut()
    {
        if (lookChangeState == LookChangeState.NBUY)
        {
            roomNight.characterLookChangeManager.EndPreview();
        }
    }
}
