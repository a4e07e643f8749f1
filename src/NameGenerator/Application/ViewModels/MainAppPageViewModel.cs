/*
 * Backs the app's main page. Three commands move to the explore, favourites and settings pages
 * through the navigation service, and a fourth opens a donation page in the system-preferred
 * browser. The load command runs a method with an empty body, and the navigation hooks only defer
 * to the base class. Apart from the two injected services, the view model holds no state, so each
 * command works the same no matter when or how often it runs. Every command getter builds a fresh
 * Command, and each one just forwards to its async method or service call.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using NameGenerator.Contracts.Services;
using NameGenerator.Application.Contracts.Services;

namespace NameGenerator.Application.ViewModels;

public class MainAppPageViewModel : ViewModelBase
{
    /// <summary>
    /// Carries out the three page commands; this view model holds no page or view references
    /// itself.
    /// </summary>
    private readonly INavigationService _navigationService;
    private readonly IAppStateService _appStateService;

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command OnPageLoadCommand = new Command(async () => await OnLoadAsync()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value> 
    public Command OnPageLoadCommand => new(async () => await OnLoadAsync());

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command NavigateExploreCommand = new Command(async () => await _navigationService.NavigateToExplorePage()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value>
    public Command NavigateExploreCommand => new Command(async () => await _navigationService.NavigateToExplorePage());

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command NavigateFavouritesCommand = new Command(async () => await _navigationService.NavigateToFavouritesPage()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value>
    public Command NavigateFavouritesCommand => new Command(async () => await _navigationService.NavigateToFavouritesPage());

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command NavigateSettingsCommand = new Command(async () => await _navigationService.NavigateToSettingsPage()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value>
    public Command NavigateSettingsCommand => new Command(async () => await _navigationService.NavigateToSettingsPage());

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command BuyMeACoffeeCommand = new Command(async () => await BuyMeACoffeeAsync()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value>
    public Command BuyMeACoffeeCommand => new Command(async () => await BuyMeACoffeeAsync());

    /// <summary>
    /// Only stores the two services, so no work or I/O happens at construction.
    /// </summary>
    public MainAppPageViewModel(INavigationService navigationService, IAppStateService appStateService)
    {
        _navigationService = navigationService;
        _appStateService = appStateService;
    }

    /// <summary>
    /// A method that uses the Microsoft.Maui.ApplicationModel.Browser component to open the donation web page in the system browser.
    /// </summary>
    private async Task BuyMeACoffeeAsync()
    {
        // Any exception from building the address or launching the browser is caught and ignored.
        // A failed launch therefore leaves the user on the main page with no message, and the
        // command still completes.
        try
        {
            // A fixed donation address. It is built inside the try block, so a parse failure would
            // also be caught.
            Uri uri = new Uri("https://www.buymeacoffee.com/BelnoVio");
            // SystemPreferred lets the platform show the page in its in-app system browser view
            // where one exists, rather than switching to a separate browser app.
            await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }
        catch (Exception)
        {
            // An unexpected error occurred. No browser may be installed on the device.
        }
    }

    /// <summary>
    /// An asynchronous method that gets called in the page's lifecyle as the page is loaded.
    /// </summary>
    private async Task OnLoadAsync()
    {
    }


    /// <summary>
    /// Called from a ViewModel. Allows the ViewModel to react to Navigation away from its associated View according to Application narrative.
    /// </summary>
    /// <value>
    /// isForwardNavigation Boolean that allows to be used in a conditional statement if required, defaults to true. 
    /// </value>
    public override Task OnNavigatedFrom(bool isForwardNavigation) => base.OnNavigatedFrom(isForwardNavigation);

    /// <summary>
    /// Called from a ViewModel. Allows the ViewModel to react to Navigation to its associated View according to Application narrative.
    /// </summary>
    /// <value>
    /// param Object dynamic type expected, defaults to null.
    /// </value>
    public override Task OnNavigatingTo(object parameter) => base.OnNavigatingTo(parameter);


    /// <summary>
    /// Called from a ViewModel. Allows the ViewModel to react to Navigation to its associated View according to Application narrative.
    /// </summary>
    /// <value>
    /// Public Method OnNavigatedTo();
    /// </value>
    public override Task OnNavigatedTo() => base.OnNavigatedTo();

}
