/*
 * Stand-in for the Android device and its MAUI platform; no screen, no Android. It starts the app
 * as MainApplication and the platform do, shows the page on top of the navigation stack as text,
 * and takes taps as typed input: a number uses the thing shown with that number, "N value" chooses
 * value in picker N. Alerts print a line and are dismissed at once.
 */
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

namespace AndroidHost;

public sealed class PhoneHost
{
	static readonly TimeSpan workTimeout = TimeSpan.FromSeconds(10);

	readonly UiThread ui = new();
	readonly List<Action<string?>> taps = [];

	PhoneHost()
	{
		Microsoft.Maui.Dispatching.DispatcherProvider.SetCurrent(ui);
		DeviceServices.Install();

		// As MainApplication does.
		App = OnUiThread(NameGenerator.Application.MauiProgram.CreateMauiApp);

		// As the platform does: one window, with a handler whose context holds the app's services and
		// the platform's alert and animation manager, and a handler for its navigation page.
		Window = OnUiThread(() =>
		{
			var context = new MauiContext(new PlatformServices(App.Services));
			var window = (Window)App.Services.GetRequiredService<IApplication>().CreateWindow(new ActivationState(context));
			window.Handler = new PlatformHandler(context);
			window.Page!.Handler = new PlatformHandler(context);
			((IWindow)window).Created();
			((IWindow)window).Activated();
			ui.RunUntilIdle(workTimeout);
			return window;
		});
	}

	public MauiApp App { get; }

	public Window Window { get; }

	public Page CurrentPage => Window.Page!.Navigation.NavigationStack.LastOrDefault() ?? Window.Page!;

	public static PhoneHost Start() => new();

	/// <summary>Uses the thing numbered in the line, lets the app work, and gives the screen.</summary>
	public string Input(string line)
	{
		var parts = line.Trim().Split(' ', 2);
		if (!int.TryParse(parts[0], out var number) || number < 1 || number > taps.Count)
		{
			return $"no such number: {line}\n" + Screen();
		}

		Call(() =>
		{
			taps[number - 1](parts.Length > 1 ? parts[1].Trim() : null);
			return Task.CompletedTask;
		});
		return Screen();
	}

	/// <summary>Calls the app on the host's thread, as the platform would, and lets it work until the call's task is done.</summary>
	public TTask Call<TTask>(Func<TTask> call) where TTask : Task => OnUiThread(() =>
	{
		var task = call();
		var deadline = DateTime.UtcNow + workTimeout;
		do
		{
			ui.RunUntilIdle(workTimeout);
		}
		while (!task.IsCompleted && DateTime.UtcNow < deadline);
		return task;
	});

	/// <summary>Runs work with the host's thread as the current context, and gives the caller's context back.</summary>
	T OnUiThread<T>(Func<T> work)
	{
		var caller = SynchronizationContext.Current;
		SynchronizationContext.SetSynchronizationContext(ui);
		try
		{
			return work();
		}
		finally
		{
			SynchronizationContext.SetSynchronizationContext(caller);
		}
	}

	/// <summary>The page on top as text: each visible element in tree order, numbered where a finger can use it.</summary>
	public string Screen()
	{
		taps.Clear();
		var text = new StringBuilder($"-- {CurrentPage.GetType().Name} --\n");
		Show(CurrentPage, text, "");
		return text.ToString();
	}

	void Show(Element element, StringBuilder text, string indent)
	{
		if (element is VisualElement { IsVisible: false })
		{
			return;
		}

		if (element is View view)
		{
			foreach (var swipe in view.GestureRecognizers.OfType<SwipeGestureRecognizer>())
			{
				Tap(text, indent, $"swipe {swipe.Direction}", _ => swipe.Command?.Execute(swipe.CommandParameter));
			}
		}

		switch (element)
		{
			case Label label:
				text.Append($"{indent}label {label.Text}\n");
				break;
			case Button button:
				Tap(text, indent, $"button {button.Text ?? FileOf(button.ImageSource)}", _ => button.SendClicked());
				break;
			case ImageButton imageButton:
				Tap(text, indent, $"button {FileOf(imageButton.Source)}", _ => imageButton.SendClicked());
				break;
			case Image image:
				text.Append($"{indent}image {FileOf(image.Source)}\n");
				break;
			case Picker picker:
				var items = string.Join(", ", picker.ItemsSource?.Cast<object>() ?? []);
				Tap(text, indent, $"picker {items}; selected: {picker.SelectedItem}", value => picker.SelectedItem = value);
				break;
			case SwipeView swipeView:
				foreach (var swipeItem in swipeView.LeftItems.OfType<SwipeItem>())
				{
					Tap(text, indent, $"swipe item {swipeItem.Text}", _ => swipeItem.Command?.Execute(swipeItem.CommandParameter));
				}
				break;
			case CollectionView collectionView:
				ShowItems(collectionView, text, indent);
				return;
		}

		foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
		{
			Show(child, text, indent);
		}
	}

	void ShowItems(CollectionView collectionView, StringBuilder text, string indent)
	{
		foreach (var item in collectionView.ItemsSource?.Cast<object>() ?? [])
		{
			var selected = collectionView.SelectedItems.Contains(item) ? " (selected)" : "";
			if (collectionView.SelectionMode == SelectionMode.None)
			{
				text.Append($"{indent}item\n");
			}
			else
			{
				Tap(text, indent, $"item{selected}", _ =>
				{
					if (!collectionView.SelectedItems.Remove(item))
					{
						collectionView.SelectedItems.Add(item);
					}
				});
			}

			var row = (View)collectionView.ItemTemplate.CreateContent();
			row.BindingContext = item;
			Show(row, text, indent + "  ");
		}
	}

	void Tap(StringBuilder text, string indent, string what, Action<string?> use)
	{
		taps.Add(use);
		text.Append($"{indent}[{taps.Count}] {what}\n");
	}

	static string? FileOf(ImageSource? source) => (source as FileImageSource)?.File;

	/// <summary>
	/// The app's services, and what MAUI asks the window's services for from the platform: the alert
	/// dialog and the animation manager.
	/// </summary>
	sealed class PlatformServices(IServiceProvider app) : IKeyedServiceProvider
	{
		const string AlertKey = "Microsoft.Maui.Controls.DisplayAlert";

		readonly AnimationManager animations = new(new PlatformTicker());

		static readonly Func<Page, AlertArguments, Task<bool>> alert = (_, arguments) =>
		{
			// The only button is the cancel button (OK), so dismissing it is the answer.
			Console.WriteLine($"alert: {arguments.Title}: {arguments.Message} [{arguments.Cancel}]");
			return Task.FromResult(false);
		};

		public object? GetService(Type serviceType) => serviceType == typeof(IAnimationManager) ? animations : app.GetService(serviceType);

		public object? GetKeyedService(Type serviceType, object? serviceKey) =>
			AlertKey.Equals(serviceKey) && serviceType == alert.GetType() ? alert : ((IKeyedServiceProvider)app).GetKeyedService(serviceType, serviceKey);

		public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
			GetKeyedService(serviceType, serviceKey) ?? ((IKeyedServiceProvider)app).GetRequiredKeyedService(serviceType, serviceKey);
	}

	/// <summary>
	/// MAUI's ticker, started and stopped by one thread at a time as on the phone: its timer's thread
	/// stops it when the last animation ends while the app's thread may start or stop it.
	/// </summary>
	sealed class PlatformTicker : Ticker
	{
		public override void Start()
		{
			lock (this)
			{
				base.Start();
			}
		}

		public override void Stop()
		{
			lock (this)
			{
				base.Stop();
			}
		}
	}

	/// <summary>
	/// The platform side of the window and of its navigation page: the context that holds the app's
	/// services; each navigation is done at once, its pages shown.
	/// </summary>
	sealed class PlatformHandler(IMauiContext context) : IViewHandler
	{
		IElement? element;
		public object? PlatformView => null;
		public object? ContainerView => null;
		public bool HasContainer { get; set; }
		public IView? VirtualView => element as IView;
		IElement? IElementHandler.VirtualView => element;
		public IMauiContext? MauiContext { get; private set; } = context;
		public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
		public void SetVirtualView(IElement view) => element = view;
		public void UpdateValue(string property) { }
		public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
		public void PlatformArrange(Rect frame) { }
		public void DisconnectHandler() => element = null;

		public void Invoke(string command, object? args = null)
		{
			if (command == nameof(IStackNavigation.RequestNavigation) && args is NavigationRequest request)
			{
				foreach (var page in request.NavigationStack.OfType<Page>())
				{
					page.IsPlatformEnabled = true;
				}
				((IStackNavigation)element!).NavigationFinished(request.NavigationStack);
			}
		}
	}
}
