using NameGenerator.Application.Contracts.Services;
using NameGenerator.Application.ViewModels;
using NameGenerator.Domain.Contracts.Services;
using NameGenerator.Models;

namespace NameGenerator.Tests;

public class ExploreTests : AppTest
{
	ExplorePageViewModel Explore => Get<ExplorePageViewModel>();

	IEnumerable<string> FavouriteNames => Get<IFavouriteService>().Favourites.Select(f => f.Name);

	[Fact]
	public void Load_ShowsANameWithCategoryGroupAndPicture_NeverRepeatedNorAFavourite()
	{
		// Garnier is made a favourite before the restart; with the filter set to Trendy and M,
		// that leaves Cardin, Lacroix and Laurent, so three draws must show exactly those.
		Host.Call(() => Get<IFavouriteService>().Add(new FavouriteContent { Name = "Garnier", Image = "img002.jpg" }));
		Restart();
		Host.Call(() => Get<IDataService>().ReloadTagsByFilter(["Trendy"], ["M"]));

		var screen = Tap("button Explore");
		var shown = new List<string> { Explore.Name };
		Assert.Contains($"label {Explore.Name}", screen);
		Assert.Contains("label Trendy", screen);
		Assert.Equal("M", Explore.Group);
		Assert.Matches(@"image img\d{3}\.jpg", screen);

		// imgnext.png is the next button's image; the host names image buttons by their file.
		Tap("button imgnext.png");
		shown.Add(Explore.Name);
		Tap("button imgnext.png");
		shown.Add(Explore.Name);
		Assert.Equal(["Cardin", "Lacroix", "Laurent"], shown.Order());
	}

	[Fact]
	public void Next_ShowsANewNameAndThePreviousBecomesAvailable()
	{
		var first = Tap("button Explore");
		// No back arrow is shown while there is no previous name.
		Assert.DoesNotContain("imgarrowleft.png", first);
		var firstName = Explore.Name;

		var next = Tap("button imgnext.png");
		Assert.NotEqual(firstName, Explore.Name);
		Assert.Contains("image imgarrowleft.png", next);

		var secondName = Explore.Name;
		// A left swipe on the page moves on to a new name, just as the next button does.
		Tap("swipe Left");
		Assert.NotEqual(secondName, Explore.Name);
	}

	[Fact]
	public void Previous_BringsThePreviousNameBackOnce()
	{
		Tap("button Explore");
		var firstName = Explore.Name;
		Tap("button imgnext.png");

		var back = Tap("swipe Right");
		Assert.Equal(firstName, Explore.Name);
		Assert.DoesNotContain("imgarrowleft.png", back);

		// Only one step back is kept, so a second right swipe leaves the same name in place.
		Tap("swipe Right");
		Assert.Equal(firstName, Explore.Name);
	}

	[Fact]
	public void AddToFavourites_ChangesTheHeartAndKeepsTheNameAfterARestart()
	{
		Tap("button Explore");
		var name = Explore.Name;

		var screen = Tap("button imgaddtofavourite.png");
		Assert.Contains("button imgisfavourite.png", screen);
		Assert.DoesNotContain("imgaddtofavourite.png", screen);
		Assert.Equal([name], FavouriteNames);

		Tap("button imgnext.png");
		// An upward swipe adds the shown name to the favourites, as the heart button does.
		Tap("swipe Up");
		Assert.Equal([name, Explore.Name], FavouriteNames);

		Restart();
		// The favourites list must still hold both names after the restart.
		Assert.Contains($"label {name}", Tap("button Favourites"));
		Assert.Equal(2, FavouriteNames.Count());
	}

	[Fact]
	public void RemoveFromFavourites_ChangesTheHeartBackAndTheNameStaysGoneAfterARestart()
	{
		Tap("button Explore");
		var name = Explore.Name;
		Tap("button imgaddtofavourite.png");

		var screen = Tap("button imgisfavourite.png");
		Assert.Contains("button imgaddtofavourite.png", screen);
		Assert.Empty(FavouriteNames);

		// The back button returns to the main page, from which the Favourites page opens.
		Tap("button imgback.png");
		Assert.DoesNotContain($"label {name}", Tap("button Favourites"));
		Restart();
		Assert.Empty(FavouriteNames);
	}

	[Fact]
	public void Share_SendsTheNameToTheShareSheet()
	{
		Tap("button Explore");

		Tap("button imgexplore.png");

		Assert.Contains($"share: {Explore.Name}", Printed.ToString());
	}

	[Fact]
	public void FilterButton_OpensTheFilterPageAndBackReturns()
	{
		Tap("button Explore");

		Assert.StartsWith("-- FilterPage --", Tap("button imgmenu.png"));
		Assert.StartsWith("-- ExplorePage --", Tap("button imgback.png"));
	}

	[Fact]
	public void EveryNameOfTheFilterShown_ShowsAnEmptyName()
	{
		Tap("button Explore");
		Tap("button imgmenu.png");
		// All categories start selected, so tapping each one except Trendy, and then F, leaves
		// only Trendy and M selected.
		foreach (var category in Get<IDataService>().Categories.Where(c => c.Name != "Trendy"))
		{
			Tap($"label {category.Name}");
		}
		Tap("label F");
		Tap("button Save");

		// Four Trendy M names, less the one shown before the filter if it was one of them.
		var categories = new List<string>();
		// Five taps are more than the at most four Trendy M names left, so the last tap is
		// expected to find no name and to leave the name and category empty while staying on the
		// Explore page.
		for (var i = 0; i < 5; i++)
		{
			Tap("button imgnext.png");
			categories.Add(Explore.Category);
		}

		Assert.Equal(["Trendy", "Trendy", "Trendy"], categories.Take(3));
		Assert.StartsWith("-- ExplorePage --", Host.Screen());
		Assert.Equal(("", ""), (Explore.Name, Explore.Category));
	}
}
