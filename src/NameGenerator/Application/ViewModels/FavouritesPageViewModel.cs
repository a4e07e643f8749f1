/*
 * Backs the favourites page by copying the favourite service's list into an observable collection
 * for binding. It exposes commands to go back, delete, share and reload. A delete changes both the
 * local list and the service, then reloads from the service so the two stay in step. Sharing goes
 * through MAUI's share dialog.
 */
using NameGenerator.Application.Contracts.Services;
using NameGenerator.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace NameGenerator.Application.ViewModels
{
   public class FavouritesPageViewModel : ViewModelBase
    {
        private readonly INavigationService _navigationService;
        private readonly IFavouriteService _favouriteService;

        /// <summary>
        /// Favourites are loaded here, so the list is already filled before any page-load command
        /// runs.
        /// </summary>
        public FavouritesPageViewModel(INavigationService navigationService , IFavouriteService favouriteService)
        {
            _navigationService = navigationService;
            _favouriteService = favouriteService;
            LoadFavourites();
        }

        private ObservableCollection<FavouriteContent> _favourites = new ObservableCollection<FavouriteContent>();
        public ObservableCollection<FavouriteContent> Favourites
        {
            get => _favourites;
            // The change notice lets the bound view pick up the new list, because LoadFavourites
            // swaps in a new collection and does not edit the old one.
            set { _favourites = value; RaisePropertyChanged(nameof(Favourites)); }
        }

        #region "COMMANDS"

        public Command GoBackCommand => new(async () => { await _navigationService.NavigateBack(); });
        public Command DeleteCommand => new(async (par) => { await DeleteFavouriteAsync(par); });
        public Command ShareCommand => new(async (par) => { await ShareAsync(par); });
        public Command OnPageLoadCommand => new(() => { LoadFavourites(); });
        #endregion

        #region "METHODS"
        public void LoadFavourites()
        {
            // Copies the service's items into a new collection, so removing from Favourites leaves
            // the service's own list alone.
            Favourites = new ObservableCollection<FavouriteContent>(_favouriteService.Favourites);
        }
        public async Task DeleteFavouriteAsync(object content)
        {
            // A null argument casts to null and is skipped, but any other type that is not
            // FavouriteContent throws InvalidCastException.
            FavouriteContent model = (FavouriteContent)content;
            if (model != null)
            {                
                Favourites.Remove(model);                
                await _favouriteService.Remove(model);
                // Reloading replaces the locally edited list with the service's list, so the view
                // shows what the service holds.
                LoadFavourites();
            }

        }

        public async Task ShareAsync(object content)
        {
            FavouriteContent model = (FavouriteContent)content;
            // A null argument still opens the dialog, with a null Title and Text.
            await Share.Default.RequestAsync(new ShareTextRequest
            {
                Title = model?.Name,
                Subject = "Nome per il mio amico a 4 zampe: ",
                Text = model?.Name,
            });
        }
        #endregion

        #region override methods
        public override Task OnNavigatedFrom(bool isForwardNavigation)
        {
            // These overrides only pass through to the base class.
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
