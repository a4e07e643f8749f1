/*
 * Drives a browse screen that shows one random entry at a time: a name, its first category and
 * group, and a separate random picture. Load, next, previous, share and favourite actions are
 * exposed as commands for the page to bind to. Each step to a new entry stashes the current one,
 * which gives a single-step history that GetPreviousAsync can restore once. The favourite flag is
 * recomputed by name from the favourite service whenever the shown entry changes, and is set
 * directly when adding or removing.
 */
using NameGenerator.Application.Contracts.Services;
using NameGenerator.Contracts.Services;
using NameGenerator.Domain.Contracts.Services;
using NameGenerator.Models;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace NameGenerator.Application.ViewModels
{
    public class ExplorePageViewModel: ViewModelBase
    {
        #region Properties

        private readonly INavigationService _navigationService;
        private readonly IDataService _dataService;
        private readonly IFavouriteService _favouriteService;
        private readonly IAppStateService _appStateService;

        /// <summary>
        /// This is set only after the first entry has been fetched in OnLoadAsync, so bindings can
        /// keep content hidden until then.
        /// </summary>
        private bool _loadingCompleted = false;
        public bool LoadingCompleted
        {
            get { return _loadingCompleted; }
            set
            {
                _loadingCompleted = value;
                RaisePropertyChanged(nameof(LoadingCompleted));
            }
        }

        private string _name = "";
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        private string _category = "";
        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
                RaisePropertyChanged(nameof(Category));
            }
        }

        private string _group = "";
        public string Group
        {
            get { return _group; }
            set
            {
                _group = value;
                RaisePropertyChanged(nameof(Group));
            }
        }

        private string _image = "";
        public string Image
        {
            get { return _image; }
            set
            {
                _image = value;
                RaisePropertyChanged(nameof(Image));
            }
        }

        private bool _isFavourite = false;
        public bool IsFavourite
        {
            get { return _isFavourite; }
            set
            {
                _isFavourite = value;
                RaisePropertyChanged(nameof(IsFavourite));
            }
        }

        /// <summary>
        /// Each command property creates a fresh Command on every read, and its lambda only awaits
        /// the matching private method or navigation call.
        /// </summary>
        public Command OnPageLoadCommand
        {
            get { return new Command(async () => { await OnLoadAsync(); }); }
        }

        public Command GetNextCommand
        {
            get { return new Command(async () => { await GetNextAsync(); }); }
        }

        /// <summary>
        /// Single-slot history: GetNextAsync copies the shown entry here before replacing it, and
        /// GetPreviousAsync copies it back.
        /// </summary>
        private bool _isPreviousLoaded = false;
        private string _prevName = "";
        private string _prevImage = "";
        private string _prevGroup = "";
        private string _prevCategory = "";

        public bool IsPreviousLoaded
        {
            get { return _isPreviousLoaded; }
            set
            {
                _isPreviousLoaded = value;
                RaisePropertyChanged(nameof(IsPreviousLoaded));
            }
        }

        public Command GetPreviousCommand
        {
            get { return new Command(async () => { await GetPreviousAsync(); }); }
        }


        public Command ShareCommand
        {
            get { return new Command(async () => { await ShareAsync(); }); }
        }

        public Command AddToFavouritesCommand
        {
            get { return new Command(async () => { await AddToFavouritesAsync(); }); }
        }

        public Command RemoveFromFavouritesCommand
        {
            get { return new Command(async () => { await RemoveFromFavouritesAsync(); }); }
        }

        public Command NavigateFilterCommand
        {
            get { return new Command(async () => { await _navigationService.NavigateToFilterPage(); }); }
        }

        public Command GoBackCommand
        {
            get { return new Command(async () => { await _navigationService.NavigateBack(); }); }
        }

        /// <summary>
        /// This navigates to the favourites page; fetching another entry is done by GetNextCommand.
        /// </summary>
        public Command NextCommand
        {
            get { return new Command(async () => { await _navigationService.NavigateToFavouritesPage(); }); }
        }

        #endregion

        #region Constructor

        public ExplorePageViewModel(INavigationService navigationService, IDataService dataService, IFavouriteService favouriteService,
            IAppStateService appStateService)
        {
            _navigationService = navigationService;
            _dataService = dataService;
            _favouriteService = favouriteService;
            _appStateService = appStateService;

            // These are placeholder values; GetNextAsync checks for the "-" name to tell that no
            // real entry has been shown yet.
            Image = "img001.jpg";
            Name = "-";
            Category = "-";
        }

        #endregion

        #region Navigation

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

        #region Commands

        /// <summary>
        /// LoadingCompleted changes only after the first fetch finishes, and nothing here sets it
        /// back to false.
        /// </summary>
        private async Task OnLoadAsync()
        {
            await GetNextAsync();
            LoadingCompleted = true;
        }

        private async Task GetNextAsync()
        {
            // The content is fetched before the current entry is saved, so the history stays
            // unchanged until the fetch returns.
            var data = await _dataService.GetRandomContentAsync();

            _prevName = Name;
            _prevCategory = Category;
            _prevGroup = Group;
            _prevImage = Image;

            // On first load Name is still "-", so no previous entry is offered; on the second call
            // the saved name is the first real entry, and going back becomes available. An empty
            // name from a null result is not "-", so it does count as a previous entry.
            if (_prevName != "-")
            {
                IsPreviousLoaded = true;
            }

            // Null data or null lists give empty strings, and only the first category and group
            // are shown.
            Name = data?.Tag ?? "";
            Category = data?.Categories?.FirstOrDefault() ?? "";
            Group = data?.Groups?.FirstOrDefault() ?? "";

            // The picture comes from a separate random call, so it is not tied to the content
            // entry.
            Image = await _dataService.GetRandomPictureAsync();

            //is this in favourites?
            IsFavourite = _favouriteService.Favourites.Any(x => x.Name == Name);
        }

        private async Task GetPreviousAsync()
        {
            // Restores only when a previous entry exists and then clears the flag, so a second
            // Back in a row does nothing. The restored entry becomes the new previous one on the
            // next GetNextAsync.
            await Task.Run (() =>
            {
                if (IsPreviousLoaded)
                {
                    Name = _prevName;
                    Category = _prevCategory;
                    Group = _prevGroup;
                    Image = _prevImage;

                    //is this in favourites?
                    IsFavourite = _favouriteService.Favourites.Any(x => x.Name == Name);

                    IsPreviousLoaded = false;
                }
            });
        }

        /// <summary>
        /// Shares the current name as both the title and the text through the platform share sheet.
        /// </summary>
        private async Task ShareAsync()
        {
            await Share.RequestAsync(new ShareTextRequest
            {
                Title = Name,
                Subject = "CatNameGenerator",
                Text = Name
            });
        }

        /// <summary>
        /// Saves the shown name and image, while favourite checks elsewhere in this class match on
        /// the name alone.
        /// </summary>
        private async Task AddToFavouritesAsync()
        {
            await _favouriteService.Add(new FavouriteContent
            {
                Name = Name,
                Image = Image
            });

            IsFavourite = true;
        }

        /// <summary>
        /// Passes a new object built from the current name and image; the service's Remove decides
        /// how it is matched to a stored favourite.
        /// </summary>
        private async Task RemoveFromFavouritesAsync()
        {
            await _favouriteService.Remove(new FavouriteContent
            {
                Name = Name,
                Image = Image
            });

            IsFavourite = false;
        }
        #endregion
    }
}
