/*
 * A popup layer whose OK click handler takes no action.
 */
using UnityEngine;

public class PopupLeakSheep : BCLayer 
{
    public void OnClickBtOk()
    {
        
    }
}
