/*
 * Loads the intro image from Resources, keeps the button disabled for 1.5 seconds, and plays the
 * animation once the base scene's isInitAd flag is set; disabling the object calls
 * baseScene.ActiveIllust.
 */
using UnityEngine;
using System.Collections;

public class IntroManager : MonoBehaviour {

    public Base	baseScene;
    public Animation ani;
	public UIButton button;
    public UI2DSprite	image;
    string imageName = "p00_bg2_edit";

	// Use this for initialization
	void Start () {
        image.sprite2D = Resources.Load<Sprite>(string.Format("Image/Main/{0}", imageName));

		button.isEnabled = false;
		StartCoroutine(ButtonActive());
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the animation starts by itself once isInitAd turns true.
		OnClickIntro();
	}

	void OnDisable()
	{
		baseScene.ActiveIllust();
	}

	IEnumerator ButtonActive()
	{
		yield return new WaitForSeconds(1.5f);
		button.isEnabled = true;
	}

	public void OnClickIntro()
	{
		if (baseScene.isInitAd == false) {
			return;
		}
		// Prevents the per-frame calls from restarting an animation that is already playing.
		if (ani.isPlaying == false) {
            ani.Play ();
		}

	}	

	public void DestroyObj()
	{ 
		Object.Destroy (gameObject);
	}




}
