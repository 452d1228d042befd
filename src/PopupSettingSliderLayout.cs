/*
 * Binds one slider to the saved volume of the sound type in settingSoundType: enabling the object
 * loads the value, and ChangeSliderValue writes it back.
 */
using UnityEngine;

public class PopupSettingSliderLayout : MonoBehaviour
{
    public SettingSoundType settingSoundType;
    public UISlider slider;

    private void OnEnable()
    {
        slider.value = Singleton<SaveData>.Instance.GetSoundVolumeValue(settingSoundType);
    }

    public void ChangeSliderValue()
    {
        Singleton<SaveData>.Instance.SetSoundVolumeValue(settingSoundType,slider.value);
    }
}
