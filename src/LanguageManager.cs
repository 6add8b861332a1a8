/*
 * Looks up localized text by row id. GetInfoByID fetches the row from the language comparison
 * table and returns the column for the language held in the language data module.
 * SetLanguageForFirstLogin sets that language to English once, on first login. Both reach their
 * modules through entity singletons on each call.
 */
using LocalModels;
using LocalModels.Bean;

/// <summary>
/// 多语言文本 (Language_ComparisonTable, 按当前语言取列)
/// </summary>
public static class LanguageManager
{
    private static LanguageDataModule GetLanguageDataModule
    {
        get { return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LanguageDataModule>(DataNames.LANGUAGE); }
    }

    /// <summary>
    /// 根据Id获取当前语言的文本, 没有该行时返回空字符串
    /// </summary>
    public static string GetInfoByID(int id)
    {
        Language_ComparisonTable data = ZS_Entity<LocalModelManager>.GetEntity().GetLanguage_ComparisonTableModelInstance().GetElementById(id);
        if (data == null)
            return string.Empty;

        // Languages without a case, including ENGLISH, fall through to the english column; for
        // example, Hindi reads the india column.
        switch (GetLanguageDataModule.CurrentLanguage)
        {
            case LanguageType.CHINESE: return data.chinese;
            case LanguageType.ITALIAN: return data.italian;
            case LanguageType.SPANISH: return data.spanish;
            case LanguageType.Turkish: return data.turkish;
            case LanguageType.ARABIC: return data.arabic;
            case LanguageType.Hindi: return data.india;
            case LanguageType.PORTUGUESE: return data.portuguese;
            case LanguageType.TRADITIONALCHINESE: return data.traditionalchinese;
            case LanguageType.GERMAN: return data.german;
            case LanguageType.FRENCH: return data.french;
            case LanguageType.KOREAN: return data.korean;
            case LanguageType.JAPANESE: return data.japanese;
            case LanguageType.RUSSIAN: return data.russian;
            default: return data.english;
        }
    }

    /// <summary>
    /// 首次登陆时设置语言 (第一种语言: 英语)
    /// </summary>
    public static void SetLanguageForFirstLogin()
    {
        LanguageDataModule languageDM = GetLanguageDataModule;
        // The flag is cleared in the same step, so a language chosen later is not overwritten by
        // later calls.
        if (languageDM.IsFirstLogin)
        {
            languageDM.CurrentLanguage = LanguageType.ENGLISH;
            languageDM.IsFirstLogin = false;
        }
    }
}
