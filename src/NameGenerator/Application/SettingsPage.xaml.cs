/*
 * Hands the injected view model to the page as its binding source.
 */
namespace NameGenerator.Application;

public partial class SettingsPage : ContentPage
{
    public SettingsPage(ViewModels.SettingsPageViewModel viewModel)
    {
        // Assigned first, so markup bindings resolve against it as they're created.
        BindingContext = viewModel;
        InitializeComponent();
    }
}
