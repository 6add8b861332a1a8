/// <summary>
/// 语言 (以 int 保存在 CurrentLanguage, 顺序同 Language_ComparisonTable 的列)
/// </summary>
public enum LanguageType
{
    ENGLISH = 0,
    CHINESE,
    ITALIAN,
    SPANISH,
    Turkish,
    ARABIC,
    Hindi,
    PORTUGUESE,
    TRADITIONALCHINESE,
    GERMAN,
    FRENCH,
    KOREAN,
    JAPANESE,
    RUSSIAN,
}
