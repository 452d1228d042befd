/*
 * Fills one affection gauge per character when the popup is enabled. For slider i, character i +
 * 1's happy plus buff points are divided by that character's limit; for example, 150 of 200 gives
 * rate 0.75 and "75%", and 250 of 200 gives a full gauge, "100%" and the max background.
 */
using UnityEngine;

public class PopupLike : BCLayer
{
	public UISlider[] sliders;
	public UILabel[] sliderValue;
	public UISprite[] sliderValueBg;

	private const string valueBgMaxName = "p07_gauge_box2";
	private const string valueBgNormalName = "p07_gauge_box1";

	void OnEnable() {
		SetValue();
	}

	private void SetValue() {
		for(int i = 0; i < sliders.Length; i ++) {
			CharacterList _who = (CharacterList)i + 1;
			int currPoint = Singleton<SaveData>.Instance.characterdata[_who].GetHappyAndBuffPoint();
			float rate = (float)currPoint / (float)Singleton<GetXmlData>.Instance.listHappyEndingLimitData[(int)_who].limitPoint;
			int percent = (int)(rate * 100f);
			// The text is capped at 100, while the slider gets the raw rate.
			percent = percent <= 100 ? percent : 100;

			sliders[i].value = rate;
			sliderValue[i].text = string.Format("{0}%", percent);

			if(rate >= 1) {
				sliderValue[i].color = new Color(1, 1, 1);
				sliderValueBg[i].spriteName  = valueBgMaxName;
			} else {
				sliderValue[i].color = new Color(129f/255f, 126f/255f, 184f/255f);
				sliderValueBg[i].spriteName  = valueBgNormalName;
			}
		}
	}
}
