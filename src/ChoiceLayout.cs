/*
 * Holds one story choice button and its point data, switching the button sprite and label colour
 * between a hint look and a normal look; the charge hook is empty here so subclasses can override
 * it.
 */
using UnityEngine;

public class ChoiceLayout : MonoBehaviour
{
    const string hintBtSpriteName = "p10_btn_a_hint";
    const string normalBtSpriteName = "p10_btn_a";
    Color hintLabelColor = new Color(0.6039216f, 0.2901961f, 0.54901963f);
    Color normalLabelColor = new Color(0.24313726f, 0.3137255f, 0.5137255f);

    public StoryChoiceType choiceType;
    public UIButton BtChoice;
    public UILabel LabelChoice;
    public GameObject sadPointObj;
    public Transform happyPointParent;
    public bool isSadPoint;
    public int point;


    public void SetChoiceLayout(bool isChoice)
    {
        string btName = normalBtSpriteName;
        Color labelColor = normalLabelColor;

        // Any value other than true keeps the normal sprite and colour.
        if (isChoice == true)
        {
            btName = hintBtSpriteName;
            labelColor = hintLabelColor;
        }

        BtChoice.normalSprite = btName;
        LabelChoice.color = labelColor;
    }

    public virtual void ActiveChargeChoice(bool isActive, int price , CharacterType characterData, string fileName) { }
}
