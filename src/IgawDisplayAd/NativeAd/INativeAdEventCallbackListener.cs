namespace IgawDisplayAd.NativeAd
{
    /// <summary>
    /// Success passes the ad content as flat arguments, with each image's height before its width,
    /// then rating and action strings.
    /// </summary>
    internal interface INativeAdEventCallbackListener
    {
        /**
		 * 네이티브 광고 로드 성공.
		 * @param title 광고 타이틀.
		 * @param iconImgURL 아이콘 이미지 URL.
		 * @param iconHeight 아이콘 세로 길이.
		 * @param iconWidth 아이콘 가로 길이.
		 * @param summary_description 광고 요약 설명.
		 * @param detail_description 광고 상세 설명.
		 * @param screenshotsImgURL 스크린샷 이미지 URL.
		 * @param screenShotsHeight 스크린샷 세로 길이.
		 * @param screenShotsWidth 스크린샷 가로 길이.
		 */
        void AdLoadSuccess(string title, string iconImgURL, int iconHeight, int iconWidth, string summary_description, string detail_description, string screenshotsImgURL,
                                           int screenShotsHeight, int screenShotsWidth, string rating, string action);

        /**
         * 네이티브 광고 로드 실패.
         * @param errorCode 네이티브 광고 로드 실패 코드.
         * @param errorMessage 네이티브 광고 로드 실패 Desc.
         */
        void AdLoadFailed(int errorCode, string errorMessage);
    }
}
