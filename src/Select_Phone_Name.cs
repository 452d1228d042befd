/*
 * Handles the phone's name-entry view. The first-name label is sized 16 for English and 20 for
 * other languages. The join button passes both inputs to SaveData.SetUserName. The callback shows
 * a toast for the NULL and NUMBER responses, or switches the phone to the SELECT view on OK.
 */
using UnityEngine;

public class Select_Phone_Name : UnityEngine.MonoBehaviour {

	public Select_Phone select_Phone;
	public UIInput Input_FirstName;
	public UIInput Input_SecondName;

	// UI
	public UILabel m_FirstNameLabel;

	void OnEnable()
	{
		if(Singleton<BaseSingleton>.Instance.mLang == SystemLanguage.English)
		{
			m_FirstNameLabel.fontSize = 16;
		}
		else
		{
			m_FirstNameLabel.fontSize = 20;
		}
	}

	public void OnClickBtJoin()
	{
		NameType nameType = new NameType();
		nameType.firstName = Input_FirstName.value;
		nameType.secondName = Input_SecondName.value;

		Singleton<SaveData>.Instance.SetUserName(nameType, CallBack_Name);
	}

	void CallBack_Name(SaveData.NameRespond respond)
	{
		if(respond != SaveData.NameRespond.OK)
		{
			string toastMessage = string.Empty;
			// A non-OK response other than NULL or NUMBER still shows a toast, with an empty
			// message.
			switch(respond)
			{
			
			case SaveData.NameRespond.NULL:
				toastMessage = Localization.Get("text99");
				break;
				
			case SaveData.NameRespond.NUMBER:
				toastMessage = Localization.Get("text100");
				break;
			}
			
			Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(toastMessage, 3f);
			
		}
		else
		{
			select_Phone.ChangeView(SelectType.SELECT);
		}
	}
}
