/*
 * Pushes pages from the dependency-injection container onto the main page's navigation stack and
 * passes page events on to each page's ViewModelBase binding context. A push subscribes
 * NavigatedTo, awaits OnNavigatingTo with the parameter, pushes the page, and then subscribes
 * NavigatedFrom. When a page is left, the service checks whether another page was pushed above it.
 * Handlers are removed only when the page was popped, so pages still on the stack keep reporting.
 */
using Microsoft.Maui.Controls;
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Threading.Tasks;
using NameGenerator.Application.Contracts.Services;
using NameGenerator.Application.ViewModels;

namespace NameGenerator.Application.Services;

public class NavigationService : INavigationService
{
    private readonly IServiceProvider _services;
    /// <summary>
    /// This is read on every use, so it always targets the current main page. It throws when there
    /// is no application or no main page.
    /// </summary>
    protected INavigation Navigation => Microsoft.Maui.Controls.Application.Current?.MainPage?.Navigation ?? throw new Exception();

    public NavigationService(IServiceProvider services)
    {
        _services = services;
    }

    public Task NavigateToInfoPage()
    {
        return NavigateToPage<InfoPage>();
    }

    public Task NavigateToExplorePage()
    {
        return NavigateToPage<ExplorePage>();
    }

    public Task NavigateToFavouritesPage()
    {
        return NavigateToPage<FavouritesPage>();
    }

    public Task NavigateToSettingsPage()
    {
        return NavigateToPage<SettingsPage>();
    }

    public Task NavigateToFilterPage()
    {
        return NavigateToPage<FilterPage>();
    }

    public Task NavigateToMainPage()
    {
        return NavigateToPage<MainAppPage>();
    }

    public Task NavigateToRewardPage()
    {
        return NavigateToPage<RewardPage>();
    }

    public Task NavigateBack()
    {
        // The root page is never popped. With one page or fewer on the stack, this throws instead.
        if (Navigation.NavigationStack.Count > 1)
        {
            return Navigation.PopAsync();
        }

        throw new InvalidOperationException("No pages to navigate back to!");
    }

    private async Task NavigateToPage<T>(object parameter = null) where T : Page
    {
        var toPage = ResolvePage<T>();
        if (toPage != null)
        {
            // This is subscribed before the push, so the NavigatedTo raised by the push itself is
            // caught.
            toPage.NavigatedTo += Page_NavigatedTo;

            var pageViewModelBase = GetPageViewModelBase(toPage);

            if (pageViewModelBase != null)
            {
                await pageViewModelBase.OnNavigatingTo(parameter);
            }

            await Navigation.PushAsync(toPage);

            toPage.NavigatedFrom += Page_NavigatedFrom;
        }
        else
        {
            throw new InvalidOperationException($"Unable to resolve type {typeof(T).FullName}");
        }
    }

    private async void Page_NavigatedFrom(object sender, NavigatedFromEventArgs e)
    {
        // isForwardNavigation if this page is now the second last page in stack
        var isForwardNavigation = Navigation.NavigationStack.Count > 1 && Navigation.NavigationStack[Navigation.NavigationStack.Count - 2] == sender;

        if (sender is Page p)
        {
            if (!isForwardNavigation)
            {
                p.NavigatedTo -= Page_NavigatedTo;
                p.NavigatedFrom -= Page_NavigatedFrom;
            }

            await CallNavigatedFrom(p, isForwardNavigation);
        }
    }

    private Task CallNavigatedFrom(Page p, bool isForward)
    {
        var pageViewModelBase = GetPageViewModelBase(p);
        if (pageViewModelBase != null)
        {
            return pageViewModelBase.OnNavigatedFrom(isForward);
        }

        return Task.CompletedTask;
    }

    private async void Page_NavigatedTo(object sender, NavigatedToEventArgs e)
    {
        await CallNavigatedTo(sender as Page);
    }

    private Task CallNavigatedTo(Page p)
    {
        var pageViewModelBase = GetPageViewModelBase(p);
        if (pageViewModelBase != null)
        {
            return pageViewModelBase.OnNavigatedTo();
        }

        return Task.CompletedTask;
    }

    private ViewModelBase GetPageViewModelBase(Page p)
    {
        return p?.BindingContext as ViewModelBase;
    }

    private T ResolvePage<T>() where T : Page
    {
        // GetService returns null for an unregistered page type, and NavigateToPage turns that
        // into an InvalidOperationException.
        return _services.GetService<T>();
    }
}
