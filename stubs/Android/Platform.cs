// Stand-in for Android.OS, Android.Util, Android.Net and Android.Provider: bundles, AsyncTask (one
// background task at a time, results on the UI thread), storage folders, logs, LruCache, the
// screen's metrics, URIs and the connectivity manager (answered from the phone's network switch).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public static class AsyncTask
    {
        static Task _last = Task.CompletedTask;

        /// <summary>Counts the app's starts: a task left by an earlier run of the app is dropped.</summary>
        internal static int Run;

        internal static void Serial(Action work)
        {
            int run = Run;
            lock (typeof(AsyncTask)) _last = _last.ContinueWith(_ => { if (run == Run) work(); }, TaskScheduler.Default);
        }
    }

    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        public bool IsCancelled { get; private set; }

        protected abstract TResult RunInBackground(params TParams[] @params);
        protected virtual void OnPostExecute(TResult result) { }

        /// <summary>
        /// Execute can be called again on the same task, which queues it a second time; Android's
        /// AsyncTask throws IllegalStateException on a second Execute.
        /// </summary>
        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            AsyncTask.Serial(() =>
            {
                TResult result;
                try { result = RunInBackground(@params); }
                catch (Exception e) { Phone.Print("crash: " + e); return; }
                Phone.Post(() => OnPostExecute(result));
            });
            return this;
        }

        /// <summary>
        /// Only the flag is set, so OnPostExecute still runs, and the call gives true even after
        /// the task has finished; Android skips OnPostExecute for a cancelled task and gives false
        /// once the task is done.
        /// </summary>
        public bool Cancel(bool mayInterruptIfRunning) => IsCancelled = true;
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), type));
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at 1080 by 1920 pixels and density 3, unlike Android, where these values come from
        /// the device's display.
        /// </summary>
        public static readonly DisplayMetrics Screen = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3f };

        public int WidthPixels { get; private set; }
        public int HeightPixels { get; private set; }
        public float Density { get; private set; }
    }

    public static class Log
    {
        public static int Debug(string tag, string msg) => Write("D", tag, msg);
        public static int Error(string tag, string msg) => Write("E", tag, msg);

        static int Write(string level, string tag, string msg)
        {
            Console.Error.WriteLine(level + "/" + tag + ": " + msg);
            return msg?.Length ?? 0;
        }
    }

    /// <summary>Least recently used first out, each entry of size one.</summary>
    public class LruCache : Java.Lang.Object
    {
        readonly List<(object Key, Java.Lang.Object Value)> _entries = new List<(object, Java.Lang.Object)>();
        int _maxSize;

        public LruCache(int maxSize) { Resize(maxSize); }

        /// <summary>
        /// A null key finds nothing and gives null here, while Android's LruCache throws
        /// NullPointerException for it.
        /// </summary>
        public Java.Lang.Object Get(object key)
        {
            lock (_entries)
            {
                int i = _entries.FindIndex(e => Equals(e.Key, key));
                if (i < 0) return null;
                var entry = _entries[i];
                _entries.RemoveAt(i);
                _entries.Add(entry);
                return entry.Value;
            }
        }

        public Java.Lang.Object Put(object key, Java.Lang.Object value)
        {
            if (key == null || value == null) throw new ArgumentNullException(key == null ? nameof(key) : nameof(value));
            lock (_entries)
            {
                var previous = Get(key);
                _entries.RemoveAll(e => Equals(e.Key, key));
                _entries.Add((key, value));
                Trim();
                return previous;
            }
        }

        public int Size()
        {
            lock (_entries) return _entries.Count;
        }

        public void EvictAll()
        {
            lock (_entries) _entries.Clear();
        }

        public void Resize(int maxSize)
        {
            if (maxSize <= 0) throw new ArgumentException("maxSize <= 0");
            lock (_entries)
            {
                _maxSize = maxSize;
                Trim();
            }
        }

        void Trim()
        {
            while (_entries.Count > _maxSize) _entries.RemoveAt(0);
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        Uri(string text) { _text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public string Scheme => _text.Substring(0, Math.Max(0, _text.IndexOf(':')));
        public string Path => System.Uri.UnescapeDataString(new System.Uri(_text).AbsolutePath);

        public override string ToString() => _text;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; internal set; }
        public bool IsConnectedOrConnecting { get; internal set; }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        public NetworkInfo ActiveNetworkInfo => Phone.Network ? new NetworkInfo { IsConnected = true, IsConnectedOrConnecting = true } : null;
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class Images
        {
            public static class Media
            {
                public static class InterfaceConsts
                {
                    public const string Data = "_data";
                }
            }
        }
    }
}
