/// <summary>
/// 语言 (以 int 保存在 CurrentLanguage, 顺序同设置界面的语言按钮)
/// </summary>
public enum LanguageType
{
    ENGLISH = 0,
    ITALIAN,
    SPANISH,
    ARABIC,
    PORTUGUESE,
    GERMAN,
    RUSSIAN,
    JAPANESE,
    KOREAN,
    FRENCH,
    CHINESE,
    TRADITIONALCHINESE,
    Turkish,
    Hindi,
}
