/*
 * Clicking a character icon opens the selection popup for that character and plays a button sound.
 * The fifth-boy variant checks at Start whether it is unlocked and shows a block overlay if not.
 * While the overlay is active, a click shows a toast instead of opening the popup.
 */
using UnityEngine;

public class IconSelect : MonoBehaviour
{
    public CharacterList who;
    public Select_Phone select_phone;

    public virtual void OnClickIcon()
    {
        select_phone.popupManager.OpenPopup(select_phone.popupManager.popupSelect, null, who);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }
}

public class IconSelect_Boy5 : IconSelect
{
    public GameObject BlockObj;
    public UIButton BtIcon;

    void Start()
    {
        CheckActive();
    }

    void CheckActive()
    {
        SetActive(IsUnlocked());
    }

    //각각 캐릭터의 엔딩 해피가 다 본지 확인하는 변수
    public static bool IsUnlocked()
    {
        // Starts true so a BLACK membership, which skips the loop, counts as unlocked. Otherwise a
        // single CharacterList value from 1 to 4 without a HAPPY ending save makes it false, so
        // three happy endings out of four still returns false.
        bool checker = true;
        if (Singleton<SaveData>.Instance.membershipGrade != MembershipGrade.BLACK)
        {
            for (int ii = 1; ii < 5; ii++)
            {
                if (!Singleton<SaveData>.Instance.characterdata[(CharacterList)ii].IsHasEndingSaveData(EndingType.HAPPY))
                {
                    checker = false;
                }
            }
        }
        return checker;
    }

    public override void OnClickIcon()
    {

        // The overlay's active state is the lock test here, so the result of IsUnlocked read at
        // Start decides clicks; the toast names boy 5 and stays for 3 seconds.
        if (BlockObj.activeSelf)
        {
            string sayingHere = string.Format(Localization.Get("text106"), Singleton<Strings>.Instance.BoyNames[5]);
            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(sayingHere, 3f);
        }
        else
        {
            base.OnClickIcon();
        }
    }

    void SetActive(bool isActive)
    {
        BlockObj.SetActive(!isActive);
    }
}
