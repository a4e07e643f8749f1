/*
 * Stand-in for CommunityToolkit.Maui (not served here): EventToCommandBehavior, which the pages use
 * as toolkit:EventToCommandBehavior. It takes the BindingContext of the element it is attached to,
 * follows its changes, and executes Command when the event named by EventName fires.
 */
using System.Reflection;
using Microsoft.Maui.Controls;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]

namespace CommunityToolkit.Maui.Behaviors;

public class EventToCommandBehavior : Behavior<VisualElement>
{
	public static readonly BindableProperty EventNameProperty =
		BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

	public static readonly BindableProperty CommandProperty =
		BindableProperty.Create(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(EventToCommandBehavior));

	static readonly MethodInfo onEventMethod = typeof(EventToCommandBehavior).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic)!;

	EventInfo? eventInfo;
	Delegate? handler;

	public string? EventName
	{
		get => (string?)GetValue(EventNameProperty);
		set => SetValue(EventNameProperty, value);
	}

	public System.Windows.Input.ICommand? Command
	{
		get => (System.Windows.Input.ICommand?)GetValue(CommandProperty);
		set => SetValue(CommandProperty, value);
	}

	protected override void OnAttachedTo(VisualElement bindable)
	{
		base.OnAttachedTo(bindable);
		BindingContext = bindable.BindingContext;
		bindable.BindingContextChanged += OnBindingContextChanged;

		eventInfo = bindable.GetType().GetRuntimeEvent(EventName ?? string.Empty)
			?? throw new ArgumentException($"{nameof(EventToCommandBehavior)}: no event '{EventName}' on {bindable.GetType().Name}");
		handler = onEventMethod.CreateDelegate(eventInfo.EventHandlerType!, this);
		eventInfo.AddEventHandler(bindable, handler);
	}

	protected override void OnDetachingFrom(VisualElement bindable)
	{
		eventInfo?.RemoveEventHandler(bindable, handler);
		bindable.BindingContextChanged -= OnBindingContextChanged;
		base.OnDetachingFrom(bindable);
	}

	void OnBindingContextChanged(object? sender, EventArgs e) => BindingContext = ((BindableObject)sender!).BindingContext;

	void OnEvent(object? sender, EventArgs e)
	{
		// The command always gets null here, while the toolkit's behaviour passes its
		// CommandParameter or the converted event arguments, which this stub has no properties
		// for.
		if (Command?.CanExecute(null) == true)
		{
			Command.Execute(null);
		}
	}
}
