// Stand-in for the phone: starts the app's launcher activity on the Android stand-in and takes the
// user's taps as typed commands, one a line; it prints what the screen shows as it changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Gms.Ads;
using Android.Graphics.Drawables;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

namespace Device
{
    public class Phone : IDisposable
    {
        readonly Dictionary<string, int> _ids;

        /// <summary>Starts the app on the phone; every line it shows goes to output (else the console).</summary>
        public Phone(Action<string> output = null, bool network = true)
        {
            if (output != null) Android.Runtime.Phone.Out = output;
            Android.Runtime.Phone.Network = network;
            var app = Assembly.Load("Caligrafer");
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            _ids = app.GetTypes().First(t => t.Name == "Id" && t.DeclaringType?.Name == "Resource")
                .GetFields().ToDictionary(f => f.Name, f => (int)f.GetRawConstantValue());
            Android.Runtime.Phone.Start(launcher);
        }

        public static void Main()
        {
            using (var phone = new Phone())
            {
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                    phone.Run(line);
            }
        }

        public void Dispose() => Android.Runtime.Phone.Stop();

        static void Print(string line) => Android.Runtime.Phone.Print(line);

        /// <summary>Runs one command; a mistake is said, not thrown.</summary>
        public void Run(string line)
        {
            line = line.Split('#')[0].Trim();
            if (line.Length == 0) return;
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words[0] == "wait") Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1])));
                else if (words[0] == "network") Android.Runtime.Phone.SetNetwork(words[1] == "on");
                else Android.Runtime.Phone.Send(() => Do(words));
            }
            catch (Exception e)
            {
                Print("error: " + line + ": " + (e.InnerException ?? e).Message);
            }
        }

        void Do(string[] words)
        {
            var top = Android.Runtime.Phone.Top ?? throw new InvalidOperationException("the app is closed");
            var dialog = Android.Runtime.Phone.Dialog;
            switch (words[0])
            {
                case "screen":
                    Print(Screen());
                    break;
                case "back":
                    if (Android.Runtime.Phone.ShownAd != null) Android.Runtime.Phone.ShownAd.Close();
                    else if (dialog != null) dialog.Dismiss();
                    else if (Android.Runtime.Phone.Request != null) Answer((int)Result.Canceled, null);
                    else top.OnBackPressed();
                    break;
                case "choose":
                    Open(dialog).Choose(int.Parse(words[1]));
                    break;
                case "ok":
                case "cancel":
                    Open(dialog).Click(words[0] == "ok");
                    break;
                case "pick":
                    Pick(Path.GetFullPath(words[1]));
                    break;
                default:
                    if (Android.Runtime.Phone.ShownAd != null || dialog != null || Android.Runtime.Phone.Request != null)
                        throw new InvalidOperationException("the screen is covered: " + (dialog?.Title ?? (Android.Runtime.Phone.ShownAd != null ? "ad" : "request")));
                    Tap(top, words);
                    break;
            }
        }

        static AlertDialog Open(AlertDialog dialog) => dialog ?? throw new InvalidOperationException("no dialog is open");

        void Tap(Activity top, string[] words)
        {
            if (words[0] == "menu")
            {
                if (!top.SelectMenuItem(Id(words[1]))) Print("menu " + words[1] + ": nothing happens");
                return;
            }
            if (top is PreferenceActivity settings && words[0] == "item")
            {
                int n = int.Parse(words.Last());
                if (settings.Fragment == null) settings.OpenFragment(settings.Headers[n].Fragment);
                else settings.Fragment.OpenPreference(n);
                return;
            }
            var view = Visible(top).FirstOrDefault(v => v.Id == Id(words[1]));
            if (view == null) throw new InvalidOperationException(words[1] + " is not on screen");
            if (!view.Enabled)
            {
                Print(words[1] + " is disabled: nothing happens");
                return;
            }
            switch (words[0])
            {
                case "tap":
                    // The result of the touch is ignored and the click always follows, unlike
                    // Android, where a touch listener that consumes the event stops the click.
                    view.DispatchTouchEvent(new MotionEvent());
                    view.PerformClick();
                    break;
                case "type":
                    ((EditText)view).Text = words.Length > 2 ? words[2].Replace("\\t", "\t").Replace("\\n", "\n") : "";
                    break;
                case "item":
                    ((AdapterView)view).PerformItemClick(int.Parse(words[2]));
                    break;
                default:
                    throw new InvalidOperationException("unknown command " + words[0]);
            }
        }

        /// <summary>Answers the gallery with the file, or the camera by writing the file where it asked.</summary>
        void Pick(string file)
        {
            var request = Android.Runtime.Phone.Request ?? throw new InvalidOperationException("nothing asks for a picture");
            var intent = request.Intent.Extras.TryGetValue(Intent.ExtraIntent, out var inner) ? (Intent)inner : request.Intent;
            if (!File.Exists(file)) throw new FileNotFoundException("no such file", file);
            if (intent.Action == Intent.ActionGetContent)
            {
                Answer((int)Result.Ok, new Intent().SetData(FileProvider.AddToGallery(file)));
            }
            else if (intent.Action == Android.Provider.MediaStore.ActionImageCapture)
            {
                File.Copy(file, FileProvider.GetFile((Android.Net.Uri)intent.Extras[Android.Provider.MediaStore.ExtraOutput]), true);
                Answer((int)Result.Ok, null);
            }
            else throw new InvalidOperationException("the request is not for a picture");
        }

        static void Answer(int result, Intent data)
        {
            var request = Android.Runtime.Phone.Request;
            Android.Runtime.Phone.Request = null;
            Print("request answered: " + (Result)result);
            request.Deliver(request.RequestCode, result, data);
        }

        int Id(string name) => _ids.TryGetValue(name, out int id) ? id : throw new InvalidOperationException("no view is called " + name);

        string Name(int id) => _ids.FirstOrDefault(p => p.Value == id).Key;

        /// <summary>The visible views, the pager showing its current page only.</summary>
        static IEnumerable<View> Visible(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            var children = view is ViewPager pager ? new[] { pager.CurrentPage } : view is AdapterView ? null : (view as ViewGroup)?.Children;
            foreach (var child in children ?? Enumerable.Empty<View>())
                foreach (var v in Visible(child)) yield return v;
        }

        static IEnumerable<View> Visible(Activity activity) => Visible(activity.ContentView);

        /// <summary>What the user sees: the activity, its views by id with their state, list rows, an open dialog.</summary>
        public string Screen()
        {
            return Android.Runtime.Phone.Send(() =>
            {
                var top = Android.Runtime.Phone.Top;
                var text = new StringBuilder("screen: " + (top?.GetType().Name ?? "closed"));
                if (top?.ContentView?.FindViewById<ViewPager>(Id("viewPager")) is ViewPager pager) text.Append(" page " + pager.CurrentItem);
                text.AppendLine();
                if (top is PreferenceActivity settings)
                {
                    var rows = settings.Fragment == null
                        ? settings.Headers.Select(h => h.Title)
                        : settings.Fragment.Preferences.Select(p => p.Title + ": " + p.Value);
                    foreach (var (row, i) in rows.Select((r, i) => (r, i))) text.AppendLine("  [" + i + "] " + row);
                }
                foreach (var view in top == null ? Enumerable.Empty<View>() : Visible(top).Where(v => v.Id != 0))
                {
                    text.AppendLine("  " + Describe(view));
                    if (view is AdapterView list)
                        for (int i = 0; i < list.Rows.Count; i++)
                            text.AppendLine("    [" + i + "] " + string.Join("; ", Visible(list.Rows[i]).Where(v => v.Id != 0).Select(Describe)));
                }
                if (Android.Runtime.Phone.Dialog != null) text.AppendLine("  dialog: " + Android.Runtime.Phone.Dialog);
                if (Android.Runtime.Phone.ShownAd != null) text.AppendLine("  ad on screen");
                if (Android.Runtime.Phone.Request != null) text.AppendLine("  request: " + Android.Runtime.Phone.Request.Intent);
                return text.ToString().TrimEnd();
            });
        }

        string Describe(View view)
        {
            var parts = new List<string> { Name(view.Id) };
            if (view is TextView t)
            {
                parts.Add("\"" + t.Text + "\"");
                if (!string.IsNullOrEmpty(t.Hint)) parts.Add("hint \"" + t.Hint + "\"");
            }
            if (view is ImageView image)
            {
                var bitmap = (image.Drawable as BitmapDrawable)?.Bitmap;
                parts.Add(bitmap != null ? "image " + bitmap.Width + "x" + bitmap.Height : "no image");
            }
            if (view is ProgressBar progress) parts.Add("progress " + progress.Progress);
            if (view is AdView ad) parts.Add(ad.IsLoaded ? "ad banner" : "no ad");
            if (view is AdapterView list) parts.Add(list.Rows.Count + " rows");
            if (!view.Enabled) parts.Add("disabled");
            return string.Join(" ", parts);
        }
    }
}
