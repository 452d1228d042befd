/*
 * Drives one purchasable voice item, a book or a song, for a character. SetValue builds the audio
 * id, attaches the audio item, fills labels from the XML audio data and derives the owned or
 * blocked state from save data. ChangeItemState is the single switch point: it sets the state
 * panels and play button, then ControlAudio starts or stops the music and keeps the stop position
 * in startTime, so a later PLAY resumes there. Blocked items can be previewed after a video ad
 * through Base.StartVoicePreview, and buying unlocks the item and re-derives its state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemData : MonoBehaviour
{
    private Voice voice;
    private CharacterList who;
    public int index;
    public ItemType itemType = ItemType.BOOK;

    public ItemState itemState;

    public UIButton btPlay;
    private const string btPlayImageName_Play = "p11_2_btn_play";
    private const string btPlayImageName_Stop = "p11_2_btn_stop";

    public AudioObject audioObject;

    AudioData audioData;

    string audioId;

    private string title;

    /// <summary>
    /// Seconds a preview runs before EndPreview is invoked; with 23, a preview started at 0 is
    /// stopped at 23 s unless the item was unlocked in the meantime.
    /// </summary>
    private const float previewPlayTime = 23.0f;


    public UILabel labelMembershipPoint;
    public UILabel labelPrice;

    public Item_None itme_None;
    public Item_Play item_Play;

    private float mPlayTime;
    public float playTime
    {
        get
        {
            // Reads the first sub-item's clip length on every get, so a value given to the setter
            // is overwritten; e.g. a 95.7 s clip returns 95.
            mPlayTime = AudioController.GetAudioItem(audioId).subItems[0].Clip.length;
            return Mathf.Floor(mPlayTime);
        }
        set
        {
            mPlayTime = value;
        }
    }

    private bool mIsReplay;
    public bool isRePlay
    {
        get
        {
            return mIsReplay;
        }
        set
        {
            // Only a real change touches the shared audio item, switching it between looping the
            // sub-item and not looping.
            if (mIsReplay != value)
            {
                mIsReplay = value;

                if (mIsReplay)
                {
                    AudioController.GetAudioItem(audioId).Loop = AudioItem.LoopMode.LoopSubitem;
                }
                else
                {
                    AudioController.GetAudioItem(audioId).Loop = AudioItem.LoopMode.DoNotLoop;
                }

                Debug.Log(AudioController.GetAudioItem(audioId).Loop);
            }
        }
    }

    private float mCurrentTime;
    public float currentTime
    {
        get
        {
            // Without an audio object the time is 0; when another id is the current music, the
            // last cached value is returned instead of that track's time.
            if (audioObject == null)
            {
                mCurrentTime = 0;
            }
            else if (AudioController.GetCurrentMusic() != null && AudioController.GetCurrentMusic().audioID == audioId)
            {
                mCurrentTime = (float)audioObject.audioTime;
            }

            return Mathf.Floor(mCurrentTime);
        }
        set
        {
            Debug.LogError("오디오 플레이시간 바꿔줌 : " + mCurrentTime);

            mCurrentTime = value;
            // Seeks the playing object, so audioObject must already be set, as ControlAudio does
            // just before it assigns this.
            audioObject.audioTime = mCurrentTime;
        }
    }

    private float mStartTime;
    public float startTime
    {
        get
        {
            // 처음일 때. 시작 타임은 0으로 (처음부터)
            if (audioObject == null)
            {
                mStartTime = 0;
            }

            // While an audio object exists this is the position saved by ControlAudio at the last
            // stop, floored, so a stop at 12.8 s resumes at 12 s.
            return Mathf.Floor(mStartTime);
        }
        set
        {
            mStartTime = value;
        }
    }

    private void OnEnable()
    {
        // Subscribes only while enabled, so every active item hears the preview event and
        // ControlAudioPreview filters it by id.
        Base.StartVoicePreview += ControlAudioPreview;
    }
    private void OnDisable()
    {
        Base.StartVoicePreview -= ControlAudioPreview;
    }


    public UIButton BtPreview;
    public void SetValue(CharacterList _who, ItemType _itemType, int _index, Voice _voice)
    {
        who = _who;
        itemType = _itemType;
        index = _index;
        voice = _voice;

        // Id is who, type name and 1-based index, e.g. index 0 of BOOK ends in "_BOOK_1".
        audioId = string.Format("{0}_{1}_{2}", who, itemType, index + 1);


        Debug.Log("DV_WATCHING_CODE: " + audioId);
        // Attaches the audio item before any GetAudioItem lookup, since playTime below reads its
        // clip.
        Singleton<BaseSingleton>.Instance.ControlAttachAudioItem(audioId, SettingSoundType.VOICE.ToString(), true);

        playTime = AudioController.GetAudioItem(audioId).subItems[0].Clip.length;


        // 이 시점에 링크.
        audioData = Singleton<GetXmlData>.Instance.listAudioData[(int)itemType - 1][index];

        // The audio data list is picked by the enum value minus one, then by index.
        title = audioData.name;
        labelMembershipPoint.text = string.Format("멤버십포인트 +{0}", audioData.membershipPoint);
        labelPrice.text = audioData.price.ToString();

        // Must run after audioId is set, because ChangeItemState ends in ControlAudio.
        GetItemState();

        itme_None.SetValue(title, playTime);
        item_Play.SetValue(title, playTime);
    }

    void GetItemState()
    {
        // Owned means the index is in the character's book list, or for any other type its song
        // list; owned items start in NONE, others in BLOCK.
        if (itemType == ItemType.BOOK)
        {
            // 유저에게 책 아이템 이 있는지 여부 검사.
            if (Singleton<SaveData>.Instance.characterdata[who].listBook.Contains(index) == true)
            {
                itemState = ItemState.NONE;
            }
            else
            {
                itemState = ItemState.BLOCK;
            }
        }
        else
        {
            // 유저에게 song 아이템 이 있는지 여부 검사
            if (Singleton<SaveData>.Instance.characterdata[who].listSong.Contains(index) == true)
            {
                itemState = ItemState.NONE;
            }
            else
            {
                itemState = ItemState.BLOCK;
            }
        }


        ChangeItemState(itemState);
    }

    public GameObject[] stateObj;
    public void ChangeItemState(ItemState _itemState)
    {
        itemState = _itemState;

        // 1. 초기화.
        for (int i = 0; i < stateObj.Length; i++)
        {
            // Hides every state panel first, so only the ones for the new state end up visible.
            if (stateObj[i].activeSelf == true)
            {
                stateObj[i].SetActive(false);
            }
        }

        // 2. 아이템의 상태에 따라 오브젝트를 켜줌
        switch (itemState)
        {
            case ItemState.NONE:
            {
                stateObj[0].SetActive(true); // 상태값 넣어주기.
                btPlay.isEnabled = true;

            }
            break;

            case ItemState.PLAY:
            case ItemState.NPLAY:
            {
                // PLAY and NPLAY share panel 1.
                stateObj[1].SetActive(true);

                btPlay.isEnabled = true;
            }
            break;

            case ItemState.BLOCK:
            {
                // BLOCK shows panel 0 with panel 2 on top and disables the play button.
                stateObj[0].SetActive(true);
                stateObj[2].SetActive(true);

                btPlay.isEnabled = false;
            }
            break;
        }

        // Audio follows every state change, including the first one from GetItemState; NONE and
        // NPLAY stop any audio, BLOCK leaves audio untouched.
        ControlAudio(itemState);
    }



    private void ControlAudio(ItemState _itemState)
    {

        switch (_itemState)
        {
            case ItemState.PLAY:
            {
                // Plays from startTime, which is 0 before the first play and otherwise the
                // position saved at the last stop.
                audioObject = AudioController.PlayMusic(audioId, 1.0f, 0.0f, startTime);


                Singleton<DV_VoiceSubTitle>.Instance.PlaySubtitle(audioId, audioObject);

                // Seeks the new object to that same start point.
                currentTime = startTime;


                btPlay.normalSprite = ItemData.btPlayImageName_Stop;
            }
            break;

            case ItemState.NONE:
            case ItemState.NPLAY:
            {
                // 있을 수도, 없을 수도 있다.
                if (audioObject != null)
                {
                    // Saves the position before stopping so the next PLAY resumes there; e.g.
                    // pausing at 40.6 s makes the next play start at 40.
                    startTime = (float)audioObject.audioTime;
                    Debug.LogError("오디오 타임 넣어주고 있다 : " + startTime);

                    AudioController.Stop(audioId);
                }

                btPlay.normalSprite = ItemData.btPlayImageName_Play;
                Singleton<DV_VoiceSubTitle>.Instance.StopSubTitle();
            }
            break;
        }
    }


    public void OnClickBtPlay()
    {

        // PLAY pauses to NPLAY and turns subtitles off; NONE or NPLAY starts playing; BLOCK only
        // plays the click sound.
        switch (itemState)
        {
            case ItemState.PLAY:
            {
                ChangeItemState(ItemState.NPLAY);
                Singleton<DV_VoiceSubTitle>.Instance.OffSubTitle();
            }
            break;

            case ItemState.NPLAY:
            case ItemState.NONE:
            {
                ChangeItemState(ItemState.PLAY);
            }
            break;
        }

        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }



    // 음성판별할 때 쓴다.
    public bool isPlaying()
    {
        return AudioController.IsPlaying(audioId);
    }



    public void OnClickBtPreview()
    {
        // Asks before showing a video ad; the answer arrives in CallbackIsWatchVideo.
        voice.popupManager.OpenPopup(voice.popupManager.popupIsWatchVideoObj, CallbackIsWatchVideo, audioData.name);

        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }



    private void CallbackIsWatchVideo(PopupRespond respond, System.Object obj)
    {
        if (respond == PopupRespond.YES)
        {
            // Stores this item's id in the shared singleton so that, on Base.StartVoicePreview,
            // only the item with this id plays.
            Singleton<BaseSingleton>.Instance.audioIdForPreview = audioId;
            Singleton<BaseSingleton>.Instance.videoType = VideoType.VOICEPREVIEW;

            Singleton<Day7VideoAdManager>.Instance.ShowVideoAd();
        }
    }



    private void ControlAudioPreview()
    {
        Debug.LogError("미리듣기 들어옴 ");

        // Every enabled item receives the event; all but the one whose id was stored return here.
        if (Singleton<BaseSingleton>.Instance.audioIdForPreview != audioId)
        {
            return;
        }

        Debug.LogError("미리듣기 시작 " + audioId);
        // A preview always starts at 0, independent of startTime.
        audioObject = AudioController.PlayMusic(audioId, 1.0f, 0.0f, 0);


        Singleton<DV_VoiceSubTitle>.Instance.PlaySubtitle(audioId, audioObject);

        BtPreview.isEnabled = false;

        // Schedules the end by method name after previewPlayTime seconds.
        Invoke("EndPreview", previewPlayTime);
    }


    private void EndPreview()
    {

        // Stops only if the item is still blocked; if it was bought during the preview, playback
        // goes on.
        if (itemState == ItemState.BLOCK)
        {
            BtPreview.isEnabled = true;
            AudioController.Stop(audioId);

            Singleton<DV_VoiceSubTitle>.Instance.OffSubTitle();
        }

    }



    public void OnClickBtBuy()
    {


        // Price is read again from the XML list, with the same indexing as SetValue.
        long price = Singleton<GetXmlData>.Instance.listAudioData[(int)itemType - 1][index].price;




        // The buy popup opens only when IsEnoughMoney approves the price.
        if (Singleton<BaseSingleton>.Instance.IsEnoughMoney(price, true) == true)
        {
            VoiceItem_SendObject sendObj = new VoiceItem_SendObject();

            sendObj.audioData = audioData;
            sendObj.who = who;


            voice.popupManager.OpenPopup(voice.popupManager.popupIsBuyAudioItemObj, CallbackBuyAudioItem, sendObj);
        }

        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
    }
    private void CallbackBuyAudioItem(PopupRespond respond, System.Object obj)
    {
        if (respond == PopupRespond.YES)
        {
            // 포인터를 넘겨줌.
            List<int> listIndex = new List<int>();
            if (itemType == ItemType.BOOK)
            {
                // Picks the character's owned list for the type.
                listIndex = Singleton<SaveData>.Instance.characterdata[who].listBook;
            }
            else if (itemType == ItemType.SONG)
            {
                listIndex = Singleton<SaveData>.Instance.characterdata[who].listSong;
            }


            // 이거 후에 화자정보 저장해주고.오퍼월광고 체크 해 줌.
            if (listIndex != null)
            {
                // Records ownership, then deducts the price and adds 5 membership points;
                // GetItemState then finds the index and moves the item from BLOCK to NONE, which
                // stops any preview audio.
                Singleton<SaveData>.Instance.characterdata[who].AddListAudioData(itemType, index);


                // 구매하는 부분 
                Singleton<SaveData>.Instance.money -= audioData.price;

                // 멤버십포인트 증가.
                Singleton<SaveData>.Instance.membershipPoint += 5;

                GetItemState();


                string tempString = itemType == ItemType.BOOK ? "책" : "노래";

                // Reports the purchase with the character, a type word and the item name.
                Day7OfferwallAds.Instance.SendRetention(String.Format("{0}의 {1} {2}", who, tempString, audioData.name));                
            }
        }
    }

}
