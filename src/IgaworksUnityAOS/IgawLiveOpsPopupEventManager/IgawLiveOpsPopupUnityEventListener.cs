namespace IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
    /// <summary>
    /// Called on a click anywhere on the popup or on its close button.
    /// </summary>
    internal interface IgawLiveOpsPopupUnityEventListener
    {
        // 전체 팝업 클릭시 호출
        void onPopupClick();

        // 닫기 버튼 클릭시 호출
        void onCancelPopupBtnClick();
    }
}
