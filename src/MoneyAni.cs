using System.Collections;
using UnityEngine;

/// <summary>
/// The signed change of money ("+300", "-1000") that floats over the top bar and then removes
/// itself.
/// </summary>
public class MoneyAni : MonoBehaviour
{
    public UILabel labelValue;
    const float waitTime = 1.5f;

    public void SetValue(long gap)
    {
        labelValue.text = gap > 0 ? string.Format("+{0}", gap) : gap.ToString();
        StartCoroutine(WaitDestroy());
    }

    IEnumerator WaitDestroy()
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject);
    }
}
