/*
 * Maps the device culture to a short language code, lists the six supported codes, switches the UI
 * culture and looks up translated strings. ChangeLanguage and GetTranslation both go through
 * AppLocalization.Culture, so a lookup uses whatever culture was set last.
 */
using NameGenerator.Contracts.Services;
using NameGenerator.Localization;
using NameGenerator.Resources.Localization;

namespace NameGenerator.Services
{
    public class LocalizationService : ILocalizationService
    {
        public string GetCurrentLanguage()
        {
            // This reads the thread's current culture, which ChangeLanguage does not change. A
            // name such as "fr-CA" becomes "fr", and a name that matches none of the six, such as
            // "ja-JP", is returned as it is.
            var culture = System.Globalization.CultureInfo.CurrentCulture?.Name;
            if (culture?.Contains("en-") == true) culture = "en";
            else if (culture?.Contains("de-") == true) culture = "de";
            else if (culture?.Contains("it-") == true) culture = "it";
            else if (culture?.Contains("es-") == true) culture = "es";
            else if (culture?.Contains("fr-") == true) culture = "fr";
            else if (culture?.Contains("pt-") == true) culture = "pt";

            return culture;
        }

        public IEnumerable<string> GetAvailableLanguages()
        {
            return new List<string> { "de", "en", "es", "it", "fr", "pt" };
        }

        public void ChangeLanguage(string language)
        {
            // An unknown culture name makes the CultureInfo constructor throw a
            // CultureNotFoundException.
            LocalizationResourceManager.Instance.SetCulture(new System.Globalization.CultureInfo(language));
        }

        public string GetTranslation(string text)
        {
            // Returns null when the key is missing from the resources.
            var translation =  AppLocalization.ResourceManager.GetObject(text, AppLocalization.Culture);
            return translation?.ToString();
        }
    }
}
