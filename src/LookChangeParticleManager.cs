/*
 * Waits 2.5 seconds after Start in a coroutine, then destroys the game object this component is
 * on.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 룩 체인지 파티클시스템 매니저
/// </summary>
public class LookChangeParticleManager : MonoBehaviour 
{
    const float waitTime = 2.5f;

    void Start()
    {
        StartCoroutine(WaitDestroy());
    }

    IEnumerator WaitDestroy()
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject);
    }
}
