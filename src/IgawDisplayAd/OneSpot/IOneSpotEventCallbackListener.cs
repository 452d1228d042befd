namespace IgawDisplayAd.OneSpot
{
    /// <summary>
    /// VideoComplete is separate from AdClose, so a close alone does not mean the video finished.
    /// </summary>
    internal interface IOneSpotEventCallbackListener
    {
        /**
		 * 동영상 광고 로드 성공.
		 */
        void AdLoadSuccess();

        /**
         * 동영상 광고 로드 실패.
         * @param errorCode 동영상 광고 로드 실패 코드.
         * @param errorMessage 동영상 광고 로드 실패 Desc.
         */
        void AdLoadFailed(int errorCode, string errorMessage);

        /**
		 * 동영상 광고 닫기.
		 */
        void AdClose();

        /**
		 * 동영상 광고 광고 완료.
		 */
        void VideoComplete();
    }
}
