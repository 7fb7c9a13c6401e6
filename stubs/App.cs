// Stand-in for Mono.Android's app side: Android.App, Android.Content (with .Res), Android.OS and
// Android.Provider, as src/ calls them. The state that they reach lives in Phone.Current.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label;
        public bool MainLauncher;
        public string Icon;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported;
        public bool Enabled;
        public string Permission;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public readonly string[] Actions;

        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public readonly string Name;
        public string Resource;

        public MetaDataAttribute(string name)
        {
            Name = name;
        }
    }

    public class Activity : Context
    {
        View content;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        internal void PerformCreate()
        {
            OnCreate(null);
        }

        internal void PerformStart()
        {
            OnStart();
        }

        public void SetContentView(int layoutResID)
        {
            content = Resources.Inflate(layoutResID, this);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return content?.Find(id) as T;
        }

        // Android keeps one preferences file per activity class.
        public ISharedPreferences GetPreferences(FileCreationMode mode)
        {
            var all = Phone.Current.Preferences;
            if (!all.TryGetValue(GetType().FullName, out var preferences))
            {
                all[GetType().FullName] = preferences = new SharedPreferences();
            }
            return preferences;
        }
    }

    public class Service : Context
    {
        public virtual void OnCreate()
        {
        }
    }

    public class AlertDialog : Java.Lang.Object
    {
        public int IconId { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
        readonly Dictionary<DialogButtonType, Button> buttons = new Dictionary<DialogButtonType, Button>();

        public Button GetButton(DialogButtonType which)
        {
            buttons.TryGetValue(which, out var button);
            return button;
        }

        public void Dismiss()
        {
            if (Phone.Current.Dialog == this)
            {
                Phone.Current.Dialog = null;
            }
        }

        public class Builder
        {
            readonly Context context;
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetIcon(int iconId)
            {
                dialog.IconId = iconId;
                return this;
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(DialogButtonType.Positive, text, handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(DialogButtonType.Negative, text, handler);
            }

            // As on Android, a tap on a button calls its handler with the dialog as sender, then
            // dismisses the dialog.
            Builder SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                var button = new Button(context) { Text = text };
                button.Click += delegate
                {
                    handler(dialog, new DialogClickEventArgs());
                    dialog.Dismiss();
                };
                dialog.buttons[which] = button;
                return this;
            }

            public AlertDialog Show()
            {
                Phone.Current.Dialog = dialog;
                return dialog;
            }
        }
    }
}

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
    }

    /// <summary>
    /// Unlike Mono.Android's DialogClickEventArgs, this one carries no Which, so a handler cannot
    /// tell from it which button was tapped.
    /// </summary>
    public class DialogClickEventArgs : EventArgs
    {
    }

    public class Context : Java.Lang.Object
    {
        public const string WindowService = "window";

        /// <summary>
        /// Each context is its own application context here; on Android this gives the app's single
        /// Application object.
        /// </summary>
        public Context ApplicationContext => this;
        public ContentResolver ContentResolver => Phone.Current.ContentResolver;
        public string PackageName => Phone.Current.PackageManager.PackageName;
        public Resources Resources { get; } = new Resources();
        public AssetManager Assets { get; } = new AssetManager();

        public Java.Lang.Object GetSystemService(string name)
        {
            // Only the window service is served; any other name gives null here, where Android
            // returns the matching system service.
            return name == WindowService ? Phone.Current.WindowManager : null;
        }

        public void StartActivity(Intent intent)
        {
            // Nothing starts here: only the intent's action is recorded, so an intent built from a
            // context and a type records null, while Android would open the activity.
            Phone.Current.OpenedActivity = intent.Action;
        }

        // An accessibility service runs only once the user enables it; see Phone.Enable.
        public void StartService(Intent service)
        {
        }
    }

    public class Intent : Java.Lang.Object
    {
        public readonly string Action;

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>
        /// Both arguments are ignored, unlike Android, which sets the intent's component to the
        /// given class.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
        }
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal readonly Dictionary<string, string> Secure = new Dictionary<string, string>();
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        void Apply();
    }

    class SharedPreferences : ISharedPreferences
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public bool GetBoolean(string key, bool defValue)
        {
            return values.TryGetValue(key, out var value) ? value : defValue;
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences preferences;
            readonly Dictionary<string, bool> changes = new Dictionary<string, bool>();

            public Editor(SharedPreferences preferences)
            {
                this.preferences = preferences;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                changes[key] = value;
                return this;
            }

            public void Apply()
            {
                foreach (var change in changes)
                {
                    preferences.values[change.Key] = change.Value;
                }
            }
        }
    }
}

namespace Android.Content.Res
{
    // Reads the app's resources from the files that the build copies beside it, by the names that
    // Resource.Designer.cs gives their ids.
    public class Resources : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public string GetString(int id)
        {
            return GetString(Phone.Current.PackageManager.ResourceName("String", id));
        }

        static string GetString(string name)
        {
            return XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "values", "Strings.xml"))
                .Root.Elements("string").Single(e => (string)e.Attribute("name") == name).Value;
        }

        internal View Inflate(int layoutId, Context context)
        {
            string name = Phone.Current.PackageManager.ResourceName("Layout", layoutId);
            return Inflate(XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".axml")).Root, context);
        }

        View Inflate(XElement element, Context context)
        {
            var view = (View)Activator.CreateInstance(Type.GetType("Android.Widget." + element.Name.LocalName, true), context);
            string id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                view.Id = Phone.Current.PackageManager.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
            }
            string text = (string)element.Attribute(android + "text");
            if (view is TextView textView && text != null)
            {
                textView.Text = text.StartsWith("@string/") ? GetString(text.Substring(8)) : text;
            }
            foreach (var child in element.Elements())
            {
                ((ViewGroup)view).AddView(Inflate(child, context));
            }
            return view;
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    // The main thread's queue; the phone runs it (Phone.RunMainLooper).
    public class Looper : Java.Lang.Object
    {
        internal readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();

        public static Looper MainLooper => Phone.Current.MainLooper;
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            looper.Queue.Enqueue(action);
            return true;
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionAccessibilitySettings = "android.settings.ACCESSIBILITY_SETTINGS";

        public class SettingNotFoundException : Java.Lang.Exception
        {
            public SettingNotFoundException(string name) : base(name)
            {
            }
        }

        public static class Secure
        {
            public const string AccessibilityEnabled = "accessibility_enabled";
            public const string EnabledAccessibilityServices = "enabled_accessibility_services";

            public static int GetInt(ContentResolver resolver, string name)
            {
                if (resolver.Secure.TryGetValue(name, out var value) && int.TryParse(value, out int i))
                {
                    return i;
                }
                throw new SettingNotFoundException(name);
            }

            public static string GetString(ContentResolver resolver, string name)
            {
                resolver.Secure.TryGetValue(name, out var value);
                return value;
            }

            public static bool PutInt(ContentResolver resolver, string name, int value)
            {
                return PutString(resolver, name, value.ToString());
            }

            public static bool PutString(ContentResolver resolver, string name, string value)
            {
                resolver.Secure[name] = value;
                return true;
            }
        }
    }
}
