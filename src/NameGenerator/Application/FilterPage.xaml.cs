/*
 * Binds the page to an injected view model, then passes it the category and group collection
 * views.
 */
using NameGenerator.Application.ViewModels;

namespace NameGenerator.Application;

public partial class FilterPage : ContentPage
{
    public FilterPage(FilterPageViewModel viewModel)
    {
        BindingContext = viewModel;
		
		InitializeComponent();

        // Must follow InitializeComponent, which creates the named collection views passed here.
        viewModel.LoadView(categoryCollectionView, groupCollectionView);
    }
}
