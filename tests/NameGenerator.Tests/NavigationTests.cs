/*
 * Calls the navigation service directly. The info and reward pages must open with their content
 * and return to the main page on back, and going back from the root page must fail.
 */
using NameGenerator.Application.Contracts.Services;

namespace NameGenerator.Tests;

public class NavigationTests : AppTest
{
	INavigationService Navigation => Get<INavigationService>();

	[Fact]
	public void NavigateToInfoPage_OpensTheInfoPage_AndBackReturns()
	{
		Host.Call(() => Navigation.NavigateToInfoPage());

		// The exact dump shows the info page holds nothing but its back button.
		Assert.Equal("-- InfoPage --\n[1] button imgback.png\n", Host.Screen());
		Assert.StartsWith("-- MainAppPage --", Tap("button imgback.png"));
	}

	[Fact]
	public void NavigateToRewardPage_OpensTheRewardPage_AndBackReturns()
	{
		Host.Call(() => Navigation.NavigateToRewardPage());

		var screen = Host.Screen();
		Assert.StartsWith("-- RewardPage --", screen);
		Assert.Contains("label Congratulations!", screen);
		Assert.Contains("label You have earned a reward.", screen);
		Assert.StartsWith("-- MainAppPage --", Tap("button imgback.png"));
	}

	[Fact]
	public void NavigateBack_OnTheRootPage_Throws()
	{
		// It throws at the call, not in the task it would give.
		Action navigateBack = () => Navigation.NavigateBack();

		Assert.Throws<InvalidOperationException>(navigateBack);
	}
}
