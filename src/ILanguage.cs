public interface ILanguage
{
    /// <summary>
    /// 语言改变
    /// </summary>
    void OnLanguageChange(LanguageType languageType);
}
