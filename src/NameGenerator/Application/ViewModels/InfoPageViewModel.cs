/*
 * View model for the info page. Its only behaviour is GoBackCommand, which returns to the previous
 * page through the shared navigation service. Its lifecycle overrides just hand on to the base,
 * which does nothing.
 */
using NameGenerator.Application.Contracts.Services;

namespace NameGenerator.Application.ViewModels;

public class InfoPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    public Command GoBackCommand => new Command(async () =>
    {
        // NavigateBack throws InvalidOperationException when this page is the only one on the
        // stack.
        await _navigationService.NavigateBack();
    });

    public InfoPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public override Task OnNavigatedFrom(bool isForwardNavigation)
    {
        return base.OnNavigatedFrom(isForwardNavigation);
    }

    public override Task OnNavigatingTo(object parameter)
    {
        return base.OnNavigatingTo(parameter);
    }

    public override Task OnNavigatedTo()
    {
        return base.OnNavigatedTo();
    }
}
