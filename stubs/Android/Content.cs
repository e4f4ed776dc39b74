// Stand-in for Android.Content (contexts, intents, receivers, preferences' interfaces, dialogs'
// interfaces), Android.Content.PM, Android.Content.Res and Android.Database.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";
        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> _receivers = new List<(BroadcastReceiver, IntentFilter)>();

        public virtual Resources Resources => Resources.Instance;
        public Context ApplicationContext => Application.Context;
        public string PackageName => AppFiles.Package;
        public PackageManager PackageManager { get; } = new PackageManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public string GetString(int resId) => Resources.GetString(resId);

        public Java.Lang.Object GetSystemService(string name)
        {
            if (name == InputMethodService) return new Android.Views.InputMethods.InputMethodManager();
            if (name == ConnectivityService) return new Android.Net.ConnectivityManager();
            return null;
        }

        public void StartActivity(Type type) => Phone.StartActivity(type, this as Activity);

        public void StartActivity(Intent intent) => Phone.Print("intent: " + intent);

        public void SendBroadcast(Intent intent)
        {
            Phone.Run(() =>
            {
                Phone.Print("broadcast: " + intent);
                foreach (var (receiver, filter) in _receivers.ToList())
                    if (filter.Action == intent.Action) receiver.OnReceive(this, intent);
            });
        }

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (_receivers) _receivers.Add((receiver, filter));
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (_receivers)
                if (_receivers.RemoveAll(r => r.Receiver == receiver) == 0)
                    throw new ArgumentException("Receiver not registered: " + receiver);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute { }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action) { Action = action; }
        public string Action { get; }
    }

    [Flags]
    public enum ActivityFlags { GrantReadUriPermission = 1 }

    public class ActivityNotFoundException : Exception { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }
        public Intent(string action) { Action = action; }

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { Extras[name] = value; return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            return new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, new Java.Lang.Object(title));
        }

        public override string ToString()
        {
            var parts = new List<string> { Action };
            if (Type != null) parts.Add(Type);
            if (Data != null) parts.Add(Data.ToString());
            parts.AddRange(Extras.Select(e => e.Key.Substring(e.Key.LastIndexOf('.') + 1) + "=" + (e.Value is Java.Lang.Object o && o.Value != null ? o.Value : e.Value)));
            return string.Join(" ", parts);
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    public interface IDialogInterface
    {
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnDismissListener
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    /// <summary>Answers MediaStore queries for the images the device put in the gallery.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly Dictionary<string, string> Media = new Dictionary<string, string>();

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            lock (Media)
                return Media.TryGetValue(uri.ToString(), out var path) ? new Cursor(projection, path) : null;
        }

        class Cursor : Java.Lang.Object, ICursor
        {
            readonly string[] _columns;
            readonly string _path;
            int _position = -1;

            public Cursor(string[] columns, string path) { _columns = columns; _path = path; }

            public bool MoveToFirst() { _position = 0; return true; }

            public int GetColumnIndexOrThrow(string columnName)
            {
                int index = Array.IndexOf(_columns, columnName);
                if (index < 0) throw new ArgumentException("column '" + columnName + "' does not exist");
                return index;
            }

            public string GetString(int columnIndex)
            {
                if (_position != 0) throw new InvalidOperationException("Index -1 requested");
                return _columns[columnIndex] == Android.Provider.MediaStore.Images.Media.InterfaceConsts.Data ? _path : null;
            }

            public void Close() { }
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToFirst();
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags { MetaData = 128 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName;
    }

    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != AppFiles.Package) throw new ArgumentException("NameNotFoundException: " + packageName);
            return new PackageInfo { VersionName = AppFiles.VersionName };
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public string GetString(int id) => AppFiles.String(id);
        public string[] GetStringArray(int id) => AppFiles.Array(id);
        public Android.Util.DisplayMetrics DisplayMetrics => Android.Util.DisplayMetrics.Screen;

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
