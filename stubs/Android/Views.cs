// Stand-in for Android.Views (views, the layout inflater, menus), Android.Views.Animations and
// Android.Views.InputMethods. Views keep their state; the inflater builds them from layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class MotionEvent : Java.Lang.Object { }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public int MinimumHeight { get; private set; }
        public ViewGroup Parent { get; internal set; }
        public Animation Animation { get; set; }
        public bool DrawingCacheEnabled { get; set; }
        public object WindowToken => this;

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;

        public class TouchEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }

        public void ClearAnimation() => Animation = null;
        /// <summary>
        /// Always true, unlike Android, which gives false for a view that can't take focus.
        /// </summary>
        public bool RequestFocus() => true;
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        /// <summary>A touch reaches the view's Touch handlers, else its own OnTouchEvent.</summary>
        public bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch == null) return OnTouchEvent(e);
            var args = new TouchEventArgs { Handled = true };
            Touch(this, args);
            return args.Handled;
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual void BuildDrawingCache(bool autoScale) { }
        /// <summary>
        /// Always null, while Android gives the cached bitmap once the drawing cache is enabled and
        /// built.
        /// </summary>
        public virtual Bitmap GetDrawingCache(bool autoScale) => null;
        public void DestroyDrawingCache() { }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IReadOnlyList<View> Children => _children;
        public bool DisallowIntercept { get; private set; }

        public void AddView(View child)
        {
            child.Parent = this;
            _children.Add(child);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent e) => false;

        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            DisallowIntercept = disallowIntercept;
            Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }

        internal override View Find(int id) => base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context _context;

        LayoutInflater(Context context) { _context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        /// <summary>
        /// Gives the inflated view even when attachToRoot adds it to root, while Android's Inflate
        /// returns root in that case.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Build(AppFiles.Load(resource), root);
            if (attachToRoot && root != null) root.AddView(view);
            return view;
        }

        View Build(XElement element, ViewGroup parent)
        {
            var attrs = new AttributeSet(element);
            var view = (View)Activator.CreateInstance(WidgetType(element.Name.LocalName),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { _context, attrs }, null);
            string id = attrs.Get("id");
            if (id != null) view.Id = AppFiles.IdOf("Id", id.Substring(id.IndexOf('/') + 1));
            view.Width = Size(attrs.Get("layout_width"), parent?.Width ?? DisplayMetrics.Screen.WidthPixels);
            view.Height = Size(attrs.Get("layout_height"), parent?.Height ?? DisplayMetrics.Screen.HeightPixels);
            view.Visibility = Enum.TryParse(attrs.Get("visibility"), true, out ViewStates state) ? state : ViewStates.Visible;
            if (view is Android.Widget.TextView text)
            {
                text.Text = AppFiles.Resolve(attrs.Get("text")) ?? "";
                text.Hint = AppFiles.Resolve(attrs.Get("hint"));
            }
            if (view is ViewGroup group)
                foreach (var child in element.Elements()) group.AddView(Build(child, group));
            return view;
        }

        static Type WidgetType(string name)
        {
            if (name == "com.google.android.gms.ads.AdView") return typeof(Android.Gms.Ads.AdView);
            var type = name.Contains('.')
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                : typeof(View).Assembly.GetType("Android.Widget." + name);
            return type ?? throw new InvalidOperationException("Binary XML: Error inflating class " + name);
        }

        static int Size(string value, int parent)
        {
            if (value == "match_parent" || value == "fill_parent") return parent;
            if (value != null && value.EndsWith("dp")) return (int)(int.Parse(value[..^2]) * DisplayMetrics.Screen.Density);
            if (value != null && value.EndsWith("px")) return int.Parse(value[..^2]);
            return 0;
        }

        class AttributeSet : IAttributeSet
        {
            readonly XElement _element;
            public AttributeSet(XElement element) { _element = element; }
            public string Get(string name) => (string)_element.Attribute(AppFiles.AndroidNs + name);
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
    }

    class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in AppFiles.Load(menuRes).Elements("item"))
            {
                string id = (string)item.Attribute(AppFiles.AndroidNs + "id");
                ((Menu)menu).Items.Add(new MenuItem { ItemId = AppFiles.IdOf("Id", id.Substring(id.IndexOf('/') + 1)) });
            }
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags { Forced = 2 }

    [Flags]
    public enum HideSoftInputFlags { ImplicitOnly = 1 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(object windowToken, HideSoftInputFlags flags) => true;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}
