/*
 * View model whose only action is navigating back; its navigation hooks pass straight through to
 * ViewModelBase.
 */
using NameGenerator.Application.Contracts.Services;

namespace NameGenerator.Application.ViewModels
{
    public class BuyMeACoffeePageViewModel: ViewModelBase
    {
        private readonly INavigationService _navigationService;

        #region Properties

        public Command GoBackCommand
        {
            // The getter builds a new Command on every read, and each one awaits the injected
            // navigation service's NavigateBack.
            get { return new Command(async () => { await _navigationService.NavigateBack(); }); }
        }

        #endregion

        #region Constructor

        public BuyMeACoffeePageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        #endregion

        #region Navigation

        /// <summary>
        /// These overrides add no behaviour and only forward to the base implementations.
        /// </summary>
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

        #endregion
    }
}
