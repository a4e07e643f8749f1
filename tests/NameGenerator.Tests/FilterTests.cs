/*
 * Exercises the filter page that chooses which categories and groups Explore draws names from. The
 * selection is checked through the screen dump, the data service and the view model, and only Save
 * commits it.
 */
using NameGenerator.Application.ViewModels;
using NameGenerator.Domain.Contracts.Services;
using NameGenerator.Domain.Model;

namespace NameGenerator.Tests;

public class FilterTests : AppTest
{
	IDataService Names => Get<IDataService>();

	string OpenFilter()
	{
		Tap("button Explore");
		return Tap("button imgmenu.png");
	}

	/// <summary>
	/// Pairs each screen line with the one after it. When a line ends in the selected item marker,
	/// the label text of the next line is taken as the name, so a selected item followed by "
	/// label IT" yields IT.
	/// </summary>
	static List<string> Selected(string screen) => screen.Split('\n')
		.Zip(screen.Split('\n').Skip(1), (item, label) => item.EndsWith("item (selected)") ? label.Trim()["label ".Length..] : null)
		.Where(name => name != null).ToList();

	[Fact]
	public void Filter_ListsEveryCategoryAndGroup_AllSelectedAtFirst()
	{
		var screen = OpenFilter();

		var all = Names.Categories.Select(c => c.Name).Concat(Names.Groups.Select(g => g.Name)).ToList();
		Assert.Equal(16, all.Count);
		Assert.Equal(all, Selected(screen));
	}

	[Fact]
	public void SelectAndSave_ExploreOffersOnlyTheSelection_AndTheFilterShowsIt()
	{
		OpenFilter();
		// Everything starts selected and taps toggle, so this keeps just the two named categories
		// and, after the M tap, leaves F as the only group.
		foreach (var category in Names.Categories.Where(c => c.Name is not ("Classic" or "Trendy")))
		{
			Tap($"label {category.Name}");
		}
		Tap("label M");

		Assert.StartsWith("-- ExplorePage --", Tap("button Save"));
		// Five draws sample Explore to check that each offered name respects the saved filter.
		for (var i = 0; i < 5; i++)
		{
			Tap("button imgnext.png");
			var explore = Get<ExplorePageViewModel>();
			Assert.Contains(explore.Category, new[] { "Classic", "Trendy" });
			Assert.Equal("F", explore.Group);
		}
		Assert.Equal(["Classic", "Trendy", "F"], Selected(Tap("button imgmenu.png")));
	}

	[Fact]
	public void BackWithoutSaving_ChangesNothing()
	{
		OpenFilter();
		Tap("label IT");
		Tap("label F");

		Tap("button imgback.png");

		Assert.Equal(16, Names.GetCategoriesSelected().Count() + Names.GetGroupsSelected().Count());
		Assert.Equal(16, Selected(Tap("button imgmenu.png")).Count);
	}

	[Fact]
	public void Load_RestoresTheSavedNamesInTheOrderOfTheFullList()
	{
		Host.Call(() => Names.ReloadTagsByFilter(["UK", "IT"], ["M"]));

		Assert.Equal(["IT", "UK", "M"], Selected(OpenFilter()));
		var filter = Get<FilterPageViewModel>();
		Assert.Equal(["IT", "UK"], filter.CategoriesSelected.Select(c => c.Name));
	}

	[Fact]
	public void EmptySelection_LeavesThePreviousOneInPlace()
	{
		OpenFilter();
		var filter = Get<FilterPageViewModel>();
		var categories = filter.CategoriesSelected;
		var groups = filter.GroupsSelected;

		// An empty category list, and a group list holding a category named IT, must both leave
		// the earlier selections in place. The save below still stores 14 categories, so neither
		// command changed anything.
		Host.Call(() =>
		{
			filter.CategorySelectionChangedCommand.Execute(new List<object>());
			filter.GroupSelectionChangedCommand.Execute(new List<object> { new CategoryDescriptor { Name = "IT" } });
			return Task.CompletedTask;
		});

		Assert.Same(categories, filter.CategoriesSelected);
		Assert.Same(groups, filter.GroupsSelected);
		Tap("button Save");
		Assert.Equal(14, Names.GetCategoriesSelected().Count());
	}
}
