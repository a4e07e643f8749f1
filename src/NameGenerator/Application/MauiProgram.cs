/*
 * Builds the MAUI app. It registers the App root, the community toolkit, one font and version
 * tracking, then puts every service, page and view model into the dependency container before
 * building it.
 */
using CommunityToolkit.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NameGenerator.Application.Contracts.Services;
using NameGenerator.Application.Services;
using NameGenerator.Application.ViewModels;
using NameGenerator.Contracts.Services;
using NameGenerator.DataProviderService.Services;
using NameGenerator.Domain.Contracts.Services;
using NameGenerator.Services;

namespace NameGenerator.Application;

public static class MauiProgram
{
	public static Microsoft.Maui.Hosting.MauiApp CreateMauiApp()
	{
		var builder = Microsoft.Maui.Hosting.MauiApp.CreateBuilder();
		// The font file is registered under the alias OpenSansRegular, and version tracking is
		// switched on through Essentials.
		builder
			.UseMauiApp<App>()
			.UseMauiCommunityToolkit()
			.ConfigureFonts(fonts => { fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular"); })
            .ConfigureEssentials(essentials => { essentials.UseVersionTracking(); });

		// Services are singletons, so every view model resolved from the container shares the same
		// navigation, state, alert, data and favourites instances.
		builder.Services.AddSingleton<INavigationService, NavigationService>();
		builder.Services.AddSingleton<IAppStateService, AppStateService>();
		builder.Services.AddSingleton<IAlertService, AlertService>();
		builder.Services.AddSingleton<IDataService, DataService>();
        builder.Services.AddSingleton<IFavouriteService, FavouriteService>();
		builder.Services.AddSingleton<ILocalizationService, LocalizationService>();
		builder.Services.AddSingleton<IVibrationService, VibrationService>();

        // Pages and view models are singletons too, so one instance of each lives as long as the
        // app, and view model state survives navigating away and back.
        builder.Services.AddSingleton<MainAppPage>();
        builder.Services.AddSingleton<MainAppPageViewModel>();

        builder.Services.AddSingleton<InfoPage>();
        builder.Services.AddSingleton<InfoPageViewModel>();

        builder.Services.AddSingleton<RewardPage>();
        builder.Services.AddSingleton<RewardPageViewModel>();

        builder.Services.AddSingleton<ExplorePage>();
        builder.Services.AddSingleton<ExplorePageViewModel>();

        builder.Services.AddSingleton<FavouritesPage>();
        builder.Services.AddSingleton<FavouritesPageViewModel>();

        builder.Services.AddSingleton<SettingsPage>();
        builder.Services.AddSingleton<SettingsPageViewModel>();

        builder.Services.AddSingleton<FilterPage>();
        builder.Services.AddSingleton<FilterPageViewModel>();

        return builder.Build();
	}
}
