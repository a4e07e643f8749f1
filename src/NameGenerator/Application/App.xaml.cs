/*
 * Runs the app's startup. The constructor stores four injected services and sets an empty
 * NavigationPage as the root. OnStart then loads favourites, app state and data one after another,
 * marks the favourite names in the data, and only then navigates to the main page.
 */
using System.Linq;
using NameGenerator.Application.Contracts.Services;
using NameGenerator.Contracts.Services;
using NameGenerator.Domain.Contracts.Services;

namespace NameGenerator.Application;

public partial class App : Microsoft.Maui.Controls.Application
{
    private readonly IFavouriteService _favouriteService;
    private readonly IAppStateService _appStateService;
    private readonly IDataService _dataService;
    private readonly INavigationService _navigationService;

    public App(
        INavigationService navigationService,
        IFavouriteService favouriteService,
        IAppStateService appStateService,
        IDataService dataService)
    {
        _favouriteService = favouriteService;
        _appStateService = appStateService;
        _dataService = dataService;
        _navigationService = navigationService;

        InitializeComponent();
        // No content page is shown until OnStart has finished loading.
        MainPage = new NavigationPage();
    }

    protected override async void OnStart()
    {
        await _favouriteService.LoadAsync();
        await _appStateService.LoadAsync();
        await _dataService.LoadAsync();

        // This runs after the loads because it reads the loaded favourites and marks them in the
        // loaded data.
        var favouriteNames = _favouriteService.Favourites.Select(x => x.Name);
        _dataService.SetContentAsMarked(favouriteNames);

        await _navigationService.NavigateToMainPage();
    }
}
