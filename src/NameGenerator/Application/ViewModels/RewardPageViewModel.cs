/*
 * View model for the reward page. GoBackCommand pops it through the shared navigation service. The
 * navigation lifecycle overrides add nothing to the base's empty, already-completed tasks.
 */
using NameGenerator.Application.Contracts.Services;

namespace NameGenerator.Application.ViewModels;

public class RewardPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    public Command GoBackCommand => new Command(async () =>
    {
        // This throws InvalidOperationException rather than doing nothing when there is no page
        // below this one.
        await _navigationService.NavigateBack();
    });

    public RewardPageViewModel(INavigationService navigationService)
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
