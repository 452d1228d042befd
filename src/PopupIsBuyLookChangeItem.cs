/*
 * Confirmation popup for buying one look-change item for a character. StartLayer casts the layer
 * data to LookChangeItem_SendObject, keeps the item and character, and fills the name, image,
 * point, price and description labels. Yes closes with YES only when the item is not already
 * bought; otherwise a toast appears.
 */
using UnityEngine;

public class PopupIsBuyLookChangeItem : BCLayer {
	private LookChangeSetData lookChangeSetData;
	private CharacterList who;
	public UILabel labelItemName;
	public UI2DSprite itemImage;
	public UILabel labelHappyPoint;
	public UILabel labelMembershipPoint;
	public UILabel labelDescription;
	public UILabel labelItemPrice;

	public override void StartLayer() {
		base.StartLayer();

		// The data must be a LookChangeItem_SendObject, or this cast throws.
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
		// When the bundle has no sprite, the prefab's existing image stays.
		if(image != null) {
			itemImage.sprite2D = image;
		}

		//호감도 포인트 수정
		labelHappyPoint.text = string.Format("+{0}", lookChangeSetData.happyPoint);

		//멤버십 포인트 수정
		labelMembershipPoint.text = string.Format("+{0}", lookChangeSetData.membershipPoint);

		//아이템 가격적용
		labelItemPrice.text = lookChangeSetData.price.ToString();

		//문구설정
		labelDescription.text = string.Format(Localization.Get("text150"), Strings.Instance.BoyNames[(int)who], lookChangeSetData.name);
	}

	public void OnClickBtNo() {
		EndLayer(PopupRespond.NO);
	}

	public void OnClickBtYes() {
		//구매하지 않았을때만 구매 가능하도록 예외 처리
		if(!Singleton<BaseSingleton>.Instance.isBuyLookChangeItem(who, lookChangeSetData.id)) {
			EndLayer(PopupRespond.YES);
		}
		else {
			//이미 구매한 아이템입니다.
			Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(Localization.Get("text104"), 3f);
		}
	}
}
