/*
 * Stand-ins for the device services that the app and MAUI call (MAUI Essentials throw on plain
 * net10.0): secure storage kept in a JSON file, so that what the app stores survives a restart;
 * preferences in memory and the app's version and build for VersionTracking; share, browser and
 * vibration, which print what they were asked to do. Install sets them through the Essentials'
 * internal SetDefault and SetCurrent, before the app is built. The named font sizes that XAML's
 * FontSize="Medium" asks the platform for are a dependency service.
 */
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace AndroidHost;

public static class DeviceServices
{
	/// <summary>The environment variable that names the folder of the stored data.</summary>
	public const string DataFolderVariable = "NAMEGENERATOR_DATA";

	public static void Install()
	{
		Set(typeof(SecureStorage), "SetDefault", new FileSecureStorage());
		Set(typeof(Preferences), "SetDefault", new MemoryPreferences());
		Set(typeof(AppInfo), "SetCurrent", new AssemblyAppInfo());
		Set(typeof(Share), "SetDefault", new PrintedShare());
		Set(typeof(Browser), "SetDefault", new PrintedBrowser());
		Set(typeof(Vibration), "SetDefault", new PrintedVibration());
#pragma warning disable CS0612
		DependencyService.Register<IFontNamedSizeService, NamedFontSizes>();
#pragma warning restore CS0612
	}

	public static void Set(Type facade, string setter, object implementation) =>
		facade.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [implementation]);

#pragma warning disable CS0612 // Named font sizes are obsolete in MAUI, and the Settings page still asks for one.
	sealed class NamedFontSizes : IFontNamedSizeService
	{
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
		{
			NamedSize.Micro => 10,
			NamedSize.Small or NamedSize.Caption => 12,
			NamedSize.Medium or NamedSize.Body or NamedSize.Subtitle => 16,
			NamedSize.Large or NamedSize.Title => 22,
			NamedSize.Header => 96,
			_ => 14,
		};
	}
#pragma warning restore CS0612

	sealed class FileSecureStorage : ISecureStorage
	{
		static string FilePath
		{
			get
			{
				var folder = Environment.GetEnvironmentVariable(DataFolderVariable);
				if (string.IsNullOrEmpty(folder))
				{
					folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NameGenerator");
				}
				return Path.Combine(folder, "securestorage.json");
			}
		}

		static Dictionary<string, string> Read() => File.Exists(FilePath)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? []
			: [];

		static void Write(Dictionary<string, string> values)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public Task<string?> GetAsync(string key) => Task.FromResult(Read().GetValueOrDefault(key));

		public Task SetAsync(string key, string value)
		{
			var values = Read();
			values[key] = value;
			Write(values);
			return Task.CompletedTask;
		}

		public bool Remove(string key)
		{
			var values = Read();
			var removed = values.Remove(key);
			Write(values);
			return removed;
		}

		public void RemoveAll() => Write([]);
	}

	/// <summary>
	/// Values live only in this object's dictionary, so they are lost when the host stops, where
	/// MAUI's Preferences keeps them on the device across restarts.
	/// </summary>
	sealed class MemoryPreferences : IPreferences
	{
		readonly Dictionary<(string?, string), object?> values = [];

		public bool ContainsKey(string key, string? sharedName) => values.ContainsKey((sharedName, key));

		public void Remove(string key, string? sharedName) => values.Remove((sharedName, key));

		public void Clear(string? sharedName)
		{
			foreach (var key in values.Keys.Where(k => k.Item1 == sharedName).ToList())
			{
				values.Remove(key);
			}
		}

		public void Set<T>(string key, T value, string? sharedName) => values[(sharedName, key)] = value;

		public T Get<T>(string key, T defaultValue, string? sharedName) =>
			values.TryGetValue((sharedName, key), out var value) ? (T)value! : defaultValue;
	}

	sealed class AssemblyAppInfo : IAppInfo
	{
		static readonly AssemblyName app = typeof(NameGenerator.Application.App).Assembly.GetName();

		public string PackageName => app.Name!;
		public string Name => app.Name!;
		public string VersionString => Version.ToString(2);
		public Version Version => app.Version!;
		public string BuildString => Version.Build.ToString();
		/// <summary>
		/// Does nothing here, where the platform's AppInfo opens the app's page in the system
		/// settings.
		/// </summary>
		public void ShowSettingsUI() { }
		/// <summary>
		/// Always Light here, where the platform reports the theme the device is set to.
		/// </summary>
		public AppTheme RequestedTheme => AppTheme.Light;
		public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
		public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
	}

	sealed class PrintedShare : IShare
	{
		public Task RequestAsync(ShareTextRequest request)
		{
			Console.WriteLine($"share: {request.Text}");
			return Task.CompletedTask;
		}

		public Task RequestAsync(ShareFileRequest request) => throw new NotSupportedException("The app shares text only.");

		public Task RequestAsync(ShareMultipleFilesRequest request) => throw new NotSupportedException("The app shares text only.");
	}

	sealed class PrintedBrowser : IBrowser
	{
		/// <summary>
		/// Only prints the address and reports success, where MAUI's Browser opens the page.
		/// </summary>
		public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
		{
			Console.WriteLine($"browser: {uri}");
			return Task.FromResult(true);
		}
	}

	sealed class PrintedVibration : IVibration
	{
		/// <summary>
		/// Always true here, where the platform's answer depends on the device having a vibrator.
		/// </summary>
		public bool IsSupported => true;
		public void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));
		public void Vibrate(TimeSpan duration) => Console.WriteLine($"vibrate: {duration.TotalMilliseconds} ms");
		public void Cancel() => Console.WriteLine("vibrate: cancel");
	}
}
