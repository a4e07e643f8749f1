/*
 * Contract that view models use to open each app page or return to the previous one.
 */
namespace NameGenerator.Application.Contracts.Services;

public interface INavigationService
{
    Task NavigateToExplorePage();
    Task NavigateToFavouritesPage();
    Task NavigateBack();
    Task NavigateToMainPage();
    Task NavigateToSettingsPage();
    Task NavigateToFilterPage();
    Task NavigateToInfoPage();
    Task NavigateToRewardPage();
}
