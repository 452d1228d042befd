/*
 * Drives the phone selection screen by showing the one SelectObjs panel whose index matches
 * selectType. On Start it opens the NAME view if no user name is saved, and LOGIN otherwise. It
 * also underlines the current language. The login button moves on to SELECT, and the name popup's
 * callback refreshes the shown name.
 */
using System.Collections;
using UnityEngine;

public class Select_Phone : MonoBehaviour
{
    public SelectType selectType = SelectType.LOGIN;
    public PopupManager_Select popupManager;
    public GameObject[] SelectObjs;
    public UILabel labelName;
    public GameObject[] underLineObjs;
    public GameObject[] m_UnderLineObjs_Select;

    private void Start()
    {
        Init();
        SetUnderLine();
    }

    private void Init()
    {
        AllViewInActive();
        // With no saved user name, the player is sent to the name entry view before any login.
        if (Singleton<SaveData>.Instance.GetUserName() == null)
        {
            selectType = SelectType.NAME;
        }
        else
        {
            selectType = SelectType.LOGIN;
        }
        ChangeView(selectType);
    }

    private void SetUnderLine()
    {
        int i;
        for (i = 0; i < underLineObjs.Length; ++i)
        {
            underLineObjs[i].SetActive(false);
        }
        for (i = 0; i < underLineObjs.Length; i++)
        {
            m_UnderLineObjs_Select[i].SetActive(false);
        }
        // Languages not listed keep characterNum 0 and share Korean's underline; English maps to
        // 4, so both arrays need at least five entries.
        int characterNum = 0;
        switch (Singleton<BaseSingleton>.Instance.mLang)
        {
            case SystemLanguage.Korean:
                characterNum = 0;
                break;

            case SystemLanguage.ChineseSimplified:
                characterNum = 1;
                break;

            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseTraditional:
                characterNum = 2;
                break;

            case SystemLanguage.Japanese:
                characterNum = 3;
                break;

            case SystemLanguage.English:
                characterNum = 4;
                break;
        }
        underLineObjs[characterNum].SetActive(true);
        m_UnderLineObjs_Select[characterNum].SetActive(true);
    }

    public void ChangeView(SelectType changeType)
    {
        // Hiding every panel first keeps exactly one panel active after the switch.
        AllViewInActive();
        selectType = changeType;
        ActiveView();
    }

    public void ActiveView()
    {
        if (selectType == SelectType.LOGIN && Singleton<SaveData>.Instance.GetUserName() != null)
        {
            // The name is set now and again after the end of the frame by waitNSetName, so the
            // label shows the saved full name once the frame finishes.
            labelName.text = Singleton<SaveData>.Instance.GetUserName().GetFullName();
            StartCoroutine(waitNSetName());
        }
        // The selectType enum value is used directly as an array index, so the panel order in
        // SelectObjs must match the enum order.
        SelectObjs[(int)selectType].SetActive(true);
    }

    IEnumerator waitNSetName()
    {
        yield return new WaitForEndOfFrame();
        labelName.text = Singleton<SaveData>.Instance.GetUserName().GetFullName();
    }

    private void AllViewInActive()
    {
        for (int i = 0; i < SelectObjs.Length; i++)
        {
            if (SelectObjs[i].activeSelf)
                SelectObjs[i].SetActive(false);
        }
    }

    #region ButtonCallback
    public void OnClickBtCard()
    {
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupCardObj);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }

    public void OnClickBtLogin()
    {
        ChangeView(SelectType.SELECT);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }

    public void OnClickBtName()
    {
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupChangeNameObj, CallbackChangeName);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }
    #endregion

    /// <summary>
    /// The respond and data arguments are ignored; the label is always reloaded from saved data,
    /// which assumes a user name exists by then.
    /// </summary>
    private void CallbackChangeName(PopupRespond respond, object data)
    {
        labelName.text = Singleton<SaveData>.Instance.GetUserName().GetFullName();
    }
}
