/*
 * Full-screen illustration popup: StartLayer loads the named bundle image, adds a twinkle overlay
 * for sleep images and hides the banner, which OnDisable shows again. Tapping the image closes the
 * popup.
 */
using UnityEngine;

public class PopupIllust : BCLayer {

    public UI2DSprite image;
    public GameObject twinkleObj;
    public UI2DSprite spriteTwinkle;

    public override void StartLayer()
    {
        base.StartLayer();    	
        // The layer data must be a non-null string, such as the bare file name from
        // collectionViewLayout; a null value would fail at the Contains call below.
        string startImage = (string)data;
        var sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle(startImage);
        if(sprite != null)
        {
            image.sprite2D = sprite;
            image.MakePixelPerfect();
        }

        // If the overlay sprite is missing, twinkleObj keeps whatever active state it already had.
        if(startImage.Contains("sleep") == true)
        {
            var twinkleSprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle("sleep_full_all");
            if(twinkleSprite != null)
            {
                spriteTwinkle.sprite2D = twinkleSprite;
                twinkleObj.SetActive(true);
            }
        }
        else
        {
            twinkleObj.SetActive(false);
        }
        Singleton<BaseBannerManager>.Instance.ActiveBanner(false, BCSceneManager.Instance.CurrentScene().name);
    }

    void OnDisable()
    {
        Singleton<BaseBannerManager>.Instance.ActiveBanner(true, BCSceneManager.Instance.CurrentScene().name);
    }

    public void OnClickImage()
    {
        EndLayer(PopupRespond.CANCEL);
    }
}
