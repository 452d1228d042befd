/*
 * Runs the date invitation scene. Start loads the current character's save data, gets the story
 * type from its scene day, and sets the background, labels and music; the arrival notice appears
 * after one second. Confirming the notice reveals the message. Accepting may switch the character
 * into outfit 3 for a special date, then updates the scene data and moves to the Story scene.
 * Declining opens a warning popup, and on YES it updates the scene data with the opposite flags
 * and moves to the Choice scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoomDate : BCScene
{
    public UI2DSprite spriteBg;
    public GameObject MessageArrivalObj;
    public GameObject MessageObj;
    public Animation ani;

    public CharacterList who;
    public CharacterType characterData;

    public UILabel labelTime;
    public UILabel labelAmPm;
    public UILabel labelDay;
    public UILabel labelMent;

    public UILabel labelName;
    public UILabel labelDescription;
    public UI2DSprite spriteIcon;

    public int day;

    private StoryType storyType;

    private void Start()
    {
        who = Singleton<SaveData>.Instance.who;
        characterData = Singleton<SaveData>.Instance.characterdata[who];
        day = characterData.GetSceneData().day;
        // storyType picks which of the three message variants SetDay shows and whether the special
        // outfit check applies, so it must be set before Init.
        storyType = Singleton<BaseSingleton>.Instance.GetStoryType(day, who);

        //챕터 1,2 밤 배경 이미지 불러오기
        Sprite _sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle("bg_2");
        if (_sprite != null)
        {
            spriteBg.sprite2D = _sprite;
        }

        Init();
        Singleton<BaseSingleton>.Instance.SoundPlay("bgm_room2", SettingSoundType.BGM, false);
        // Invoke finds the method by its name string, so renaming ActiveMessageArrivalObj stops
        // the notice from appearing.
        Invoke("ActiveMessageArrivalObj", 1f);
    }

    private void Init()
    {
        SetActive(MessageArrivalObj, false);
        SetActive(MessageObj, false);

        SetDay();
        ani.Play();
    }

    private void ActiveMessageArrivalObj()
    {
        SetActive(MessageArrivalObj, true);
    }

    public void OnClickBtArrivalOk()
    {
        SetActive(MessageObj, true);
        SetActive(MessageArrivalObj, false);
    }

    /// <summary>
    /// Calls SetActive only when the state differs, so a repeated call with the same value does
    /// nothing.
    /// </summary>
    private void SetActive(GameObject _obj, bool isActive)
    {
        if (_obj.activeSelf != isActive)
        {
            _obj.SetActive(isActive);
        }
    }

    public void OnClickMessageBtYes()
    {
        //해당 데이트에 특별 옷이 있다면, 유저의 선호 옷을 변경시켜준다.
        CheckSetClothes_SpecialDate();

        // The four flags are exactly the opposite of those in DateSkip; their meaning is decided
        // by ChangeSceneData.
        characterData.ChangeSceneData(false, true, true, true);
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Story.ToString(), 
            Singleton<BaseSingleton>.Instance.GetStorySendData(who, day, EndingType.NONE));
    }

    //스페셜 데이트라면,해당 의상을 자동으로 입혀준다.
    private void CheckSetClothes_SpecialDate()
    {
        // All three must hold: a special date, outfit 3 already bought, and outfit 3 not already
        // worn; otherwise nothing changes and no toast appears.
        if (storyType == StoryType.SPECIALDATE && Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, 3) && characterData.wearItemData != 3)
        {
            // Sets the field directly instead of calling ChangeItemData, as the outfit list does.
            characterData.wearItemData = 3;

            OpenPopupSpecialClothes();
        }
    }

    private void OpenPopupSpecialClothes()
    {
        // The dictionary is keyed by character, then by outfit id; the name of outfit 3 fills the
        // five-second toast.
        LookChangeSetData data = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][3];
        string ment = string.Format(Localization.Get("text32"), data.name);

        Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(ment,5f);
    }

    public void OnClickMessageBtNo()
    {
        WarnSendData send = new WarnSendData();
        send.description = Localization.Get("text18");
        send.tip = Localization.Get("text19");
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, CallBackPopupMessageSkip, send);
    }

    private void CallBackPopupMessageSkip(PopupRespond respond, object data)
    {
        if (respond == PopupRespond.YES)
        {
            DateSkip();
        }
    }

    private void DateSkip()
    {
        characterData.ChangeSceneData(true, false, false, false);

        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Choice.ToString());
    }

    private void SetDay()
    {
        // listDateMessage is indexed by the character's enum value, so its order must follow
        // CharacterList.
        DateMessage _dateMessage = Singleton<GetXmlData>.Instance.listDateMessage[(int)who];
        string time = string.Empty, AmPm = string.Empty, day = string.Empty, ment = string.Empty;
        // Any story type other than the three date kinds leaves all four strings empty, which
        // blanks the labels.
        switch (storyType)
        {
            case StoryType.DATE1:
                time = _dateMessage.time1;
                AmPm = _dateMessage.AmPm1;
                // text282 is filled with month, day and weekday as arguments 0 to 2.
                day = string.Format(Localization.Get("text282"),_dateMessage.month1, _dateMessage.day1, _dateMessage.dayOfWeek1);
                ment = _dateMessage.ment1;
                break;
            case StoryType.DATE2:
                time = _dateMessage.time2;
                AmPm = _dateMessage.AmPm2;
                day = string.Format(Localization.Get("text282"), _dateMessage.month2, _dateMessage.day2, _dateMessage.dayOfWeek2);
                ment = _dateMessage.ment2;
                break;
            case StoryType.SPECIALDATE:
                time = _dateMessage.time3;
                AmPm = _dateMessage.AmPm3;
                day = string.Format(Localization.Get("text282"), _dateMessage.month3, _dateMessage.day3, _dateMessage.dayOfWeek3);
                ment = _dateMessage.ment3;
                break;
        }
        labelTime.text = time;
        labelAmPm.text = AmPm;
        labelDay.text = day;
        labelMent.text = ment;
        labelDescription.text = string.Format(Localization.Get("text141"), Singleton<Strings>.Instance.BoyNames[(int)who], Singleton<Strings>.Instance.BoyNamesAndString[(int)who]);
        labelName.text = Singleton<Strings>.Instance.BoyNames[(int)who];

        // The path appends the enum value to "img_c_0": value 2 gives img_c_02.
        spriteIcon.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/CharacterIcon/img_c_0{0}", (int)who));
    }
}
