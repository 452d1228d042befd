using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the party invitation scene. Start loads the current character, maps the day's story type to
/// a party type and fills the cover. It enables the join button after 2 seconds. Joining a pajama
/// party first checks whether the pajama item is owned. If not, it loops through buy,
/// not-enough-money and skip-warning popups until the player buys it or confirms the skip. Every
/// path ends in ActiveCover, which shows the cover with a particle effect and later calls
/// ChangeScene. ChangeScene dresses the character in the pajama if needed, updates the scene data
/// and replaces the scene with Story.
/// </summary>
public class RoomParty : BCScene {
	#region declare
	public PopupManager_RoomParty popupManager;
	public CharacterList who;
	public CharacterType characterData;
	public StoryType storyType;
	public UIButton btJoin;
	public GameObject spriteSignObj;
	public GameObject coverObj;
	public GameObject[] particlePrefab;
	public TweenAlpha btSingAlpha;

	/// <summary>
	/// Cast to int to index the two-element cover, title, colour and title-text arrays, so its
	/// value must be 0 or 1.
	/// </summary>
	PartyType partyType;
	string[] coverBgName = new string[] {
		"p19_bg", "p20_bg"
	};
	string[] coverTitleBgName = new string[] {
		"p19_title", "p20_title"
	};
	Color[] colorOfStringTitle = new Color[] {
		new Color(196/255f, 108/255f, 174/255f), new Color(1, 1, 1)
	};

	public UI2DSprite spriteBg;
	public UI2DSprite spriteCoverBg;
	public UI2DSprite spriteCoverTitleBg;
	public UI2DSprite signImage;
	string signImageName = "p18_sign_edit";

	public UILabel labelTitleName;

	LookChangeSetData lookChangeSetData;
	#endregion
    // Use this for initialization
    void Start () {
		// The join button, sign and cover all stay inactive until the invitation sound has played
		// out and the button is enabled by Invoke.
		btJoin.isEnabled = false;
		SetActiveObj(spriteSignObj, false);
		SetActiveObj(coverObj, false);
		
		who = Singleton<SaveData>.Instance.who;
		characterData = Singleton<SaveData>.Instance.characterdata[who];


		Sprite bgSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle("bg_2"); 	if(bgSprite != null)	{ spriteBg.sprite2D = bgSprite; }

		//PartyType에 PartyList 할당
		SetStoryType();
		SetCover();

		//BGM
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_room2", SettingSoundType.BGM);

		//Effect AUDIO
		Singleton<BaseSingleton>.Instance.SoundPlay("letter_open", SettingSoundType.EFFECT);
		// Invoke finds the method by its name string, so renaming ActiveBtJoin breaks this call
		// with no compile error.
		Invoke ("ActiveBtJoin", 2f);

		signImage.sprite2D = Resources.Load<Sprite>(string.Format("Image/MyRoom/Party/{0}", signImageName));
	}
	void SetStoryType()
	{
		storyType = Singleton<BaseSingleton>.Instance.GetStoryType(characterData.GetSceneData().day, who);

		// Story types other than PARTY1 and PARTY2 leave partyType at its default value.
		switch(storyType)
		{
		case StoryType.PARTY1:
			partyType = PartyType.PAJAMA;
			break;
		case StoryType.PARTY2:
			partyType = PartyType.FULLMOON;
			break;
		}
	}
	void SetCover()
	{
		int partyInt = (int)partyType;
		Sprite bg = Singleton<BaseSingleton>.Instance.GetImageFromBundle(coverBgName[partyInt]); 		if(bg != null)	{ spriteCoverBg.sprite2D = bg; }
		Sprite titleBg = Singleton<BaseSingleton>.Instance.GetImageFromBundle(coverTitleBgName[partyInt]); 	if(titleBg != null)	{ spriteCoverTitleBg.sprite2D = titleBg; }

		string[] titleDatas = new string[]{Localization.Get("text245"), Localization.Get("text246")};
		labelTitleName.text = titleDatas[partyInt];
		labelTitleName.color = colorOfStringTitle[partyInt];
	}

	void ActiveBtJoin()
	{
		btJoin.isEnabled = true;
	}

	#region onClick
	public void OnClickBtJoin()
	{
		spriteSignObj.SetActive(true);
		btSingAlpha.enabled = false;
		// Disabled so that a second click can't start the timers again.
		btJoin.isEnabled = false;

		JudgeNextState();

		Singleton<BaseSingleton>.Instance.SoundPlay("se_11", SettingSoundType.EFFECT);
	}
	#endregion
	void JudgeNextState()
	{
		// The pajama party checks ownership after 1.5 seconds; the other party goes straight to
		// the cover after 2 seconds.
		if(partyType == PartyType.PAJAMA)
		{
			Invoke("CheckGetClothes_PajamaParty", 1.5f);
		}
		else
		{
			StartCoroutine(ActiveCover(2f));
		}
	}

	/// <summary>
	/// Timing for the full moon party: 2 seconds wait plus the 3.5 second Invoke means the scene
	/// changes 5.5 seconds after the click. For the pajama party with the item already owned: 1.5 +
	/// 3 + 3.5 = 8 seconds.
	/// </summary>
	IEnumerator ActiveCover(float time)
	{
		yield return new WaitForSeconds(time);
		SetActiveObj(coverObj, true);

		CreateParticleOnCover();
		Invoke("ChangeScene", 3.5f);
	}
	void SetActiveObj(GameObject obj, bool isActive)
	{
		if(obj.activeSelf != isActive)
		{
			obj.SetActive(isActive);
		}
	}

	void ChangeScene()
	{
		// The clothes check runs before the scene data changes and the scene is replaced, so the
		// toast is created before leaving.
		CheckSetClothes_PajamaParty();
		characterData.ChangeSceneData(false, true, true, true);
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, SceneList.Story.ToString(), Singleton<BaseSingleton>.Instance.GetStorySendData(who, characterData.GetSceneData().day, EndingType.NONE));
	}
	void CheckSetClothes_PajamaParty()
	{
			// Only the pajama party (PARTY1) changes clothes. An owned pajama that isn't worn is
			// put on and a toast tells the player.
			if(storyType == StoryType.PARTY1) {
			//파자마 파티이고, 파자마를 사고 착용상태가 파자마였는지 확인
			Debug.Log("현재 착용 : " + characterData.wearItemData + ", 파자마 : " + (int)LookChangeType.PAJAMA);
			if(Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, (int)LookChangeType.PAJAMA) && characterData.wearItemData != (int)LookChangeType.PAJAMA) {
				//아니면 파자마 입혀줌 and 알림 팝업 띄워줌
				characterData.wearItemData = 1;
				OpenPopupPajamaClothes();
			}
		}
	}
	void OpenPopupPajamaClothes()
	{
		//해당 옷으로 바껴준다는 팝업 띄워줌
		LookChangeSetData lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][1];
		string toastMessage = string.Format(Localization.Get("text105"), lookChangeSetData.name);
		Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(toastMessage, 5f);
	}

	void CheckGetClothes_PajamaParty()
	{
		// Cached in a field because CallbackPopupIsBuyItem reads its price after the popup closes.
		lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][1];

		if(!Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, (int)LookChangeType.PAJAMA)) {
			//파자마가 있는지 확인
			//없으면 팝업 띄워줌 
			//Do you want to get it?
			LookChangeItem_SendObject obj = new LookChangeItem_SendObject();
			obj.lookChangeSetData = lookChangeSetData;
			obj.who = who;

			popupManager.OpenPopup(popupManager.popupRoomPartyIsBuyItemObj, this.CallbackPopupIsBuyItem, obj);
		}
		else {
			StartCoroutine(ActiveCover(3f));
		}
	}

	/// <summary>
	/// A YES with enough money buys the item, takes its price off the money, and opens a
	/// confirmation whose callback BuyItem shows the cover at once. Without enough money, closing
	/// the money popup calls CheckGetClothes_PajamaParty, which offers the purchase again. A NO
	/// opens the skip warning.
	/// </summary>
	void CallbackPopupIsBuyItem(PopupRespond respond, object obj)
	{
		if(respond == PopupRespond.YES) {
			if(Singleton<BaseSingleton>.Instance.IsEnoughMoney(lookChangeSetData.price, false)) {
				Singleton<SaveData>.Instance.characterdata[who].ChangeItemData((int)LookChangeType.PAJAMA);
				Singleton<SaveData>.Instance.money -= lookChangeSetData.price;

				LookChangeItem_SendObject obj2 = new LookChangeItem_SendObject();
				obj2.lookChangeSetData = lookChangeSetData;
				obj2.who = who;

				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupBuyLookChangeItem, this.BuyItem, obj2, true);
			}
			else {
				Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupLeakMoneyObj, this.CallBackLeakMoney);
			}
		} else if(respond == PopupRespond.NO) {
			WarnSendData warnSendData = new WarnSendData();
			warnSendData.description = Localization.Get("text20");
			warnSendData.tip = Localization.Get("text21");

			Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupWarnObj, this.CallbackWarn, warnSendData);
		}
	}

	void CallbackWarn(PopupRespond respond, object obj)
	{
		// Confirming the warning skips the pajama and shows the cover at once; any other answer
		// offers the purchase again.
		if(respond == PopupRespond.YES) {
			StartCoroutine(ActiveCover(0f));
		} else {
			CheckGetClothes_PajamaParty();
		}
	}

	void CallBackLeakMoney(PopupRespond respond, object obj)
	{
		CheckGetClothes_PajamaParty();
	}

	void BuyItem(PopupRespond respond, object obj)
	{
		StartCoroutine(ActiveCover(0f));
	}

	void CreateParticleOnCover()
	{
		// The prefab is picked by partyType, then made a child of the cover and given a local
		// scale and position there.
		GameObject particle = Instantiate(particlePrefab[(int)partyType]);//지금 원점에서 파티클 생성
		particle.transform.parent = coverObj.transform;
		particle.transform.localScale = new Vector2(500f, 570f);
		particle.transform.localPosition = new Vector2(-9f, 28f);
	}
}
