/*
 * Drives the favourites screen through the app host. Each test adds entries through the favourite
 * service, opens the list with a tap, and then checks one of three things: the text dump of the
 * screen, the printed output, or what is left after Restart. That last check is how storage is
 * verified.
 */
using Microsoft.Maui.Storage;
using NameGenerator.Application.Contracts.Services;
using NameGenerator.Models;

namespace NameGenerator.Tests;

public class FavouritesTests : AppTest
{
	IFavouriteService Favourites => Get<IFavouriteService>();

	/// <summary>
	/// Each name gets an image path built from it, so a name X yields pic-X.jpg, and then the list
	/// is opened. With no names, it just opens the list.
	/// </summary>
	void AddAndOpen(params string[] names)
	{
		foreach (var name in names)
		{
			Host.Call(() => Favourites.Add(new FavouriteContent { Name = name, Image = $"pic-{name}.jpg" }));
		}
		Tap("button Favourites");
	}

	[Fact]
	public void Favourites_ListsEachWithItsPicture()
	{
		AddAndOpen("Rex", "Mila");

		var screen = Host.Screen();
		Assert.Contains("image pic-Rex.jpg\n  label Rex", screen);
		Assert.Contains("image pic-Mila.jpg\n  label Mila", screen);
	}

	[Fact]
	public void Delete_RemovesItFromTheListAndFromStorage()
	{
		AddAndOpen("Rex");

		var screen = Tap("swipe item Delete");

		Assert.DoesNotContain("label Rex", screen);
		// Restart reloads from storage, so an empty list here proves the delete was saved, not
		// only removed from the view.
		Restart();
		Assert.Empty(Favourites.Favourites);
	}

	[Fact]
	public void Share_SendsItsName()
	{
		AddAndOpen("Rex");

		Tap("swipe item Share");

		Assert.Contains("share: Rex", Printed.ToString());
	}

	[Fact]
	public void Back_Returns()
	{
		AddAndOpen();

		Assert.StartsWith("-- MainAppPage --", Tap("button imgback.png"));
	}

	[Fact]
	public void Add_IgnoresASecondFavouriteOfTheSameName()
	{
		Host.Call(() => Favourites.Add(new FavouriteContent { Name = "Rex", Image = "a.jpg" }));
		Host.Call(() => Favourites.Add(new FavouriteContent { Name = "Rex", Image = "b.jpg" }));

		Restart();
		// Only the first image survives, so the second add was dropped rather than replacing the
		// earlier entry.
		Assert.Equal(["a.jpg"], Favourites.Favourites.Select(f => f.Image));
	}

	[Fact]
	public void Load_ReadsTheStoredList_AndAStoredNullAsEmpty()
	{
		Host.Call(() => SecureStorage.Default.SetAsync("fav_oauth_token", """[{"Image":"a.jpg","Name":"Rex"}]"""));
		Host.Call(() => Favourites.LoadAsync());
		Assert.Equal(["Rex"], Favourites.Favourites.Select(f => f.Name));

		Host.Call(() => SecureStorage.Default.SetAsync("fav_oauth_token", "null"));
		Host.Call(() => Favourites.LoadAsync());
		Assert.Empty(Favourites.Favourites);
	}
}
