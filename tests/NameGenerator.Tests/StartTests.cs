using Microsoft.Maui.Controls;
using NameGenerator.Application;
using NameGenerator.Application.Contracts.Services;
using NameGenerator.Domain.Contracts.Services;
using NameGenerator.Models;

namespace NameGenerator.Tests;

public class StartTests : AppTest
{
	[Fact]
	public void Start_LoadsFavouritesAndNamesAndShowsTheMainPage()
	{
		Host.Call(() => Get<IFavouriteService>().Add(new FavouriteContent { Name = "Laurent", Image = "img001.jpg" }));
		Restart();

		var screen = Host.Screen();
		Assert.StartsWith("-- MainAppPage --", screen);
		Assert.Contains("label Welcome", screen);
		Assert.Contains("] button Explore", screen);
		Assert.Contains("] button Favourites", screen);
		Assert.Equal(["Laurent"], Get<IFavouriteService>().Favourites.Select(f => f.Name));

		// The favourite is marked as seen: the four Trendy M names give the other three, then nothing.
		var names = Get<IDataService>();
		Host.Call(() => names.ReloadTagsByFilter(["Trendy"], ["M"]));
		var offered = Enumerable.Range(0, 4).Select(_ => Host.Call(() => names.GetRandomContentAsync()).Result?.Tag).ToList();
		Assert.Equal(3, offered.Count(name => name != null));
		Assert.DoesNotContain("Laurent", offered);
	}

	[Fact]
	public void MainPageIntro_RunsTheNextAnimationOnEachShowAndStartsOverAfterSix()
	{
		var page = (MainAppPage)Host.CurrentPage;
		var img003 = (Image)page.FindByName("img003");
		var img007 = (Image)page.FindByName("img007");

		for (var show = 1; show <= 6; show++)
		{
			// As if the user waited for the intro to end, then went to Settings and back.
			page.AbortAnimation("TransitionAnimation");
			Tap("button imgsettings.png");
			Tap("button imgback.png");
			Assert.True(page.AnimationIsRunning("TransitionAnimation"));

			if (show == 5)
			{
				Assert.Equal((1, 0), (img003.Opacity, img007.Opacity));
			}
		}

		// The seventh show in all starts the cycle over.
		Assert.Equal((0, 1), (img003.Opacity, img007.Opacity));
	}
}
