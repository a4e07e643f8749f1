/*
 * Page whose bindings use the view model passed to its constructor.
 */
using NameGenerator.Application.ViewModels;

namespace NameGenerator.Application;

public partial class RewardPage : ContentPage
{
	public RewardPage(RewardPageViewModel viewModel)
	{
		// Set before InitializeComponent so bindings created from XAML resolve immediately.
		BindingContext = viewModel;
		InitializeComponent();
	}
}
