namespace IgawDisplayAd.Common
{
    /// <summary>
    /// Load and close callbacks for display ads; a failure brings a numeric code and a message.
    /// </summary>
    internal interface IEventCallbackListener
    {
        /**
		 * 광고 로드 성공 Callback 메소드.
		 */
        void AdLoadSuccess();

        /**
         * 광고 로딩 실패 Callback 메소드.
         * @param errorCode 광고 로딩 실패 코드.
         * @param errorMessage 광고 로딩 실패 메시지.
         */
        void AdLoadFailed(int errorCode, string errorMessage);

        /**
		 * 광고 닫기 Callback 메소드.
		 */
        void AdClose();

    }
}
