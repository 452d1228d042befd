/*
 * Starts the story scene: it unpacks a StorySendDataType from the scene data, stops background
 * music and starts the StoryManager with character, day, story type and ending type. Leaving goes
 * through a warning popup whose tip depends on story progress, and the scene ends only when the
 * player answers YES.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the scene data other scenes store under key_storySendDataType. storyType is COMMON unless
/// set.
/// </summary>
public class StorySendDataType
{
    public CharacterList who;
    public int day;
    public StoryType storyType = StoryType.COMMON;
    public EndingType endingType;
}

public class Story : BCScene
{
    public CharacterList who;
    public int day;

    public StoryType storyType;
    public EndingType endingType;
    public StoryManager storyManager;

	public override void StartWithData (Dictionary<string, object> datas)
    {
        Day7ADLib.Instance.HideADMainIcon ();
		base.StartWithData (datas);

        // When datas is null, who, day and storyType keep the values already on the component, and
        // the ending type passed on stays NONE.
        EndingType endingType = EndingType.NONE;
		if (datas != null)
        {
            // This throws if the key is missing or holds another type.
            StorySendDataType storySendDataType = (StorySendDataType)datas[Singleton<Strings>.Instance.key_storySendDataType];
            who = storySendDataType.who;
            day = storySendDataType.day;
            storyType = storySendDataType.storyType;
            endingType = storySendDataType.endingType;
		}

        Singleton<BaseSingleton>.Instance.StopAudioCategory(SettingSoundType.BGM);

        storyManager.Init(who, day, storyType, endingType);
	}

    public override void EndScene()
    {
        WarnSendData senddata = new WarnSendData();
        senddata.description = Localization.Get("text26");
        // There are three tips. One is for a non-ending story still on its first file with no
        // choice passed, one is for endings, and one is for every other case. Both non-ending tips
        // are formatted with the day.
        if (!storyManager.isNotFirstStoryFile && !storyManager.isPassChoice && storyManager.storyType != StoryType.ENDING)
        {
            senddata.tip = string.Format(Localization.Get("text27"),day);
        }
        else if(storyManager.storyType==StoryType.ENDING)
        {
            senddata.tip = Localization.Get("text28");
        }
        else
        {
            senddata.tip = string.Format(Localization.Get("text29"),day);
        }

        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, 
                                                                 this.CallbackEndScene, senddata);
    }

    /// <summary>
    /// Only YES ends the scene; any other answer keeps the story running.
    /// </summary>
    void CallbackEndScene(PopupRespond respond, object data)
    {
        if (respond == PopupRespond.YES)
        {
            base.EndScene();
        }
    }
}
