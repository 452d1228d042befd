using System.Collections;
using UnityEngine;

/// <summary>
/// A short message that shows for aniDuration seconds and then removes itself.
/// </summary>
public class ToastMessage : MonoBehaviour
{
    public UILabel labelMessage;

    public void SetValue(string message, float aniDuration)
    {
        labelMessage.text = message;
        StartCoroutine(WaitDestroy(aniDuration));
    }

    IEnumerator WaitDestroy(float aniDuration)
    {
        yield return new WaitForSeconds(aniDuration);
        Destroy(gameObject);
    }
}
