/*
 * Shows a localized string on a UILabel, looked up by LanguageID, refreshing it when the object is
 * enabled and when event 24 arrives from the event manager.
 */
using UnityEngine;

public class LanguageLabel : MonoBehaviour, ILanguage, ZS_EVENT_EXECUTE {
    /// <summary>
    /// 语言文本
    /// </summary>
    private UILabel lbl;

    /// <summary>
    /// 语言ID
    /// </summary>
    public int LanguageID;


    private void Awake() {
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventRegister(24, this);
        if (lbl == null) {
            lbl = GetComponent<UILabel>();
        }
    }

    private void OnEnable() {
        OnLanguageChange(ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE).CurrentLanguage);
    }

    public void OnLanguageChange(LanguageType languageType) {
        if (LanguageID > 0 && lbl != null) {
            // IDs of 0 or below leave the label untouched; literal backslash-n pairs in the stored
            // text become real line breaks.
            lbl.text = LanguageManager.GetInfoByID(LanguageID).Replace("\\n", "\n");
        }
    }

    public void OperateEvent(ZS_EVENTDATA eventObject) {
        // Only event 24 is handled, and it repeats the OnLanguageChange lookup.
        switch (eventObject.m_eventId) {
            case 24:
                if (LanguageID > 0 && lbl != null) {
                    lbl.text = LanguageManager.GetInfoByID(LanguageID).Replace("\\n", "\n");
                }
                break;
        }
    }
}
