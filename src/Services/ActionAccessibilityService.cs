/*
 * An accessibility service that swallows hardware key presses for each key whose static flag is
 * set, and keeps a 5-pixel transparent strip across the bottom of the screen as an overlay window.
 * A fling on that strip turns it into a taller black bar with three buttons that perform the
 * global back, home and recents actions. A tap on the bar, or a one-shot 5-second timer, collapses
 * it again. Every reveal and every button press restarts that timer. The background colour of the
 * layout doubles as the expanded or collapsed state. OnServiceConnected creates the layout, the
 * window manager, the gesture detector and the timer, so the touch and timer callbacks depend on
 * it having run first.
 */
using System;
using System.Threading;
using Android.AccessibilityServices;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using Java.Interop;

namespace CustomActionButtons.Services
{
    [Android.App.Service(Exported = false, Enabled = true, Permission = "android.permission.BIND_ACCESSIBILITY_SERVICE"), Android.App.IntentFilter(new string[] { "android.accessibilityservice.AccessibilityService" })]
    [Android.App.MetaData("android.accessibilityservice", Resource = "@xml/serviceconfig")]
    public class ActionAccessibilityService: AccessibilityService, GestureDetector.IOnGestureListener, Android.Views.View.IOnTouchListener
    {

        // Static so the activity in the same process can change them; read fresh on each key
        // event.
        public static bool DisableBack = true;
        public static bool DisableHome = false;
        public static bool DisableSearch = false;
        public static bool DisableAppSwitch = true;

        LinearLayout lyt;
        IWindowManager mWindowManager;
        GestureDetector detect;
        Button btnBack;
        Button btnHome;
        Button btnApps;

        // One-shot timer: Change(5000, Infinite) arms it to call HideBar once after 5 s, and
        // Change(Infinite, Infinite) disarms it.
        System.Threading.Timer hideTimer;

        public override void OnCreate()
        {
            base.OnCreate();
        }

        private void BtnApps_Click(object sender, EventArgs e)
        {
            // Restarting the countdown on each press keeps the bar open while it is in use.
            hideTimer.Change(5000, Timeout.Infinite);

            PerformGlobalAction(GlobalAction.Recents);
        }

        private void BtnHome_Click(object sender, EventArgs e)
        {
            hideTimer.Change(5000, Timeout.Infinite);

            PerformGlobalAction(GlobalAction.Home);
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            hideTimer.Change(5000, Timeout.Infinite);

            PerformGlobalAction(GlobalAction.Back);
        }

        public override void OnAccessibilityEvent(AccessibilityEvent e)
        {

        }

        public override void OnInterrupt()
        {

        }

        protected override void OnServiceConnected()
        {
            AccessibilityServiceInfo info = new AccessibilityServiceInfo();
            // RequestFilterKeyEvents is what makes OnKeyEvent receive key presses; null
            // PackageNames means events from any app.
            info.Flags = AccessibilityServiceFlags.RequestFilterKeyEvents;
            info.PackageNames = null;
            SetServiceInfo(info);

            // Created without a due time, so it does not fire until something arms it.
            hideTimer = new System.Threading.Timer(HideBar);
            lyt = new LinearLayout(this);
            LinearLayout.LayoutParams l = new LinearLayout.LayoutParams(5, ViewGroup.LayoutParams.MatchParent);
            lyt.LayoutParameters = l;
            // Touches on the strip go to OnTouch, which feeds them to the gesture detector.
            lyt.SetOnTouchListener(this);
            lyt.SetBackgroundColor(Color.Transparent);
            lyt.SetGravity(GravityFlags.Center);

            Android.Graphics.Typeface tf = Android.Graphics.Typeface.CreateFromAsset(Assets, "icons.ttf");

            btnBack = new Button(this);
            btnHome = new Button(this);
            btnApps = new Button(this);
            btnBack.Background = btnHome.Background = btnApps.Background = new ColorDrawable(Color.Black);
            btnBack.Typeface = btnHome.Typeface = btnApps.Typeface = tf;
            btnBack.SetAllCaps(false);
            btnHome.SetAllCaps(false);
            btnApps.SetAllCaps(false);
            btnBack.Text = "a";
            btnHome.Text = "b";
            btnApps.Text = "c";
            btnBack.Click += BtnBack_Click;
            btnHome.Click += BtnHome_Click;
            btnApps.Click += BtnApps_Click;

            // Hidden while the bar is collapsed, so the 5-pixel strip shows nothing.
            btnBack.Visibility = btnHome.Visibility = btnApps.Visibility = ViewStates.Gone;
            btnHome.LayoutParameters = btnApps.LayoutParameters = btnBack.LayoutParameters = new ViewGroup.LayoutParams(240, ViewGroup.LayoutParams.MatchParent);

            lyt.AddView(btnBack);
            lyt.AddView(btnHome);
            lyt.AddView(btnApps);

            mWindowManager = GetSystemService(Context.WindowService).JavaCast<IWindowManager>();

            // Full width and 5 px high; NotFocusable keeps key focus with the app underneath.
            WindowManagerLayoutParams wmParams = new WindowManagerLayoutParams(
                            ViewGroup.LayoutParams.MatchParent,
                            5,
                            WindowManagerTypes.Phone,
                            WindowManagerFlags.NotFocusable,
                            Android.Graphics.Format.Translucent);
            wmParams.Gravity = GravityFlags.CenterHorizontal | GravityFlags.Bottom;
            mWindowManager.AddView(lyt, wmParams);

            DisplayMetrics displaymetrics = new DisplayMetrics();
            mWindowManager.DefaultDisplay.GetMetrics(displaymetrics);

            // The detector calls back into this class's gesture methods.
            detect = new GestureDetector(this, this);
        }

        // Returning true consumes the key so the foreground app never sees it; false passes it on,
        // as always happens for keys not listed.
        protected override bool OnKeyEvent(KeyEvent e)
        {
            switch (e.KeyCode)
            {
                case Keycode.Back:
                    if (DisableBack)
                        return true;
                    break;
                case Keycode.Home:
                    if (DisableHome)
                        return true;
                    break;
                case Keycode.AppSwitch:
                    if (DisableAppSwitch)
                        return true;
                    break;
                case Keycode.Search:
                    if (DisableSearch)
                        return true;
                    break;
            }
            return false;
        }

        public bool OnDown(MotionEvent e)
        {
            return false;
            
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // A non-transparent background means the bar is already expanded, so the fling is
            // ignored.
            if ((lyt.Background as ColorDrawable).Color != Color.Transparent)
                return true;
            DisplayMetrics displaymetrics = new DisplayMetrics();
            mWindowManager.DefaultDisplay.GetMetrics(displaymetrics);

            ViewGroup.LayoutParams l = lyt.LayoutParameters;
            // Uses the height in density units: portrait 1920 px at density 3 gives 640, and 640 /
            // 15 = 42.67 truncates to 42; a 1080 px landscape height at density 3 gives 360 / 9 =
            // 40.
            l.Height = (int)((displaymetrics.HeightPixels / displaymetrics.Density) / (GetOrientation() == Android.Widget.Orientation.Horizontal ? 9.0f : 15.0f));

            // Same base divided by 25 in portrait or 15 in landscape, e.g. 640 / 25 = 25.6 sp.
            var spsize = (displaymetrics.HeightPixels / displaymetrics.Density) / (GetOrientation() == Android.Widget.Orientation.Horizontal ? 15.0f : 25.0f);

            btnBack.TextSize = btnHome.TextSize = btnApps.TextSize = spsize;

            lyt.LayoutParameters = l;

            lyt.SetBackgroundColor(Color.Black);
            // Removing and re-adding the view is how the new height and the visible buttons are
            // applied to the overlay window.
            mWindowManager.RemoveView(lyt);
            btnBack.Visibility = btnHome.Visibility = btnApps.Visibility = ViewStates.Visible;
            // Starts fully transparent and fades in over 250 ms.
            lyt.Alpha = 0;
            mWindowManager.AddView(lyt, l);
            var anim = lyt.Animate();
            anim.Alpha(1.0f);
            anim.SetDuration(250);
            anim.Start();

            hideTimer.Change(5000, Timeout.Infinite);
            
           
            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
            
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
            
        }

        public void OnShowPress(MotionEvent e)
        {
            
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            // Taps only collapse an expanded, black bar; a tap on the transparent strip does
            // nothing.
            if ((lyt.Background as ColorDrawable).Color != Color.Black)
                return true;

            HideBar(null);
            
            return false;
        }

        // Called both from the timer on a pool thread and from a tap; the view changes are posted
        // to the main looper because views may only be changed on the UI thread.
        private void HideBar(object State)
        {
            Handler m = new Handler(Looper.MainLooper);
            // Disarms the timer so a tap-triggered hide is not followed by a second one from a
            // pending countdown.
            hideTimer.Change(Timeout.Infinite, Timeout.Infinite);
            m.Post(() =>
            {
                DisplayMetrics displaymetrics = new DisplayMetrics();
                mWindowManager.DefaultDisplay.GetMetrics(displaymetrics);

                ViewGroup.LayoutParams l = lyt.LayoutParameters;

                // Back to the 5-pixel strip that only catches flings.
                l.Height = 5;
                lyt.LayoutParameters = l;

                lyt.SetBackgroundColor(Color.Transparent);
                mWindowManager.RemoveView(lyt);
                btnBack.Visibility = btnHome.Visibility = btnApps.Visibility = ViewStates.Gone;
                mWindowManager.AddView(lyt, l);
            });
            
            
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            detect.OnTouchEvent(e);
            // Returns false after feeding the detector, so every touch event reaches it.
            return false;
            
        }

        public Orientation GetOrientation()
        {
            Point screenSize = new Point();
            mWindowManager.DefaultDisplay.GetSize(screenSize);
            Orientation o = Android.Widget.Orientation.Horizontal;
            // Width smaller than height means portrait (Vertical); a square screen counts as
            // Horizontal.
            if (screenSize.X < screenSize.Y)
                o = Android.Widget.Orientation.Vertical;

            return o;
        }
    }
}
