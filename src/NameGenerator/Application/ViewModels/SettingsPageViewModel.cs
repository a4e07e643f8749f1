/*
 * Backs the settings page. It lists the available languages, applies a language whenever
 * LanguageSelected is set, shows the build and version, and holds the animation flag the page
 * binds to. The constructor reads the language list and the current language from the localization
 * service and composes the version text; the load command then turns the animation on. A command
 * on a hidden label counts taps, and from the fourth tap on it flips the animation flag and shows
 * a toast with a quote on every tap. The navigation commands and hooks only forward to the
 * navigation service or the base class.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using NameGenerator.Domain.Contracts.Services;
using NameGenerator.Contracts.Services;
using NameGenerator.Application.Contracts.Services;

namespace NameGenerator.Application.ViewModels;

public class SettingsPageViewModel : ViewModelBase
{
    /// <summary>
    /// Injected together with the other services; the members shown here do not read it.
    /// </summary>
    private readonly IDataService _dataService;
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Supplies the language list and current language at construction, and applies every later
    /// language change.
    /// </summary>
    private readonly ILocalizationService _localizationService;
    private readonly IAppStateService _appStateService;

    /// <summary>
    /// Filled once in the constructor. It becomes an empty list when the service returns null, so
    /// bindings never see a null collection.
    /// </summary>
    public ObservableCollection<string> Languages { get; set; }

    /// <summary>
    /// Determines the language used in the Preference Menu Item, through Dependency Injection. 
    /// Public variables allow to pass on specific elements of data to ViewModels and to Dialog Containers. 
    /// </summary>
    /// <value>
    /// Property LanguageSelected is the Property that allows the XAML Page to interact with the ViewModel Entity.
    /// </value>
    private string _languageSelected;
    public string LanguageSelected
    {
        get => _languageSelected;
        set
        {
            _languageSelected = value;
            // Every set applies the language immediately, before the notification, even when the
            // same language is picked again. The constructor writes the field directly, so the
            // initial value never triggers ChangeLanguage.
            _localizationService.ChangeLanguage(value);

            RaisePropertyChanged(nameof(LanguageSelected));
        }
    }

    /// <summary>
    /// Determines whether the UI has loaded the UI. Enables the Page on which the ViewModel is defined.
    /// Hides the Page on which the ViewModel is defined if false.
    /// </summary>
    /// <value>
    /// Binding the Property to another Element enables Animation Behaviours.
    /// Private _isAnimationPlaying is a default Field of the Class that determines whether the page has completed loading and determines Properties\Actions, defaults to false.
    /// IsAnimationPlaying is the Property that allows the XAML Page to interact with the ViewModel Entity.
    /// </value>
    private bool _isAnimationPlaying = false;
    public bool IsAnimationPlaying
    {
        get => _isAnimationPlaying;
        set
        {
            // No equality check, so each assignment notifies; SecretFunction relies on every flip
            // reaching the view.
            _isAnimationPlaying = value;
            RaisePropertyChanged(nameof(IsAnimationPlaying));
        }
    }

    /// <summary>
    /// Version Property determines a latest update release in the current State of the Application. 
    /// </summary>
    /// <value>
    /// Getters and Setters to get or modify the following.
    /// The value for this section of the Preferences in the Settings Page View. 
    /// Private _version is a default Field of the Class, defaults to empty.
    /// </value>
    private string _version = "";
    public string Version
    {
        get => _version;
        set
        {
            // Assigned once in the constructor; the setter still notifies so a bound label picks
            // up the composed text.
            _version = value;
            RaisePropertyChanged(nameof(Version));
        }
    }

    /// <summary>
    /// Counts the taps on the hidden label of the Settings Page that trigger the secret function.
    /// </summary>
    private int _secretFunctionTaps = 0;

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command GoBackCommand = new Command(async () => await _navigationService.NavigateBack()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value> 
    public Command GoBackCommand => new(async () => await _navigationService.NavigateBack());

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
    /// Command SecretFunctionCommand = new Command(async () => await SecretFunction()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value>
    public Command SecretFunctionCommand => new Command(async () => await SecretFunction());

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command OnPageLoadCommand = new Command(() => Load()) is a public method defined in the ViewModel that will execute a synchronous action.
    /// </value> 
    public Command OnPageLoadCommand => new Command(() => Load());


    /// <summary>
    /// Order matters: the localization service must be stored before the language list and current
    /// language are read from it.
    /// </summary>
    public SettingsPageViewModel(IDataService dataService, INavigationService navigationService, ILocalizationService localizationService, IAppStateService appStateService)
    {
        _dataService = dataService;
        _navigationService = navigationService;
        _localizationService = localizationService;
        _appStateService = appStateService;
        // A null language list from the service falls back to an empty list.
        IEnumerable<string> languages = _localizationService.GetAvailableLanguages() ?? new List<string>();
        // Falls back to an empty string when no current language is reported, so LanguageSelected
        // is never null after construction.
        _languageSelected = _localizationService.GetCurrentLanguage() ?? "";
        Languages = new ObservableCollection<string>(languages);

        // Composed as "V", the current build, a vertical bar, then the current version string,
        // both read from MAUI's VersionTracking.
        Version = "V" + VersionTracking.Default.CurrentBuild + "|" + VersionTracking.Default.CurrentVersion;
    }

    /// <summary>
    /// A synchronous method that gets called in the page's lifecyle as the page is loaded.
    /// </summary>
    private void Load()
    {
        // Load only turns the flag on; after that, SecretFunction toggles it.
        IsAnimationPlaying = true;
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

    /// <summary>
    /// An easter egg bound to a label in the Settings Page View. Once the label has been tapped more than 3 times,
    /// every further tap toggles the animation and shows a toast popup using the Toast method of the CommunityToolkit.Maui component.
    /// </summary>
    private async Task SecretFunction()
    {
        // Adds one per tap. The counter is never reset while this view model lives, so every tap
        // after the third keeps toggling.
        _secretFunctionTaps++;
        // Taps one to three do nothing. Tap four flips IsAnimationPlaying (true to false once Load
        // has run), tap five flips it back, and each of these taps also shows the toast.
        if (_secretFunctionTaps > 3)
        {
            IsAnimationPlaying = !IsAnimationPlaying;
            // A new token source is created for each toast; nothing here cancels it, so the toast
            // runs for its full duration.
            var cancellationTokenSource = new CancellationTokenSource();
            string text = "Success is not final, failure is not fatal, it is the courage to continue that counts. Winston Churchill";
            ToastDuration duration = ToastDuration.Long;
            double fontSize = 14;
            // CommunityToolkit.Maui's Toast.Make builds the message with the long duration and
            // font size 14; awaiting Show returns once the toast has been shown.
            var toast = Toast.Make(text, duration, fontSize);
            await toast.Show(cancellationTokenSource.Token);
        }
    }
}
