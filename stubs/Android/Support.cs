// Stand-in for Android.Preferences, the support library (Android.Support.V4.App, .Content, .View)
// and Google's ads (Android.Gms.Ads): pages, fragments, the FileProvider, and ads with no network.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        static SharedPreferences _default = new SharedPreferences();

        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => _default;

        internal static void Reset() => _default = new SharedPreferences();

        class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
        {
            readonly ConcurrentDictionary<string, string> _values = new ConcurrentDictionary<string, string>();
            readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> _listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

            public string GetString(string key, string defValue) => _values.TryGetValue(key, out var value) ? value : defValue;

            /// <summary>
            /// Edit gives the preferences object itself, so each PutString is stored and its
            /// listeners told at once; an Android editor holds its changes until Apply or Commit.
            /// </summary>
            public ISharedPreferencesEditor Edit() => this;

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                _values[key] = value;
                Phone.Run(() => _listeners.ToList().ForEach(l => l.OnSharedPreferenceChanged(this, key)));
                return this;
            }

            public void Apply() { }

            /// <summary>
            /// The listener is held strongly in this list, while Android's preferences keep only a
            /// weak reference to it.
            /// </summary>
            public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) => _listeners.Add(listener);
        }
    }

    public class ListPreference : Java.Lang.Object
    {
        public string Key { get; internal set; }
        public string Title { get; internal set; }
        public string[] Entries { get; internal set; }
        public string[] EntryValues { get; internal set; }
        public string Value => PreferenceManager.GetDefaultSharedPreferences(null).GetString(Key, null);
    }

    public class PreferenceScreen : Java.Lang.Object
    {
        public ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences(null);
    }

    public abstract class PreferenceFragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public PreferenceScreen PreferenceScreen { get; } = new PreferenceScreen();
        public List<ListPreference> Preferences { get; } = new List<ListPreference>();

        public virtual void OnCreate(Bundle savedInstanceState) { }

        public void AddPreferencesFromResource(int preferencesResId)
        {
            string Attr(System.Xml.Linq.XElement e, string name) => (string)e.Attribute(AppFiles.AndroidNs + name);
            // Only ListPreference elements are read, and other preference kinds in the file are
            // left out; Android inflates them all.
            foreach (var e in AppFiles.Load(preferencesResId).Descendants("ListPreference"))
                Preferences.Add(new ListPreference
                {
                    Key = AppFiles.Resolve(Attr(e, "key")),
                    Title = AppFiles.Resolve(Attr(e, "title")),
                    Entries = AppFiles.ResolveArray(Attr(e, "entries")),
                    EntryValues = AppFiles.ResolveArray(Attr(e, "entryValues")),
                });
        }

        /// <summary>The user opens a list preference: its dialog writes the chosen value and closes.</summary>
        public void OpenPreference(int position)
        {
            var preference = Preferences[position];
            var dialog = new AlertDialog.Builder(Activity)
                .SetTitle(preference.Title)
                .SetSingleChoiceItems(preference.Entries, Array.IndexOf(preference.EntryValues, preference.Value), null)
                .SetNegativeButton("Cancel", null)
                .Create();
            dialog.ItemAction = which =>
            {
                PreferenceScreen.SharedPreferences.Edit().PutString(preference.Key, preference.EntryValues[which]).Apply();
                dialog.Dismiss();
            };
            dialog.Show();
        }
    }

    public abstract class PreferenceActivity : Activity
    {
        public class Header : Java.Lang.Object
        {
            public string Fragment { get; internal set; }
            public string Title { get; internal set; }
        }

        public List<Header> Headers { get; } = new List<Header>();
        public PreferenceFragment Fragment { get; private set; }

        protected internal override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            OnBuildHeaders(Headers);
        }

        public virtual void OnBuildHeaders(IList<Header> target) { }

        public void LoadHeadersFromResource(int resid, IList<Header> target)
        {
            foreach (var e in AppFiles.Load(resid).Elements("header"))
                target.Add(new Header
                {
                    Fragment = (string)e.Attribute(AppFiles.AndroidNs + "fragment"),
                    Title = AppFiles.Resolve((string)e.Attribute(AppFiles.AndroidNs + "title")),
                });
        }

        /// <summary>
        /// Refuses every name by default, while Android's default throws for apps that target
        /// KitKat or later and accepts any name for older targets.
        /// </summary>
        protected internal virtual bool IsValidFragment(string fragmentName) => false;

        /// <summary>Opens a fragment by its registered name, as a header does, once IsValidFragment lets it in.</summary>
        public bool OpenFragment(string fragmentName)
        {
            if (!IsValidFragment(fragmentName))
            {
                Phone.Print("refused fragment: " + fragmentName);
                return false;
            }
            var type = GetType().Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>()?.Name == fragmentName || t.FullName == fragmentName);
            var fragment = (PreferenceFragment)Activator.CreateInstance(type);
            fragment.Activity = this;
            fragment.OnCreate(null);
            Fragment = fragment;
            Phone.Print("preferences: " + fragmentName);
            return true;
        }

        public override void OnBackPressed()
        {
            if (Fragment == null) base.OnBackPressed();
            else Fragment = null;
        }
    }
}

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }
        public Resources Resources => Activity.Resources;
        public Android.Views.View View { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        /// <summary>Leaves a request that the device answers; the result comes back to this fragment.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Phone.Run(() =>
            {
                // Nothing is launched: the intent waits in Phone.Request until the device answers
                // it, while Android starts the matching activity.
                Phone.Request = new PendingRequest { Intent = intent, RequestCode = requestCode, Deliver = OnActivityResult };
                Phone.Print("request: " + intent);
            });
        }
    }

    public class FragmentActivity : Activity
    {
        /// <summary>
        /// Gives a new, empty manager on each read, while Android returns the activity's one
        /// manager.
        /// </summary>
        public FragmentManager SupportFragmentManager => new FragmentManager();
    }

    public class FragmentManager : Java.Lang.Object { }

    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        protected FragmentStatePagerAdapter(FragmentManager fm) { }

        public abstract Fragment GetItem(int position);
    }
}

namespace Android.Support.V4.Content
{
    public static class FileProvider
    {
        const string Root = "/root";

        /// <summary>A content URI for the file; throws unless the authority is declared in the manifest.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            if (!AppFiles.Authorities.Contains(authority))
                throw new ArgumentException("Couldn't find meta-data for provider with authority " + authority);
            // Any file gets a path under /root once the authority is listed; Android's
            // FileProvider also requires the file to lie in a path declared in the provider's
            // meta-data.
            return Android.Net.Uri.Parse("content://" + authority + Root + file.AbsolutePath);
        }

        /// <summary>The file behind a URI that this provider, MediaStore or the file scheme gave.</summary>
        public static string GetFile(Android.Net.Uri uri)
        {
            lock (ContentResolver.Media)
                if (ContentResolver.Media.TryGetValue(uri.ToString(), out var media)) return media;
            if (uri.Scheme == "file") return uri.Path;
            return uri.Path.StartsWith(Root + "/") ? uri.Path.Substring(Root.Length) : null;
        }

        /// <summary>Puts a picture in the gallery, as the device's pick does; gives its MediaStore URI.</summary>
        public static Android.Net.Uri AddToGallery(string path)
        {
            lock (ContentResolver.Media)
            {
                var uri = Android.Net.Uri.Parse("content://media/external/images/media/" + (ContentResolver.Media.Count + 1));
                ContentResolver.Media[uri.ToString()] = System.IO.Path.GetFullPath(path);
                return uri;
            }
        }
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
    }

    /// <summary>Creates the page fragments' views within OffscreenPageLimit of the current page and shows CurrentItem.</summary>
    public class ViewPager : ViewGroup
    {
        readonly Dictionary<int, Android.Views.View> _pages = new Dictionary<int, Android.Views.View>();
        PagerAdapter _adapter;
        int _current;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// No lower bound is checked, while Android's ViewPager raises a limit below one to one.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set { _adapter = value; Populate(); }
        }

        /// <summary>
        /// Any value is stored, even one past the adapter's last page; Android clamps it to the
        /// adapter's range.
        /// </summary>
        public int CurrentItem
        {
            get => _current;
            set
            {
                if (_current != value) Phone.Print("page: " + value);
                _current = value;
                Populate();
            }
        }

        public Android.Views.View CurrentPage => _pages.TryGetValue(_current, out var page) ? page : null;

        public override bool OnTouchEvent(MotionEvent e) => true;
        public override bool OnInterceptTouchEvent(MotionEvent e) => !DisallowIntercept;

        void Populate()
        {
            var adapter = _adapter as Android.Support.V4.App.FragmentStatePagerAdapter;
            for (int i = Math.Max(0, _current - OffscreenPageLimit); adapter != null && i <= Math.Min(adapter.Count - 1, _current + OffscreenPageLimit); i++)
            {
                if (_pages.ContainsKey(i)) continue;
                var fragment = adapter.GetItem(i);
                fragment.Activity = (Android.Support.V4.App.FragmentActivity)Context;
                fragment.OnCreate(null);
                var view = fragment.OnCreateView(LayoutInflater.From(Context), this, null);
                fragment.View = view;
                _pages[i] = view;
                if (view != null) AddView(view);
            }
        }
    }
}

namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }
        public virtual void OnAdClosed() { }
        public virtual void OnAdFailedToLoad(int errorCode) { }
    }

    /// <summary>A banner placeholder: no network, no money.</summary>
    public class AdView : Android.Views.View
    {
        public AdView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request) => IsLoaded = true;
    }

    /// <summary>Loads at once; Show puts it on screen until the device's back closes it.</summary>
    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Reports a load and calls OnAdLoaded even when Phone.Network is off, and this stub never
        /// calls OnAdFailedToLoad, which Google's ads call when a load fails.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Phone.Run(() =>
            {
                IsLoaded = true;
                AdListener?.OnAdLoaded();
            });
        }

        public void Show()
        {
            Phone.Run(() =>
            {
                if (!IsLoaded || Phone.ShownAd != null) return;
                IsLoaded = false;
                Phone.ShownAd = this;
                Phone.Print("ad: interstitial " + AdUnitId);
            });
        }

        /// <summary>The user closes the ad.</summary>
        public void Close()
        {
            Phone.ShownAd = null;
            Phone.Print("ad closed");
            AdListener?.OnAdClosed();
        }
    }
}
