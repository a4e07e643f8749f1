/*
 * Tests the data provider directly, without the host: the categories and groups it loads with
 * their counts, filtering by category and group, drawing each name once and then null, leaving out
 * names marked beforehand, and the picture cycle. xUnit makes a new instance for each test, so
 * each test gets a fresh DataService. The marks live in static state, so the constructor clears
 * them first.
 */
using NameGenerator.DataProviderService.Services;

namespace NameGenerator.Tests;

public class DataServiceTests
{
	readonly DataService names = new();

	public DataServiceTests() => AppTest.ClearMarks();

	/// <summary>
	/// Draws until the provider gives null, and checks that each name is marked as it is drawn,
	/// which is what stops it from coming back.
	/// </summary>
	async Task<List<string>> DrawAll()
	{
		var drawn = new List<string>();
		while (await names.GetRandomContentAsync() is { } name)
		{
			Assert.True(name.HasBeenMarked);
			drawn.Add(name.Tag);
		}
		return drawn;
	}

	[Fact]
	public async Task Load_GivesEachCategoryAndGroupWithItsCount_AllSelected()
	{
		await names.LoadAsync();

		Assert.Equal(["IT", "Classic", "Common", "Original", "History", "Movie", "Popular", "UK", "DE", "FR", "Sports", "Trendy", "LotR", "ES"],
			names.Categories.Select(c => c.Name));
		// Classic holds 22 names and Trendy 14, across both groups.
		Assert.Equal((22, 14), (names.Categories.Single(c => c.Name == "Classic").TagsCount, names.Categories.Single(c => c.Name == "Trendy").TagsCount));
		Assert.Equal([("F", 881), ("M", 1356)], names.Groups.Select(g => (g.Name, g.TagsCount)));
		Assert.Equal(names.Categories.Select(c => c.Name), names.GetCategoriesSelected());
		Assert.Equal(["F", "M"], names.GetGroupsSelected());
	}

	[Fact]
	public async Task ReloadTagsByFilter_KeepsOnlyNamesOfASelectedCategoryAndGroup_EachDrawnOnceThenNull()
	{
		await names.ReloadTagsByFilter(["Trendy", "Classic"], ["M"]);

		var drawn = await DrawAll();

		Assert.Equal(["Billy", "Birillo", "Black", "Bobby", "Buck", "Cardin", "Fido", "Fuffi", "Garnier", "Lacroix", "Laurent", "Milo", "Nero", "Pluto", "Pongo", "Rex", "Rocky", "Snoopy"],
			drawn.Order());
		Assert.Equal(["Trendy", "Classic"], names.GetCategoriesSelected());
		Assert.Null(await names.GetRandomContentAsync());
	}

	[Fact]
	public async Task SetContentAsMarked_LeavesThoseNamesOut()
	{
		// A null list is expected not to throw and not to change what is drawn afterwards.
		names.SetContentAsMarked(null);
		names.SetContentAsMarked(["Laurent", "Cardin"]);
		await names.ReloadTagsByFilter(["Trendy"], ["M"]);

		// Trendy M names are Cardin, Garnier, Lacroix and Laurent; marking Laurent and Cardin
		// leaves Garnier and Lacroix.
		Assert.Equal(["Garnier", "Lacroix"], (await DrawAll()).Order());
	}

	[Fact]
	public async Task Pictures_GoThroughEveryPictureOnce_ThenCycle()
	{
		var pictures = new List<string>();
		// There are 131 pictures, so 131 draws must show each one exactly once.
		for (var i = 0; i < 131; i++)
		{
			pictures.Add(await names.GetRandomPictureAsync());
		}

		Assert.Equal(Enumerable.Range(1, 131).Select(i => $"img{i:000}.jpg"), pictures.Order());
		// Once every picture has been shown, drawing goes on and gives one of them again instead
		// of failing.
		Assert.Contains(await names.GetRandomPictureAsync(), pictures);
	}
}
