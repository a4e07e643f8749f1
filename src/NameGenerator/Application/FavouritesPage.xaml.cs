/*
 * Page shell whose injected view model serves the list and its load, back, delete and share
 * commands.
 */
using NameGenerator.Application.ViewModels;

namespace NameGenerator.Application;

public partial class FavouritesPage : ContentPage
{

    public FavouritesPage(FavouritesPageViewModel viewModel)
	{
        BindingContext = viewModel;

        InitializeComponent();
    }
}
