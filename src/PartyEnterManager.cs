/*
 * Runs the guard scene at a party entrance as a small state machine. ChangeState stores a
 * PartyEnterState, and SetState toggles the panels, guard line, message and choice texts for it.
 * Item index 2 of the character's look-change data is the entry item, and owning it sends the
 * BLOCK step to ADVICEME. The purchase popup either buys the item, falls back to ADVICEGUARD when
 * money is short, or leads to REFUSE. TOYES and TONO end the scene, pass the answer to the
 * callback given in SetValue and destroy the object.
 */
using UnityEngine;
using System.Collections;

public class PartyEnterManager : MonoBehaviour {

  /// <summary>
  /// Set in SetValue and called once, after the closing delay.
  /// </summary>
  private PopupManager.CALLBACK callback;

  public CharacterList who;
  public UI2DSprite spriteCharacter;
  public PartyEnterState PES;
  public PartyEnterChoice partyEnterChoice;
  public PartyEnterMessageBox partyEnterMessageBox;
  
  public GameObject EnterObj;
  public GameObject StringObj;
  public GameObject ChoiceObj;
  public GameObject MessageBoxObj;
  
  public UILabel labelGuardTalk;
  
  private LookChangeSetData lookChangeSetData;
  
  public UI2DSprite spriteBg;
  
  void Start()
  {
    // A missing bundle image leaves the scene's current sprite in place.
    Sprite _spriteBg = Singleton<BaseSingleton>.Instance.GetImageFromBundle("p21_bg");
    if (_spriteBg != null)
    {
      spriteBg.sprite2D = _spriteBg;
    }
    
    Sprite _spriteCharacter = Singleton<BaseSingleton>.Instance.GetImageFromBundle(CharacterList.SIL_GUARD.ToString());
    if (_spriteCharacter != null)
    {
      spriteCharacter.sprite2D = _spriteCharacter;
    }
  }

  public void SetValue(CharacterList _who, PopupManager.CALLBACK _callback)
  {
    who = _who;
    callback = _callback;
    // Cached here for the price check and purchase in CallbackIsBuyItem.
    lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][2];
    
		ChangeState(PartyEnterState.ENTER);
	}
	
	public void ChangeState(PartyEnterState _changeState)
	{
    // The redirect happens before PES is stored, so BLOCK is never shown once the item is owned.
    if (_changeState == PartyEnterState.BLOCK )
    {
      if (Singleton<SaveData>.Instance.characterdata[who].IsBuyItemData(2))
      {
        _changeState = PartyEnterState.ADVICEME;
      }
    }
    
    PES = _changeState;
    SetState();
	}

  void SetState()
  {
    switch (PES)
    {
        case PartyEnterState.ENTER:
        {
          SetActive(EnterObj, true);
          SetActive(StringObj, false);
          SetActive(ChoiceObj, false);
          SetActive(MessageBoxObj, true);
          
          partyEnterMessageBox.SetValue(Localization.Get("text191"));//"경옥고를 먹었다";
          break;
        }

        // BLOCK hides the enter panel and shows the guard's line with enter and retreat choices.
        case PartyEnterState.BLOCK:
        {
          SetActive(EnterObj, false);
          SetActive(StringObj, true);
          
          labelGuardTalk.text = Localization.Get("text186");//"어딜 들어오시나?";
          partyEnterMessageBox.SetValue(Localization.Get("text191"));//"경옥고를 먹었다";
          string[] choice_block = { Localization.Get("text188"), Localization.Get("text189") };  //"들어간다", "물러난다" 
          SetActive(ChoiceObj, true);
          
          partyEnterChoice.SetValue(choice_block);
          break;
        }
          
        // ADVICEGUARD and REFUSE change only texts and choices, leaving the panels shown by the
        // previous state.
        case PartyEnterState.ADVICEGUARD:
        {
          labelGuardTalk.text = Localization.Get("text190");//"왜 나한테 하소연 하나?";
          partyEnterMessageBox.SetValue(Localization.Get("text191"));//"경옥고를 먹었다";
          string[] choice_adviceguard = { Localization.Get("text192"), Localization.Get("text193") }; //"환금한다", "물러난다" 
          SetActive(ChoiceObj, true);
          
          partyEnterChoice.SetValue(choice_adviceguard);
          break;
        }

        // Reads the set data again rather than the cached field; the answer arrives in
        // CallbackIsBuyItem.
        case PartyEnterState.POPUPITEM:
        {
          SetActive(ChoiceObj, false);
          
          LookChangeItem_SendObject sObj = new LookChangeItem_SendObject();
          sObj.lookChangeSetData = Singleton<GetXmlData>.Instance.dicLookChangeSetData[who][2];
          sObj.who = who;
          Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupIsBuyPartyItem, CallbackIsBuyItem, sObj, false, null);
   
          break;
        }

        // ADVICEME reuses the BLOCK layout with a different message and choices.
        case PartyEnterState.ADVICEME:
        {
          SetActive(EnterObj, false);
          SetActive(StringObj, true);
          
          labelGuardTalk.text = Localization.Get("text186");//"어딜 들어오시나?";
          partyEnterMessageBox.SetValue(Localization.Get("text194"));//"이 경옥고를 어떻게 할까?";
          string[] choice_adviceme = { Localization.Get("text195"), Localization.Get("text196") }; //"환금한다", "물러난다" 
          SetActive(ChoiceObj, true);
          
          partyEnterChoice.SetValue(choice_adviceme);
          break;
        }

        case PartyEnterState.REFUSE:
        {
          labelGuardTalk.text = Localization.Get("text197");//"원치 않는군.";
          partyEnterMessageBox.SetValue(Localization.Get("text191"));//"경옥고를 먹었다";
          string[] choice_refuse = { Localization.Get("text198"), Localization.Get("text199") }; //"구매한다", "난장판으로 만들어버린다." 
          SetActive(ChoiceObj, true);
          
          partyEnterChoice.SetValue(choice_refuse);
          break;
        } 
        case PartyEnterState.TONO:
        {
          StartCoroutine(InActivePartyEnter(PopupRespond.NO));
          break;
        }
        case PartyEnterState.TOYES:
        {
          StartCoroutine(InActivePartyEnter(PopupRespond.YES));
          break;
        }

    }
  }
  
  /// <summary>
  /// The farewell texts stay on screen for 2.5 seconds before the callback runs, and the object is
  /// destroyed right after the callback returns.
  /// </summary>
  IEnumerator InActivePartyEnter(PopupRespond respond)
  {
    labelGuardTalk.text = Localization.Get("text200");//"잘가라.";
    partyEnterMessageBox.SetValue(Localization.Get("text201"));//"이놈인가?";
    SetActive(ChoiceObj, false);
    yield return new WaitForSeconds(2.5f);
    callback(respond, null);
    Destroy(gameObject);
  }
  
  /// <summary>
  /// Entering always goes through ChangeState so the owned-item redirect applies.
  /// </summary>
  public void OnClickBtEnter()
  {
    ChangeState(PartyEnterState.BLOCK);
  }

  void CallbackIsBuyItem(PopupRespond respond, object data)
  {
    if (respond == PopupRespond.YES)
    {
      // Money is checked before anything changes; then the item is flagged and the price deducted
      // before the receipt popup opens.
      if (Singleton<BaseSingleton>.Instance.IsEnoughMoney(lookChangeSetData.price, true))
      {
        Singleton<SaveData>.Instance.characterdata[who].ChangeItemData(2);
        Singleton<SaveData>.Instance.money -= lookChangeSetData.price;
        LookChangeItem_SendObject sObj = new LookChangeItem_SendObject();
        sObj.lookChangeSetData = lookChangeSetData;
        sObj.who = who;
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupBuyLookChangeItem, CallbackBuyItem, sObj, true, null);
      }
      else
      {
        ChangeState(PartyEnterState.ADVICEGUARD);
      }
    }
    else
    {
      // Any answer other than YES counts as a refusal.
      ChangeState(PartyEnterState.REFUSE);
    }
  }

  void CallbackBuyItem(PopupRespond respond, object data)
  {
    // Whatever the receipt popup returns, the scene ends with YES.
    ChangeState(PartyEnterState.TOYES);
  }

  /// <summary>
  /// Skips SetActive when the object already has the wanted state.
  /// </summary>
  void SetActive(GameObject obj, bool isActive)
  {
    if (obj.activeSelf != isActive)
    {
      obj.SetActive(isActive);
    }
  }
}
