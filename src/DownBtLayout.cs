/*
 * Plays one of three numbered voice clips for the character in who, and shows pauseObj while a
 * clip plays. A click toggles between states through SetState, and Update switches back to NPlay
 * as soon as the clip stops.
 */
using UnityEngine;
using SA.Common.Pattern;

public class DownBtLayout : MonoBehaviour {

	public CharacterList who;

	private string audioId_Base;
	private string audioId_Random;

	public GameObject pauseObj;

	DownButtonState buttonState;
	
	void Start()
	{
		audioId_Base = string.Format("{0}_RESOURCE_",who);
	}
	
	void OnDisable()
	{
		if(AudioController.IsPlaying(GetFullAudioId()) )
		{
			AudioController.Stop(GetFullAudioId());
		}
	}
	
	public void OnClickButton()
	{
		if(buttonState == DownButtonState.Play)
		{
			SetState(DownButtonState.NPlay);
		}	
		else
		{
			// Stopping the whole voice category first keeps another voice from overlapping the new
			// clip.
			var category = AudioController.GetCategory(SettingSoundType.VOICE.ToString());
			if(category.AudioItems.Length > 0)
			{
				AudioController.StopCategory(SettingSoundType.VOICE.ToString());
			}
			SetState(DownButtonState.Play);	
		}
	}

	/// <summary>
	/// This runs every frame, so while nothing plays it keeps calling SetState(NPlay), which keeps
	/// pauseObj hidden.
	/// </summary>
	void Update()
	{
		if (!AudioController.IsPlaying(GetFullAudioId()))
		{
			SetState(DownButtonState.NPlay);
		}
	}

	void SetState(DownButtonState _changeState)
	{
		buttonState = _changeState;
		switch(buttonState)
		{
			case DownButtonState.NPlay:	
			if(AudioController.IsPlaying(GetFullAudioId()) )
			{
				AudioController.Stop(GetFullAudioId());
			}
			pauseObj.SetActive(false);
			break;

			case DownButtonState.Play:
			SetRandomId();
			Singleton<BaseSingleton>.Instance.SoundPlay(GetFullAudioId(),SettingSoundType.VOICE);
			pauseObj.SetActive(true);
			break;
		}
	}

	void SetRandomId()
	{
		int val = 0; 
		// Truncating a float from [1, 3.9] gives 1, 2 or 3; for example 3.7 becomes 3, so the full
		// id ends in _RESOURCE_1, _RESOURCE_2 or _RESOURCE_3.
		val = (int) System.Math.Truncate(Random.Range(1f,3.9f));

		audioId_Random = val.ToString();
	}

	string GetFullAudioId()
	{
		return string.Format("{0}{1}", audioId_Base,audioId_Random);
	}
}
