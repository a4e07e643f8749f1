/*
 * Plays a different staged animation each time the page appears, stepping through variants
 * selected by a counter kept on the page instance. Each appearance builds one parent Animation
 * from timed child animations on image and frame properties, always adds a spin of buymeacoffee,
 * and commits it under one name, so a run still in progress blocks a new one. The counter advances
 * after each commit, and the sixth variant resets it so the sequence starts over.
 */
using NameGenerator.Application.ViewModels;

namespace NameGenerator.Application;

public partial class MainAppPage : ContentPage
{
    /// <summary>
    /// Picks the variant for the next appearance; it stays within 0 to 5 because the last variant
    /// sets it to -1 just before the increment.
    /// </summary>
    private int _pageShowCounter;
    public MainAppPage(MainAppPageViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // Returns before the counter is advanced, so the variant that was skipped is tried again
        // on the next appearance.
        if (this.AnimationIsRunning("TransitionAnimation"))
            return;

        var myAnimation = new Animation();
        // Child start and end values are fractions of this duration; for example, 0.4 to 0.9 of
        // 4000 ms runs from 1600 ms to 3600 ms.
        uint duration = 4000;

        // Hides every image except img007, then fades the images in one after another while img007
        // slides from 100 back to 0.
        if (_pageShowCounter == 0)
        {
            img001.Opacity = 0;
            img002.Opacity = 0;
            img003.Opacity = 0;
            img004.Opacity = 0;
            img005.Opacity = 0;
            img006.Opacity = 0;
            img007.Opacity = 1;
            img008.Opacity = 0;

            myAnimation.Add(0.4, 0.9, new Animation(v => img007.TranslationX = v, 100, 0, Easing.CubicIn));
            myAnimation.Add(0.0, 0.2, new Animation(v => img005.Opacity = v, 0, 1, Easing.CubicIn));
            myAnimation.Add(0.2, 0.4, new Animation(v => img001.Opacity = v, 0, 1, Easing.CubicIn));
            myAnimation.Add(0.3, 0.5, new Animation(v => img004.Opacity = v, 0, 1, Easing.CubicIn));
            myAnimation.Add(0.4, 0.6, new Animation(v => img002.Opacity = v, 0, 1, Easing.CubicIn));
            myAnimation.Add(0.6, 0.8, new Animation(v => img008.Opacity = v, 0, 1, Easing.CubicIn));
            myAnimation.Add(0.7, 1.0, new Animation(v => frmIntro.Opacity = v, 0, 1, Easing.CubicIn));
        }
        else if (_pageShowCounter == 1)
        {
            myAnimation.Add(0.1, 0.9, new Animation(v => img007.TranslationX = v, 0, 100, Easing.CubicIn));
            myAnimation.Add(0.3, 0.9, new Animation(v => img007.RotationY = v, 0, 360, Easing.CubicIn));
        }
        else if (_pageShowCounter == 2)
        {
            myAnimation.Add(0.1, 0.9, new Animation(v => img001.RotationY = v, 0, 360, Easing.CubicIn));
            // The two halves swing img008 from -35 to 0 and back to -35, ending at 0.9 of the
            // duration.
            myAnimation.Add(0.3, 0.6, new Animation(v => img008.Rotation = v, -35, 0, Easing.CubicIn));
            myAnimation.Add(0.6, 0.9, new Animation(v => img008.Rotation = v, 0, -35, Easing.CubicIn));
        }
        else if (_pageShowCounter == 3)
        {
            myAnimation.Add(0.0, 0.4, new Animation(v => img005.TranslationY = v, -72, -15, Easing.CubicIn));
            myAnimation.Add(0.4, 0.6, new Animation(v => img005.TranslationY = v, -15, -72, Easing.CubicIn));
            myAnimation.Add(0.6, 1.0, new Animation(v => img002.RotationY = v, 0, 360, Easing.CubicIn));
        }
        else if (_pageShowCounter == 4)
        {
            // frmIntro keeps whatever opacity it had, so only img006 fades in beside it.
            img001.Opacity = 0;
            img002.Opacity = 0;
            img003.Opacity = 0;
            img004.Opacity = 0;
            img005.Opacity = 0;
            img006.Opacity = 0;
            img007.Opacity = 0;
            img008.Opacity = 0;
            myAnimation.Add(0.1, 0.5, new Animation(v => img006.Opacity = v, 0, 1, Easing.CubicIn));
        }
        else if (_pageShowCounter == 5)
        {
            img001.Opacity = 0;
            img002.Opacity = 0;
            img003.Opacity = 0;
            img004.Opacity = 0;
            img005.Opacity = 0;
            img006.Opacity = 0;
            img007.Opacity = 0;
            img008.Opacity = 0;
            frmIntro.Opacity = 0;

            // With 6000 ms, img003 moves from 300 to -500 between 0 and 5400 ms.
            duration = 6000;
            img003.Opacity = 1;
            myAnimation.Add(0.3, 0.6, new Animation(v => img003.Rotation = v, 30, 0, Easing.CubicIn));
            myAnimation.Add(0.6, 0.9, new Animation(v => img003.Rotation = v, 0, 30, Easing.CubicIn));
            myAnimation.Add(0.0, 0.9, new Animation(v => img003.TranslationY = v, 300, -500, Easing.CubicIn));
            myAnimation.Add(0.7, 1, new Animation(v => frmIntro.Opacity = v, 0, 1, Easing.CubicIn));

            // The increment below turns -1 into 0, so the next appearance replays the first
            // variant.
            _pageShowCounter = -1;
        }
        else
        {
            myAnimation.Add(0.4, 0.8, new Animation(v => img002.RotationY = v, 0, 360, Easing.CubicIn));
        }

        myAnimation.Add(0.6, 1, new Animation(v => buymeacoffee.RotationY = v, 0, 360, Easing.CubicIn));
        // Each frame runs every 16 ms, and no finished callback is passed.
        myAnimation.Commit(this, "TransitionAnimation", 16, duration, null, null);

        // Commit does not wait for the animation to finish, so the counter advances as soon as it
        // starts.
        _pageShowCounter++;
    }
}
