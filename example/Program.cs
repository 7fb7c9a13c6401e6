// The phone's and the user's part: each argument is an action of the user's or the phone's, done in
// order; after each, the program prints what the phone shows.
using System;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using CustomActionButtons;
using CustomActionButtons.Services;
using Phone = Android.Phone;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// The phone is built from the assembly that holds MainActivity, and building it makes it
        /// Phone.Current, which the stubs read for all their state; as a static field it exists
        /// before the first action runs.
        /// </summary>
        static readonly Phone phone = new Phone(typeof(MainActivity).Assembly);

        static void Main(string[] args)
        {
            // Invariant culture makes a seconds argument such as wait:1.5 parse the same on any
            // machine and makes alpha and text size print with a dot.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            foreach (string action in args)
            {
                Console.WriteLine("> " + action);
                // InterstitialAd.LoadAd clears FailNextAdLoad, so a flag that is set before the
                // action and clear after it means a load ran during the action and, because the
                // flag was set, failed.
                bool failing = phone.FailNextAdLoad;
                // Only the first colon splits: md5:a:b gives action md5 and argument a:b, and an
                // action with no colon gets an empty argument.
                string[] parts = action.Split(':', 2);
                Do(parts[0], parts.Length > 1 ? parts[1] : "");
                if (failing && !phone.FailNextAdLoad)
                {
                    Console.WriteLine("an ad load failed; the app asked for another");
                }
            }
        }

        static void Do(string action, string arg)
        {
            // The bar is taken as the last window added, before the action runs, so touch, fling
            // and wait act on the strip that was already on screen; enable reads the windows again
            // after binding the service.
            var bar = phone.Windows.LastOrDefault() as ViewGroup;
            switch (action)
            {
                case "launch":
                    phone.Launch();
                    ShowScreen();
                    return;
                case "tap":
                    // The argument names a field of Resource.Id, read by reflection; a name that
                    // is not a field, or no launched activity, leaves view null.
                    var id = typeof(Resource.Id).GetField(arg);
                    var view = id == null ? null : phone.Activity?.FindViewById<View>((int)id.GetRawConstantValue());
                    if (view == null)
                    {
                        Console.WriteLine("no view with id '" + arg + "' on the app's screen");
                        return;
                    }
                    view.PerformClick();
                    ShowScreen();
                    return;
                case "accept":
                case "cancel":
                    // With no dialog shown nothing is clicked, and the top of the screen is still
                    // printed.
                    phone.Dialog?.GetButton(action == "accept" ? DialogButtonType.Positive : DialogButtonType.Negative).PerformClick();
                    ShowTop();
                    return;
                case "enable":
                    phone.Enable();
                    // Work that the service posted to the main looper while connecting runs before
                    // the bar is read.
                    phone.RunMainLooper();
                    ShowBar(phone.Windows.LastOrDefault() as ViewGroup);
                    return;
                case "key":
                    // A key name that does not parse falls out of the switch and is reported as an
                    // unknown action.
                    if (Enum.TryParse(arg, out Keycode code))
                    {
                        // PressKey gives false while the service is not enabled, so every key
                        // passes on until enable runs.
                        Console.WriteLine("key " + code + ": " + (phone.PressKey(code) ? "consumed" : "passed on to the system"));
                        return;
                    }
                    break;
                case "fling":
                case "touch":
                    if (bar != null)
                    {
                        if (action == "fling")
                        {
                            phone.Fling(bar);
                        }
                        else
                        {
                            phone.Tap(bar);
                        }
                    }
                    // The looper runs even with no bar, so posted work is done, and ShowBar then
                    // reports the missing strip.
                    phone.RunMainLooper();
                    ShowBar(bar);
                    return;
                case "bar":
                    // The name's place in this array is the child index that gets clicked: back 0,
                    // home 1, recents 2; any other name breaks to the unknown-action message.
                    int index = Array.IndexOf(new[] { "back", "home", "recents" }, arg);
                    if (index < 0)
                    {
                        break;
                    }
                    // With no bar the left side is null, which differs from Visible, so this
                    // prints that the bar is not shown instead of reaching the click.
                    if (bar?.GetChildAt(index).Visibility != ViewStates.Visible)
                    {
                        Console.WriteLine("the bar is not shown");
                        return;
                    }
                    bar.GetChildAt(index).PerformClick();
                    // LastGlobalAction keeps the last action any service performed, so a click
                    // that performs none prints the one before it, or nothing.
                    Console.WriteLine("global action: " + phone.LastGlobalAction);
                    return;
                case "rotate":
                    // Width and height swap, so 1080x1920 becomes 1920x1080; nothing in the app is
                    // told, and the change shows only when the display is next read.
                    phone.Rotate();
                    Console.WriteLine("display: " + phone.Width + "x" + phone.Height);
                    return;
                case "close-ad":
                    // The ad is read before CloseAd, which clears ShownAd; its IsLoaded afterwards
                    // shows whether this interstitial was loaded again while the close was
                    // handled.
                    var ad = phone.ShownAd;
                    phone.CloseAd();
                    Console.WriteLine(ad == null ? "no ad on screen" : "ad closed; next ad " + (ad.IsLoaded ? "loaded" : "not loaded"));
                    return;
                case "fail-ad":
                    phone.FailNextAdLoad = true;
                    Console.WriteLine("the next ad load fails");
                    return;
                case "md5":
                    if (phone.Activity is MainActivity main)
                    {
                        Console.WriteLine("md5(\"" + arg + "\") = " + main.md5(arg));
                        return;
                    }
                    Console.WriteLine("the app is not running");
                    return;
                case "wait":
                    if (double.TryParse(arg, out double seconds))
                    {
                        // Wait keeps running the main looper until the time has passed, so posted
                        // work, such as an animator's final alpha, lands before the bar is
                        // printed.
                        phone.Wait(seconds);
                        ShowBar(bar);
                        return;
                    }
                    break;
            }
            // Reached from the breaks above: an unknown action, a key or bar name that does not
            // match, or seconds that do not parse.
            Console.WriteLine("unknown action: " + action + (arg == "" ? "" : ":" + arg));
        }

        static void ShowScreen()
        {
            // This needs a launched activity whose layout holds the four switches; ShowScreen is
            // reached only after launch or after a tap that found a view.
            string State(int id) => phone.Activity.FindViewById<Switch>(id).Checked ? "on" : "off";
            string Flag(bool blocked) => blocked ? "blocked" : "passes";
            Console.WriteLine("switches: back " + State(Resource.Id.swBack) + ", home " + State(Resource.Id.swHome) + ", recents " + State(Resource.Id.swRecent) + ", search " + State(Resource.Id.swSearch));
            // The flags are static members of the service class, so they print even before the
            // service is enabled.
            Console.WriteLine("service flags: back " + Flag(ActionAccessibilityService.DisableBack) + ", home " + Flag(ActionAccessibilityService.DisableHome) + ", recents " + Flag(ActionAccessibilityService.DisableAppSwitch) + ", search " + Flag(ActionAccessibilityService.DisableSearch));
            ShowTop();
        }

        static void ShowTop()
        {
            var dialog = phone.Dialog;
            if (dialog != null)
            {
                Console.WriteLine("dialog (icon " + dialog.IconId + "): \"" + dialog.Title + "\" \"" + dialog.Message + "\" [" + dialog.GetButton(DialogButtonType.Positive).Text + "] [" + dialog.GetButton(DialogButtonType.Negative).Text + "]");
            }
            if (phone.ShownAd != null)
            {
                Console.WriteLine("ad: an interstitial is on screen");
            }
            // OpenedActivity stays null until the app calls StartActivity, and Launch resets it,
            // so null means the app's own screen is on top.
            Console.WriteLine("activity: " + (phone.OpenedActivity ?? "MainActivity"));
        }

        static void ShowBar(ViewGroup bar)
        {
            if (bar == null)
            {
                Console.WriteLine("no strip on screen: the service is not enabled");
                return;
            }
            // The first child stands for the whole bar: its visibility picks the branch below and
            // its text size is reported.
            var button = (TextView)bar.GetChildAt(0);
            // Color is a record struct, so == compares the ARGB value held by the background's
            // ColorDrawable.
            bool black = ((ColorDrawable)bar.Background).Color == Color.Black;
            Console.WriteLine(button.Visibility == ViewStates.Visible
                ? "bar: shown, height " + bar.LayoutParameters.Height + ", text size " + button.TextSize + ", alpha " + bar.Alpha + (black ? ", black" : "")
                : "bar: hidden, " + bar.LayoutParameters.Height + " px strip" + (black ? ", black" : ", transparent"));
        }
    }
}
