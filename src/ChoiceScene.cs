/*
 * Sets up the choice screen when it starts: it hides the ad icon and loads the picked character's
 * data, if one has been picked. It then chooses the background and day label from whether a user
 * name exists, and starts the character BGM. For a picked character it checks that character's
 * current day to open the review popup (days 2 and 7) or the like popup (days 6 and 13). EndScene
 * pops back to the Main scene.
 */
using UnityEngine;

public class ChoiceScene : BCScene {

	//my room icons
	public GameObject myRoomObj;
	public UI2DSprite bgImg;

	public UILabel labelDay;
	public CharacterType characterData;

	string bgName_First = "p08_bg";
	string bgName_MyRoom = "bg_2";

	// Use this for initialization
	void Start () {
		Day7ADLib.Instance.HideADMainIcon();
		// who ME means no character has been picked yet, so characterData stays null and
		// the day checks are skipped.
		if(Singleton<SaveData>.Instance.who != CharacterList.ME)
			characterData = Singleton<SaveData>.Instance.characterdata[Singleton<SaveData>.Instance.who];
		InitUI();
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_char", SettingSoundType.BGM);
		if(Singleton<SaveData>.Instance.who != CharacterList.ME)
		{
			CheckReview(Singleton<SaveData>.Instance.characterdata[Singleton<SaveData>.Instance.who].GetSceneData().day);
			CheckHappyPoint(Singleton<SaveData>.Instance.characterdata[Singleton<SaveData>.Instance.who].GetSceneData().day);
		}
	}
	
	public Transform phoneTran;
	public Animation phoneAni;

	void InitUI()
	{
		// The phone is put back at its start offset on every InitUI call, just before phoneAni
		// plays at the end of the method.
		phoneTran.localPosition = new Vector2(0f, -1170f);

		//나의집일 때
		string bgName = bgName_MyRoom;
		// With no user name saved yet, the room icons are hidden and the first-visit background is
		// used. Otherwise the room background is used and the day label is filled in.
		if(Singleton<SaveData>.Instance.GetUserName() == null)
		{
			if(myRoomObj.activeSelf)
				myRoomObj.SetActive(false);

			bgName = bgName_First;
		}
		else
		{
			int day = 1;
			if(characterData != null)
				day = characterData.GetSceneData().day;
			// With no picked character, the label falls back to day 1; a character on day 3 shows
			// "3DAY".
			labelDay.text = string.Format("{0}DAY", day);

			if(!myRoomObj.activeSelf)
				myRoomObj.SetActive(true);
		}

		// If the bundle has no such image, the sprite already on bgImg is kept.
		Sprite bgSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle(bgName); 	if(bgSprite != null)	{ bgImg.sprite2D = bgSprite; }
		phoneAni.Play();
	}

	#region callback
	public override void EndScene()
	{
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, SceneList.Main.ToString());
	}
	#endregion

	void CheckReview(int _day)
	{
		//리뷰 보상을 이미 받아 이벤트 불가능
		if(Singleton<SaveData>.Instance.dontGetReviewReward) return;

		switch(_day)
		{
		case 2:
		case 7:
			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupReviewObj, CallbackPopupReview, null, true);
			break;
		}
	}

	/// <summary>
	/// Days 6 and 13 open the same popup; every other day opens nothing.
	/// </summary>
	void CheckHappyPoint(int _day)
	{
		switch(_day)
		{
			case 6:
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupLikeObj);
				break;
			case 13:
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupLikeObj);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Any response other than YES leaves the flag unset and opens no link.
	/// </summary>
	void CallbackPopupReview(PopupRespond respond, object data)
	{
		if(respond == PopupRespond.YES)
		{
			//리뷰 보상을 받음
			Singleton<SaveData>.Instance.dontGetReviewReward = true;
			Application.OpenURL(Singleton<Strings>.Instance.REVIEW_LINK);
		}
	}
}
