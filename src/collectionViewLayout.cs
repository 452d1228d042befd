/*
 * Fills the collection page for one character: SetProfile stops the previous introduction voice,
 * then sets the ending buttons, icon, profile labels, voice id and cut thumbnails. Unlocked cut
 * thumbnails open PopupIllust with the cut's file name, and locked ones show a hint toast. Ending
 * buttons push the Story scene for that ending, and the audio button replays the introduction
 * voice. Unlock state comes from the character's entry in SaveData.characterdata, and each enum
 * value i from 1 up maps to array slot i - 1.
 */
using UnityEngine;
using SA.Common.Pattern;


public class collectionViewLayout : MonoBehaviour {

    public PopupManager_Collection popupManager;
	public CharacterList who;
	public UI2DSprite spriteIcon;
	public UILabel labelName;
	public UILabel labelAge;
	public UILabel labelWork;
	public UILabel labelWorkLength;
	public UILabel labelHashTag;
	public BtCollectionImageLayout[] btCollectionImageLayouts;
	public BtEndingLayout[] btEndingStoryLayouts;

    /// <summary>
    /// Built from who's enum name as {who}_INTRODUCE and shared by StopAudio and OnClickBtAudio.
    /// </summary>
    private string audioId;

    public void SetProfile(CharacterList _who)
    {
        // This must run before who changes, because audioId still names the previous character's
        // voice at this point.
        StopAudio();
        who = _who;
        
        SetBtEnding();

        // A literal 0 is prefixed to the index, so who = 3 loads img_c_03.
        spriteIcon.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/CharacterIcon/img_c_0{0}",(int)who));
        // listProfileData must hold an entry at every character index shown here.
        ProfileData profileData = Singleton<GetXmlData>.Instance.listProfileData[(int)who];
        // Each label puts the localized caption before the value, wrapped in NGUI color tags.
        labelName.text = string.Format("[5585BFFF]{1}[-]  [374E82FF]{0}[-]", profileData.name, Localization.Get("text121"));
        labelAge.text = string.Format("[6499D9FF]{1}[-]  [374E82FF]{0}[-]", profileData.age, Localization.Get("text122"));
        labelWork.text = string.Format("[5585BFFF]{1}[-]  [374E82FF]{0}[-]", profileData.work, Localization.Get("text123"));
        labelWorkLength.text = string.Format("[374E82FF]{1} {0}[-]", profileData.workLength, Localization.Get("text124"));
		labelHashTag.text = profileData.hashTag;

        audioId = string.Format("{0}_INTRODUCE", who);
        SetImage(who);		
    }

    private void OnDisable()
    {
        StopAudio();
    }

    private void StopAudio()
    {
        if(AudioController.IsPlaying(audioId) == true )
        {
            AudioController.Stop(audioId);
        }
    }

    private void SetBtEnding()
    {
        CharacterType characterSaveData = Singleton<SaveData>.Instance.characterdata[who];
        // The loop casts 1 through count − 1 to EndingType and drives button i − 1, so
        // btEndingStoryLayouts needs one entry for each of those values.
        for(int i = 1; i < System.Enum.GetValues(typeof(EndingType)).Length; i++)
        {
            int tempIdx = i - 1;
            bool isActive = characterSaveData.IsHasEndingSaveData((EndingType)i);
            btEndingStoryLayouts[tempIdx].SetActive(isActive);
        }        
    }

    private void SetImage(CharacterList _who)
    {
        CharacterType characterSaveData = Singleton<SaveData>.Instance.characterdata[_who];
        //Cut
        for(int i = 1; i < System.Enum.GetValues(typeof(CutSaveType)).Length; i++)
        {
            int tempIdx = i - 1;            
            string path = GetPathOfImageCut((CutSaveType)i, who, true);
            
            // Missing cut data switches the thumbnail to its _lock variant, marks the button
            // inactive and shows its lock overlay. For example, an unearned SLEEP cut for index 2
            // loads Image/Collection/{who}/p25_sleep_full_2_lock.
            if(characterSaveData.IsHasCutData((CutSaveType)i) == false)
            {
                path = string.Format("{0}_lock", path);
                btCollectionImageLayouts[tempIdx].isActive = false;
                btCollectionImageLayouts[tempIdx].lockObj.SetActive(true);
            }
            else
            {
                btCollectionImageLayouts[tempIdx].isActive = true;
                btCollectionImageLayouts[tempIdx].lockObj.SetActive(false);
            }

            // Resources.Load returns null when no sprite exists at the path, which leaves the
            // button without a normal sprite.
            Sprite image = Resources.Load<Sprite>(path);
            btCollectionImageLayouts[tempIdx].button.normalSprite2D = image;
        }
    }

    /// <summary>
    /// Builds a cut's file name from the character index. Date minis use 2 × index − 1 and the next
    /// number, so index 2 gives ep_datemini_3 and ep_datemini_4, while the other cuts use the index
    /// as is. Icons return a Resources path under Image/Collection/{who} with a p25_ prefix, and
    /// the story variant returns the bare file name.
    /// </summary>
    private string GetPathOfImageCut(CutSaveType _type, CharacterList _who, bool _isIcon)
    {
        string path = string.Empty;
        string fullpath = string.Empty;

        string type = (_isIcon == true) ? "Collection" : "Story";
        
        switch(_type)
        {
            case CutSaveType.DATE1:             path = string.Format("ep_datemini_{0}", (int)_who + ((int)_who - 1));   break;            
            case CutSaveType.DATE2:             path = string.Format("ep_datemini_{0}", (int)_who + ((int)_who - 1) + 1);   break;            
            case CutSaveType.SPECIALDATE:       path = string.Format("ep_datefull_{0}", (int)_who);       break;            
            case CutSaveType.HAPPYENDING:       path = string.Format("ep_endingfull_{0}", (int)_who);     break;

            case CutSaveType.SLEEP:             path = string.Format("sleep_full_{0}", (int)_who);  break;
        }

        if(_isIcon == true)
        {
            path = string.Format("p25_{0}", path);
            fullpath = string.Format("Image/Collection/{0}/{1}", _who, path);
            return fullpath;
        }
        else
        {
            string foldername = string.Empty;
            switch (_type)
            {
                case CutSaveType.DATE1:
                case CutSaveType.DATE2:                
                    foldername = StoryAction.DATECUT.ToString();
                    break;

                case CutSaveType.SPECIALDATE:
                case CutSaveType.HAPPYENDING:
                    foldername = StoryAction.ILLUSTE.ToString();
                    break;

                case CutSaveType.SLEEP:
                    foldername = "SLEEP";
                    break;
            }
            fullpath = string.Format("Image/Story/{0}/{1}",foldername, path);
        }

        

        return path;
    }

    public void OnClickBtImage(BtCollectionImageLayout _btImageLayout)
    {
        if(_btImageLayout.isActive == true)
        {   
            // The bare file name becomes the layer data that PopupIllust uses to load the image
            // from the bundle.
            popupManager.OpenPopup(popupManager.PopupIllust, null, GetPathOfImageCut(_btImageLayout.type, who, false));
        }
        else
        {
            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(GetNGetMessage(_btImageLayout.type), 3f);
        }
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }

    /// <summary>
    /// Picks the localized hint for each cut type and fills it with the character's name strings at
    /// index who. DATE1 and DATE2 share one message, and an unlisted type gives an empty string.
    /// </summary>
    private string GetNGetMessage(CutSaveType _type)
    {
        string result = string.Empty;
        int boyNameIdx = (int)who;

        switch(_type)
        {
            case CutSaveType.DATE1:
            case CutSaveType.DATE2:  
                result = string.Format(Localization.Get("text92"), Singleton<Strings>.Instance.BoyNames[boyNameIdx], Singleton<Strings>.Instance.BoyNamesAndString[boyNameIdx]);
                break;
            case CutSaveType.SPECIALDATE:
                result = string.Format(Localization.Get("text93"), Singleton<Strings>.Instance.BoyNames[boyNameIdx], Singleton<Strings>.Instance.BoyNamesAndString[boyNameIdx]);
                break;
            
            case CutSaveType.SLEEP:
                result = string.Format(Localization.Get("text94"), Singleton<Strings>.Instance.BoyNames[boyNameIdx], Singleton<Strings>.Instance.BoyNamesAndString[boyNameIdx]);
                break;

            case CutSaveType.HAPPYENDING:
                result = string.Format(Localization.Get("text95"), Singleton<Strings>.Instance.BoyNames[boyNameIdx], Singleton<Strings>.Instance.BoyNamesAndString[boyNameIdx]);
                break;
        }

        return result;
    }
    
    public void OnClickBtEndingStory(BtEndingLayout _layout)
    {
        // Story is pushed for day 15 with the button's ending type.
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Story.ToString(), Singleton<BaseSingleton>.Instance.GetStorySendData(this.who, 15, _layout.endingType));
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }

    public void OnClickBtAudio()
    {
        // Stopping first makes the voice restart rather than overlap a copy that is still playing.
        StopAudio();
        Singleton<BaseSingleton>.Instance.SoundPlay(audioId, SettingSoundType.VOICE);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }
}
