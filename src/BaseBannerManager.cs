/*
 * Keeps a single banner object hidden from Start, then switches it on whenever the scene manager
 * starts changing to any scene except Permission. ActiveBanner sets the object's active state from
 * its flag, and Main is shown like any other scene.
 */
using UnityEngine;

public class BaseBannerManager : Singleton<BaseBannerManager> {

    public GameObject bannerObj;

    void Start()
    {
        bannerObj.SetActive(false);
    }

    void OnEnable()
    {
        BCSceneManager.Instance.SceneChageStart += SceneChangeStart;
    }

    void OnDisable()
    {
        BCSceneManager.Instance.SceneChageStart -= SceneChangeStart;
    }

    void SceneChangeStart(string sceneName)
    {
        if (sceneName != "Permission")
        {
            ActiveBanner(true, sceneName);
        }
    }    

    public void ActiveBanner(bool _isActive, string sceneName)
    {
        bannerObj.SetActive(_isActive);
        if (_isActive)
        {
            if (sceneName == SceneList.Main.ToString())                            
                return;
        }
    }
}
