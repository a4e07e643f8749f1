/*
 * Lets the user choose category and group filters, restores the saved choice when the page loads,
 * and passes the chosen names to the data service so the suggestions reload. The constructor
 * copies every category and group from the data service into the full lists. The page then hands
 * over its two collection views through LoadView. The load command maps the saved names back onto
 * the full lists, marks the matching rows as selected in those views, and finally sets
 * LoadingCompleted. The selection-changed commands replace CategoriesSelected or GroupsSelected
 * with the view's current items, and the save command sends their names to ReloadTagsByFilter
 * before going back. LoadView must run before the load command, or the rows stay unhighlighted
 * even though the selected lists are filled.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using NameGenerator.Domain.Contracts.Services;
using NameGenerator.Domain.Model;
using NameGenerator.Application.Contracts.Services;

namespace NameGenerator.Application.ViewModels;

/// <summary>
/// Relies on ViewModelBase for RaisePropertyChanged and for the navigation hooks that are
/// overridden further down.
/// </summary>
public class FilterPageViewModel : ViewModelBase
{
    /// <summary>
    /// Provides the full category and group lists, the saved selection names, and the reload of
    /// suggestions by filter.
    /// </summary>
    private readonly IDataService _dataService;
    /// <summary>
    /// Used both after a save and by GoBackCommand to return to the previous page.
    /// </summary>
    private readonly INavigationService _navigationService;

    private bool _loadingCompleted = false;

    /// <summary>
    /// Determines whether the UI has loaded the UI. Enables the Page on which the ViewModel is defined.
    /// Hides the Page on which the ViewModel is defined if false.
    /// </summary>
    /// <value>
    /// Binding the Property to another Element enables Animation Behaviours.
    /// Private _loadingCompleted is a default Field of the Class that determines whether the page has completed loading and determines Properties\Actions, defaults to false.
    /// LoadingCompleted is the Property that allows the XAML Page to interact with the ViewModel Entity.
    /// </value>
    public bool LoadingCompleted
    {
        // The setter has no equality check, so setting true a second time raises the change
        // notification again.
        get => _loadingCompleted;
        set
        {
            _loadingCompleted = value;
            RaisePropertyChanged(nameof(LoadingCompleted));
        }
    }

    /// <summary>
    /// A complete collection of category descriptor items. Public ObservableCollection that notifies the XAML Page when the Data Source has been modified, essentially, inserting or deleting.
    /// </summary>
    private ObservableCollection<CategoryDescriptor> _categories = new ObservableCollection<CategoryDescriptor>();
    /// <summary>
    /// Read-only exposure of the field. The empty collection from the field initializer is replaced
    /// in the constructor, so any binding always reads the data service's categories.
    /// </summary>
    public ObservableCollection<CategoryDescriptor> Categories => _categories;


    /// <summary>
    /// A complete collection of group descriptor items. Public ObservableCollection that notifies the XAML Page when the Data Source has been modified, essentially, inserting or deleting.
    /// </summary>
    private ObservableCollection<GroupDescriptor> _groups = new ObservableCollection<GroupDescriptor>();
    /// <summary>
    /// Follows the same rule as Categories: the constructor's copy of the data service's groups is
    /// the instance bindings see.
    /// </summary>
    public ObservableCollection<GroupDescriptor> Groups => _groups;


    /// <summary>
    /// Binds the selected category descriptor items and updates the ViewModel for the XAML Page itself.
    /// These public variables allow to pass on specific elements of data to ViewModels and to Dialog Containers.
    /// </summary>
    /// <value>
    /// Private _categoriesSelected is a default Field of the Class that determines available data, defaults to an empty collection.
    /// CategoriesSelected is the Property that allows the XAML Page to interact with the ViewModel Entity.
    /// </value>
    private ObservableCollection<CategoryDescriptor> _categoriesSelected  = new ObservableCollection<CategoryDescriptor>();
    /// <summary>
    /// Every writer in this class assigns a whole new collection rather than editing the current
    /// one. Code holding the previous instance therefore keeps the old selection, and
    /// SaveSelectionAsync always reads the latest instance.
    /// </summary>
    public ObservableCollection<CategoryDescriptor> CategoriesSelected
    {
        get => _categoriesSelected;
        set
        {
            _categoriesSelected = value;
            RaisePropertyChanged(nameof(CategoriesSelected));
        }
    }

    /// <summary>
    /// Binds the selected group descriptor items and updates the ViewModel for the XAML Page itself.
    /// These public variables allow to pass on specific elements of data to ViewModels and to Dialog Containers.
    /// </summary>
    /// <value>
    /// GroupsSelected is the Property that allows the XAML Page to interact with the ViewModel Entity.
    /// </value>
    private ObservableCollection<GroupDescriptor> _groupsSelected = new ObservableCollection<GroupDescriptor>();
    /// <summary>
    /// Replace-on-set, like CategoriesSelected; OnLoadAsync and GroupSelectionChangedAsync each
    /// assign a fresh collection here.
    /// </summary>
    public ObservableCollection<GroupDescriptor> GroupsSelected
    {
        get => _groupsSelected;
        set
        {
            _groupsSelected = value;
            RaisePropertyChanged(nameof(GroupsSelected));
        }
    }

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command CategorySelectionChangedCommand = new Command(async (source) => await CategorySelectionChangedAsync(source)) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value> 
    public Command CategorySelectionChangedCommand => new Command(async (source) => await CategorySelectionChangedAsync(source));

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command GroupSelectionChangedCommand = new Command(async (source) => await GroupSelectionChangedAsync(source)) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value>
    public Command GroupSelectionChangedCommand => new Command(async (source) => await GroupSelectionChangedAsync(source));

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command SaveSelectionCommand = new Command(async (source) => await SaveSelectionAsync(source)) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value> 
    public Command SaveSelectionCommand => new Command(async (source) => await SaveSelectionAsync(source));

    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command OnPageLoadCommand = new Command(async () => await OnLoadAsync()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value> 
    public Command OnPageLoadCommand => new Command(async () => await OnLoadAsync());


    /// <summary>
    ///  ViewModel Command Action is a Type of Class Member Definition to handle an Action for both:
    /// Property of UI Control Value, such as a Toggle or a Checkbox, and for a Callback Type of Method that calls the Application’s backend to perform a Function, execute an Event Handler for Example.
    /// </summary>
    /// <value>
    /// Command GoBackCommand = new Command(async () => await _navigationService.NavigateBack()) is a public method defined in the ViewModel that will execute an asynchronous task.
    /// </value> 
    public Command GoBackCommand => new Command(async () => await _navigationService.NavigateBack());


    /// <summary>
    /// Copies the data service's category and group sequences once. The ObservableCollection
    /// constructor copies the items, so later changes to those sequences are not reflected in
    /// Categories or Groups.
    /// </summary>
    public FilterPageViewModel(IDataService dataService, INavigationService navigationService)
    {
        _dataService = dataService;
        _navigationService = navigationService;
        _categories = new ObservableCollection<CategoryDescriptor>(_dataService.Categories);
        _groups = new ObservableCollection<GroupDescriptor>(_dataService.Groups);
    }


    /// <summary>
    /// Binds the Controls defined on the XAML Pages to the ViewModel. Typically you ensure that you have references to every UI control that you need to manipulate on the view model.
    /// </summary>
    /// <value>
    /// Private CategoryCollectionView, GroupsCollectionView is a Property Member of the Class and stores the UI Control used when navigating to the ViewModel.
    /// </value>
    private CollectionView CategoryCollectionView { get; set; }

    private CollectionView GroupsCollectionView { get; set; }

    /// <summary>
    /// Called by the page with its two collection views. OnLoadAsync needs them to show the
    /// restored selection; until this runs, both properties are null and the highlight steps are
    /// skipped by the null-conditional calls.
    /// </summary>
    public void LoadView(CollectionView categoryCollectionView, CollectionView groupsCollectionView)
    {
        CategoryCollectionView = categoryCollectionView;
        GroupsCollectionView = groupsCollectionView;
    }


    /// <summary>
    /// Called from a ViewModel. Allows the ViewModel to react to Navigation away from its associated View according to Application narrative.
    /// </summary>
    /// <value>
    /// isForwardNavigation Boolean that allows to be used in a conditional statement if required, defaults to true. 
    /// </value>
    public override Task OnNavigatedFrom(bool isForwardNavigation) => base.OnNavigatedFrom(isForwardNavigation);

    /// <summary>
    /// Called from a ViewModel. Allows the ViewModel to react to Navigation to its associated View according to Application narrative.
    /// </summary>
    /// <value>
    /// param Object dynamic type expected, defaults to null.
    /// </value>
    public override Task OnNavigatingTo(object parameter) => base.OnNavigatingTo(parameter);


    /// <summary>
    /// Called from a ViewModel. Allows the ViewModel to react to Navigation to its associated View according to Application narrative.
    /// </summary>
    /// <value>
    /// Public Method OnNavigatedTo();
    /// </value>
    public override Task OnNavigatedTo() => base.OnNavigatedTo();

    /// <summary>
    /// An asynchronous method that gets called in the page's lifecyle as the page is loaded.
    /// </summary>
    private async Task OnLoadAsync()
    {
        // Names stored by an earlier save. They are matched by Name against the full list, so a
        // saved name that no longer has a matching category is dropped.
        var selectedCategoriesNamesList = _dataService.GetCategoriesSelected();

        // A deferred query that is evaluated when the new collection is built below. For saved
        // names {A, C} and categories A, B, C, it yields A then C, in the order of Categories
        // rather than the saved order.
        var itemsCategoriesSelected = Categories.Where(x => selectedCategoriesNamesList.Contains(x.Name));

        var selectedGroupsNamesList = _dataService.GetGroupsSelected();

        // Same matching as for categories; no saved names gives an empty selection.
        var itemsGroupsSelected = Groups.Where(x => selectedGroupsNamesList.Contains(x.Name));

        // Assigning through the properties raises a change notification for each list before the
        // views are updated.
        CategoriesSelected = new ObservableCollection<CategoryDescriptor>(itemsCategoriesSelected);
        GroupsSelected = new ObservableCollection<GroupDescriptor>(itemsGroupsSelected);

        // Runs after the assignments because it reads the newly built selections. The two calls do
        // not depend on each other, so their order does not matter.
        UpdateUserInterfaceGroupsSelected(GroupsSelected);
        UpdateUserInterfaceCategoriesSelected(CategoriesSelected);

        // Set only after both selections are restored and highlighted, so anything bound to it
        // sees a finished state.
        LoadingCompleted = true;
    }

    /// <summary>
    /// An asynchronous method that gets called and applies a filter to the data set.
    /// </summary>
    /// <value>
    /// Async method SaveSelectionAsync() 
    /// </value>
    private async Task SaveSelectionAsync(object source)
    {
        // Only names are handed on. For selected categories A and C, categoriesList is [A, C]; an
        // empty selection gives an empty list.
        var categoriesList = CategoriesSelected.Select(x => x.Name).ToList();
        var groupsList = GroupsSelected.Select(x => x.Name).ToList();

        // The reload is awaited before navigating back, so the previous page is shown only after
        // the filtered suggestions are ready.
        await _dataService.ReloadTagsByFilter(categoriesList, groupsList);
        await _navigationService.NavigateBack();
    }


    /// <summary>
    /// Observable Collection of selected Items added to by means of an Iteration.
    /// </summary>
    /// <value>
    /// Private Complementary _categoriesSelected; Getters and Setters to get or modify the following overridden definition,
    /// which in this case is the data bound to the selection of the collection view.
    /// </value>
    private async Task CategorySelectionChangedAsync(object source)
    {
        // The command parameter is cast to IList<object> of selected rows. The loop and the
        // property assignment run on a thread-pool task.
        await Task.Run(() =>
        {
            var selectedItems = source as IList<object>;

            var selected = new List<CategoryDescriptor>();

            // Iterates every currently selected row, not only the change, so the result is the
            // full new selection.
            foreach (var item in selectedItems)
            {
                // Entries that are not CategoryDescriptor are skipped, so only categories reach
                // the list.
                if (item is CategoryDescriptor categoryDescriptor)
                {
                    selected.Add(categoryDescriptor);
                }
            }

            // Only a non-empty result replaces CategoriesSelected. An empty result leaves the
            // previous selection in place.
            if (selected.Count > 0)
            {
                CategoriesSelected = new ObservableCollection<CategoryDescriptor>(selected);
            }
        });
    }


    /// <summary>
    /// Observable Collection of selected Items added to by means of an Iteration.
    /// </summary>
    /// <value>
    /// Private Complementary _groupsSelected; Getters and Setters to get or modify the following overridden definition,
    /// which in this case is the data bound to the selection of the collection view.
    /// </value>
    private async Task GroupSelectionChangedAsync(object source)
    {
        // Same pattern as CategorySelectionChangedAsync, applied to groups.
        await Task.Run(() =>
        {
            var selectedItems = source as IList<object>;

            var selected = new List<GroupDescriptor>();

            foreach (var item in selectedItems)
            {
                // Keeps only GroupDescriptor entries from the selected rows.
                if (item is GroupDescriptor groupDescriptor)
                {
                    selected.Add(groupDescriptor);
                }
            }

            // An empty result leaves GroupsSelected unchanged.
            if (selected.Count > 0)
            {
                GroupsSelected = new ObservableCollection<GroupDescriptor>(selected);
            }
        });
    }

    //Update UI Methods Manually based on Programmed Logic

    /// <summary>
    /// Updates the UI Control values in this instance as the data is retrieved.
    /// </summary>
    /// <value>
    /// Method UpdateUserInterfaceCategoriesSelected updates the selected Controls (CollectionViews to display themed data) to facilitate the aggregation of filter lists.
    /// </value>
    private void UpdateUserInterfaceCategoriesSelected(IEnumerable<CategoryDescriptor> currentList)
    {
        // Collects the rows to mark. UpdateSelectedItems takes a list of objects, hence the
        // List<object>.
        var rowsToSelect = new List<object>();

        // Keeps items whose Name exists in Categories. The item itself is added, not the matched
        // result. Items from OnLoadAsync already come from Categories, so both refer to the same
        // instances.
        foreach (CategoryDescriptor item in currentList)
        {
            //get the first thing in the list that matches the specified predicate.
            var result = Categories.FirstOrDefault(x => x.Name == item.Name);

            if (result != null)
            {
                rowsToSelect.Add(item);
            }
        }

        CategoryCollectionView?.UpdateSelectedItems(rowsToSelect);

    }


    /// <summary>
    /// Updates the UI Control values in this instance as the data is retrieved.
    /// </summary>
    /// <value>
    /// Method UpdateUserInterfaceGroupsSelected updates the selected Controls (CollectionViews to display themed data) to facilitate the aggregation of filter lists.
    /// </value>
    private void UpdateUserInterfaceGroupsSelected(IEnumerable<GroupDescriptor> currentList)
    {
        // Builds the group rows to mark in the groups view.
        var rowsToSelect = new List<object>();

        foreach (GroupDescriptor item in currentList)
        {
            // A name with no match in Groups is left out and so stays unselected in the view.
            var result = Groups.FirstOrDefault(x => x.Name == item.Name);

            if (result != null)
            {
                rowsToSelect.Add(item);
            }
        }

        GroupsCollectionView?.UpdateSelectedItems(rowsToSelect);

    }
}
