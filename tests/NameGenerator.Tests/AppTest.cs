/*
 * Starts the app on the stand-in host for one test, with its own storage folder, and reads what the
 * host prints. Tests run one at a time: MAUI keeps static state.
 */
using AndroidHost;
using Microsoft.Extensions.DependencyInjection;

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
		Host = PhoneHost.Start();
	}

	protected PhoneHost Host { get; private set; }

	protected T Get<T>() where T : notnull => Host.App.Services.GetRequiredService<T>();

	/// <summary>Starts the app again on the same storage, as after closing it.</summary>
	protected void Restart() => Host = PhoneHost.Start();

	/// <summary>Taps the first thing on the screen whose line ends with the text, and gives the new screen.</summary>
	protected string Tap(string text, string value = null)
	{
		var line = Host.Screen().Split('\n').First(l => l.TrimEnd().EndsWith(text) && l.Contains("] "));
		var number = line[(line.IndexOf('[') + 1)..line.IndexOf(']')];
		return Host.Input(value == null ? number : $"{number} {value}");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(dataFolder, true);
	}
}
