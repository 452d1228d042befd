/*
 * Plays a story file line by line for one character and day. Init picks the file, resuming a saved
 * file and line when the save is for the same day, then sets up the UI and shows a line. Each tap
 * calls GetData, which advances storyIdx and applies music, text, sound, choices, actions and
 * background; the speaker is placed after the background fade. Choices and the party and clothes
 * prompts load a branch file named after the current one plus YES or NO. When the lines run out,
 * EndStory records progress once and changes scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryManager : MonoBehaviour {
    
    /// <summary>
    /// Same parameter shape as CallbackArrivalAlarm: show the box button, show the box itself, and
    /// whether to advance a line.
    /// </summary>
    public delegate void CALLBACK(bool isActiveBt, bool isActiveObj = false, bool isNextData = false);

	public Story story;
    public PopupManager_Story popupManager;
	CharacterList who;
	int day;
	public StoryType storyType;
	public EndingType endingType;

    public UILabel LabelDay;
    public UI2DSprite bgImg;
    public Animation bgFIOAni;
    public GameObject dayObj;

    public UILabel LabelWhoEnding;
    public GameObject EndingObj;
    public GameObject TopbarObj;
    public CharacterManager[] characterPos;
    public StoryBoxManager storyboxManager;

    public GameObject storyBoxObj;

    public GameObject itemcutObj;
    public GameObject minicutObj;
    public GameObject datecutObj;
    public GameObject illustObj;

    public ArrivalAlarmManager arrivalAlarm;

    public CameraShake cameraShake;

    public Animator alphaEffect;
    public GameObject alphaEffectObj;

    /// <summary>
    /// Lines of the loaded file. storyIdx is the index GetData reads next, so while a line is on
    /// screen it is storyIdx - 1.
    /// </summary>
    List<StoryData> storyData = new List<StoryData>();
    StoryData currentData = new StoryData();
    int storyIdx = 0;
    /// <summary>
    /// Last music and background actually applied. These values are saved for resume and are the
    /// starting point for FastForward.
    /// </summary>
    string bgm = string.Empty;
    string bgImgName = string.Empty;

    CharacterPos currentChPos = CharacterPos.NONE;
    /// <summary>
    /// Local positions indexed by slot number, in the same order as characterPos.
    /// </summary>
    Vector2[] characterPosValue = { new Vector2(-260,0), new Vector2(-130,0), new Vector2(-18,0)};

    /// <summary>
    /// Makes EndStory run only once, even if several paths reach the end.
    /// </summary>
    bool isEnd = false;
    /// <summary>
    /// When true, the very first background change of a file also plays the cross-fade.
    /// </summary>
    public bool isNotFirstStoryFile = false;
    public bool isPassChoice = false;
    public bool isChargeFile = false;

    public GameObject prefabParentObj;
    public GameObject partyEnterObj;

    /// <summary>
    /// Order matters. InitData loads the file for the day, then SetOldData may replace the file and
    /// index from the save, and only after that does GetData show a line. Prologue and ending
    /// stories never resume.
    /// </summary>
    public void Init(CharacterList _who, int _day, StoryType _storyType, EndingType _endingType)
    {
		who = _who;
		day = _day;
		storyType = _storyType;
		endingType = _endingType;

        InitData();
        if (storyType != StoryType.PROLOGUE && storyType != StoryType.ENDING)
        {
            StoreDialogueDataType tempOldData = Singleton<SaveData>.Instance.characterdata[who].GetCurrentStoredStory();
            // A saved point from a different day is ignored, so the day's file starts at its first
            // line.
            if(tempOldData.day == day)
            {
                SetOldData(tempOldData);
            }
        }
        InitUI();
        GetData();
    }

    /// <summary>
    /// With isNext, the file being left is recorded as met but not finished. This happens before
    /// SetFilePath, because AddListMetDay reads fileName and SetFilePath replaces it. The branch
    /// then loads, its first line is shown and a resume point is saved. Without isNext, the method
    /// only loads and rewinds, and the caller shows the line.
    /// </summary>
    void InitData(bool isNext = false, StoryChoiceType choiceType = StoryChoiceType.CHOICE01)
    {
        if (isNext)
        {
            Singleton<SaveData>.Instance.characterdata[who].AddListMetDay(day, storyType, endingType, fileName, who, false, isChargeFile);
        }

        SetFilePath(choiceType, isNext);
        storyIdx = 0;
        ActiveStoryBox(true);
        if (isNext)
        {
            GetData();
            // By now GetData has moved storyIdx to 1, so the saved index points past the branch's
            // first line.
            SetCurrentStoredStory(StoryChoiceType.CHOICE01);
        }
    }

    /// <summary>
    /// Restores the saved file, next-line index, background, music and charged flag. The background
    /// goes through SetBgImg, so it may cross-fade when the saved index is above 1.
    /// </summary>
    void SetOldData(StoreDialogueDataType _oldData)
    {
        fileName = _oldData.fileName;
        SetFilePath(fileName);
        storyIdx = _oldData.storyIdx;
        SetBgImg(_oldData.bgImg);
        SetBgm(_oldData.bgm);
        isChargeFile = _oldData.isChargeFile;
        isNotFirstStoryFile = true;
    }

    /// <summary>
    /// Hides every slot so that no character from a previous scene shows before the first line
    /// places one. Day 5, for example, shows "5DAY".
    /// </summary>
    void InitUI()
    {
        for (int i = 0; i < characterPos.Length; i++)
        {
            if (characterPos[i].gameObject.activeSelf)
                characterPos[i].gameObject.SetActive(false);
        }
        storyboxManager.Init(who);

        if (endingType == EndingType.NONE)
        {
            string tempStr = string.Format("{0}DAY", day);
            LabelDay.text = tempStr;
            dayObj.SetActive(true);
            TopbarObj.SetActive(true);
            EndingObj.SetActive(false);
        }
        else
        {
            InitEndingUI();
        }
            
    }

    void InitEndingUI()
    {
        dayObj.SetActive(false);
        TopbarObj.SetActive(false);
        EndingObj.SetActive(true);

        string tempStr = string.Empty;
        switch (endingType)
        {
            case EndingType.SAD:
                tempStr = Localization.Get("text268");
                break;

            case EndingType.NORMAL:
                tempStr = Localization.Get("text270");
                break;

            case EndingType.HAPPY:
                tempStr = Localization.Get("text269");
                break;
        }
        // The character's name comes from BoyNames at the character's enum value, followed by the
        // ending word. A localized suffix is appended to the format string itself. An ending type
        // not in the switch leaves the word empty.
        LabelWhoEnding.text = string.Format("{0} {1}" + Localization.Get("text267"), Singleton<Strings>.Instance.BoyNames[(int)who], tempStr);
    }

    public void OnClickStoryBox()
    {
        GetData();
    }

    #region 데이터 불러옴

    /// <summary>
    /// Past the last line, this ends the story instead of showing anything. SetAction runs before
    /// SetBgImg, and SetBgImg starts the coroutine that places the speaker, so the speaker appears
    /// only after any background fade.
    /// </summary>
    public void GetData(bool isSkip = false)
    {
        if (storyIdx >= storyData.Count)
        {
            EndStory();
            return;
        }

        currentData = storyData[storyIdx];
        storyIdx++;

        SetBgm(currentData.bgm);
        SetName();
        SetMent();
        SetEffectSound(currentData.soundFx);
        SetChoice();
        SetAction();
            SetBgImg(currentData.bgImg);

        storyboxManager.ActiveBtSkip(fileName, CheckSkipCondition(false));
    }

    /// <summary>
    /// A NONE or undefined speaker falls back to the story's own character with slot NONE. An
    /// undefined slot is logged and moved to CENTER.
    /// </summary>
    void SetCharacter()
    {
        //초기화도 할 수 있다
        CharacterList tempWho = currentData.who;
        CharacterPos tempChPos = currentData.position;
        if (tempWho == CharacterList.NONE || !System.Enum.IsDefined(typeof(CharacterList), tempWho))
        {
            tempWho = who;
            tempChPos = CharacterPos.NONE;
        }

        if (!System.Enum.IsDefined(typeof(CharacterPos), tempChPos))
        {
            Debug.LogError(string.Format("캐릭터 위치값 틀림!!! 인덱스:{0}, 틀린값:{1}", storyIdx - 1, tempChPos));
            tempChPos = CharacterPos.CENTER;
        }

        if (tempChPos != CharacterPos.NONE)
        {
            // The character is assigned first, so the face change and activation below apply to
            // this line's speaker.
            characterPos[(int)tempChPos].StoryWho(tempWho);                // 사전에 who 캐릭터 정보 넣어줌
        }

        for (int i = 0; i < characterPos.Length; i++)
        {
            if (i == (int)tempChPos)
            {
                if(IsDontHaveAction(currentData.action1,currentData.action2,StoryAction.ALPHA))       // 알파 액션이 들어 오지 않았으면
                {
                    characterPos[i].CharacterAlpha(false);                // 알파 없애줌
                }
                else
                {
                    characterPos[i].CharacterAlpha(true);                // 알파 없애주고 알파 실행 시켜줌
                }

                // 남주~조연 순서가 안 뒤섞이기 때문에 캐릭터는 1~6  
                if (tempWho >= CharacterList.ONE && tempWho <= CharacterList.NARAE)
                {
                				
                    FaceType tempFace = currentData.face;
                    if (tempFace == FaceType.NONE || !System.Enum.IsDefined(typeof(FaceType), tempFace))
                    {
                        Debug.LogError(string.Format("캐릭터 표정 틀림!!! 인덱스:{0}, 틀린값:{1},  캐릭터포지션:{2}", storyIdx - 1, tempFace, tempChPos));
                        tempFace = FaceType.COMMON;
                    }

                    characterPos[i].ChangeFace(tempFace);
                }

                // The slot index also indexes characterPosValue, which holds three positions. A
                // slot beyond those three would throw here.
                characterPos[i].transform.localPosition = characterPosValue[i];
                if (!characterPos[i].gameObject.activeSelf)
                    characterPos[i].gameObject.SetActive(true);
            }
            else
            {
                if (characterPos[i].gameObject.activeSelf)
                    characterPos[i].gameObject.SetActive(false);
            }

            if (characterPos[i].gameObject.activeSelf)
            {
                // currentChPos is the slot that CH_APPEAR, CH_MOVE and ALPHA act on.
                currentChPos = (CharacterPos)i;
            }
        }

        // Appear and move play here, once this line's character stands in its slot.
        SetCharacterAction(currentData.action1);
        SetCharacterAction(currentData.action2);
    }

    /// <summary>
    /// The clip name is the slot's enum name plus a suffix. For example, slot CENTER with CH_APPEAR
    /// plays "CENTER_CH_APPEAR" on that slot's animation. Other actions are ignored here.
    /// </summary>
    void SetCharacterAction(StoryAction action)
    {
        switch (action)
        {
            case StoryAction.CH_APPEAR:
                if (currentChPos == CharacterPos.NONE) return;
                string tempAni_C_A = string.Format("{0}_CH_APPEAR", currentChPos);
                characterPos[(int)currentChPos].ani.Play(tempAni_C_A);
                break;

            case StoryAction.CH_MOVE:
                if (currentChPos == CharacterPos.NONE)
                {
                    Debug.LogError("포지션 값이 안 들어옴");
                    return;
                }
                string tempAni_C_M = string.Format("{0}_CH_MOVE", currentChPos);
                characterPos[(int)currentChPos].ani.Play(tempAni_C_M);
                break;
        }
    }

    void SetName()
    {
        storyboxManager.SetName(currentData.name);
    }

    void SetMent()
    {
        storyboxManager.SetMent(currentData.ment);
    }

    /// <summary>
    /// Null or blank keeps the current music. A non-blank name is played even when it equals the
    /// current one, and is stored trimmed for saving and skipping.
    /// </summary>
    void SetBgm(string _name)
    {
        if (_name == null) return;
        _name = _name.Trim();
        if (_name != string.Empty)
        {
            Singleton<BaseSingleton>.Instance.SoundPlay(_name, SettingSoundType.BGM);
            bgm = _name;
        }
    }

    void SetEffectSound(string _name)
    {
        // Only null skips the sound. Any other value, blank included, is passed to the sound
        // player.
        if (_name == null) return;
        Singleton<BaseSingleton>.Instance.SoundPlay(_name, SettingSoundType.EFFECT);
    }

    void SetBgImg(string _name)
    {
        string tempName = _name;
        float tempWaitTime = 0;
        if (tempName != null)
        {
            tempName = tempName.Trim();
            // A blank name keeps the current background, and reapplying the background already
            // set is skipped.
            if (tempName != string.Empty && bgImgName != tempName)
            {
                bgImgName = tempName;
                // The cross-fade is used only when the line has no FI or FO of its own, and it is
                // skipped on the very first line of the first file. When it plays, the image swap
                // and character placement wait half the clip, for example 0.5 s for a 1 s clip.
                if (IsDontHaveAction(currentData.action1, currentData.action2, StoryAction.FI) && IsDontHaveAction(currentData.action1, currentData.action2, StoryAction.FO))       // 페이드인 페이드 아웃이 없을때만
                {
                    if (storyIdx > 1 || isNotFirstStoryFile)
                    {
                        bgFIOAni.Play();
                        tempWaitTime = bgFIOAni.clip.length / 2;
                    }
                }
                StartCoroutine(WaitSetBg(tempWaitTime, tempName));
            }
        }

        // This runs on every call, with no wait when no fade played, so the speaker is placed even
        // when the background stays the same.
        StartCoroutine(WaitSetCharacter(tempWaitTime));
    }

    /// <summary>
    /// If the bundle has no such image, the old sprite stays, although bgImgName already holds the
    /// new name.
    /// </summary>
    IEnumerator WaitSetBg(float _waitTime, string _bgImg)
    {
        yield return new WaitForSeconds(_waitTime);
        Sprite image = Singleton<BaseSingleton>.Instance.GetImageFromBundle(_bgImg);
        if (image != null)
        {
            bgImg.sprite2D = image;
        }
    }

    IEnumerator WaitSetCharacter(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);
        SetCharacter();
    }

    void SetChoice()
    {
        if (currentData.choice1 != null)    // 다른 건 상관없이 choice1쪽에만 스트링 값이 들어온다면 선택지라는 뜻
        {
            storyboxManager.ShowChoice(currentData.choice1, currentData.choice2, currentData.choice3, currentData.choice1_point, currentData.choice2_point, currentData.choice3_point, currentData);
        }
    }

    /// <summary>
    /// Shaking stops first, then overlays this line does not ask for are closed, and only then do
    /// both actions run. An overlay requested again therefore stays open, and SetCutImage just
    /// refreshes it.
    /// </summary>
    void SetAction()
    {
        InitActionAlways();
        InitActionForType(currentData.action1, currentData.action2);    // 액션 종류앞에 init이 붙은 함수들 실행
        SetActionSeparate(currentData.action1, currentData.action1_detail);
        SetActionSeparate(currentData.action2, currentData.action2_detail);
    }

    void InitActionAlways()
    {
        // Shaking is reset on every line, so a SHAKE lasts at most until the next line.
        if (cameraShake.shake != 0)
            cameraShake.shake = 0;
    }

    void InitActionForType(StoryAction action1, StoryAction action2)
    {
        if (IsDontHaveAction(action1, action2, StoryAction.ITEMCUT))
        {
            InitObj(itemcutObj);
        }
        if (IsDontHaveAction(action1, action2, StoryAction.MINICUT))
        {
            InitObj(minicutObj);
        }
        if (IsDontHaveAction(action1, action2, StoryAction.DATECUT))
        {
            InitObj(datecutObj);
        }
        if (IsDontHaveAction(action1, action2, StoryAction.ILLUSTE))
        {
            InitObj(illustObj);
        }
        // The alpha overlay stays only while this line requests FI, FO, FIO, BLACK or EYETWINKLE.
        if (IsDontHaveAction(action1,action2,StoryAction.FI) && IsDontHaveAction(action1,action2,StoryAction.FO) && IsDontHaveAction(action1,action2,StoryAction.FIO) && IsDontHaveAction(action1,action2,StoryAction.BLACK) && IsDontHaveAction(action1,action2,StoryAction.EYETWINKLE))
        {
            if (alphaEffectObj.activeSelf == true)
                alphaEffectObj.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true when neither action matches. For example, (FI, NONE, FO) gives true and (FI,
    /// NONE, FI) gives false.
    /// </summary>
    bool IsDontHaveAction(StoryAction action1,StoryAction action2, StoryAction _isThisAction)
    {
        bool _result = true;
        if (_isThisAction == action1)
            _result = false;

        if (_isThisAction == action2)
            _result = false;

        return _result;
    }

    void InitObj(GameObject _obj)
    {
        if (_obj.activeSelf)
        {
            _obj.SetActive(false);
        }
    }

    void SetActionSeparate(StoryAction action, string actionDetail)
    {
        // Undefined values are logged and ignored. NONE, and actions not in this switch such as
        // CH_APPEAR, CH_MOVE and CHARGECHOICE, do nothing here.
        if (!System.Enum.IsDefined(typeof(StoryAction), action))
        {
            Debug.LogError("액션 잘못 들어옴 : 액션-" + action + " 인덱스-" + storyIdx);
            return;
        }

        switch (action)
        {
            case StoryAction.NONE:
                break;

            case StoryAction.FI:
                alphaEffectObj.SetActive(true);
                alphaEffect.Play("AlphaEffect_FI");
                break;

            case StoryAction.FO:
                alphaEffectObj.SetActive(true);
                alphaEffect.Play("AlphaEffect_FO");
                break;

            case StoryAction.FIO:
                alphaEffectObj.SetActive(true);
                alphaEffect.Play("AlphaEffect_FIO");
                break;

            case StoryAction.SHAKE:
                float tempShakingTime = 0.6f;
                cameraShake.shake = tempShakingTime;
                break;

            case StoryAction.EYETWINKLE:
                alphaEffectObj.SetActive(true);
                alphaEffect.Play("AlphaEffect_EyeTwinkle");
                break;

			case StoryAction.BLACK:
				alphaEffectObj.SetActive(true);
				alphaEffect.Play("AlphaEffect_Black");
				break;

            case StoryAction.ITEMCUT:
                SetCutImage(itemcutObj, StoryAction.ITEMCUT, actionDetail);
                break;

            case StoryAction.MINICUT:
                SetCutImage(minicutObj, StoryAction.MINICUT, actionDetail);
                break;

            case StoryAction.DATECUT:
                SetCutImage(datecutObj, StoryAction.DATECUT, actionDetail);
                break;

            case StoryAction.ILLUSTE:
                SetCutImage(illustObj, StoryAction.ILLUSTE, actionDetail);
                break;

            case StoryAction.ALPHA:
                if (currentChPos == CharacterPos.NONE) return;
                characterPos[(int)currentChPos].CharacterAlpha(true);
                break;

            case StoryAction.ARRIVAL_ALARM:
                // Hides the box and its button, and CallbackArrivalAlarm decides what follows.
                ActiveStoryBox(false,false);
                arrivalAlarm.SetValue(actionDetail, CallbackArrivalAlarm);
                break;

            case StoryAction.PARTYENTER:
                ActiveStoryBox(false, true);
                // The prefab is parented under prefabParentObj with unit scale and zero position,
                // so it sits on the parent's origin. Its answer picks the YES or NO branch.
                GameObject tempPartyEnterObj = Instantiate(partyEnterObj);

                Transform tempPartyEnterTrans = tempPartyEnterObj.transform;
                tempPartyEnterTrans.parent = prefabParentObj.transform;
                tempPartyEnterTrans.localScale = Vector3.one;
                tempPartyEnterTrans.localPosition = Vector3.zero;

                tempPartyEnterObj.GetComponent<PartyEnterManager>().SetValue(who, CallbackPartyEnter);
                break;

            case StoryAction.CHECKCLOTHES:
                ActiveStoryBox(false, true);
                // Checks the look-change item at index 3 for this character. If it is not bought,
                // a popup offers it; if it is, the YES branch loads one frame later.
                if (!Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, 3))
                {
                    LookChangeItem_SendObject specialItemObject = new LookChangeItem_SendObject();
                    specialItemObject.lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][3];
                    specialItemObject.who = who;
                    
                    Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupIsBuySpecialItemObj, CallbackSpecialItem, specialItemObject);
                }
                else
                {
                    StartCoroutine(WaitNextFile());
                }
                break;
        }
    }

    // The next file loads once this line is done, as it does after the popup's answer.
    IEnumerator WaitNextFile()
    {
        yield return null;
        InitData(true,StoryChoiceType.CHOICE01);
    }

    /// <summary>
    /// YES loads the YES branch and reapplies the character to every slot. Any other answer loads
    /// the NO branch.
    /// </summary>
    void CallbackSpecialItem(PopupRespond respond, object data)
    {
        if (respond == PopupRespond.YES)
        {
            InitData(true,StoryChoiceType.CHOICE01);
            for (int i = 0; i < characterPos.Length; i++)
                characterPos[i].Who(who);
        }
        else
        {
            InitData(true,StoryChoiceType.CHOICE02);
        }
    }

    /// <summary>
    /// Ends the story two seconds after the coroutine starts.
    /// </summary>
    IEnumerator SpecialExitStory()
    {
        yield return new WaitForSeconds(2.0f);
        EndStory();
    }

    void CallbackPartyEnter(PopupRespond respond, object data)
    {
        // Any answer other than YES picks the NO branch.
        StoryChoiceType tempSt = StoryChoiceType.CHOICE02;
        if (respond == PopupRespond.YES)
        {
            tempSt = StoryChoiceType.CHOICE01;
        }

        InitData(true, tempSt);

        for (int i = 0; i < characterPos.Length; i++)
            characterPos[i].Who(who);

        // The box and its button come back after the branch's first line has been shown.
        ActiveStoryBox(true);
    }

    void SetCutImage(GameObject _cutObj, StoryAction _action, string _imageName)
    {
        // Opening a cut keeps the box visible but disables its button.
        if (!_cutObj.activeSelf)
        {
            ActiveStoryBox(false,true);
            _cutObj.SetActive(true);
        }

        CutState tempState = storyIdx < storyData.Count - 1 ? CutState.STORY : CutState.CHOICE;
        CutManager tempCutManager = _cutObj.GetComponent<CutManager>();
        // Calls SetValue only when the image or the state changed, so a repeated cut is not reset.
        if (tempCutManager.currentImageName != _imageName || tempCutManager.cutState != tempState)
        {
            tempCutManager.SetValue(_action,_imageName, tempState);
        }
    }

    #endregion

    #region 이벤트 전달

    /// <summary>
    /// Adds the points to the happy or sad total. If the choice was on the last line, a
    /// CHARGECHOICE action there loads the YES or NO branch, and otherwise the story ends. Earlier
    /// in the file, the next line is shown and the resume point is saved with this choice.
    /// </summary>
    public void ChoiceEnd(int _point, bool isSadPoint, StoryChoiceType choiceType)
    {
        if (!isSadPoint)
        {
            Singleton<SaveData>.Instance.characterdata[who].happyPoint += _point;
        }
        else
        {
            Singleton<SaveData>.Instance.characterdata[who].sadPoint += _point;
        }

        if (storyIdx >= storyData.Count)
        {
            bool isBuyFile = IsExistNextStory();
            if (isBuyFile)
            {
                // Makes the branch's first background change cross-fade as well.
                isNotFirstStoryFile = true;
                InitData(true, choiceType);
            }
            else
            {
                Debug.LogError("과금 관련된 다음 파일이 없음!!");
                EndStory();
            }
        }
        else
        {
            GetData();
            SetCurrentStoredStory(choiceType);
        }

        isPassChoice = true;
    }

    void SetCurrentStoredStory(StoryChoiceType choiceType = StoryChoiceType.CHOICE01)
    {
        Singleton<SaveData>.Instance.characterdata[who].SetCurrentStoredStory(fileName, day, (int)choiceType, storyIdx, bgm, bgImgName);
    }

    /// <summary>
    /// Non-prologue stories record the file as finished, and endings also as watched. The prologue
    /// only sends an event and marks itself watched. The next scene is popped back to if it is
    /// already open, and otherwise replaces the current one.
    /// </summary>
    void EndStory()
    {
        if (isEnd) return;
        isEnd = true;

        if (storyType != StoryType.PROLOGUE)
        {
            if (storyType == StoryType.ENDING)
            {
                Singleton<SaveData>.Instance.characterdata[who].AddIsWatchEnding(endingType.ToString());
            }
            Singleton<SaveData>.Instance.characterdata[who].AddListMetDay(day, storyType, endingType, fileName, who, true, isChargeFile);
        }
        else
        {
			Day7OfferwallAds.Instance.SendFirstTimeExperience("유저이탈체크_프롤로그");
            Singleton<SaveData>.Instance.isWatchedPrologue = true;
        }

        SceneList tempNextScene = GetNextScene_Story();

        BCSceneManager.ACTION tempAction = BCSceneManager.ACTION.ACTION_NONE;
        if (BCSceneManager.Instance.IsContainsScene(tempNextScene.ToString()))
        {
            tempAction = BCSceneManager.ACTION.ACTION_POPFORNAME;
        }
        else
        {
            tempAction = BCSceneManager.ACTION.ACTION_REPLACE;
        }

        BCSceneManager.Instance.Action(tempAction, tempNextScene.ToString());
    }

    /// <summary>
    /// A branch follows only when the line on screen carries CHARGECHOICE in either action.
    /// </summary>
    bool IsExistNextStory()
    {
        bool _result = false;
        if (currentData.action1 == StoryAction.CHARGECHOICE || currentData.action2 == StoryAction.CHARGECHOICE)
        {
            _result = true;
        }
        return _result;
    }

    #endregion

    #region 파일 로드

    /// <summary>
    /// The prologue always loads "prologue". A first load builds the name from character, day and
    /// story type, and a branch appends YES or NO to the current name.
    /// </summary>
    void SetFilePath(StoryChoiceType choiceType = StoryChoiceType.CHOICE01, bool isNext = false)
    {
        string tempFileName = string.Empty;
        if (storyType == StoryType.PROLOGUE)
        {
            tempFileName = "prologue";
        }
        else if(!isNext)
        {
            tempFileName = GetFileName();
        }
        else
        {
            tempFileName = GetNextFileName(choiceType);
        }

        SetFilePath(tempFileName);
    }

    void SetFilePath(string _fileName)
    {
        fileName = _fileName;
        // Any file name containing "YES" sets isChargeFile. Nothing here sets it back to false.
        string tempPath = string.Format("{0}/{1}", Singleton<Strings>.Instance.baseXmlPath, _fileName);
        if (fileName.Contains("YES"))
        {
            isChargeFile = true;
        }
        storyData = XmlParser.Read<StoryData>(tempPath);
    }

    public string fileName;

    string GetFileName()
    {
        // Builds names like "BOY1_0" for introductions, "BOY1_5" for plain days,
        // "BOY1_6YES"/"BOY1_6NO" for party days, "BOY1_15HAPPY" for endings.
        string tempFileName = string.Format("{0}_",who);
        if (storyType == StoryType.INTRODUCE)
        {
            tempFileName = string.Format("{0}{1}", tempFileName, 0);
        }
        else
        {
            tempFileName = string.Format("{0}{1}", tempFileName, day);

            string tempDayType = string.Empty;
            switch (storyType)
            {
                case StoryType.PARTY1:
                    if (Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, BaseSingleton.pajamaIndex))
                    {
                        tempDayType = "YES";
                    }
                    else
                    {
                        tempDayType = "NO";
                    }
                    break;
                // PARTY2 gets "YES" only when wearItemData is 2, and otherwise has no suffix.
                case StoryType.PARTY2:
                    if (Singleton<SaveData>.Instance.characterdata[who].wearItemData == 2)
                    {
                        tempDayType = "YES";
                    }
                    break;
                case StoryType.ENDING:
                    tempDayType = endingType.ToString();
                    break;
                default:
                    tempDayType = string.Empty;
                    break;

            }
            tempFileName = string.Format("{0}{1}", tempFileName, tempDayType);
        }
        return tempFileName;
    }

    /// <summary>
    /// Branch files append to the current name, so a branch of "BOY1_5" is "BOY1_5YES" or "BOY1_5NO";
    /// CHOICE01 maps to YES, anything else to NO.
    /// </summary>
    public string GetNextFileName(StoryChoiceType _choiceType)
    {
        string tempFileName = fileName;
        string choiceSt = "NO";
        if (_choiceType == StoryChoiceType.CHOICE01)
        {
            choiceSt = "YES";
        }
        tempFileName = string.Format("{0}{1}", tempFileName, choiceSt);

        return tempFileName;
    }

    #endregion

    /// <summary>
    /// The default is Choice, with introductions going to RoomNight and endings to Main. An open
    /// Collection scene overrides all of these. Plain days that do not go to Collection also update
    /// the character's scene data.
    /// </summary>
    SceneList GetNextScene_Story()
	{
		SceneList nextScene = SceneList.Choice;
		switch (storyType)
		{
		case StoryType.INTRODUCE:
			nextScene = SceneList.RoomNight;
            Singleton<SaveData>.Instance.characterdata[who].ChangeSceneData(false, true, false, false);
			break;
		
		case StoryType.ENDING:
			nextScene = SceneList.Main;
            break;

		case StoryType.PROLOGUE:
			nextScene = SceneList.Choice;
			break;

		default:
			break;
		}

        if (BCSceneManager.Instance.IsContainsScene(SceneList.Collection.ToString()))
        {
            nextScene = SceneList.Collection;
        }
        else if (storyType != StoryType.ENDING && storyType != StoryType.INTRODUCE && storyType != StoryType.PROLOGUE)
        {
            Singleton<SaveData>.Instance.characterdata[who].ChangeSceneData(true, false, false, false);
        }
		return nextScene;
	}

    #region 앞으로가기 관련

    public void FastForward()
    {
        ActiveStoryBox(false, true);
        string tempStrBgm = bgm;
        string tempStrBg = bgImgName;
        currentData = storyData[storyIdx];
        tempStrBgm = SetValueOfSkip(currentData.bgm,tempStrBgm);
        tempStrBg = SetValueOfSkip(currentData.bgImg, tempStrBg);

        if (CheckSkipCondition())
        {
            do
            {
                storyIdx++;
                currentData = storyData[storyIdx];
                tempStrBgm = SetValueOfSkip(currentData.bgm, tempStrBgm);
                tempStrBg = SetValueOfSkip(currentData.bgImg, tempStrBg);

            }
            while (CheckSkipCondition());
        }
        SetBgm(tempStrBgm);
        SetBgImg(tempStrBg);
        ActiveStoryBox(true, true);
        GetData();
    }

    /// <summary>
    /// Null or blank keeps currentValue, and anything else is returned trimmed.
    /// </summary>
    string SetValueOfSkip(string value, string currentValue)
    {
        string result = currentValue;
        if(value!=null)
        {
            value = value.Trim();
            if(value != string.Empty)
            {
                result = value;
            }
        }
        return result;
    }

    /// <summary>
    /// A line can be skipped when it has no choice, is not one of the last two lines, and has no
    /// PARTYENTER or CHECKCLOTHES action.
    /// </summary>
    bool CheckSkipCondition(bool _isSkiping = true)
    {
        bool _result = true;
        if (currentData.choice1 != null)             // choice 값이 있다는것은 선택지가 있다는 것
        {
            _result = false;
        }
        if (storyIdx >= storyData.Count - 1)                // index는 0부터 시작
        {
            _result = false;
        }
        if (!CheckSkipActionCondition(currentData.action1))
            _result = false;
        if (!CheckSkipActionCondition(currentData.action2))
            _result = false;
        return _result;
    }

    bool CheckSkipActionCondition(StoryAction action)
    {
        bool _result = true;
        if (action == StoryAction.PARTYENTER || action == StoryAction.CHECKCLOTHES)
        {
            _result = false;
        }
        return _result;
    }

    #endregion

    #region 스타이도시뮤즈2에 적용된 메소드

    void CallbackArrivalAlarm(bool isActiveBt, bool isActiveObj = true, bool isNextData = false)
    {
        // When the current line has no text and is one of the last two, the story advances instead
        // of restoring the box.
        if (currentData.ment == null && storyIdx >= storyData.Count - 1)
        {
            GetData();
        }
        else
        {
            ActiveStoryBox(isActiveBt, isActiveObj, isNextData);
        }
    }

    /// <summary>
    /// Showing or hiding the box and enabling its button are separate steps, and isNextData also
    /// advances one line.
    /// </summary>
    public void ActiveStoryBox(bool isActiveBt, bool isActiveObj = true, bool isNextData = false)
    {
        if (storyBoxObj.activeSelf != isActiveObj)
        {
            storyBoxObj.SetActive(isActiveObj);
        }

        storyboxManager.ActiveBtStoryBox(isActiveBt);
        if (isNextData)
        {
            GetData();
        }
    }

    #endregion
}
