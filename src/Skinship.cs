/*
 * Runs the skinship scene for the saved character. Start loads the unlocked type list and skinship
 * data, calls SetValue on every button, and enters the view state held in viewType. Buttons call
 * SetSkinshipTypeForSelect, which switches to SELECT and picks a random entry from the type's
 * block of listSkinshipData. It shows that entry's action text first, then after two seconds the
 * face, line and dialogue. NONE and NSELECT reset the face, stop the voice and repeat the
 * description popup, and back from SELECT returns to NSELECT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skinship : BCScene {
	
	public PopupManager_Skinship popupManager;
	public CharacterList who;//캐릭터
	public CharacterManager character;//캐릭터 매니저 추가
	public BtSkinshipLayout[] btSkinshipLayout;//스킨쉽 종류 (토끼귀, 어깨)
	
	private SkinshipViewType viewType;//현재 화면 타입
	public Animator SkinshipAni;
	public GameObject TopbarObj;
	
	public GameObject NSelectObj;//선택 전 베이스
	public GameObject SelectObj;//선택 후 베이스
	
	private SkinshipType skinshipType ;//현재 스킨쉽 타입
	
	public List<SkinshipData> listSkinshipData;
	public SkinshipData currentSkinshipData;
	
	public List<int> listSkinship = new List<int>();//최초의 캐릭터로 부터 편집
		
	public UILabel labelMent;//음성인식 멘트
	public UILabel labelAction;
	public GameObject ActionDescriptionObj;//2초간 보여지는 설명 라벨 object
	
	public GameObject dialogueObj;//사운드버튼, frame
	public UI2DSprite spriteBg;
	
	void Start() {
    who = Singleton<SaveData>.Instance.who;
    character.Who(who);
		// Must be filled before the buttons are set, since their lock state reads it.
		listSkinship = Singleton<SaveData>.Instance.characterdata[who].GetListSkinshipData();
		
		listSkinshipData = Singleton<GetXmlData>.Instance.dicSkinshipData[who];
		
		for (int i = 0; i < btSkinshipLayout.Length; i++) {
			SetBtValue(btSkinshipLayout[i]);
		}

    Sprite _spriteBg = Singleton<BaseSingleton>.Instance.GetImageFromBundle("bg_3");
    if (_spriteBg != null)
    {
      spriteBg.sprite2D = _spriteBg;
    }

		// viewType is still its default here, the enum's zero value.
		ChangeViewState(viewType);
		Singleton<BaseSingleton>.Instance.SoundPlay("bgm_love", SettingSoundType.BGM, false);
	}
		
	public void SetBtValue(BtSkinshipLayout layout) {
	  layout.SetValue();
	}
	
	/// <summary>
	/// Indexed by (int)viewType, so its order must match the SkinshipViewType values.
	/// </summary>
	string[] aniName = new string[]{"Skinship_None", "Skinship_NSelect", "Skinship_Select"};
	
	public void SetSkinshipTypeForSelect(SkinshipType _skinshipType) {//토끼귀 버튼 타입 넘겨받음
    skinshipType = _skinshipType;
		ChangeViewState(SkinshipViewType.SELECT);
  }
	
  public void OnClickBtVoice() {
    Singleton<BaseSingleton>.Instance.SoundPlay(currentSkinshipData.voiceFileName, SettingSoundType.VOICE, false);
    Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
  }
	
	public void OnClickSelectBtBack() {
		if (viewType == SkinshipViewType.SELECT) {
			ChangeViewState(SkinshipViewType.NSELECT);
		}
    Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
	}

	public void ChangeViewState(SkinshipViewType changeViewType) {
		viewType = changeViewType;
		SkinshipAni.Play(aniName[(int)viewType]);
		
		switch (viewType) {
			case SkinshipViewType.NONE:
				InitSetValue();
				SelectObj.SetActive(false);
				NSelectObj.SetActive(true);
        
        // The popup first shows after 2 seconds, then every 15 seconds until SELECT cancels it;
        // ActivePopupDescription itself also does nothing in SELECT.
        InvokeRepeating("ActivePopupDescription", 2.0f, 15.0f);// 2초 이상 아무것도 하지않으면 초밥처럼 설명 popup을 띄운다
        
				break;
				
			case SkinshipViewType.NSELECT:
				InitSetValue();
				SelectObj.SetActive(false);
				NSelectObj.SetActive(true);
        
        InvokeRepeating("ActivePopupDescription", 2.0f, 15.0f);// 2초 이상 아무것도 하지않으면 초밥처럼 설명 popup을 띄운다
			  break;
			  
			case SkinshipViewType.SELECT:
			  
        dialogueObj.SetActive(false);
				
				SetValueOfSkinshipData();
				
				NSelectObj.SetActive(false);
				SelectObj.SetActive(true);

        // Cancels every pending call of that name and hides an open popup.
        CancelInvoke("ActivePopupDescription");
        InActivePopupDescription();
        
				break;
		}
	}

  void SetValueOfSkinshipData()
  {
    int index = 0;
    // Random.Range with ints excludes max, so start 15 with length 3 picks index 15, 16 or 17.
    int start = GetSkinshipNumberOfStart(skinshipType);
    int max = start + GetSkinshipNumberOfLength(skinshipType);
    index = Random.Range(start, max);
    
    // listSkinshipData must hold more than index entries, or this throws.
    currentSkinshipData = listSkinshipData[index];
    
    ActionDescriptionObj.gameObject.SetActive(true);
    
    labelAction.GetComponent<TextFx.TextFxNGUI>().SetText(currentSkinshipData.actionDescription);
    StartCoroutine(SetSelectValue());
  }

  /// <summary>
  /// The state check drops the result when back was pressed during the two-second wait.
  /// </summary>
  IEnumerator SetSelectValue()
  {
    yield return new WaitForSeconds(2.0f);
    
    if (viewType == SkinshipViewType.SELECT)
    {
      ActionDescriptionObj.gameObject.SetActive(false);
      character.ChangeFace(currentSkinshipData.face);
      labelMent.text = currentSkinshipData.ment;
      dialogueObj.SetActive(true);

    }
    
  }
  
  /// <summary>
  /// Overwrites the shown line with the given text.
  /// </summary>
  public void CallbackFunc(string target)
  {
    labelMent.text = target;
  }

  /// <summary>
  /// Start index of each type's block in listSkinshipData; unlisted types start at 0.
  /// </summary>
  int GetSkinshipNumberOfStart(SkinshipType _skinshipType)
  {
    int start = 0;
    switch (_skinshipType)
    {
      case SkinshipType.TOUCHHEAD:
        start = 0;
        break;
      case SkinshipType.LEAN:
        start = 2;
        break;
      case SkinshipType.ARMPILLOW:
        start = 4;
        break;
      case SkinshipType.TOUCHHIP:
        start = 6;
        break;
      case SkinshipType.KNEEPILLOW:
        start = 8;
        break;
      case SkinshipType.HOLDHAND:
        start = 10;
        break;
      case SkinshipType.TOUCHHAND:
        start = 12;
        break;
      case SkinshipType.HUG:
        start = 15;
        break;
      case SkinshipType.BIRDKISS:
        start = 18;
        break;
    }
    
    return start;
  }

  int GetSkinshipNumberOfLength(SkinshipType _skinshipType)
  {
    int length = 0;
    
    // Types whose integer value is below 7 have two entries and the rest three, while BIRDKISS has
    // two whatever its value.
    if ((int)_skinshipType < 7)
    {
      length = 2;
    }
    else
    {
      length = 3;
    }
    
    if (_skinshipType == SkinshipType.BIRDKISS)
    {
      length = 2;
    }
    
    return length;
  }
  
  private void InitSetValue()
  {
    character.ChangeFace(FaceType.COMMON);
    // Null before the first selection, so no voice is stopped then.
    if (currentSkinshipData != null)
    {
      if (AudioController.IsPlaying(currentSkinshipData.voiceFileName))
      {
        AudioController.Stop(currentSkinshipData.voiceFileName);
      }
    }
  }

	public override void BackPressed() {
		// In SELECT, back returns to NSELECT, and the button sound plays here as well as in
		// OnClickSelectBtBack; in other states the base handler runs.
		if (viewType == SkinshipViewType.SELECT) {
			OnClickSelectBtBack();
      Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
		} else {
			base.BackPressed();
		}
	}

  #region Popup

  public void ActivePopupDescription()
  {
    // Does nothing in SELECT or when the popup is already open.
    if (viewType != SkinshipViewType.SELECT)
    {
      if (!popupManager.popupSkinshipDescriptionObj.activeSelf)
      {
        popupManager.popupSkinshipDescriptionObj.SetActive(true);
      }
    }
    
  }
  
  public void InActivePopupDescription()
  {
    if (popupManager.popupSkinshipDescriptionObj.activeSelf)
    {
      popupManager.popupSkinshipDescriptionObj.SetActive(false);
    }
  }
  #endregion Popup
}
