using UnityEngine;

public class PremiumManager : MonoBehaviour
{
	/// <summary>
	/// 매인녀석에서 프리미엄 버튼 표시 관리
	/// </summary>
	//프리미엄 코인
	public GameObject btPremiumCoinObj;
	//프리미엄 파자마
	public GameObject btPremiumPajamaObj;
	//프리미엄 오브젝트들 리포지션
	public UIGrid grid;
	//팝업을 최초에 구입하지 않았을 떄 뜨게 해주기 위한 값
	private bool isFirst = true;

	/// <summary>
	/// SetBtPremium runs before the subscriptions, so the first check uses current save data.
	/// </summary>
	void OnEnable() {
		SetBtPremium();
		Base.ChangePremiumState += SetBtPremium;
		LookChangeItem.Event_BuyLookChangeItem += SetBtPremium;
	}

	void OnDisable() {
		Base.ChangePremiumState -= SetBtPremium;
		LookChangeItem.Event_BuyLookChangeItem -= SetBtPremium;
	}

	#region 모두 구매시 버튼 비활성화
	//버튼 비활성처리 실행
	private void SetBtPremium() {
		
		//코인 프리미엄 버튼 닫기
		if(Singleton<SaveData>.Instance.IsBuyPremium(PremiumType.BIGCOIN) && Singleton<SaveData>.Instance.IsBuyPremium(PremiumType.SMALLCOIN)) {
			btPremiumCoinObj.SetActive(false);
		}
		else {
			//처음에 한번만 활성화
			if(isFirst) {
				ActivePopupPremiumCoin();
				isFirst = false;
			}
		}
		//파자마 프리미엄 버튼 닫기
		if(Singleton<SaveData>.Instance.IsBuyPremium(PremiumType.PAJAMA)) {
			// Hidden buttons are never shown again here; a fresh instance takes its state from the
			// prefab.
			btPremiumPajamaObj.SetActive(false);
		}

		grid.Reposition();
	}
	#endregion
	#region 버튼을 누르지 않아도 기본적으로 뜨는 팝업
	/// <summary>
	/// 코인팝업 를 활성화 한다.
	/// </summary>
	private void ActivePopupPremiumCoin() {
		//하루 한번 보여주는 팝업이므로 오늘 아직 보지 않았다면 보여주도록 한다.
		if(!Singleton<SaveData>.Instance.IsNViewToday(PopupPremiumType.COIN)) {
			OnClickBtPremiumCoin();
		}
	}
	#endregion
	#region 프리미엄 버튼 클릭이벤트
	/// <summary>
	/// 프리미엄 코인 버튼 클릭
	/// </summary>
	public void OnClickBtPremiumCoin() {
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
			Singleton<BaseSingleton>.Instance.popupManager.popupPremiumCoinObj,
			null,
			null,
			true
		);
	}

	/// <summary>
	/// 프리미엄 파자마 클릭
	/// </summary>
	public void OnClickPremiumPajama() {
		Singleton<BaseSingleton>.Instance.popupManager.OpenPopup(
			Singleton<BaseSingleton>.Instance.popupManager.popupPremiumPajamaObj,
			null,
			null,
			true
		);
	}
	#endregion
}
