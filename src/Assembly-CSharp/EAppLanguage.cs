/// <summary>
/// Supported app languages, Chinese as value 0 and English as 1.
/// </summary>
public enum EAppLanguage
{
    Chinese,
    English
}
