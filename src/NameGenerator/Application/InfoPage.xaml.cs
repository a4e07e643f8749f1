/*
 * Info page that binds to the view model it is given, set before its XAML loads.
 */
using NameGenerator.Application.ViewModels;

namespace NameGenerator.Application;

public partial class InfoPage : ContentPage
{
	public InfoPage(InfoPageViewModel viewModel)
	{
		BindingContext = viewModel;
		InitializeComponent();
	}
}
