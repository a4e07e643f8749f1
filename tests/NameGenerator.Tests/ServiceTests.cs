/*
 * Tests the app services one at a time. App state must round-trip through secure storage across a
 * restart, and localization must follow the chosen language and the device culture. Vibration and
 * alerts must reach the device output, and the text colour animation extension is checked too.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using NameGenerator.Contracts.Services;
using NameGenerator.Services;

namespace NameGenerator.Tests;

public class ServiceTests : AppTest
{
	[Fact]
	public void AppState_SavedAndLoadedAcrossARestart_IsKept_AndMenuAnimationCanBeTurnedOff()
	{
		Host.Call(() => Get<IAppStateService>().SaveAppStateAsync());
		// With nothing selected yet, the saved state holds the tooltip flag and two empty lists.
		Assert.Equal("""{"ShowTooltip":true,"CategoriesSelected":[],"GroupsSelected":[]}""", SecureStorage.Default.GetAsync("state_oauth_token").Result);

		var stored = """{"ShowTooltip":false,"CategoriesSelected":["IT"],"GroupsSelected":["F"]}""";
		Host.Call(() => SecureStorage.Default.SetAsync("state_oauth_token", stored));
		Restart();
		// Saving right after a restart writes back exactly what was stored, showing the load read
		// every field.
		Host.Call(() => Get<IAppStateService>().SaveAppStateAsync());
		Assert.Equal(stored, SecureStorage.Default.GetAsync("state_oauth_token").Result);

		var appState = (AppStateService)Get<IAppStateService>();
		Assert.True(appState.MustAnimateMenu);
		Host.Call(() => appState.DisableMenuAnimation());
		Assert.False(appState.MustAnimateMenu);
	}

	[Fact]
	public void Localization_TranslatesInTheLastLanguageChosen_AndMapsTheDeviceCulture()
	{
		var localization = Get<ILocalizationService>();
		var culture = CultureInfo.CurrentCulture;
		// The culture and language are process-wide, so the finally block restores both for later
		// tests.
		try
		{
			localization.ChangeLanguage("de");
			Assert.Equal("Willkommen", localization.GetTranslation("Welcome"));
			localization.ChangeLanguage("pt");
			Assert.Equal("Bem-vindo", localization.GetTranslation("Welcome"));
			Assert.Null(localization.GetTranslation("NoSuchKey"));

			// fr-CA is reduced to fr, while ja-JP comes back unchanged.
			CultureInfo.CurrentCulture = new CultureInfo("fr-CA");
			Assert.Equal("fr", localization.GetCurrentLanguage());
			CultureInfo.CurrentCulture = new CultureInfo("ja-JP");
			Assert.Equal("ja-JP", localization.GetCurrentLanguage());
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
			localization.ChangeLanguage("en");
		}
	}

	[Fact]
	public void Vibration_ReachesTheDevice()
	{
		var vibration = Get<IVibrationService>();

		vibration.StartVibrate();
		vibration.StopVibrate();

		Assert.Equal("vibrate: 500 ms\nvibrate: cancel\n", Printed.ToString());
	}

	[Fact]
	public void TextColorTo_AnimatesToTheTarget_AndGivesFalseWithNoPlatform()
	{
		// Giving the picker the current page as parent lets it animate. The detached picker below
		// has no platform, so its task yields false.
		var onPage = new TimePicker { Parent = Host.CurrentPage };

		Assert.True(Host.Call(() => onPage.TextColorTo(Colors.Red)).Result);
		Assert.Equal(Colors.Red, onPage.TextColor);

		Assert.False(new TimePicker().TextColorTo(Colors.Red).Result);
	}

	[Fact]
	public void Alert_ShowsTheTitledMessageOverThePageOnTop_AndFinishesWhenDismissed()
	{
		var alerts = Get<IAlertService>();

		// Both tasks are complete on return, and the printed [OK] marks each alert as dismissed on
		// whichever page was on top.
		Assert.True(Host.Call(() => alerts.ShowNotification(Host.CurrentPage, "Hello", "On the main page")).IsCompletedSuccessfully);
		Tap("button Explore");
		Assert.True(Host.Call(() => alerts.ShowNotification(Host.CurrentPage, "Hello", "On Explore")).IsCompletedSuccessfully);

		Assert.Equal("alert: Hello: On the main page [OK]\nalert: Hello: On Explore [OK]\n", Printed.ToString());
	}
}
