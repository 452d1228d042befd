/*
 * Name-entry popup: OK hands the two inputs to SaveData.SetUserName, which validates them and
 * calls back; an OK result closes the layer with YES, and other results show a toast.
 */
using UnityEngine;

public class PopupChangeName : BCLayer {
    
    public UIInput Input_FirstName;
    public UIInput Input_SecondName;

    public UILabel m_FirstNameLabel;
    
    void OnEnable()
    {
        // English gets the smaller 16-point label, and every other language gets 20.
        if(Singleton<BaseSingleton>.Instance.mLang == SystemLanguage.English)
        {
            m_FirstNameLabel.fontSize = 16;
        }
        else
        {
            m_FirstNameLabel.fontSize = 20;
        }
    }

    public void OnClickBtOk()
    {
        NameType names = new NameType();
        names.firstName = Input_FirstName.value;
        names.secondName = Input_SecondName.value;
        Singleton<SaveData>.Instance.SetUserName(names, CallBack_Name);
    }

    void CallBack_Name(SaveData.NameRespond respond)
    {
        if(respond != SaveData.NameRespond.OK)
        {
            string text = string.Empty;
            // NULL and NUMBER have their own messages; any other non-OK result leaves text empty,
            // so an empty toast is shown.
            switch(respond)
            {      
                case SaveData.NameRespond.NULL:
                        text = Localization.Get("text99");
                        break; 
                case SaveData.NameRespond.NUMBER:
                        text = Localization.Get("text100");
                        break;
            }
            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(text, 3f);
        }
        else
        {            
            // YES lets the opener refresh what it shows, as PopupSetting does through SetName.
            EndLayer(PopupRespond.YES);
        }
    }
}
