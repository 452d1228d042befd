/*
 * Runs the story dialogue box. It shows speaker names and lines with the player's name filled in,
 * lays out up to three choices with points, and reports the picked one to StoryManager.
 * StoryManager supplies the story type, ending type and next file names, while SaveData holds
 * per-character progress, money and the hint-bought flag. ShowChoice must run before
 * OnClickBtChoice or the hint, because it stores currentData and fills indexOfMaxPoints. The skip
 * button appears only for content already seen, and the hint button either reveals the best
 * choices or first offers to buy the note.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryBoxManager : MonoBehaviour
{
    /// <summary>
    /// Init must set this before any member that indexes characterdata.
    /// </summary>
    private CharacterList who;

    public StoryManager storyManager;

    StoryData currentData;

    public UIButton btStoryBox;
    public TweenAlpha AlphaMent;
    public GameObject nameObj;
    public UILabel labelName;
    public UILabel labelMent;

    public GameObject choiceObj;
    public ChoiceLayout[] choiceLayouts;
    public GameObject[] choicePointAniParent;
    public GameObject choicePointPrefab;

    public GameObject btSkip;
    public GameObject btHint;
    
    public GameObject sadDescriptionObj;

    /// <summary>
    /// These cache the seen check for the current file so ActiveBtSkip computes it only once per
    /// file name.
    /// </summary>
    bool isMetForBtSkip;
    string fileNameForBtSkip = string.Empty;
    /// <summary>
    /// These are boxed int indices of the choices with the highest non-negative point. ShowChoice
    /// rebuilds the list and ShowHint reads it.
    /// </summary>
    System.Collections.ArrayList indexOfMaxPoints = new System.Collections.ArrayList();

    public void Init(CharacterList _character)
    {
        who = _character;
    }

    /// <summary>
    /// On the first call for a new file name, the button turns on if the content was already seen,
    /// and isActive is ignored. Later calls for the same file follow isActive, but only when that
    /// file was seen; otherwise the button stays off.
    /// </summary>
    public void ActiveBtSkip(string _fileName, bool isActive)
    {
        bool isOn = false;

        if (fileNameForBtSkip != _fileName)
        {
            isMetForBtSkip = false;
            fileNameForBtSkip = _fileName;

            if (who != CharacterList.ME)
            {
                // For regular story types the seen check uses the file name. A character's
                // prologue matches no branch, so it never gets a skip button.
                if (storyManager.storyType != StoryType.PROLOGUE && storyManager.storyType != StoryType.INTRODUCE && storyManager.storyType!=StoryType.ENDING)
                {
                    if (Singleton<SaveData>.Instance.characterdata[who].IsMetDay(fileNameForBtSkip))
                    {
                        isMetForBtSkip = true;
                        isOn = true;
                    }
                }
                else  if(storyManager.storyType == StoryType.INTRODUCE)
                {
                    if (Singleton<SaveData>.Instance.characterdata[who].isMetIntroduce)
                    {
                        isMetForBtSkip = true;
                        isOn = true;
                    }
                }
                else if (storyManager.storyType == StoryType.ENDING)
                {
                    if (Singleton<SaveData>.Instance.characterdata[who].IsWatchEnding(storyManager.endingType.ToString()))
                    {
                        isMetForBtSkip = true;
                        isOn = true;
                    }
                }
            }
            else
            {
                // For ME, only the prologue can be skipped.
                if (storyManager.storyType == StoryType.PROLOGUE)
                {
                    Debug.LogError("SaveData.Instance.isMetPrologue :" + Singleton<SaveData>.Instance.isMetPrologue);
                    if (Singleton<SaveData>.Instance.isMetPrologue)
                    {
                        isMetForBtSkip = true;
                        isOn = true;
                    }
                }
            }
        }
        else
        {
            if (isMetForBtSkip)
            {
                isOn = isActive;
            }
        }

        // The button is toggled only when its state would change.
        if (btSkip.activeSelf != isOn)
        {
            btSkip.SetActive(isOn);
        }
    }

    public void ActiveBtStoryBox(bool isActive)
    {
        if (btStoryBox.enabled != isActive)
        {
            btStoryBox.enabled = isActive;
        }        
    }

    public void ShowChoice(string choice1, string choice2, string choice3, int choice1_point, int choice2_point, int choice3_point, StoryData _currentData)
    {
        // The story box stays disabled while choices are up, and ChoiceEnd re-enables it.
        ActiveBtStoryBox(false);
        currentData = _currentData;
        bool isChargeChoice = false;
        int price = 0;
        // A paid choice is marked by CHARGECHOICE in action1 or else action2, with its price in
        // the matching detail text. int.Parse throws if that text is not a number.
        if (currentData.action1 == StoryAction.CHARGECHOICE)
        {
           isChargeChoice = true;
            price = int.Parse(currentData.action1_detail);
        }       
        else if (currentData.action2 == StoryAction.CHARGECHOICE)
        {
           isChargeChoice = true;
            price = int.Parse(currentData.action2_detail);
        }            
        
        // Index i of these arrays matches choiceLayouts[i], so at most three layouts can be
        // filled.
        string[] choices = {choice1, choice2, choice3};
        int[] points = {choice1_point, choice2_point, choice3_point};

        int largest = 0;

        if (sadDescriptionObj.activeSelf)
        {
            sadDescriptionObj.SetActive(false);
        }

        indexOfMaxPoints.Clear();//최대점수의 인덱스를 담는 리스트

        // A layout whose choice text is null is hidden and takes no part in the maximum.
        for (int i = 0; i < choiceLayouts.Length; i++)
        {
            if (choices[i] != null)
            {
                choiceLayouts[i].LabelChoice.text = choices[i];                
                // A negative point marks a sad choice: the layout stores its size and the flag,
                // and it is left out of the best-choice list.
                if (points[i] < 0)
                {
                    choiceLayouts[i].isSadPoint = true;
                    points[i] *= -1;
                }
                else
                {
                    choiceLayouts[i].isSadPoint = false;
                    // largest starts at 0, so ties are collected and zero points count too. For
                    // example, points 5, 5, -3 give largest 5, indexOfMaxPoints {0, 1}, and a sad
                    // point of 3 on layout 2. All zeros put every shown index in the list.
                    if (largest < points[i])
                    {                        
                        largest = points[i];
                        indexOfMaxPoints.Clear();
                        indexOfMaxPoints.Add(i);
                    }
                    else if (largest == points[i])
                    {
                        indexOfMaxPoints.Add(i);
                    }                    
                }
                choiceLayouts[i].point = points[i];
                choiceLayouts[i].SetChoiceLayout(false);

                // Only the first layout can be the paid one. Every layout receives the CHOICE01
                // next file name.
                if (i == 0 && isChargeChoice)
                {
                    choiceLayouts[i].ActiveChargeChoice(true, price, Singleton<SaveData>.Instance.characterdata[who], storyManager.GetNextFileName(StoryChoiceType.CHOICE01));
                }
                else
                {
                    choiceLayouts[i].ActiveChargeChoice(false, price, Singleton<SaveData>.Instance.characterdata[who], storyManager.GetNextFileName(StoryChoiceType.CHOICE01));
                }
                // The hint button is hidden for paid choices and party stories. This runs for each
                // shown choice, with the same result every time.
                if (isChargeChoice || storyManager.storyType == StoryType.PARTY1 || storyManager.storyType == StoryType.PARTY2)
                {
                    btHint.SetActive(false);       
                }
                else if (!btHint.activeSelf)
                {
                    btHint.SetActive(true);
                }
            
                if (!choiceLayouts[i].gameObject.activeSelf)
                {
                    choiceLayouts[i].gameObject.SetActive(true);
                }
            }
            else
            {
                choiceLayouts[i].gameObject.SetActive(false);
            }
        }

        choiceObj.SetActive(true);
    }

    public void SetName(string _name)
    {
        // A null name hides the name object and clears the label.
        if (_name != null)
        {
            if(Singleton<SaveData>.Instance.GetUserName()!=null)
            {
                // Placeholders are replaced longest first so "###" is not split by "##" or "#".
                // "###" becomes the full name, and the order of first and second name for "##" and
                // "#" depends on whether the language is English.
                _name = _name.Replace("###", Singleton<SaveData>.Instance.GetUserName().GetFullName());

                if (Singleton<BaseSingleton>.Instance.mLang == SystemLanguage.English)
                {
                    _name = _name.Replace("##", Singleton<SaveData>.Instance.GetUserName().firstName);
                    _name = _name.Replace("#", Singleton<SaveData>.Instance.GetUserName().secondName);
                }
                else
                {
                    _name = _name.Replace("##", Singleton<SaveData>.Instance.GetUserName().secondName);
                    _name = _name.Replace("#", Singleton<SaveData>.Instance.GetUserName().firstName);
                }
            }                        

            if (!nameObj.activeSelf)
            {
                nameObj.SetActive(true);
            }
        }
        else
        {
            if (nameObj.activeSelf)
            {
                nameObj.SetActive(false);
            }
        }
        labelName.text = _name;
    }

    public void SetMent(string _ment)
    {
        if (_ment != null)
        {
            // Unlike SetName, lines always put secondName for "##" and firstName for "#", whatever
            // the language.
            if (Singleton<SaveData>.Instance.GetUserName() != null)
            {
                _ment = _ment.Replace("###", Singleton<SaveData>.Instance.GetUserName().GetFullName());
                _ment = _ment.Replace("##", Singleton<SaveData>.Instance.GetUserName().secondName);
                _ment = _ment.Replace("#", Singleton<SaveData>.Instance.GetUserName().firstName);
            }
        }
        labelMent.text = _ment;
        // The alpha tween restarts from 0 so every new line fades in again.
        AlphaMent.tweenFactor = 0;
        AlphaMent.PlayForward();
    }

    public void OnClickBtHint()
    {
        if (Singleton<SaveData>.Instance.characterdata[who].isBuyHint)
        {
            ShowHint();
        }
        else
        {
            // The character goes in as popup data, where PopupIsBuyNote casts it back to
            // CharacterList.
            storyManager.popupManager.OpenPopup(storyManager.popupManager.PopupIsBuyNoteObj, CallbackIsBuyNote, who);
		}
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
    }

    /// <summary>
    /// This highlights every top-scoring layout and marks sad choices, showing the shared sad
    /// description if any choice is sad.
    /// </summary>
    private void ShowHint()
    {
        for (int i = 0; i < indexOfMaxPoints.Count; i++)
        {
            choiceLayouts[(int)indexOfMaxPoints[i]].SetChoiceLayout(true);
        }

        for (int i = 0; i < choiceLayouts.Length; i++)
        {
            if (choiceLayouts[i].isSadPoint)
            {
                if (!choiceLayouts[i].sadPointObj.activeSelf)
                {
                    choiceLayouts[i].sadPointObj.SetActive(true);
                }

                if (!sadDescriptionObj.activeSelf)
                {
                    sadDescriptionObj.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// After a YES the hint flag is already saved, so calling OnClickBtHint again shows the hint
    /// straight away and plays the button sound a second time.
    /// </summary>
    void CallbackIsBuyNote(PopupRespond respond, object data)
    {
        if (respond == PopupRespond.YES)
        {
            OnClickBtHint();
            Day7OfferwallAds.Instance.SendRetention(string.Format("{0} 해답지", who));
            Singleton<StatisticsManager>.Instance.BuyHint(who);
        }
    }

    public void OnClickBtChoice(ChoiceLayout layout)
    {
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);

        // Only CHOICE01 of a paid choice set costs money, and only while its next file is not yet
        // met. An already-met file or any other choice goes straight to ChoiceEnd.
        if (currentData.action1 == StoryAction.CHARGECHOICE || currentData.action2 == StoryAction.CHARGECHOICE)
        {
            if (layout.choiceType == StoryChoiceType.CHOICE01)
            {
                CharacterType c = Singleton<SaveData>.Instance.characterdata[who];
                if (!c.IsMetDay(storyManager.GetNextFileName(StoryChoiceType.CHOICE01)))
                {
                    // A missing detail leaves the price at 0 after logging an error.
                    int price = 0;

                    if (currentData.action1 == StoryAction.CHARGECHOICE)
                    {
                        if (currentData.action1_detail != null)
                            price = int.Parse(currentData.action1_detail);
                        else
                            Debug.LogError("과금 디테일1 에 값이 안 들어가 있음!!");
                    }
                    else
                    {
                        if (currentData.action2_detail != null)
                            price = int.Parse(currentData.action2_detail);
                        else
                            Debug.LogError("과금 디테일2 에 값이 안 들어가 있음!!");
                    }

                    // If money is short, nothing else happens and the choices stay open.
                    if (Singleton<BaseSingleton>.Instance.IsEnoughMoney(price, true))
                    {
                        // The choice ends before payment is taken, and each paid choice adds 10
                        // membership points.
                        ChoiceEnd(layout);
						Singleton<SaveData>.Instance.money -= price;
						Singleton<SaveData>.Instance.membershipPoint += 10;
                    }
				}
                else
                    ChoiceEnd (layout);
            }
			else
				ChoiceEnd (layout);
		}
		else
		{
			ChoiceEnd(layout);
		}
    }

    void ChoiceEnd(ChoiceLayout layout)
    {
        // A choice worth 0 points gets no point animation.
        if (layout.point != 0)
        {
            CreatePointAni(layout);
        }
        
        choiceObj.SetActive(false);
        ActiveBtStoryBox(true);
        storyManager.ChoiceEnd(layout.point, layout.isSadPoint, layout.choiceType);
    }

    /// <summary>
    /// The parent is picked by the choice type's enum number, so choicePointAniParent must follow
    /// that enum's order.
    /// </summary>
    private void CreatePointAni(ChoiceLayout layout)
    {
        GameObject go = GameObject.Instantiate(choicePointPrefab);
        go.transform.parent = choicePointAniParent[(int)layout.choiceType].transform;
        // Position and scale are reset after parenting so the effect sits at its parent's origin
        // at normal size.
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        go.GetComponent<PointManager>().SetValue(layout.point, layout.isSadPoint);
    }

    /// <summary>
    /// This coroutine keeps the story box disabled while the animation plays, checking once per
    /// frame, then enables it again.
    /// </summary>
    public IEnumerator BtStoryBoxControlForAni(Animation ani)
    {
        ActiveBtStoryBox(false);
        while (ani.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        ActiveBtStoryBox(true);
    }

    public void OnClickBtSkip()
    {
        // The prologue can be skipped only after it was seen and the player confirms in a warning
        // popup. Other story types skip at once.
        if (storyManager.storyType == StoryType.PROLOGUE)
        {
            if (Singleton<SaveData>.Instance.isMetPrologue)
            {
                WarnSendData senddata = new WarnSendData();
                senddata.description = Localization.Get("text30");
                senddata.tip = Localization.Get("text31");

                Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj,
                this.CallbackPopupPrologue, senddata);
            }
        }
        else
        {
            this.StartSkip();
        }

        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
    }

    void CallbackPopupPrologue(PopupRespond respond, object data)
    {
        if (respond == PopupRespond.YES)
        {
            this.StartSkip();
        }
    }

    /// <summary>
    /// Both skip paths hand the fast-forward to StoryManager.
    /// </summary>
    private void StartSkip()
    {
        storyManager.FastForward();
    }

}
