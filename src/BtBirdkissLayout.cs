/*
 * Swaps the kiss button sprite between locked and unlocked art depending on whether this layout's
 * type is in the skinship unlock list. The description panel starts hidden and fades in only when
 * the button is clicked while still locked.
 */
using UnityEngine;

public class BtBirdkissLayout : BtSkinshipLayout
{
    public UIButton btBirdKiss;

    public GameObject BirdKissDescriptionObj;
    public TweenAlpha DescriptionAni;
    const string lockImageNameOfKiss = "p12_btn_kiss_lock";
    const string unlockImageNameOfKiss = "p12_btn_kiss";

    public override void SetValue()
    {
        string bgTextureName = string.Empty;

        if (skinship.listSkinship.Contains((int)type))
        {
            bgTextureName = unlockImageNameOfKiss;
        }
        else
        {
            bgTextureName = lockImageNameOfKiss;
        }
        btBirdKiss.normalSprite = bgTextureName;
        BirdKissDescriptionObj.SetActive(false);

        Invoke("OnClickBtLockBirdKiss", 2f);
    }

    public override void OnClickBtSkinship()
    {
        base.OnClickBtSkinship();

        if (!skinship.listSkinship.Contains((int)type))
        {// Lock Steal Kiss
            // Rewinding the tween to zero first makes each click on a locked button replay the
            // fade from the start rather than resume from where the last play stopped.
            if (DescriptionAni.tweenFactor != 0)
            {
                DescriptionAni.tweenFactor = 0;
            }
            DescriptionAni.PlayForward();
            BirdKissDescriptionObj.SetActive(true);
        }
    }

    public void InActiveBirdKissDescription()
    {
        BirdKissDescriptionObj.SetActive(false);
    }
}
