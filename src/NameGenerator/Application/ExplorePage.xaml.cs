/*
 * Shows the explore page and binds it to the view model passed to its constructor.
 */
using NameGenerator.Application.ViewModels;
using NameGenerator.Contracts.Services;

namespace NameGenerator.Application;

public partial class ExplorePage : ContentPage
{
	public ExplorePage(ExplorePageViewModel viewModel, IAppStateService appStateService)
	{
		BindingContext = viewModel;
		InitializeComponent();
	}
}
