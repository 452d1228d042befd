/*
 * A popup layer whose OK click handler takes no action.
 */
using UnityEngine;

public class PopupIsCharge : BCLayer
{
    public void OnClickBtOk()
    {
    }
}
