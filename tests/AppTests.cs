/*
 * Tests the app by driving a simulated phone: launching the main activity, flipping its four
 * switches, answering the enable prompt, pressing keys and gesturing on the overlay bar, then
 * checking views, settings and the service's static flags. The switch helpers and the flag helper
 * return values in the same back, home, recents, search order, so their arrays compare element by
 * element. Because the flags are static, several tests first set a flag to a wrong value and then
 * launch, to show that launching overwrites it.
 */
using Android;
using Android.AccessibilityServices;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Provider;
using Android.Views;
using Android.Widget;
using CustomActionButtons.Services;
using Xunit;

// The service's flags are static, and so is the phone that the stand-in serves.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomActionButtons.Tests
{
    public class AppTests
    {
        /// <summary>
        /// The component name that the service check looks for in the secure setting of enabled
        /// services.
        /// </summary>
        const string Component = "com.customactionbuttons/customactionbuttons.services.ActionAccessibilityService";
        /// <summary>
        /// xUnit builds a new test class instance for each test, so each test gets a fresh phone
        /// while the static flags carry over between tests.
        /// </summary>
        readonly Phone phone = new Phone(typeof(MainActivity).Assembly);

        /// <summary>
        /// Looks the view up in the activity that was last launched, so call it only after Launch.
        /// </summary>
        T Find<T>(int id) where T : View
        {
            return phone.Activity.FindViewById<T>(id);
        }

        bool[] Switches()
        {
            return new[] { Find<Switch>(Resource.Id.swBack).Checked, Find<Switch>(Resource.Id.swHome).Checked, Find<Switch>(Resource.Id.swRecent).Checked, Find<Switch>(Resource.Id.swSearch).Checked };
        }

        static bool[] Flags()
        {
            return new[] { ActionAccessibilityService.DisableBack, ActionAccessibilityService.DisableHome, ActionAccessibilityService.DisableAppSwitch, ActionAccessibilityService.DisableSearch };
        }

        /// <summary>
        /// Assert.Single also checks that the service has added exactly one window, which is the
        /// bar.
        /// </summary>
        ViewGroup Bar()
        {
            return (ViewGroup)Assert.Single(phone.Windows);
        }

        [Fact]
        public void FirstLaunchShowsDefaultsAndPushesThemIntoTheFlags()
        {
            // Both values are the opposite of the defaults, so the assertion below only passes if
            // the launch writes the defaults into the flags.
            ActionAccessibilityService.DisableBack = false;
            ActionAccessibilityService.DisableHome = true;
            phone.Launch();
            Assert.Equal(new[] { true, false, true, false }, Switches());
            Assert.Equal(Switches(), Flags());
        }

        [Fact]
        public void SwitchSetsItsFlagAtOnceAndIsRestoredOnTheNextLaunch()
        {
            phone.Launch();
            foreach (int id in new[] { Resource.Id.swBack, Resource.Id.swHome, Resource.Id.swRecent, Resource.Id.swSearch })
            {
                Find<Switch>(id).PerformClick();
            }
            // Each click flips a default of true, false, true, false, and the flags follow before
            // any relaunch.
            Assert.Equal(new[] { false, true, false, true }, Flags());
            // Dirties one flag so the relaunch must restore it from the saved switch state, not
            // keep it.
            ActionAccessibilityService.DisableBack = true;
            phone.Launch();
            Assert.Equal(new[] { false, true, false, true }, Switches());
            Assert.Equal(Switches(), Flags());
        }

        [Fact]
        public void AccessButtonOpensAccessibilitySettings()
        {
            phone.Launch();
            Find<Button>(Resource.Id.btnAccess).PerformClick();
            Assert.Equal(Settings.ActionAccessibilitySettings, phone.OpenedActivity);
        }

        [Fact]
        public void PromptWhenNotEnabledOpensSettingsOrIsCancelled()
        {
            phone.Launch();
            var dialog = phone.Dialog;
            Assert.Equal(Android.Resource.Drawable.IcDialogAlert, dialog.IconId);
            Assert.Equal("Service not enabled", dialog.Title);
            Assert.StartsWith("Turn on", dialog.Message);
            Assert.Equal("Cancel", dialog.GetButton(DialogButtonType.Negative).Text);
            dialog.GetButton(DialogButtonType.Positive).PerformClick();
            Assert.Equal(Settings.ActionAccessibilitySettings, phone.OpenedActivity);

            // Clicking Cancel closes the prompt without opening the settings screen.
            phone.Launch();
            phone.Dialog.GetButton(DialogButtonType.Negative).PerformClick();
            Assert.Null(phone.Dialog);
            Assert.Null(phone.OpenedActivity);
        }

        /// <summary>
        /// The service counts as enabled only when the master setting is 1 and the colon-separated
        /// list contains the component. A missing or zero master setting, or a missing or
        /// non-matching list, leaves it disabled.
        /// </summary>
        [Theory]
        [InlineData(null, Component, false)]
        [InlineData(0, Component, false)]
        [InlineData(1, null, false)]
        [InlineData(1, "other.app/other.Service", false)]
        [InlineData(1, "other.app/other.Service:" + Component, true)]
        public void ServiceCountsAsEnabledOnlyWhenSwitchedOnAndListed(int? master, string services, bool enabled)
        {
            if (master != null)
            {
                Settings.Secure.PutInt(phone.ContentResolver, Settings.Secure.AccessibilityEnabled, master.Value);
            }
            if (services != null)
            {
                Settings.Secure.PutString(phone.ContentResolver, Settings.Secure.EnabledAccessibilityServices, services);
            }
            phone.Launch();
            // When enabled, no prompt is shown and an ad is shown. When disabled, the reverse
            // holds.
            Assert.Equal(enabled, phone.Dialog == null);
            Assert.Equal(enabled, phone.ShownAd != null);
        }

        [Fact]
        public void AdIsShownWhenEnabledAndRequestedAgainAfterCloseOrFailure()
        {
            phone.Enable();
            phone.Launch();
            var ad = phone.ShownAd;
            Assert.NotNull(ad);
            // The ad is shown before it has loaded. Closing it requests it again, so the same
            // object then reports loaded.
            Assert.False(ad.IsLoaded);
            phone.CloseAd();
            Assert.Null(phone.ShownAd);
            Assert.True(ad.IsLoaded);

            phone.FailNextAdLoad = true;
            phone.Launch();
            // A failed load consumes the flag, and an ad is still shown on that launch.
            Assert.False(phone.FailNextAdLoad);
            Assert.NotNull(phone.ShownAd);
        }

        [Fact]
        public void KeysAreConsumedPerTheSwitches()
        {
            phone.Launch();
            phone.Enable();
            Keycode[] keys = { Keycode.Back, Keycode.Home, Keycode.AppSwitch, Keycode.Search, Keycode.VolumeUp };
            // With the defaults, Back and AppSwitch are consumed and Home and Search pass through.
            // VolumeUp is never consumed.
            Assert.Equal(new[] { true, false, true, false, false }, System.Array.ConvertAll(keys, phone.PressKey));
            Find<Switch>(Resource.Id.swHome).PerformClick();
            Find<Switch>(Resource.Id.swRecent).PerformClick();
            Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(keys, phone.PressKey));
            Find<Switch>(Resource.Id.swBack).PerformClick();
            Find<Switch>(Resource.Id.swSearch).PerformClick();
            Assert.Equal(new[] { false, true, false, true, false }, System.Array.ConvertAll(keys, phone.PressKey));
        }

        [Fact]
        public void FlingShowsTheBarItsButtonsActAndATapHidesIt()
        {
            phone.Enable();
            var bar = Bar();
            // The hidden bar is 5 high. A fling grows it to 42 in portrait.
            Assert.Equal(5, bar.LayoutParameters.Height);
            phone.Fling(bar);
            phone.RunMainLooper();
            var back = (Button)bar.GetChildAt(0);
            Assert.Equal(42, bar.LayoutParameters.Height);
            Assert.Equal(25.6f, back.TextSize, 3);
            Assert.Equal(Color.Black, ((ColorDrawable)bar.Background).Color);
            Assert.Equal(1f, bar.Alpha);
            // Showing resizes the existing window rather than adding a second one.
            Assert.Same(bar, Bar());
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(ViewStates.Visible, bar.GetChildAt(i).Visibility);
                bar.GetChildAt(i).PerformClick();
                // The three children map in order to the Back, Home and Recents global actions.
                Assert.Equal(new[] { GlobalAction.Back, GlobalAction.Home, GlobalAction.Recents }[i], phone.LastGlobalAction);
            }

            phone.Tap(bar);
            phone.RunMainLooper();
            Assert.Equal(5, Bar().LayoutParameters.Height);
            Assert.Equal(Color.Transparent, ((ColorDrawable)bar.Background).Color);
            // Hiding also makes the buttons gone and the background transparent.
            Assert.Equal(ViewStates.Gone, back.Visibility);
        }

        [Fact]
        public void TimerHidesTheBarFiveSecondsAfterTheLastPress()
        {
            phone.Enable();
            phone.Fling(Bar());
            phone.Wait(0.5);
            Bar().GetChildAt(1).PerformClick();
            // The press came 0.5 s after the fling, so 5.3 s have passed since the fling but only
            // 4.8 s since the press. The bar still shows because the press restarted the timer.
            phone.Wait(4.8);
            Assert.Equal(42, Bar().LayoutParameters.Height);
            // That makes 6.0 s since the press, past the five-second limit, so the bar hides.
            phone.Wait(1.2);
            Assert.Equal(5, Bar().LayoutParameters.Height);
        }

        [Fact]
        public void BarIgnoresFlingWhileShownAndTapWhileHiddenAndSizesForLandscape()
        {
            phone.Enable();
            // A tap while the bar is hidden leaves it at height 5.
            phone.Tap(Bar());
            phone.RunMainLooper();
            Assert.Equal(5, Bar().LayoutParameters.Height);

            phone.Rotate();
            phone.Fling(Bar());
            // In landscape the shown bar is 40 high and its buttons use text size 24.
            Assert.Equal(40, Bar().LayoutParameters.Height);
            Assert.Equal(24f, ((Button)Bar().GetChildAt(2)).TextSize, 3);

            phone.Rotate();
            // The bar is still shown after rotating back, so this fling is ignored and the
            // landscape height of 40 stays.
            phone.Fling(Bar());
            Assert.Equal(40, Bar().LayoutParameters.Height);
        }

        [Fact]
        public void Md5GivesTwoHexDigitsAByte()
        {
            var activity = (MainActivity)phone.Launch();
            // This is the standard MD5 digest of "abc": 16 bytes written as 32 lowercase hex
            // digits.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", activity.md5("abc"));
        }
    }
}
