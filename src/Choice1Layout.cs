using UnityEngine;

/// <summary>
/// Choice layout with an extra paid choice that shows its price.
/// </summary>
public class Choice1Layout : ChoiceLayout {//경옥고, 농담제거
  public GameObject ChargeChoiceObj;
  public UILabel labelPrice;

  public override void ActiveChargeChoice(bool isActive, int price, CharacterType characterData, string fileName)
  {//만난날여부에 따른 경옥고 선택지 active
    if (isActive)
    {
      // The paid choice is hidden on days characterData marks as met for fileName, even when the
      // caller asks for it.
      if (characterData.IsMetDay(fileName))
      {
        isActive = false;
      }
    }
    // A choice already shown takes the new price too.
    if (ChargeChoiceObj.activeSelf != isActive)
    {
      ChargeChoiceObj.SetActive(isActive);
      labelPrice.text = price.ToString();
    }
    else if (isActive)
    {
      labelPrice.text = price.ToString();
    }
  }
}
