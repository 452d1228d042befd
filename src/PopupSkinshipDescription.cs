/*
 * Plays the popup sound when first started and hides its own object on request.
 */
using UnityEngine;

public class PopupSkinshipDescription : MonoBehaviour { //스킨쉽 초밥처럼 보는방법 알려주는 팝업

  void Start()
  {
    Singleton<BaseSingleton>.Instance.SoundPlay("popup", SettingSoundType.EFFECT, false);
  }

  public void InActiveObj()
  {
    gameObject.SetActive(false);
  }
}
