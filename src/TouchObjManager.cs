using UnityEngine;
using System.Collections;

public class TouchObjManager : MonoBehaviour
{
    public Animation ani;
    private float waitTime = 2.5f;

    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(DestroyObj());
    }

    private IEnumerator DestroyObj()
    {
        // Removes the whole GameObject 2.5 s after Start; WaitForSeconds uses scaled time, so
        // timeScale 0 delays it.
        yield return new WaitForSeconds(waitTime);
        Destroy(this.gameObject);
    }
}
