/*
 * Membership level-up popup: when its layer starts it plays the character animation and picks the
 * character with the highest happy plus buff points. It then shows that character's dialogue, the
 * share reward and progress toward the next grade. Each enable stacks its panel above earlier ones
 * through BaseSingleton's depth counter, and the share button is hidden once the current grade is
 * recorded as shared. The voice button replays a per-character LEVELUP voice, which is stopped
 * when the layer ends.
 */
using System.Collections;
using UnityEngine;

public class PopupLevelUpMembership : BCLayer
{
	void Start()
	{
		Sprite sprite = BaseSingleton.Instance.GetImageFromBundle("p23_bg");

		if(sprite != null)
		{
			spriteBg.sprite2D = sprite;
		}
	}

	private void OnEnable()
	{
        Base.ChangeMembershipButtonState += SetShareButton;
		panel.depth = BaseSingleton.Instance.newDepthOfLevelUpMembership;
		BaseSingleton.Instance.newDepthOfLevelUpMembership++;
		AniObj.SetActive(false);

        SetShareButton();

        collider.enabled = true;
	}
	
	/// <summary>
	/// Re-hides the icon on every physics step while enabled in Main, so it stays hidden even if it
	/// is shown again elsewhere.
	/// </summary>
	private void FixedUpdate()
	{
		if(BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
		{
			Day7ADLib.Instance.HideADMainIcon();
		}
	}
	
	private void OnDisable()
	{
        Base.ChangeMembershipButtonState -= SetShareButton;
        if (BCSceneManager.Instance.CurrentScene().name == SceneList.Main.ToString())
		{
			Day7ADLib.Instance.ShowADMainIcon();
		}
	}
	public CharacterManager characterManager;
	public UILabel labelShareReward;
	private CharacterList who;
	public Animation CharacterDataAni;
	public GameObject AniObj;
	public UILabel labelMessage;
	public UILabel labelMembershipGrade;
	public UISlider sliderMembership;
	public UI2DSprite spriteBg;
	public UIPanel panel;
	public GameObject btShareObj;

	public Collider2D collider;

	public string audioId = string.Empty;
	
	public override void StartLayer()
	{
		base.StartLayer();
		
		AniObj.SetActive(true);	//Animation 뒤늦게 플레이 되는 현상 방지
		CharacterDataAni.Play();
		who = WhoIsBestHappyPoint();
		
		characterManager.Who(who);
		
		labelMessage.text = GetXmlData.Instance.listLevelupDialogue[(int)who].message;
		labelShareReward.text = BaseSingleton.membershipLevelupReward.ToString();
		
		// Voice IDs follow the character enum name, e.g. BOY1 gives "BOY1_LEVELUP", which
		// IsAudioClipFromBundle sends to the bundle.
		audioId = string.Format("{0}_LEVELUP", who);
		
		SetMembershipData();
	}
	
	//멤버십을 몇 %까지 달성했는지 설정.
	private void SetMembershipData()
	{
		MembershipGrade savedGrade = SaveData.Instance.membershipGrade;
		labelMembershipGrade.text = string.Format(Localization.Get("text265"), GetXmlData.Instance.listMembershipGradeLimitData[(int)savedGrade].gradeName);

		//슬라이더 value를 설정.

		long savedPoint = SaveData.Instance.membershipPoint;
		long savedMaxLimit = 0;	long savedMinLimit = 0;
		
		//거장이면
		if(GetXmlData.Instance.listMembershipGradeLimitData[GetXmlData.Instance.listMembershipGradeLimitData.Count - 1].limitPoint <= savedPoint)
		{
			// At the top grade the minimum stays 0 and the maximum is the top limit, so the bar
			// shows point divided by limit, reaching 1 at the limit.
			savedMaxLimit = GetXmlData.Instance.listMembershipGradeLimitData[GetXmlData.Instance.listMembershipGradeLimitData.Count - 1].limitPoint;
		}
		else
		{		
			savedMinLimit = GetXmlData.Instance.listMembershipGradeLimitData[(int)savedGrade].limitPoint;
			savedMaxLimit = GetXmlData.Instance.listMembershipGradeLimitData[(int)savedGrade+1].limitPoint;
		}

		// Progress between the current grade's limit and the next one, e.g. limits 1000 and 3000
		// with 2000 points gives 0.5; negative results are clamped to 0.
		float value = (float)(SaveData.Instance.membershipPoint - savedMinLimit) / (float)(savedMaxLimit - savedMinLimit);
		if(value <= 0)
			sliderMembership.value = 0;
		else
			sliderMembership.value = value;
	}

	/// <summary>
	/// Checks enum values 1 through 5. The &lt;= comparison lets the later character win a tie, and
	/// if all points are negative BOY1 is returned.
	/// </summary>
	private CharacterList WhoIsBestHappyPoint()
	{
		CharacterList whoLevelUp = CharacterList.BOY1;
		int maxPoint = 0;
		for(int i=1; i<6; i++)
		{	
			CharacterList who = (CharacterList)i;
			int happyPoint = SaveData.Instance.characterdata[who].GetHappyAndBuffPoint();

			if(maxPoint <= happyPoint)
			{
				maxPoint = happyPoint;
				whoLevelUp = who;
			}

		}
		return whoLevelUp;
	}

	/// <summary>
	/// Restarts the voice: a playing instance is stopped before the button sound and the voice play
	/// again.
	/// </summary>
	public void OnClickBtVoice()
	{
		if(audioId == string.Empty)
			return;
		
		if(AudioController.IsPlaying(audioId))
        {
            AudioController.Stop(audioId);
        }
		BaseSingleton.Instance.SoundPlay("button",SettingSoundType.EFFECT );

		BaseSingleton.Instance.SoundPlay(audioId, SettingSoundType.VOICE );
	}

	/// <summary>
	/// The grade enum is formatted into the localized message, and the share collider is disabled
	/// for two seconds so repeated taps are ignored.
	/// </summary>
	public void OnClickBtShare()
    {
        BaseSingleton.Instance.currentShareType = SnsShareType.MEMBERSHIP;

		string message = string.Format(Localization.Get("text266") + " " + Localization.Get("googleUrl") + " " +Localization.Get("text221"), SaveData.Instance.membershipGrade);
		
		Debug.Log(message);
		Singleton<TwitterManager>.Instance.TwitterPostSend(message);
		BaseSingleton.Instance.SoundPlay("button",SettingSoundType.EFFECT );
		StartCoroutine(BlockBtShare());
	}

	public override void EndLayer(PopupRespond respond = PopupRespond.CANCEL)
	{
		base.EndLayer(respond); 
		AudioController.Stop(audioId);
    }

	private IEnumerator BlockBtShare()
	{
		collider.enabled = false;
		yield return new WaitForSeconds(2f);
		collider.enabled = true;
	}

    /// <summary>
    /// While enabled, this also runs on Base.ChangeMembershipButtonState, so the button follows
    /// grade or share changes.
    /// </summary>
    private void SetShareButton()
    {
       if(SaveData.Instance.IsShareMembership(SaveData.Instance.membershipGrade.ToString()))
       {
            btShareObj.SetActive(false);
       }
       else
       {
          btShareObj.SetActive(true);
       }
    }
}
