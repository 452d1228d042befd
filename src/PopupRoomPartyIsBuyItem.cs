/*
 * Purchase confirmation for a party-room item: it reads the item from LookChangeItem_SendObject
 * data and fills the labels. Unlike the night-room popup, it has no description or already-bought
 * check. Any EndLayer call, such as a plain close, answers NO.
 */
using UnityEngine;

public class PopupRoomPartyIsBuyItem : BCLayer {
	private LookChangeSetData lookChangeSetData;
	private CharacterList who;
	public UILabel labelItemName;
	public UI2DSprite itemImage;
	public UILabel labelHappyPoint;
	public UILabel labelMembershipPoint;
	public UILabel labelItemPrice;

	public override void StartLayer() {
		base.StartLayer();

		LookChangeItem_SendObject _sendObject = (LookChangeItem_SendObject)data;
		lookChangeSetData = _sendObject.lookChangeSetData;
		who = _sendObject.who;

		SetUI();
	}

	private void SetUI() {
		//아이템 명수정
		labelItemName.text = lookChangeSetData.name;

		//아이템 이미지 수정
		Sprite image = Singleton<BaseSingleton>.Instance.GetImageFromBundle(lookChangeSetData.iconImageName);
		if(image != null) {
			itemImage.sprite2D = image;
		}

		//호감도 포인트 수정
		labelHappyPoint.text = string.Format("+{0}", lookChangeSetData.happyPoint);

		//멤버십 포인트 수정
		labelMembershipPoint.text = string.Format("+{0}", lookChangeSetData.membershipPoint);

		//아이템 가격적용
		labelItemPrice.text = lookChangeSetData.price.ToString();
	}

	public void OnClickBtNo() {
		// Both buttons call base.EndLayer directly, because the override below calls OnClickBtNo;
		// calling EndLayer here would recurse without end.
		base.EndLayer(PopupRespond.NO);
	}

	public void OnClickBtYes() {
		base.EndLayer(PopupRespond.YES);
	}

	public override void EndLayer(PopupRespond respond = PopupRespond.CANCEL) {
		OnClickBtNo();
	}
}
