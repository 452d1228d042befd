/*
 * Shows a story cut image: enabling the object plays its animation for the story box manager's
 * coroutine, SetValue loads the sprite and sets the panel depth from the cut state, and disabling
 * it turns the scene banner back on.
 */
using UnityEngine;

public class CutManager : MonoBehaviour
{
    public Animation ani;

    public UI2DSprite image;

    public string imageName;
    public string currentImageName;

    public StoryBoxManager storyBoxManager;

    public CutState cutState;

    public UIPanel panel;

    public GameObject btBackObj;

    protected virtual void OnEnable()
    {
        ani.Play();
        StartCoroutine(storyBoxManager.BtStoryBoxControlForAni(ani));
    }

    protected virtual void OnDisable()
    {
        Singleton<BaseBannerManager>.Instance.ActiveBanner(true, BCSceneManager.Instance.CurrentScene().name);
    }

    public virtual void SetValue(StoryAction _action, string _imageName, CutState _cutState)
    {
        // Loading is skipped when the untrimmed name matches the last loaded sprite's name; a
        // failed lookup leaves the old sprite and imageName unchanged.
        if (image != null && imageName != _imageName)
        {
            _imageName = _imageName.Trim();

            Sprite texture = Singleton<AssetBundleManager>.Instance.getObject(_imageName, typeof(Sprite)) as Sprite;

            if (texture != null)
            {
                image.sprite2D = texture;
                imageName = texture.name;
            }
        }
        currentImageName = _imageName;

        cutState = _cutState;
        SetPanelDepth();
    }

    private void SetPanelDepth()
    {
        // Character cuts use depth 3 and hide the back button; other states use depth 55, show it
        // and hide the banner.
        if (cutState == CutState.CHARACTER)
        {
            panel.depth = 3;

            if (btBackObj != null)
            {
                btBackObj.SetActive(false);
            }
        }
        else
        {
            panel.depth = 55;

            if (btBackObj != null)
            {
                btBackObj.SetActive(true);
            }

            Singleton<BaseBannerManager>.Instance.ActiveBanner(false, BCSceneManager.Instance.CurrentScene().name);
        }
    }
}
