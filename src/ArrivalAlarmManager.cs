/*
 * Shows an arrival message with its first animation, enables the button after a one-second delay,
 * and on click runs the stored callback before playing the second animation.
 */
using System.Collections;
using UnityEngine;

public class ArrivalAlarmManager : MonoBehaviour
{
    public UILabel labelMessage;
    public Animator ani;
    public UIButton button;

    private StoryManager.CALLBACK callback;
    const float delayTime = 1.0f;

    string AlarmAniName_First = "ArrivalAlarmFirst";
    string AlarmAniName_Second = "ArrivalAlarmSecond";

    public void SetValue(string message, StoryManager.CALLBACK _callback)
    {
        ani.Play(AlarmAniName_First);
        button.isEnabled = false;
        callback = _callback;
        labelMessage.text = message;
        // Toggling off and then on restarts the object even when it is already active; the
        // coroutine starts afterwards because an inactive object cannot run one.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        StartCoroutine(ActiveButton()); 
    }

    IEnumerator ActiveButton()
    {
        yield return new WaitForSeconds(delayTime);
        button.isEnabled = true;
    }

    public void OnClickMessageBox()
    {
        callback(true, true, true);
        ani.Play(AlarmAniName_Second);
    }

    public void InActiveMessage()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
