/*
 * Tab that can be locked: SetActive enables or disables its collider and swaps the button sprite
 * and label colors to match.
 */
using UnityEngine;
using SA.Common.Pattern;

public class collectionTabLayout_Boy5 : collectionTabLayout {

	public enum TabBoy5LayoutState{
		LOCK,
		UNLOCK
	}
	
	public TabBoy5LayoutState state;
	public UISprite btImage;
	public BoxCollider2D tabCollider;
	public UILabel labelName;

	/// <summary>
	/// These arrays are indexed by (int)state, so their order must follow the enum: entry 0 for
	/// LOCK and entry 1 for UNLOCK.
	/// </summary>
	private string[] btName = {
		"p25_btn_a_x",
		"p25_btn_a"
	};

	private Color[] labelColor = {
		new Color(1.0f, 1.0f, 1.0f),	
		new Color(192f / 255f, 220f / 255f, 1.0f)
	};

	private Color[] labelEffectColor = {
		new Color(143f / 255f, 145f / 255f, 161f / 255f),
		new Color(52f / 255f, 70f / 255f, 155f / 255f)
	};

	public void SetActive(bool isActive)
	{
		// A disabled collider stops the locked tab from receiving taps.
		tabCollider.enabled = isActive;
		if(isActive == true)
		{
			state = TabBoy5LayoutState.UNLOCK;
		}
		else
		{
			state = TabBoy5LayoutState.LOCK;
		}

		int index = (int)state;
		labelName.color = labelColor[index];
		labelName.effectColor = labelEffectColor[index];
		btImage.spriteName = btName[index];
	}
}
