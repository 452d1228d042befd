/*
 * Fills in the room screen: the day label shows the current character's day, or day 1 when none is
 * picked. The day or night sprites are chosen by whether the current scene is RoomNight. The two
 * buttons open the like popup and the card popup, each with a button sound.
 */
using UnityEngine;
using System;


public class RoomManager : UnityEngine.MonoBehaviour {
	public UILabel labelDay;
	public UISprite spriteBg;
	public UISprite spriteFt;

	string spriteDayBgName = "p14_img_day1";
	string spriteDayFtName = "p14_img_day2";

	string spriteNightBgName = "p05_img_day01";
	string spriteNightFtName = "p05_img_day01_1";

	public void Start () {
		SetDay();
	}
	
	void SetDay()
	{
		int day = 1;
		// who ME means no character, so the label shows day 1.
		if(Singleton<SaveData>.Instance.who != CharacterList.ME)
			day = Singleton<SaveData>.Instance.characterdata[Singleton<SaveData>.Instance.who].GetSceneData().day;
		labelDay.text = string.Format("{0}DAY", day);

		string bgName = spriteDayBgName;
		string ftName = spriteDayFtName;

		// The current scene name must match a SceneList member exactly, or Enum.Parse throws
		// ArgumentException.
		SceneList curEnum = (SceneList)Enum.Parse(typeof(SceneList), BCSceneManager.Instance.CurrentScene().name);
		if(curEnum != SceneList.RoomNight)
		{

		}
		else
		{
			bgName = spriteNightBgName;
			ftName = spriteNightFtName;
		}

		spriteBg.spriteName = bgName;
		spriteFt.spriteName = ftName;
	}

#region button
	public void OnClickBtLike()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupLikeObj);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}
	
	public void OnClickBtCard()
	{
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupCardObj);
		Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT);
	}
#endregion
}
