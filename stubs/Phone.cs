// Stand-in for the phone's system side, which the example and the tests drive: it installs the app,
// launches its main activity, keeps the secure settings, preferences, windows and main looper, binds
// the accessibility service once the user enables it, and delivers keys and touches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.AccessibilityServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.OS;
using Android.Provider;
using Android.Views;

namespace Android
{
    public static class Resource
    {
        public static class Drawable
        {
            public const int IcDialogAlert = 17301543;
        }
    }

    public class Phone
    {
        public static Phone Current { get; private set; }

        internal readonly PackageManager PackageManager;
        internal readonly Dictionary<string, ISharedPreferences> Preferences = new Dictionary<string, ISharedPreferences>();
        internal readonly Looper MainLooper = new Looper();
        internal readonly WindowManagerImpl WindowManager = new WindowManagerImpl();
        public readonly ContentResolver ContentResolver = new ContentResolver();
        public IReadOnlyList<View> Windows => WindowManager.Views;
        public int Width = 1080;
        public int Height = 1920;
        public float Density = 3;
        public bool FailNextAdLoad;

        public Activity Activity { get; private set; }
        public AccessibilityService Service { get; private set; }
        public AlertDialog Dialog { get; internal set; }
        public string OpenedActivity { get; internal set; }
        public InterstitialAd ShownAd { get; internal set; }
        public GlobalAction? LastGlobalAction { get; internal set; }

        // A new phone with the app of this assembly installed; it is the one that the stand-in serves.
        public Phone(Assembly app)
        {
            PackageManager = new PackageManager(app);
            Current = this;
        }

        public Activity Launch()
        {
            Dialog = null;
            OpenedActivity = null;
            Activity = (Activity)Activator.CreateInstance(PackageManager.Component<ActivityAttribute>(a => a.MainLauncher));
            Activity.PerformCreate();
            Activity.PerformStart();
            return Activity;
        }

        // The user turns the service on in accessibility settings: the system records it and binds it.
        public AccessibilityService Enable()
        {
            if (Service == null)
            {
                var type = PackageManager.Component<IntentFilterAttribute>(f => f.Actions.Contains("android.accessibilityservice.AccessibilityService"));
                string enabled = Settings.Secure.GetString(ContentResolver, Settings.Secure.EnabledAccessibilityServices);
                string component = PackageManager.PackageName + "/" + Java.Lang.Class.FromType(type).CanonicalName;
                Settings.Secure.PutString(ContentResolver, Settings.Secure.EnabledAccessibilityServices, string.IsNullOrEmpty(enabled) ? component : enabled + ":" + component);
                Settings.Secure.PutInt(ContentResolver, Settings.Secure.AccessibilityEnabled, 1);
                Service = (AccessibilityService)Activator.CreateInstance(type);
                Service.OnCreate();
                Service.PerformConnect();
            }
            return Service;
        }

        // True when the key was consumed; false when it went on to the system.
        public bool PressKey(Keycode code)
        {
            return Service != null && Service.FilterKey(new KeyEvent(KeyEventActions.Down, code));
        }

        public void Tap(View view)
        {
            Touch(view, 0, 0);
        }

        // An upward swipe of 300 px in 100 ms.
        public void Fling(View view)
        {
            Touch(view, -150, -300);
        }

        void Touch(View view, float moveY, float upY)
        {
            float x = Width / 2f;
            float y = Height - 2;
            view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x, y, MetaKeyStates.None));
            if (upY != 0)
            {
                view.DispatchTouchEvent(MotionEvent.Obtain(0, 50, MotionEventActions.Move, x, y + moveY, MetaKeyStates.None));
            }
            view.DispatchTouchEvent(MotionEvent.Obtain(0, 100, MotionEventActions.Up, x, y + upY, MetaKeyStates.None));
        }

        public void Rotate()
        {
            (Width, Height) = (Height, Width);
        }

        public void CloseAd()
        {
            ShownAd?.Close();
        }

        public void RunMainLooper()
        {
            while (MainLooper.Queue.TryDequeue(out var action))
            {
                action();
            }
        }

        public void Wait(double seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            do
            {
                RunMainLooper();
                Thread.Sleep(10);
            }
            while (DateTime.UtcNow < end);
            RunMainLooper();
        }
    }
}

namespace Android.Content.PM
{
    // The one installed app: its assembly, its manifest and the ids of its resources.
    public class PackageManager
    {
        readonly Assembly app;
        internal readonly string PackageName;

        internal PackageManager(Assembly app)
        {
            this.app = app;
            PackageName = (string)XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root.Attribute("package");
        }

        internal Type Component<T>(Func<T, bool> match) where T : Attribute
        {
            return app.GetTypes().First(t => t.GetCustomAttributes<T>().Any(match));
        }

        // kind is a nested class of the app's Resource.Designer.cs: Id, Layout, String, ...
        FieldInfo[] Ids(string kind)
        {
            return app.GetTypes().First(t => t.Name == "Resource").GetNestedType(kind).GetFields();
        }

        internal string ResourceName(string kind, int id)
        {
            return Ids(kind).First(f => (int)f.GetRawConstantValue() == id).Name;
        }

        internal int ResourceId(string kind, string name)
        {
            return (int)Ids(kind).First(f => f.Name == name).GetRawConstantValue();
        }
    }
}
