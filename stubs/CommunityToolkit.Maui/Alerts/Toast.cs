/*
 * Stand-in for CommunityToolkit.Maui (not served here): Toast, which the Settings page shows. There
 * is no screen to pop it up on, so Show writes its text as a line on standard output, the stand-in
 * screen.
 */
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Alerts;

public class Toast
{
	readonly string text;

	Toast(string text) => this.text = text;

	public static Toast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14) => new(message);

	public Task Show(CancellationToken token = default)
	{
		token.ThrowIfCancellationRequested();
		Console.WriteLine($"toast: {text}");
		return Task.CompletedTask;
	}
}
