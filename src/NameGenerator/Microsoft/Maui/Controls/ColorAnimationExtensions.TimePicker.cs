/*
 * Animates a TimePicker's text colour towards a target colour by running four single-channel
 * animations (red, green, blue, alpha) side by side under one parent animation. TextColorTo checks
 * its arguments, makes sure a starting colour exists, builds the children from the helper
 * factories and commits the parent on the element. It returns a task that a completion source
 * finishes when the animation ends. Each factory reads the picker's current colour when it is
 * created, so that colour is the starting point of the tween.
 */
using CommunityToolkit.Maui.Core.Extensions;

using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

/// <summary>
/// Extension methods to allow users to easily animate the <see cref="ITextStyle.TextColor"/> property.
/// </summary>
public static class ColorAnimationExtensions_TimePicker
{
	/// <summary>
	/// Animates the <see cref="ITextStyle.TextColor"/> property of a <see cref="TimePicker"/>.
	/// </summary>
	/// <param name="element"> The <see cref="VisualElement"/> that implements the <see cref="ITextStyle"/> interface.</param>
	/// <param name="color">Color to animate to</param>
	/// <param name="rate">Rate at which the text changes.</param>
	/// <param name="length">Length of the animation in milliseconds.</param>
	/// <param name="easing">The animation <see cref="Easing"/> algorithm.</param>
	/// <returns>An <see cref="Task{TResult}"/> wrapped <see cref="bool"/> representing whether the animation cancelled.</returns>
	/// <exception cref="ArgumentNullException">
	/// Thrown when <paramref name="element"/> or <paramref name="color"/> is <see langword="null"/>.
	/// </exception>
	/// <exception cref="ArgumentException">
	/// Thrown when <paramref name="element"/> does not implement <see cref="ITextStyle"/>.
	/// </exception>
	public static Task<bool> TextColorTo(this TimePicker element, Color color, uint rate = 16, uint length = 250, Easing? easing = null)
	{
		ArgumentNullException.ThrowIfNull(element);
		ArgumentNullException.ThrowIfNull(color);

		if (element is not ITextStyle)
		{
			throw new ArgumentException(paramName: nameof(element), message: $"Element must implement {nameof(ITextStyle)}");
		}

		// The factories read the Red, Green, Blue and Alpha values of TextColor at once, so a null
		// colour is replaced with transparent (0,0,0,0) to give every channel a start value.
		if (element.TextColor is null)
		{
			element.TextColor = Colors.Transparent;
		}

		var animationCompletionSource = new TaskCompletionSource<bool>();
		try
		{
			var animation = new Animation();

			// Every child spans the full 0 to 1 range, so all four channels move together; each
			// callback swaps in a single channel of the current TextColor. For example, going from
			// transparent to opaque red (1,0,0,1) with linear easing gives red 0.5 and alpha 0.5
			// at the halfway point.
			animation.Add(0, 1, CreateRedAnimation(element, color.Red));
			animation.Add(0, 1, CreateGreenAnimation(element, color.Green));
			animation.Add(0, 1, CreateBlueAnimation(element, color.Blue));
			animation.Add(0, 1, CreateAlphaAnimation(element, color.Alpha));

			// The animation is registered on the element under the handle "TextColorTo" and ticks
			// every rate milliseconds for length milliseconds. The finish callback completes the
			// task with true.
			animation.Commit(element, nameof(TextColorTo), rate, length, easing, (d, b) => animationCompletionSource.SetResult(true));
		}
		catch (ArgumentException)
		{
			// An ArgumentException thrown while the animation is built or committed is not passed
			// on; the task completes with false instead.
			animationCompletionSource.SetResult(false);
		}

		return animationCompletionSource.Task;
	}

	internal static Animation CreateRedAnimation(TimePicker element, float targetRed)
	=> new(v => element.TextColor = CommunityToolkit.Maui.Core.Extensions.ColorConversionExtensions.WithRed(element.TextColor, v), element.TextColor.Red, targetRed);

	internal static Animation CreateGreenAnimation(TimePicker element, float targetGreen)
		=> new(v => element.TextColor = CommunityToolkit.Maui.Core.Extensions.ColorConversionExtensions.WithGreen(element.TextColor, v), element.TextColor.Green, targetGreen);

	internal static Animation CreateBlueAnimation(TimePicker element, float targetBlue)
		=> new(v => element.TextColor = CommunityToolkit.Maui.Core.Extensions.ColorConversionExtensions.WithBlue(element.TextColor, v), element.TextColor.Blue, targetBlue);

	/// <summary>
	/// Unlike the other three channels, alpha uses Color.WithAlpha directly, so the tweened double
	/// is cast to float.
	/// </summary>
	internal static Animation CreateAlphaAnimation(TimePicker element, float targetAlpha)
	=> new(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, targetAlpha);
}
