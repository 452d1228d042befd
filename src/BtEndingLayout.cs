/*
 * Switches an ending button between a usable look and a disabled look by setting the button's
 * enabled flag together with its label style.
 */
using UnityEngine;

public class BtEndingLayout : MonoBehaviour
{
    public UILabel labelBtName;
    public UIButton button;
    public EndingType endingType;

    public void SetActive(bool isActive)
    {
        if (!isActive)
        {
            button.isEnabled = false;
            labelBtName.effectStyle = UILabel.Effect.None;
            // A disabled label loses its effect and turns mid grey (150/255 per channel); an
            // enabled one turns white.
            labelBtName.color = new Color(150f / 255f, 150f / 255f, 150f / 255f);
        }
        else
        {
            button.isEnabled = true;
            labelBtName.effectStyle = UILabel.Effect.Outline8;
            labelBtName.color = new Color(1, 1, 1);
        }
    }
}
