using System.Globalization;
using UnityEngine;

public static class LanguageHelper
{
    /// <summary>
    /// The language's name as the texts are keyed, e.g. "English".
    /// </summary>
    public static string GetStringFromLanguage(SystemLanguage language)
    {
        return language.ToString();
    }

    /// <summary>
    /// ISO 639-1 code of the system language, e.g. "en"; "en" when the language has none.
    /// </summary>
    public static string Get2LetterISOCodeFromSystemLanguage()
    {
        string languageName = GetStringFromLanguage(Application.systemLanguage);
        foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
        {
            if (culture.EnglishName == languageName)
                return culture.TwoLetterISOLanguageName;
        }
        return "en";
    }
}
