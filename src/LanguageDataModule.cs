/*
 * Data module that keeps a first-login flag and the current language in PlayerPrefs, and sets the
 * language when event 24 is dispatched to it after RegisterEvents.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
    private const int SetLanguageEventId = 24;

    //首次登陆
    public bool IsFirstLogin
    {
        // A missing key defaults to 1, so a fresh install counts as first login until the setter
        // writes 0.
        get { int isLogin=PlayerPrefs.GetInt("IsFirstLogin", 1); return isLogin == 1 ? true : false; }
        set { 
            PlayerPrefs.SetInt("IsFirstLogin", value==true?1:0);
        }
    }

    public string GetName()
    {
        return DataNames.LANGUAGE;
    }

    public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
    {
        eventSystem.EventRegister(SetLanguageEventId, this);
    }
    


    public void OperateEvent(ZS_EVENTDATA eventObject)
    {
        switch (eventObject.m_eventId)
        {
                

            case SetLanguageEventId:
                {
                    // The payload must unbox as LanguageType; other payload types, such as a
                    // string, make this cast throw.
                    LanguageType mLanguageType = (LanguageType)eventObject.m_eventObject;
                   
                    CurrentLanguage = mLanguageType;
                }
                break;
        
        }

    }

    public LanguageType CurrentLanguage
    {
        get{
         // With nothing stored, this yields the LanguageType whose value is 0.
         return (LanguageType)PlayerPrefs.GetInt("CurrentLanguage",0);
        }

        set
        {

            PlayerPrefs.SetInt("CurrentLanguage", (int)value);
        }
    }


}
