/*
 * Page that takes a RewardPageViewModel through its constructor and binds its XAML to it.
 */
using NameGenerator.Application.ViewModels;

namespace NameGenerator.Application;

public partial class BuyMeACoffeePage : ContentPage
{
    public BuyMeACoffeePage(RewardPageViewModel viewModel)
    {
        // Set before the XAML loads, so bindings start with this view model.
        BindingContext = viewModel;
        InitializeComponent();
    }
}
