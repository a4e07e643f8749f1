/*
 * Starts the app on the stand-in host for one test, with its own storage folder, and reads what the
 * host prints. Tests run one at a time: MAUI keeps static state, and so do the names' marks, which
 * each start clears as a new process would.
 */
using System.Globalization;
using AndroidHost;
using Microsoft.Extensions.DependencyInjection;
using NameGenerator.DataProviderService.Services;
using NameGenerator.Domain.Model;
using NameGenerator.Localization;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NameGenerator.Tests;

public abstract class AppTest : IDisposable
{
	readonly string dataFolder = Directory.CreateTempSubdirectory("namegenerator").FullName;
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter Printed = new();

	protected AppTest()
	{
		Environment.SetEnvironmentVariable(DeviceServices.DataFolderVariable, dataFolder);
		Console.SetOut(Printed);
		Restart();
	}

	protected PhoneHost Host { get; private set; }

	protected T Get<T>() where T : notnull => Host.App.Services.GetRequiredService<T>();

	/// <summary>Starts the app, again on the same storage after the first time, as after closing it.</summary>
	protected void Restart()
	{
		ClearMarks();
		LocalizationResourceManager.Instance.SetCulture(CultureInfo.CurrentCulture);
		Host = PhoneHost.Start();
	}

	/// <summary>Clears the names' marks, which live in a static list of the data provider.</summary>
	public static void ClearMarks()
	{
		var names = typeof(DataService).Assembly.GetType("NameGenerator.DataProviderService.Constants.AppContentConstants")!;
		foreach (var name in (List<ContentDescriptor>)names.GetField("Tags")!.GetValue(null)!)
		{
			name.HasBeenMarked = false;
		}
	}

	/// <summary>
	/// Taps the first thing on the screen whose line ends with the text, or the numbered line above it
	/// (a list item above its label), and gives the new screen.
	/// </summary>
	protected string Tap(string text, string value = null)
	{
		var lines = Host.Screen().Split('\n');
		var index = Array.FindIndex(lines, l => l.EndsWith(text));
		Assert.True(index >= 0, $"'{text}' is not on the screen:\n{Host.Screen()}");
		var line = lines.Take(index + 1).Last(l => l.Contains("] "));
		var number = line[(line.IndexOf('[') + 1)..line.IndexOf(']')];
		return Host.Input(value == null ? number : $"{number} {value}");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(dataFolder, true);
	}
}
