/*
 * Shows a point gain as a heart sprite and a +value label, picking the sad or happy sprite and
 * effect colour; only the happy case plays a sound.
 */
using UnityEngine;

public class PointManager : MonoBehaviour
{
    private string happySpriteName = "p10_2_heart";
    private string sadSpriteName = "p10_2_heart_sad";
    public UISprite image;
    public UILabel labelValue;

    public void SetValue(int point, bool isSadPoint)
    {
        Color labelColor = new Color();

        if (isSadPoint == true)
        {
            image.spriteName = sadSpriteName;
            labelColor = new Color(0.49803922f, 0.49803922f, 0.8f, 1f); 
        }
        else
        {
            image.spriteName = happySpriteName;
            labelColor = new Color(0.8117647f, 0.27058825f, 0.34509804f, 0.8039216f);
            Singleton<BaseSingleton>.Instance.SoundPlay("loveup", SettingSoundType.EFFECT,false);
        }

        // A point of 5 reads +5, and a negative value shows as +-5.
        labelValue.text = string.Format("+{0}", point);
        labelValue.effectColor = labelColor;
    }

    /// <summary>
    /// Destroys the whole GameObject, not just this component.
    /// </summary>
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
