/*
 * Shows a date illustration cut and keeps the next button disabled until its animation ends,
 * unless the cut is the last one. It also manages a share button keyed by illustration and
 * language. Sharing builds the image and message keys from illustName and posts through
 * TwitterManager.
 */
using UnityEngine;
using System.Collections;

public class DatecutManager : CutManager
{
  public UIButton btNext;
  public string illustName;
  public GameObject btShareObj;
  public GameObject btShareMoneyObj;

  protected override void OnEnable()
  {
    base.OnEnable();
    // The handler is subscribed only while this object is enabled, so illustration state changes
    // refresh the share button without reaching a disabled object.
    Base.ChageIllustButtonState += SetBtShare;
  }
  
  protected override void OnDisable()
  {
    base.OnDisable();
    Base.ChageIllustButtonState -= SetBtShare;
  }


  public override void SetValue(StoryAction _action, string _imageName, CutState _cutState)
  {
    base.SetValue(_action, _imageName, _cutState);
    // Trimmed so the share keys built later match.
    illustName = _imageName.Trim();
    if (_cutState == CutState.LAST)
    {
      btNext.enabled = true;
    }
    else
    {
      btNext.enabled = false;
    }
    
    SetBtShare();
    
    StartCoroutine(waitAniEnd());
  }

  void SetBtShare()
  {
    // Inside the Collection scene the share button is always hidden.
    if (BCSceneManager.Instance.IsContainsScene(SceneList.Collection.ToString()))
    {
      btShareObj.SetActive(false);
      return;
    }
    
    // Unlisted languages keep an empty suffix. For example, illustName "a" in English gives
    // "sns_a_en", and "sns_a" otherwise.
    string mark = string.Empty;
    switch (Singleton<BaseSingleton>.Instance.mLang)
    {
      case SystemLanguage.ChineseSimplified:
        mark = "_ch";
        break;
      case SystemLanguage.Chinese:
      case SystemLanguage.ChineseTraditional:
        mark = "_tw";
        break;
      case SystemLanguage.English:
        mark = "_en";
        break;
      case SystemLanguage.Japanese:
        mark = "_jp";
        break;
      default:
        break;
    }
    
    string imageName = string.Format("sns_{0}{1}", illustName, mark);
    
    // The button stays visible only until SaveData records this image as shared.
    if (!Singleton<SaveData>.Instance.IsShareImage(imageName))
    {
      btShareObj.SetActive(true);
    }
    else
    {
      btShareObj.SetActive(false);
    }
  }


  IEnumerator waitAniEnd()
  {
    // Waits at least one frame before reading ani.isPlaying, then one more frame after the
    // animation stops.
    do
    {
      yield return new WaitForEndOfFrame();
    } while (ani.isPlaying);
    yield return new WaitForEndOfFrame();
    btNext.enabled = true;
  }
  
  public void OnClickBtShare()
  {
    Debug.LogError("공유버튼 들어옴!");
    
    Singleton<BaseSingleton>.Instance.currentShareType = SnsShareType.ILLUST;
    
    string mark = string.Empty;
    switch(Singleton<BaseSingleton>.Instance.mLang)
    {
      case SystemLanguage.ChineseSimplified:
        mark = "_ch";
        break;
      case SystemLanguage.ChineseTraditional:
        mark = "_tw";
        break;
      case SystemLanguage.English:
        mark = "_en";
        break;
      case SystemLanguage.Japanese:
        mark = "_jp";
        break;
    }
     
    string imageName = string.Format("sns_{0}{1}", illustName, mark);
    Debug.LogError("공유 이미지 이름 : " + imageName);
    
    Texture2D texture = (Texture2D)Singleton<AssetBundleManager>.Instance.getObject(imageName, typeof(Texture2D));  
    Debug.LogError("공유 이미지 " + texture);
        
    string words = string.Empty; 
                   
    // The message key has no language suffix; a key missing from dicSnsMent throws
    // KeyNotFoundException.
    string ment =  string.Format("sns_{0}", illustName);
    Debug.LogError("공유 키 " + ment);
    
    words = Singleton<Strings>.Instance.dicSnsMent[ment]; 
                        
    Singleton<BaseSingleton>.Instance.illustNm_Share = imageName;

    Singleton<TwitterManager>.Instance.TwitterPostSend(words, texture);//트위터로보내도록 수정
  }
  
  public void OnClickNext()
  {
    // GetData(false) advances the story; the back button does the same.
    storyBoxManager.storyManager.GetData(false);
  }

  public void OnClickBtBack()
  {
    OnClickNext();
  }
}
