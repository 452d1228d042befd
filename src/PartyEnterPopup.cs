/*
 * Popup layer offering a look-change item: on start it reads the item set data and the character
 * from the layer's data object, fills the name, icon, point and price labels, and ends with YES or
 * NO from its buttons.
 */
using UnityEngine;

public class PartyEnterPopup : BCLayer
{
    private LookChangeSetData lookChangeSetData;
    private CharacterList who;
	
	
	public UILabel labelItemName;
	
	public UI2DSprite itemImage;
	
	public UILabel labelHappyPoint;
	
	public UILabel labelMembershipPoint;
	
	public UILabel labelDescription;
	
	public UILabel labelItemPrice;
	
	public override void StartLayer()
	{
		base.StartLayer();
		// This is a direct cast, so data of any other type throws here.
		LookChangeItem_SendObject lookChangeItemSendObject = (LookChangeItem_SendObject)data;
		
		lookChangeSetData = lookChangeItemSendObject.lookChangeSetData;
		who = lookChangeItemSendObject.who;
		
		SetUI();
	}
	
	private void SetUI()
	{
		labelItemName.text = lookChangeSetData.name;
		
		Sprite image = Singleton<BaseSingleton>.Instance.GetImageFromBundle(lookChangeSetData.iconImageName);
		if(image != null)
		{
			itemImage.sprite2D = image;
		}
		
		labelHappyPoint.text = string.Format("+{0}", lookChangeSetData.happyPoint);
		labelMembershipPoint.text = string.Format("+{0}", lookChangeSetData.membershipPoint);
		labelItemPrice.text = lookChangeSetData.price.ToString();
	}
	
	public void OnClickBtNo()
	{
		EndLayer(PopupRespond.NO);
	}
	
	public void OnClickBtYes()
	{
		EndLayer(PopupRespond.YES);
	}
}
