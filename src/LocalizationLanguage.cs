/// <summary>
/// Languages the text can be shown in; the int values are what LanguageSetting stores.
/// </summary>
public enum LocalizationLanguage {
    English,
    French,
    German,
    Spanish
}
