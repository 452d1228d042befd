using UnityEngine;
using System.Collections.Generic;

public class RoomNight : BCScene {
	public PopupManager_RoomNight popupManager;

	#region 변수
	public CharacterList who;
	/// <summary>
	/// 케릭터 데이터
	/// </summary>
	public CharacterType characterData;

	/// <summary>
	/// 루밋룸 캐쥬얼, 기본 교체해주는 매니저 
	/// </summary>
	public CharacterLookChangeManager characterLookChangeManager;

	/// <summary>
	/// 루밋룸 아이템교체
	/// </summary>
	public LookChangeItemManager lookChangeItemManager;

	/// <summary>
	/// 케릭터에 해당하는 캐쥬얼 리스트
	/// </summary>
	public List<LookChangeSetData> listLookChangeSetData;

	/// <summary>
	/// 아이템 교체 파티클 프리팹, 아이템 리시지에 생성 (소모품 아님)
	/// </summary>
	public Transform lookChangeParticlePrefabParent;
	public GameObject lookChangeParticlePrefab;
	#endregion

	public UILabel labelBtDialogue;

	public UI2DSprite spriteBg;

	#region 기본 함수
	/// <summary>
	/// who and characterData must be loaded before InitUI and SetLabelDialogue, which read them.
	/// </summary>
	void Start() {
		Day7ADLib.Instance.HideADMainIcon();
		who = Singleton<SaveData>.Instance.who;
		characterData = Singleton<SaveData>.Instance.characterdata[who];
		listLookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who];

		//배경 교체
		Sprite image = Singleton<BaseSingleton>.Instance.GetImageFromBundle("bg_3");
		if(image != null) {
			spriteBg.sprite2D = image;
		}

		InitUI();

		//효과음 재생
		//0023	BGM: Bedroom 672.8 (루밋룸 bgm) bgm_룸밋.ogg
		Singleton<BaseSingleton>.Instance.SoundPlay(Singleton<Strings>.Instance.BoyBgm[(int)who], SettingSoundType.BGM);

		//최초 로딩시 데이트버튼 교체
		SetLabelDialogue();
	}

	/// <summary>
	/// 대화 버튼 라벨 변경
	/// </summary>
	private void SetLabelDialogue() {
		//엔딩버튼으로 변경처리
		if(Singleton<BaseSingleton>.Instance.GetStoryType(characterData.GetSceneData().day, who) == StoryType.ENDING) {
			// Only switches to ending text; other days keep the prefab label.
			labelBtDialogue.text = "엔딩보기";
		}
	}

	void OnEnable(){
		LookChangeItem.Event_CreateLookChangeParticle += CreateLookChangeParticle;
	}
	void OnDisable(){
		LookChangeItem.Event_CreateLookChangeParticle -= CreateLookChangeParticle;
	}
	#endregion

	#region 초기화
	/// <summary>
	/// 인터페이스 초기화
	/// </summary>
	private void InitUI() {
		characterLookChangeManager.Init(who);
	}
	#endregion

	#region 버튼setting
	#region Bt file
	/// <summary>
	/// 파일 버튼
	/// </summary>
	public void OnClickBtCarde() {
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
			Singleton<BaseSingleton>.Instance.popupManager.popupCardObj,
			null,
			null,
			false
		);
	}
	#endregion
	#region story
	/// <summary>
	/// 대화 버튼
	/// </summary>
	public void OnClickBtStory() {
		// GetNextScene_RoomNight also updates the scene data, so it must run once, before the
		// transition.
		SceneList nextScene = GetNextScene_RoomNight(characterData);

		//1000	[RoomNight]Play story scene 
		//1001 > 종료	[RoomDate][RoomParty]엔딩체크해서 있으면 엔딩 넘기고 스토리로 넘어가는 구간
		//>1004 > 1005 > 2000 > 스토리

		//최신화
		BCSceneManager.ACTION action = BCSceneManager.ACTION.ACTION_PUSH;
		// Non-story scenes are sent an empty dictionary.
		Dictionary<string, object> sendData = new Dictionary<string, object>();

		//스토리씬 넘어가는구간이며 다른 씬으로 넘어가기 때문에 최신화를 할 필요가 없엇던 구간이다.
		if(nextScene == SceneList.Story) {
			action = BCSceneManager.ACTION.ACTION_PUSH;
			sendData = Singleton<BaseSingleton>.Instance.GetStorySendData(who, characterData.GetSceneData().day, EndingType.NONE);
		}
		else {
			//스토리 이외의 씬으로 넘어갈때는 리플레이스를 하고 싶엇는데 오류가 계속 났었기 때문에 그냥 프리팹 파괴 후 꺼주는 식으로 강제 넘어감.
			action = BCSceneManager.ACTION.ACTION_REPLACE;
		}

		//신규실행해야하는 씬이 스택리스트에 존재한다면 현재 팝
		if(BCSceneManager.Instance.IsContainsScene(nextScene.ToString())) {
			action = BCSceneManager.ACTION.ACTION_POPFORNAME;
		}

		//다음 씬 등록, 스택에 대기열에 추가
		BCSceneManager.Instance.Action(action, nextScene.ToString(), sendData);

		//0024	SE: Click1 (버튼 눌리는 소리)	se_button.ogg --> mobile.ogg
		Singleton<BaseSingleton>.Instance.SoundPlay("se_mobile", SettingSoundType.EFFECT);
	}
	#endregion
	#region sleep
	/// <summary>
	/// 잠잔다 버튼
	/// </summary>
	public void OnClickBtSleep() {
		//VoiceCG씬 재실행
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Voice.ToString());

		//0024	SE: Click1 (버튼 눌리는 소리)	se_button.ogg --> mobile.ogg
		Singleton<BaseSingleton>.Instance.SoundPlay("se_mobile", SettingSoundType.EFFECT);
	}
	#endregion
	#region skinship
	/// <summary>
	/// 스킨쉽 버튼
	/// </summary>
	public void OnClickSkinship() {
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_PUSH, SceneList.Skinship.ToString());

		//0024	SE: Click1 (버튼 눌리는 소리)	se_button.ogg --> mobile.ogg
		Singleton<BaseSingleton>.Instance.SoundPlay("se_mobile", SettingSoundType.EFFECT);
	}
	#endregion
	#region like
	/// <summary>
	/// 호감도 팝업
	/// </summary>
	public void OnClickLike() {
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
			Singleton<BaseSingleton>.Instance.popupManager.popupLikeObj,
			null,
			null,
			false
		);
	}
	#endregion
	#endregion

	#region 다음 씬 계산
	/// <summary>
	/// 다음 씬 결정 후 데이터 전달	Scene Step : 3000
	/// </summary>
	private SceneList GetNextScene_RoomNight(CharacterType characterData) {
		SceneData data = characterData.GetSceneData();

		SceneList nextScene = SceneList.Story;

		switch(Singleton<BaseSingleton>.Instance.GetStoryType(data.day, who)) {
		case StoryType.DATE1:
		case StoryType.DATE2:
		case StoryType.SPECIALDATE:
			nextScene = SceneList.RoomDate;
			break;
		case StoryType.PARTY1:
		case StoryType.PARTY2:
			nextScene = SceneList.RoomParty;
			break;
		case StoryType.ENDING:
			nextScene = SceneList.SelEnding;
			break;
		}

		//스토리 씬이 아닌 경우는 다음으로 넘어가면서 최신화
		if(nextScene != SceneList.Story) {
			//ChangeSceneData : 멤버 sceneCheck에 따른 데이터 변화 시키기
			//ChangeSceneData : sceneCheck 1027 --> 3100 or 3101 or 3102 or 1040 or 1009 or 1010 or 3000 or 2000 or 2001 or 2002 or 2003
			characterData.ChangeSceneData(false, true, true, false);
		}
		else {
			//스토리 씬의 경우는 스토리 씬 안에서 최신화
			characterData.ChangeSceneData(false, true, true, true);
		}

		return nextScene;
	}
	#endregion

	#region 뒤로가기
	public override void EndScene() {
		// Going back always pops to Main.
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_POPFORNAME, SceneList.Main.ToString());
	}
	#endregion

	#region 캐쥬얼엡 파티클 생성
	public void CreateLookChangeParticle(){
		// Placed at the parent's origin with unit scale so the particle keeps the prefab's size in
		// the UI.
		GameObject particle = GameObject.Instantiate(lookChangeParticlePrefab);
		particle.transform.parent = lookChangeParticlePrefabParent;
		particle.transform.localPosition = Vector2.zero;
		particle.transform.localScale = Vector3.one;
	}
	#endregion

}
