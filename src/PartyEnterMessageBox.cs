/*
 * Shows a text value in a label, rewriting the label only when the value changes.
 */
using UnityEngine;

public class PartyEnterMessageBox : MonoBehaviour
{
    public TweenAlpha alpha;

    public UILabel labelString;

    public string value;

    public void SetValue(string _value)
    {
        if (_value != value)
        {
            value = _value;
            labelString.text = value;
        }
    }
}
