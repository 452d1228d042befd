/*
 * Sets the title sprite at startup from a language-specific image under Resources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseIllustManager : MonoBehaviour {
	public UI2DSprite titleImage;
	private string imageName = "p00_title_2";

	// Use this for initialization
	void Start () {
		// The base name is mapped to the current language before the sprite is loaded.
		titleImage.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/{0}", Singleton<BaseSingleton>.Instance.GetImageNameForLanguage(imageName)));
	}
}
