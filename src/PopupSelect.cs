/*
 * Shows one candidate character on a layer, with portrait, introduction line and voice button, and
 * moves into that character's next scene once it is chosen. StartLayer reads the character from
 * the layer data. Choosing a different character from the one already saved first needs a
 * confirmation popup. SelectOK then saves the choice, asks GetNextScene where to go, and updates
 * the character's scene flags. It pops back to that scene if it is already on the stack, or
 * replaces the current scene with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopupManager_Select : PopupManager
{

	public GameObject popupSelect;
}

public class PopupSelect : BCLayer {
	#region declare
	public CharacterManager characterManager;
	public CharacterList who;
	public UILabel labelDialogue;
	public string audioId;
	#endregion

	#region UI
	public UI2DSprite spriteBg;
	#endregion

	void Start()
	{
		Sprite bgSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle("p08_bg"); 	if(bgSprite != null)	{ spriteBg.sprite2D = bgSprite; }
	}
	
	#region event
    public override void StartLayer()
    {
	 	base.StartLayer();

 		// The layer data must be a boxed CharacterList, or this cast throws InvalidCastException.
 		who = (CharacterList)data;
		
		//액자 이미지 세팅
		characterManager.Who(who);
                
        //대사 세팅
        labelDialogue.text = Singleton<GetXmlData>.Instance.listSelectDialogue[(int)who].message;
        
		//보이스 아이디 결정
		audioId = who.ToString() + "_" + "INTRODUCE";
    }
    #endregion

	void OnDisable()
	{
		// Any voice still playing stops when the layer is disabled.
		if(AudioController.IsPlaying(audioId))	AudioController.Stop(audioId);
	}

    #region callback
	
	public void OnClickSelect() {
		CheckChangeWho();
	}

	void CheckChangeWho()
	{
		// No warning appears when nothing has been chosen yet (NONE) or when the same character is
		// chosen again.
		if(Singleton<SaveData>.Instance.who != CharacterList.NONE && Singleton<SaveData>.Instance.who != who)
		{
			WarnSendData warnSendData = new WarnSendData();
			warnSendData.description = Localization.Get("text22");
			warnSendData.tip = Localization.Get("text23");
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, CallbackChangeWho, warnSendData);
		}
		else
		{
			SelectOK();
		}
	}

	void CallbackChangeWho(PopupRespond respond, object data)
	{
		if(respond == PopupRespond.YES)
		{
			SelectOK();
		}
	}

	void SelectOK()
	{
		// The choice is saved before anything else, so the scene flags and the next scene both
		// belong to the newly chosen character.
		Singleton<SaveData>.Instance.who = who;
		
		string sceneType = string.Empty;
		SceneList nextScene = GetNextScene();
		
		sceneType = nextScene.ToString();
		
		Dictionary<string, object> dic = new Dictionary<string, object>();
		// Only Story gets send data: the character's current day, with no ending. The other scenes
		// get an empty dictionary.
		if(sceneType == SceneList.Story.ToString())
		{
			dic = Singleton<BaseSingleton>.Instance.GetStorySendData(who,Singleton<SaveData>.Instance.characterdata[who].GetSceneData().day, EndingType.NONE );
			Singleton<SaveData>.Instance.characterdata[who].ChangeSceneData(false, false, false, true);
		}
		else
		{
			Singleton<SaveData>.Instance.characterdata[who].ChangeSceneData(false, true, false, false);
		}
		
		// Popping back to a scene already on the stack keeps the stack from holding two copies of
		// it.
		if(BCSceneManager.Instance.IsContainsScene(sceneType))
		{
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, sceneType, dic);
		}
		else
		{
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, sceneType, dic);
		}
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}

	SceneList GetNextScene()
	{
		// RoomNight is the fallback when none of the checks below pick another scene.
		SceneList tempSceneType = SceneList.RoomNight;
		SceneData tempScene = Singleton<SaveData>.Instance.characterdata[who].GetSceneData();
		StoryType tempStoryType = Singleton<BaseSingleton>.Instance.GetStoryType(tempScene.day, who);
		
		// A character not yet introduced goes to Story, but the isDoSleep switch below can still
		// replace that choice.
		if(!Singleton<SaveData>.Instance.characterdata[who].isIntroduce)
		{
			tempSceneType = SceneList.Story;
		}
		if(tempScene != null)
		{
			// After sleeping, the story type of the current day picks the room. For example, DATE1
			// gives RoomDate and PARTY2 gives RoomParty. A story type the switch does not list
			// keeps the value set earlier.
			if(tempScene.isDoSleep)
			{
				switch(tempStoryType)
				{
				case StoryType.COMMON:
					tempSceneType = SceneList.RoomNight;
					break;
				case StoryType.DATE1:
				case StoryType.DATE2:
				case StoryType.SPECIALDATE:
					tempSceneType = SceneList.RoomDate;
					break;
				case StoryType.PARTY1:
				case StoryType.PARTY2:
					tempSceneType = SceneList.RoomParty;
					break;
				case StoryType.ENDING:
					tempSceneType = SceneList.SelEnding;
					break;
				}
			}
			// When the story has been entered, any result other than RoomNight becomes Story. For
			// example, isDoSleep with DATE2 and isDoEnterStory gives Story, but COMMON stays
			// RoomNight.
			if(tempScene.isDoEnterStory && tempSceneType != SceneList.RoomNight)
			{
				tempSceneType = SceneList.Story;
			}
		}
		
		return tempSceneType;
	}
	#endregion

	/// <summary>
	/// The voice is stopped first so that a second tap restarts it instead of overlapping it.
	/// </summary>
	public void OnClickBtVoice()
	{
		if(AudioController.IsPlaying(audioId))	AudioController.Stop(audioId);
		Singleton<BaseSingleton>.Instance.SoundPlay(audioId, SettingSoundType.VOICE);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}
}
