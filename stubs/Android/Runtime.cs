// Stand-in for Xamarin's Android.Runtime, and the phone the stand-in runs on: one UI thread, the
// activity stack, the app's packaged files, and what is on screen (dialogs, ads, pending requests).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>
    /// Only DoNotTransfer exists here, while Xamarin's enum also has values for transferring local
    /// and global references.
    /// </summary>
    public enum JniHandleOwnership { DoNotTransfer }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Empty in this stub, while Xamarin's version refreshes the app's generated resource id
        /// values.
        /// </summary>
        public static void UpdateIdValues() { }
    }

    /// <summary>A request left by StartActivityForResult, answered by the device.</summary>
    public class PendingRequest
    {
        public Intent Intent;
        public int RequestCode;
        public Action<int, int, Intent> Deliver;
    }

    public static class Phone
    {
        public static Action<string> Out = Console.WriteLine;
        public static readonly List<Activity> Activities = new List<Activity>();
        public static readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
        public static Android.Gms.Ads.InterstitialAd ShownAd;
        public static PendingRequest Request;
        public static bool Network = true;

        static Dictionary<FieldInfo, object> _statics;
        static readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        static readonly Thread _ui;

        static Phone()
        {
            _ui = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new UiContext());
                foreach (var action in _queue.GetConsumingEnumerable())
                {
                    try { action(); }
                    catch (Exception e) { Print("crash: " + e); }
                }
            }) { IsBackground = true, Name = "main" };
            _ui.Start();
        }

        class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Phone.Send(() => d(state));
        }

        public static Activity Top => Activities.LastOrDefault();
        public static AlertDialog Dialog => Dialogs.LastOrDefault();
        public static bool OnUiThread => Thread.CurrentThread == _ui;

        public static void Print(string line)
        {
            lock (_queue) Out(line);
        }

        public static void Post(Action action) => _queue.Add(action);

        public static void Run(Action action)
        {
            if (OnUiThread) action(); else Post(action);
        }

        /// <summary>Runs on the UI thread and waits; an exception comes back to the caller.</summary>
        public static T Send<T>(Func<T> func)
        {
            if (OnUiThread) return func();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null) throw new AggregateException(error);
            return result;
        }

        public static void Send(Action action) => Send(() => { action(); return 0; });

        /// <summary>Starts the app afresh, as a new process would: statics, preferences, screen.</summary>
        public static void Start(Type launcher)
        {
            Send(() =>
            {
                var types = launcher.Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
                if (_statics == null)
                {
                    types.ForEach(t => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle));
                    _statics = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
                }
                foreach (var (field, value) in _statics) field.SetValue(null, value);
                Android.OS.AsyncTask.Run++;
                Android.Preferences.PreferenceManager.Reset();
                Dialogs.Clear();
                ShownAd = null;
                Request = null;
                StartActivity(launcher, null);
            });
        }

        /// <summary>Leaves every activity, as the system does when the app is closed.</summary>
        public static void Stop()
        {
            Send(() =>
            {
                while (Top != null) Finish(Top);
            });
        }

        internal static void StartActivity(Type type, Activity from)
        {
            Run(() =>
            {
                var previous = Top;
                previous?.OnPause();
                var activity = (Activity)Activator.CreateInstance(type);
                Activities.Add(activity);
                Print("activity: " + type.Name);
                activity.OnCreate(null);
                activity.OnResume();
                if (previous != null && previous.NoHistory) Activities.Remove(previous);
            });
        }

        internal static void Finish(Activity activity)
        {
            bool top = activity == Top;
            if (top) activity.OnPause();
            Activities.Remove(activity);
            if (top && Top != null)
            {
                Print("activity: " + Top.GetType().Name);
                Top.OnResume();
            }
            else if (Top == null)
            {
                Print("app closed");
            }
        }

        public static void SetNetwork(bool on)
        {
            Send(() =>
            {
                Network = on;
                Print("network: " + (on ? "on" : "off"));
                Application.Context.SendBroadcast(new Intent(Android.Net.ConnectivityManager.ConnectivityAction));
            });
        }
    }

    /// <summary>The app's packaged files: resources by id and the manifest.</summary>
    internal static class AppFiles
    {
        static readonly Dictionary<int, (string Kind, string Name)> _names = new Dictionary<int, (string, string)>();
        static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        static readonly Dictionary<string, string[]> _arrays = new Dictionary<string, string[]>();
        public static readonly string Folder = AppContext.BaseDirectory;
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        public static string Package, VersionName;
        public static readonly List<string> Authorities = new List<string>();

        static AppFiles()
        {
            var manifest = XDocument.Load(Path.Combine(Folder, "AndroidManifest.xml")).Root;
            Package = (string)manifest.Attribute("package");
            VersionName = (string)manifest.Attribute(AndroidNs + "versionName");
            foreach (var provider in manifest.Descendants("provider"))
                Authorities.AddRange(((string)provider.Attribute(AndroidNs + "authorities")).Split(';'));

            var resource = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(Package + ".Resource")).First(t => t != null);
            foreach (var kind in resource.GetNestedTypes())
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral))
                    _names[(int)field.GetRawConstantValue()] = (kind.Name, field.Name);

            foreach (var file in Directory.GetFiles(Path.Combine(Folder, "Resources", "values"), "*.xml"))
            {
                var root = XDocument.Load(file).Root;
                foreach (var s in root.Elements("string"))
                    _strings[(string)s.Attribute("name")] = Unescape(s.Value);
                foreach (var a in root.Elements("string-array"))
                    _arrays[(string)a.Attribute("name")] = a.Elements("item").Select(i => Resolve(Unescape(i.Value))).ToArray();
            }
        }

        public static (string Kind, string Name) NameOf(int id)
        {
            if (!_names.TryGetValue(id, out var name)) throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            return name;
        }

        public static int IdOf(string kind, string name)
        {
            foreach (var pair in _names)
                if (pair.Value.Kind == kind && pair.Value.Name == name.Replace('.', '_')) return pair.Key;
            throw new Android.Content.Res.Resources.NotFoundException(kind + "/" + name);
        }

        public static string String(int id) => Lookup(_strings, NameOf(id).Name);
        public static string[] Array(int id) => Lookup(_arrays, NameOf(id).Name);

        static T Lookup<T>(Dictionary<string, T> table, string name)
        {
            if (!table.TryGetValue(name, out var value)) throw new Android.Content.Res.Resources.NotFoundException(name);
            return value;
        }

        /// <summary>A resource file of a kind (layout, xml, menu) by its id.</summary>
        public static XElement Load(int id)
        {
            var (kind, name) = NameOf(id);
            return XDocument.Load(Path.Combine(Folder, "Resources", kind.ToLowerInvariant(), name + ".xml")).Root;
        }

        /// <summary>An attribute value, with @string/ and @array/ references resolved.</summary>
        public static string Resolve(string value)
        {
            if (value == null || !value.StartsWith("@string/")) return value;
            return Lookup(_strings, value.Substring(8));
        }

        public static string[] ResolveArray(string value) => value == null ? new string[0] : Lookup(_arrays, value.Substring(7));

        /// <summary>Android's reading of a string resource: quotes keep spaces, else white space folds.</summary>
        static string Unescape(string raw)
        {
            var text = new StringBuilder();
            bool quoted = false, space = false;
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '"') { quoted = !quoted; continue; }
                if (!quoted && char.IsWhiteSpace(c)) { space = text.Length > 0; continue; }
                if (space) { text.Append(' '); space = false; }
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char n = raw[++i];
                    c = n == 'n' ? '\n' : n == 't' ? '\t' : n;
                }
                text.Append(c);
            }
            return text.ToString();
        }
    }
}
