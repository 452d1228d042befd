/*
 * Shows the ending-selection screen for the current character. Buttons appear only for endings
 * that character has already achieved. Choosing one opens a confirmation popup with the ending's
 * name. On YES, a day-15 ending entry is added to the character's data and the scene is replaced
 * with Story for that ending type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelEnding : BCScene {
	public CharacterType data;

	public BtEndingLayout[] btEndingLayouts;
	#region UI
	public UI2DSprite spriteBg;
	#endregion

	public const string endingSendData = "endingSendData";

	BtEndingLayout selectEndingLayout;

	// Use this for initialization
	EndingSendObj endingSendObj = new EndingSendObj();
	void Start () {
		data = Singleton<SaveData>.Instance.characterdata[Singleton<SaveData>.Instance.who];
		endingSendObj.characterData = data;

		Sprite bgSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle("bg_3"); 	if(bgSprite != null)	{ spriteBg.sprite2D = bgSprite; }

		SetState();
	}

	void SetState()
	{
		//초기화
		for(int i=0; i<btEndingLayouts.Length; i++)
		{
			btEndingLayouts[i].SetActive(false);
		}

		List<EndingType> achievedEndingTypes = Singleton<BaseSingleton>.Instance.GetAchievedEndingTypes(data.who);
		Debug.Log("달성한 엔딩 : " + achievedEndingTypes);
		for(int i=0; i<achievedEndingTypes.Count; i++)
		{
			EndingType type = achievedEndingTypes[i];
			// An ending type with value N shows the button at index N - 1, so btEndingLayouts must
			// be ordered by enum value starting at 1. A value of 0 would give index -1 and throw.
			BtEndingLayout layout = btEndingLayouts[(int)type - 1];

			layout.SetActive(true);
		}
	}

	public void OnClickBtEnding(BtEndingLayout layout)
	{
		// Kept in a field because the warning popup's callback gets only the popup data, not the
		// layout.
		selectEndingLayout = layout;

		WarnSendData warnSendData = new WarnSendData();
		warnSendData.description = string.Format(Localization.Get("text24"), GetEndingName(layout));
		warnSendData.tip = Localization.Get("text25");

		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, CallbackSelectEnding, warnSendData);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}

	string GetEndingName(BtEndingLayout layout)
	{
		string title = string.Empty;

		switch(layout.endingType)
		{
		case EndingType.SAD:
			title = Localization.Get("text268");
			break;
			
		case EndingType.HAPPY:
			title = Localization.Get("text269");
			break;
			
		case EndingType.NORMAL:
			title = Localization.Get("text270");
			break;
		// Ending types without a title give an empty name in the confirmation text.
		default:
			title = string.Empty;
			break;
		}

		return title;
	}

	void CallbackSelectEnding(PopupRespond respond, object _data)
	{
		if(respond == PopupRespond.YES)
		{
			var endStoryType = selectEndingLayout.endingType;
			Dictionary<string, object> sendData = Singleton<BaseSingleton>.Instance.GetStorySendData(data.who, data.GetSceneData().day, endStoryType);
			// The entry is recorded for day 15 as an ENDING story, with the chosen ending type and
			// its file name.
			data.AddListMetDay_WO_CheckMid(15, StoryType.ENDING, selectEndingLayout.endingType, GetEndingFileName(selectEndingLayout.endingType), Singleton<SaveData>.Instance.who, true, false);
			BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Story.ToString(), sendData);
		}
	}
	string GetEndingFileName(EndingType _type)
	{
		var fileName = string.Empty;
		// For example, a character with value 2 and the HAPPY ending gives "BOY2_15HAPPY", because
		// the enum is formatted by its name.
		fileName = string.Format("BOY{0}_15{1}",(int)Singleton<SaveData>.Instance.who, _type);
		return fileName;
	}
}
