/*
 * Checks that each main page button opens its page. The donation button must print its browser
 * call and stay on the main page, even when the browser throws.
 */
using AndroidHost;
using Microsoft.Maui.ApplicationModel;

namespace NameGenerator.Tests;

public class MainPageTests : AppTest
{
	[Theory]
	[InlineData("button Explore", "ExplorePage")]
	[InlineData("button Favourites", "FavouritesPage")]
	[InlineData("button imgsettings.png", "SettingsPage")]
	public void Button_OpensItsPage(string button, string page)
	{
		Assert.StartsWith($"-- {page} --", Tap(button));
	}

	[Fact]
	public void BuyMeACoffee_OpensTheDonationAddress()
	{
		Assert.StartsWith("-- MainAppPage --", Tap("button imgbuymeacoffee.png"));
		Assert.Contains("browser: https://www.buymeacoffee.com/BelnoVio", Printed.ToString());
	}

	[Fact]
	public void BuyMeACoffee_SwallowsAFailingBrowser()
	{
		// Installs a browser whose OpenAsync throws, so landing back on the main page shows the
		// exception does not escape the tap.
		DeviceServices.Set(typeof(Browser), "SetDefault", new FailingBrowser());

		Assert.StartsWith("-- MainAppPage --", Tap("button imgbuymeacoffee.png"));
	}

	sealed class FailingBrowser : IBrowser
	{
		public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => throw new InvalidOperationException("no browser");
	}
}
