// Stand-in for Android.Widget and Android.Text: the widgets the app's layouts hold, list adapters
// and toasts.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Text
{
    public class AfterTextChangedEventArgs : EventArgs { }
}

namespace Android.Widget
{
    public class TextView : View
    {
        string _text = "";

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public enum BufferType { Normal }

        public string Hint { get; set; }

        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? "";
                AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs());
            }
        }

        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;

        /// <summary>
        /// The buffer type is ignored in this stub; Android uses it to pick a plain, spannable or
        /// editable buffer.
        /// </summary>
        public void SetText(string text, BufferType type) => Text = text;
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bitmap) => Drawable = bitmap == null ? null : new BitmapDrawable(bitmap);
        /// <summary>
        /// Only the URI's path is read as a local file here, where Android also resolves content
        /// and resource URIs.
        /// </summary>
        public void SetImageURI(Android.Net.Uri uri) => SetImageBitmap(BitmapFactory.DecodeFile(uri.Path));

        /// <summary>
        /// Gives the drawable's own bitmap, ignoring autoScale, where Android renders the whole
        /// view into its cache.
        /// </summary>
        public override Bitmap GetDrawingCache(bool autoScale) => DrawingCacheEnabled ? (Drawable as BitmapDrawable)?.Bitmap : null;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Any value is kept here; Android clamps progress to the bar's range.
        /// </summary>
        public int Progress { get; set; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public interface IListAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;

        public void NotifyDataSetChanged() => Phone.Run(() => Changed?.Invoke());
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => new Java.Lang.Object(this[position]);
    }

    /// <summary>Asks its adapter for a row view at every position when the adapter is set or changes.</summary>
    public abstract class AdapterView : ViewGroup
    {
        IListAdapter _adapter;
        List<View> _rows = new List<View>();

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public IReadOnlyList<View> Rows => _rows;

        public IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter old) old.Changed -= Refresh;
                _adapter = value;
                _rows = new List<View>();
                if (value is BaseAdapter adapter) adapter.Changed += Refresh;
                Refresh();
            }
        }

        /// <summary>
        /// Builds a row for every position at once, where Android's lists only build the rows on
        /// screen.
        /// </summary>
        void Refresh()
        {
            var old = _rows;
            var rows = new List<View>();
            for (int i = 0; _adapter != null && i < _adapter.Count; i++)
                rows.Add(_adapter.GetView(i, i < old.Count ? old[i] : null, this));
            _rows = rows;
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public Java.Lang.Object GetItemAtPosition(int position) => _adapter?.GetItem(position);

        public void PerformItemClick(int position)
        {
            if (position < 0 || position >= _rows.Count) throw new ArgumentOutOfRangeException(nameof(position));
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int DividerHeight { get; set; }
    }

    public class GridView : AdapterView
    {
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string _text;

        Toast(string text) { _text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));

        /// <summary>
        /// Printed instead of shown; the duration is ignored.
        /// </summary>
        public void Show() => Phone.Print("toast: " + _text);
    }
}
