/*
 * Checks the settings page. A language switch must retranslate the settings, main and Explore
 * screens, and the default language follows the device culture. The tests also cover the format of
 * the version label and the logo swipe counter.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using NameGenerator.Application.ViewModels;
using NameGenerator.Localization;

namespace NameGenerator.Tests;

public class SettingsTests : AppTest
{
	[Fact]
	public void Language_SwitchesEveryTranslatedTextOfEveryScreen()
	{
		// Visiting Explore first means the later Avanti check covers a screen built before the
		// switch.
		Tap("button Explore");
		Tap("button imgback.png");
		var screen = Tap("button imgsettings.png");
		Assert.Contains("picker de, en, es, it, fr, pt;", screen);

		try
		{
			screen = Tap("picker de, en, es, it, fr, pt; selected: ", "it");
			Assert.Contains("label Lingua", screen);
			Assert.Contains("selected: it", screen);

			screen = Tap("button imgback.png");
			Assert.Contains("label Benvenuto", screen);
			Assert.Contains("button Esplora", screen);
			Assert.Contains("label Avanti", Tap("button Esplora"));
		}
		finally
		{
			// The resource manager is a shared instance, so its culture is reset for other tests.
			LocalizationResourceManager.Instance.SetCulture(CultureInfo.CurrentCulture);
		}
	}

	[Fact]
	public void Language_ComesFromTheDeviceCulture()
	{
		var culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("es-MX");
		try
		{
			Assert.Contains("selected: es", Tap("button imgsettings.png"));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void Version_IsShownAsBuildAndVersion()
	{
		var version = typeof(NameGenerator.Application.App).Assembly.GetName().Version;

		Assert.Contains($"label V{version.Build}|{version.Major}.{version.Minor}", Tap("button imgsettings.png"));
	}

	[Fact]
	public void SwipingTheLogo_FromTheFourthTime_FlipsTheAnimationAndShowsTheQuote()
	{
		Tap("button imgsettings.png");
		var logo = ((Layout)((Border)Host.CurrentPage.FindByName("frmSettings")).Content).OfType<ScrollView>().Single().Content as Image;
		Assert.True(logo.IsAnimationPlaying);

		// After three swipes the animation is still playing and there is no toast. The fourth
		// swipe stops it and shows the quote, and the fifth starts it again.
		for (var i = 0; i < 3; i++)
		{
			Tap("swipe Left");
		}
		Assert.True(logo.IsAnimationPlaying);
		Assert.DoesNotContain("toast:", Printed.ToString());

		Tap("swipe Left");
		Assert.False(logo.IsAnimationPlaying);
		Assert.Contains("toast: Success is not final", Printed.ToString());
		Tap("swipe Left");
		Assert.True(logo.IsAnimationPlaying);
	}

	[Fact]
	public void Back_Returns()
	{
		Tap("button imgsettings.png");

		Assert.StartsWith("-- MainAppPage --", Tap("button imgback.png"));
	}
}
