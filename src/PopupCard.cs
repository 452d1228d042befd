/*
 * Fills the membership card popup each time it is enabled, using the user name and code, grade and
 * points from SaveData, and the grade limits from GetXmlData. The limit list is indexed by the
 * grade's integer value, and its last entry counts as the top grade. The result is a grade name
 * label, a progress slider and a label with the points left to the next grade. At the top grade
 * the points-left label is hidden instead. The guide button opens another popup and plays a button
 * sound.
 */
using UnityEngine;

/// <summary>
/// 멤버십 카드 창
/// </summary>
public class PopupCard : BCLayer 
{
    public UILabel LabelName;
    public UILabel LabelNumber;
    public UILabel LabelCardeGradeName;
    public UISlider slider;
    public UILabel LabelLevelValue;
    public GameObject LevelValueObj;

    public void OnEnable()
    {
        SetData();
    }

    void SetData()
    {
        LabelName.text = Singleton<SaveData>.Instance.GetUserName().GetFullName();
        LabelNumber.text = Singleton<SaveData>.Instance.GetUserName().GetCodeString();
        MembershipGrade _membershipGrade = Singleton<SaveData>.Instance.membershipGrade;
        long _point = Singleton<SaveData>.Instance.membershipPoint;

        long _nodeLimitPoint = 0;
        long _currentMaxPoint = 0;

        bool _isMax = false;

        // 최고 단계
        if (Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count - 1].limitPoint <= _point)
        {
            // _currentMaxPoint stays 0 here, so the slider ratio is points divided by the top
            // limit, which is at least 1.
            _nodeLimitPoint = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count - 1].limitPoint;
            _isMax = true;
        }
        else
        {
            // The list must follow grade order: this entry is the current grade's limit, and the
            // next entry is the next grade's limit.
            _currentMaxPoint = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[(int)_membershipGrade].limitPoint;     // 현재 등급
            Debug.Log("다음 등급 숫자 : " + ((int)_membershipGrade + 1));
            Debug.Log (Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[((int)_membershipGrade + 1)].limitPoint);
            _nodeLimitPoint = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[((int)_membershipGrade + 1)].limitPoint;  // 다음 등급
        }

        LabelCardeGradeName.text = string.Format(Localization.Get("text1"), Singleton<GetXmlData>.Instance.listMembershipGradeLimitData[(int)_membershipGrade].gradeName);

        // Progress within the current grade, for example limits 100 and 300 with 200 points give
        // (200-100)/(300-100) = 0.5.
        float _value = (float)(Singleton<SaveData>.Instance.membershipPoint - _currentMaxPoint) / (float)(_nodeLimitPoint - _currentMaxPoint);

        // Points below the current grade's limit would give a negative ratio, so the slider is
        // held at 0.
        if (_value <= 0)
        {
            slider.value = 0;
        }
        else
        {
            slider.value = _value;
        }

        if (_isMax == false)
        {
            // Points still needed, for example 300 - 200 = 100.
            LabelLevelValue.text = string.Format(Localization.Get("text2"), _nodeLimitPoint - _point);
        }
        else
        {
            LevelValueObj.SetActive(false);
        }
    }

    // 팝업 가이드
    public void OnClickBtGuide()
    {
        Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(Singleton<BaseSingleton>.Instance.popupManager.popupCardGuidObj, null, null, false, null);
        Singleton<BaseSingleton>.Instance.SoundPlay("button", SettingSoundType.EFFECT, false);
    }
}
