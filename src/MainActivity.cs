/*
 * Starts the button-hiding accessibility service, sets up an interstitial ad and keeps four on/off
 * choices in sync across the activity's private preferences, the switches on screen and the static
 * flags on ActionAccessibilityService. On create, the saved choices are pushed into the service
 * flags and the switches before any switch handler is attached. Each switch then writes its new
 * value to both the flag and the preferences. Each time the activity starts it checks the system
 * accessibility settings: if the service is not enabled, a dialog offers to open those settings,
 * otherwise the ad is shown. The nested listener raises LoadNew when an ad closes or fails to
 * load, and that event triggers a fresh load.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Android.Graphics.Drawables;

namespace CustomActionButtons
{
    [Activity(Label = "Hardware buttons begone", MainLauncher = true, Icon = "@drawable/ic_launcher")]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Interstitial that OnStart shows; NewInterstitialAd reloads it after every close or load
        /// failure reported by the listener.
        /// </summary>
        InterstitialAd MainAd;
        listener l;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Main);

            StartService(new Intent(this, typeof(Services.ActionAccessibilityService)));

            MainAd = new InterstitialAd(this);
            MainAd.AdUnitId = "ca-app-pub-0000000000000000/0000000000";
            l = new listener();
            // Subscribed before the listener is attached and before the first load, so a failure
            // of that very first load already triggers a retry.
            l.LoadNew += L_LoadNew;
            MainAd.AdListener = l;

            FindViewById<Button>(Resource.Id.btnAccess).Click += BtnAccess_Click;
            NewInterstitialAd();

            // With no saved value, back and recent default to disabled and home and search to
            // enabled, matching the static initial values in the service.
            var s = GetPreferences(FileCreationMode.Private);
            bool disableBack = s.GetBoolean("disable_back", true);
            bool disableHome = s.GetBoolean("disable_home", false);
            bool disableRecent = s.GetBoolean("disable_recent", true);
            bool disableSearch = s.GetBoolean("disable_search", false);

            // The service reads these static fields on every key event, so this is how the saved
            // choices reach it.
            Services.ActionAccessibilityService.DisableBack = disableBack;
            Services.ActionAccessibilityService.DisableHome = disableHome;
            Services.ActionAccessibilityService.DisableAppSwitch = disableRecent;
            Services.ActionAccessibilityService.DisableSearch = disableSearch;

            var swBack = FindViewById<Switch>(Resource.Id.swBack);
            var swHome = FindViewById<Switch>(Resource.Id.swHome);
            var swRecent = FindViewById<Switch>(Resource.Id.swRecent);
            var swSearch = FindViewById<Switch>(Resource.Id.swSearch);

            // Checked is set before the CheckedChange handlers are attached below, so restoring
            // the saved state does not fire them and rewrite the preferences.
            swBack.Checked = disableBack;
            swHome.Checked = disableHome;
            swRecent.Checked = disableRecent;
            swSearch.Checked = disableSearch;

            swBack.CheckedChange += SwBack_CheckedChange;
            swHome.CheckedChange += SwHome_CheckedChange;
            swRecent.CheckedChange += SwRecent_CheckedChange;
            swSearch.CheckedChange += SwSearch_CheckedChange;
        }

        private void BtnAccess_Click(object sender, EventArgs e)
        {
            // Opens the system accessibility settings list, where the user can turn the service
            // on.
            Intent intent = new Intent(Android.Provider.Settings.ActionAccessibilitySettings);
            StartActivity(intent);
        }

        private void SwSearch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Takes effect on the next key event; Apply stores the choice in the background
            // without blocking the UI thread.
            Services.ActionAccessibilityService.DisableSearch = e.IsChecked;
            GetPreferences(FileCreationMode.Private).Edit().PutBoolean("disable_search", e.IsChecked).Apply();
        }

        private void SwRecent_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            Services.ActionAccessibilityService.DisableAppSwitch = e.IsChecked;
            GetPreferences(FileCreationMode.Private).Edit().PutBoolean("disable_recent", e.IsChecked).Apply();
        }

        private void SwHome_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            Services.ActionAccessibilityService.DisableHome = e.IsChecked;
            GetPreferences(FileCreationMode.Private).Edit().PutBoolean("disable_home", e.IsChecked).Apply();
        }

        private void SwBack_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            Services.ActionAccessibilityService.DisableBack = e.IsChecked;
            GetPreferences(FileCreationMode.Private).Edit().PutBoolean("disable_back", e.IsChecked).Apply();
        }


        private void L_LoadNew(object sender, EventArgs e)
        {
            NewInterstitialAd();
        }

        /// <summary>
        /// Hashes the string's bytes in the platform default charset and returns lowercase hex, 32
        /// characters for the 16-byte MD5 digest.
        /// </summary>
        public string md5(string s)
        {
            try
            {
                Java.Security.MessageDigest digest = Java.Security.MessageDigest.GetInstance("MD5");
                digest.Update(new Java.Lang.String(s).GetBytes());
                byte[] messageDigest = digest.Digest();

                Java.Lang.StringBuffer hexString = new Java.Lang.StringBuffer();
                for (int i = 0; i < messageDigest.Length; i++)
                {
                    // Masking with 0xFF turns the signed byte into 0..255 before formatting, so a
                    // byte of -1 becomes "ff", not a negative value. The 0x100 bit, cut off again,
                    // keeps the leading zero of a byte below 0x10.
                    hexString.Append(Java.Lang.Integer.ToHexString(0x100 | (0xFF & messageDigest[i])).Substring(1));
                }

                return hexString.ToString();

            }
            catch (Java.Security.NoSuchAlgorithmException e)
            {
                e.PrintStackTrace();
            }

            // Reached only when MD5 is unavailable, in which case the caller gets an empty string.
            return "";
        }

        private void NewInterstitialAd()
        {
            AdRequest reqs = new AdRequest.Builder().Build();
            MainAd.LoadAd(reqs);
        }

        /// <summary>
        /// Runs every time the activity becomes visible, so the check repeats when the user returns
        /// from the settings screen.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            if (!IsServiceEnabled())
            {
                new AlertDialog.Builder(this)
                    .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                    .SetTitle(Resources.GetString(Resource.String.no_service_title))
                    .SetMessage(Resources.GetString(Resource.String.no_service_content))
                    .SetPositiveButton(Resources.GetString(Resource.String.accept_button), delegate
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionAccessibilitySettings);
                        StartActivity(intent);
                    })
                    .SetNegativeButton(Resources.GetString(Resource.String.cancel_button), delegate (object s, DialogClickEventArgs e)
                    {
                        (s as AlertDialog).Dismiss();
                    })
                    .Show();
            }
            else
            {
                MainAd.Show();
            }
        }

        private bool IsServiceEnabled()
        {
            try
            {
                // GetInt throws when the setting does not exist; the catch treats that, like any
                // other error, as disabled.
                if (Settings.Secure.GetInt(ApplicationContext.ContentResolver, Android.Provider.Settings.Secure.AccessibilityEnabled) == 0)
                {
                    return false;
                }
            }
            catch { return false; }

            // A colon-separated list of component names, e.g. "pkg.a/pkg.a.Svc:pkg.b/pkg.b.Other".
            string services = Settings.Secure.GetString(ApplicationContext.ContentResolver, Android.Provider.Settings.Secure.EnabledAccessibilityServices);

            if (string.IsNullOrEmpty(services))
                return false;

            string[] servicesArr = services.Split(':');

            if (servicesArr == null || servicesArr.Length == 0)
            {
                return false;
            }

            Java.Lang.Class JavaAccessibilityServiceClass = Java.Lang.Class.FromType(typeof(Services.ActionAccessibilityService));
            // The "package/full.class.Name" form; the match below is exact and case-sensitive, so
            // only an entry written in this full form counts.
            string ServiceString = PackageName + "/" + JavaAccessibilityServiceClass.CanonicalName;

            foreach (string service in servicesArr)
            {
                if (ServiceString == service)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Forwards ad closes and load failures to whoever subscribes to LoadNew.
        /// </summary>
        private class listener : AdListener
        {
            public event EventHandler LoadNew;
            public override void OnAdLoaded()
            {
                base.OnAdLoaded();
            }
            public override void OnAdClosed()
            {
                base.OnAdClosed();
                if (LoadNew != null)
                {
                    LoadNew(this, EventArgs.Empty);
                }
            }

            public override void OnAdFailedToLoad(int errorCode)
            {
                base.OnAdFailedToLoad(errorCode);
                // A failed load triggers an immediate new request, so each failure leads straight
                // to another attempt.
                if (LoadNew != null)
                {
                    LoadNew(this, EventArgs.Empty);
                }
            }
        }
    }
}
