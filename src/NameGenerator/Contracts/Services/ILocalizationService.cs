/*
 * Contract for switching the app language and looking up translated text.
 */
namespace NameGenerator.Contracts.Services;

public interface ILocalizationService
{
    void ChangeLanguage(string language);
    IEnumerable<string> GetAvailableLanguages();
    string GetCurrentLanguage();
    string GetTranslation(string text);
}
