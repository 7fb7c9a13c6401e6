// Stand-in for Mono.Android's views: Android.Views (with .Accessibility), Android.Widget,
// Android.Graphics (with .Drawables), Android.Util and Android.AccessibilityServices, as src/ calls
// them. Nothing is drawn: what a view shows is the state that it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        Center = 17,
        Bottom = 80,
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum Keycode
    {
        Home = 3,
        Back = 4,
        VolumeUp = 24,
        VolumeDown = 25,
        Power = 26,
        Menu = 82,
        Search = 84,
        AppSwitch = 187,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
    }

    public enum MetaKeyStates
    {
        None = 0,
    }

    public enum WindowManagerTypes
    {
        Phone = 2002,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        NotFocusable = 8,
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            // The action is dropped and there is no Action property, unlike Android's KeyEvent;
            // only the key code reaches the service.
            KeyCode = code;
        }

        public Keycode KeyCode { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        float x;
        float y;

        public long EventTime { get; private set; }
        public MotionEventActions Action { get; private set; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
        {
            // The down time and meta state are ignored; GestureDetector measures a gesture from
            // its Down event's EventTime instead.
            return new MotionEvent { EventTime = eventTime, Action = action, x = x, y = y };
        }

        public float GetX() => x;
        public float GetY() => y;
    }

    public class View : Java.Lang.Object
    {
        IOnTouchListener touchListener;

        public View(Context context)
        {
        }

        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public float Alpha { get; set; } = 1;
        public event EventHandler Click;

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetOnTouchListener(IOnTouchListener l)
        {
            touchListener = l;
        }

        public bool DispatchTouchEvent(MotionEvent e)
        {
            // Only a touch listener sees the event; unlike Android, nothing falls back to the
            // view's own touch handling, and a ViewGroup hands nothing to its children.
            return touchListener != null && touchListener.OnTouch(this, e);
        }

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public ViewPropertyAnimator Animate()
        {
            return new ViewPropertyAnimator(this);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            children.Add(child);
        }

        public View GetChildAt(int index)
        {
            // An index out of range throws here, where Android's getChildAt returns null.
            return children[index];
        }

        internal override View Find(int id)
        {
            return base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    // Frames are not drawn here: the animation's last frame runs on the main looper.
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        float alpha;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
            alpha = view.Alpha;
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            alpha = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration)
        {
            return this;
        }

        public void Start()
        {
            new Handler(Looper.MainLooper).Post(() => view.Alpha = alpha);
        }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        /// <summary>
        /// Type, flags and format are ignored, unlike Android, where they set the window's layer
        /// and behaviour; only width, height and Gravity are kept.
        /// </summary>
        public WindowManagerLayoutParams(int w, int h, WindowManagerTypes type, WindowManagerFlags flags, Format format) : base(w, h)
        {
        }

        public GravityFlags Gravity { get; set; }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
    }

    class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        internal readonly List<View> Views = new List<View>();

        public Display DefaultDisplay { get; } = new Display();

        // As on Android, the view takes the params that it is added with.
        public void AddView(View view, ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            Views.Add(view);
        }

        public void RemoveView(View view)
        {
            if (!Views.Remove(view))
            {
                throw new ArgumentException("View not attached to window manager");
            }
        }
    }

    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = Phone.Current.Width;
            outMetrics.HeightPixels = Phone.Current.Height;
            outMetrics.Density = Phone.Current.Density;
        }

        public void GetSize(Point outSize)
        {
            outSize.X = Phone.Current.Width;
            outSize.Y = Phone.Current.Height;
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        readonly float touchSlop;
        readonly float minimumFlingVelocity;
        MotionEvent down;
        MotionEvent last;
        bool inTapRegion;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            this.listener = listener;
            // Android's defaults: 8 dp of slop, and 50 dp a second before a swipe is a fling.
            touchSlop = 8 * Phone.Current.Density;
            minimumFlingVelocity = 50 * Phone.Current.Density;
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            var previous = last;
            last = e;
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    down = e;
                    inTapRegion = true;
                    return listener.OnDown(e);
                case MotionEventActions.Move:
                    float dx = e.GetX() - down.GetX();
                    float dy = e.GetY() - down.GetY();
                    if (inTapRegion && dx * dx + dy * dy <= touchSlop * touchSlop)
                    {
                        return false;
                    }
                    inTapRegion = false;
                    return listener.OnScroll(down, e, previous.GetX() - e.GetX(), previous.GetY() - e.GetY());
                case MotionEventActions.Up:
                    if (inTapRegion)
                    {
                        return listener.OnSingleTapUp(e);
                    }
                    // Velocity is the average over the whole gesture, from Down to Up, where
                    // Android's VelocityTracker weights the latest moves and caps the result; for
                    // Phone.Fling, -300 px over 0.1 s gives vy -3000, past the threshold of 150 at
                    // density 3.
                    float seconds = (e.EventTime - down.EventTime) / 1000f;
                    float vx = (e.GetX() - down.GetX()) / seconds;
                    float vy = (e.GetY() - down.GetY()) / seconds;
                    return (Math.Abs(vx) > minimumFlingVelocity || Math.Abs(vy) > minimumFlingVelocity) && listener.OnFling(down, e, vx, vy);
            }
            return false;
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            bool OnSingleTapUp(MotionEvent e);
        }
    }
}

namespace Android.Views.Accessibility
{
    public class AccessibilityEvent : Java.Lang.Object
    {
    }
}

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        // Gravity places children when drawn; nothing is drawn here.
        public void SetGravity(GravityFlags gravity)
        {
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }
        /// <summary>
        /// The getter returns the value that was set, where Android's getTextSize gives pixels
        /// while the setter takes scaled pixels; at density 3 and the default font scale, a size
        /// set to 14 reads 42 on a phone.
        /// </summary>
        public float TextSize { get; set; }
        public Typeface Typeface { get; set; }

        // All caps only changes how the text is drawn.
        public void SetAllCaps(bool allCaps)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        // As on Android, the listener hears only a change of state.
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }
    }
}

namespace Android.Graphics
{
    public enum Format
    {
        Translucent = -3,
    }

    public readonly record struct Color(int Argb)
    {
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Transparent => new Color(0);
    }

    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;
    }

    public class Typeface : Java.Lang.Object
    {
        // Fails, as on Android, when the font is not among the app's assets.
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            using (mgr.Open(path))
            {
                return new Typeface();
            }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }
}

namespace Android.AccessibilityServices
{
    public enum GlobalAction
    {
        Back = 1,
        Home = 2,
        Recents = 3,
    }

    [Flags]
    public enum AccessibilityServiceFlags
    {
        RequestFilterKeyEvents = 32,
    }

    public class AccessibilityServiceInfo : Java.Lang.Object
    {
        public AccessibilityServiceFlags Flags { get; set; }
        public IList<string> PackageNames { get; set; }
    }

    public abstract class AccessibilityService : Android.App.Service
    {
        public AccessibilityServiceInfo ServiceInfo { get; private set; }

        public abstract void OnAccessibilityEvent(AccessibilityEvent e);
        public abstract void OnInterrupt();

        protected virtual void OnServiceConnected()
        {
        }

        protected virtual bool OnKeyEvent(KeyEvent e)
        {
            return false;
        }

        public void SetServiceInfo(AccessibilityServiceInfo info)
        {
            ServiceInfo = info;
        }

        public bool PerformGlobalAction(GlobalAction action)
        {
            Phone.Current.LastGlobalAction = action;
            // Nothing is performed: the action is only recorded for Phone.LastGlobalAction and
            // true is returned, where Android carries it out and returns whether it succeeded.
            return true;
        }

        internal void PerformConnect()
        {
            OnServiceConnected();
        }

        // The system hands a key to the service only when the service asked to filter keys.
        internal bool FilterKey(KeyEvent e)
        {
            return ServiceInfo != null && ServiceInfo.Flags.HasFlag(AccessibilityServiceFlags.RequestFilterKeyEvents) && OnKeyEvent(e);
        }
    }
}
