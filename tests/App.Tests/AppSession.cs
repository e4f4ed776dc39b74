/*
 * Runs the app in process on a Device.Phone, records every line the phone reports, and gives tests
 * ways to send UI commands and to wait for log lines or screen text. The phone's callback can add
 * lines while a test reads them, so _lines is only touched under its lock. WaitFor works through
 * the log in order by way of _seen, while WaitForScreen reads Phone.Screen afresh on each try. One
 * static web application is shared by all sessions, and the assembly attribute keeps tests from
 * running in parallel while they share it.
 */
extern alias service;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.Preferences;
using Microsoft.AspNetCore.Builder;
using Xunit;
using Resource = com.ixbetia.caligrafer.Resource;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// The app on the phone stand-in, in process, with the web service stand-in on 127.0.0.1 (port 80).
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        /// <summary>
        /// Null while no host runs; StartService reuses a running one, so this class starts at most
        /// one host at a time.
        /// </summary>
        static WebApplication _service;
        readonly List<string> _lines = new List<string>();
        /// <summary>
        /// Index of the first log line WaitFor has not yet passed.
        /// </summary>
        int _seen;

        public AppSession(bool serviceRunning = true, bool network = true)
        {
            // Stopping also clears a host left running by an earlier test, so a session without
            // the service really has none.
            if (serviceRunning) StartService(); else StopService();
            Phone = new Device.Phone(line => { lock (_lines) _lines.Add(line); }, network);
        }

        public Device.Phone Phone { get; }

        /// <summary>Started, the language chosen, the themes loaded.</summary>
        public static AppSession AtThemePage(bool serviceRunning = true)
        {
            var app = new AppSession(serviceRunning);
            app.WaitFor("dialog: Select a language", 10);
            app.Run("choose 0", "ok");
            // With the service stopped no theme list can load, so only the language dialog is
            // waited for.
            if (serviceRunning) app.WaitForScreen("DejaVu Sans Mono");
            return app;
        }

        /// <summary>At the theme page, then the images of the text in the theme, the ad closed.</summary>
        public static AppSession AtImagesPage(string text = "Hello")
        {
            var app = AtThemePage();
            // The shuffle first shows an interstitial ad; back closes it before page 3, and the
            // wait ends once row 21 shows an image.
            app.Run("item selectAllThemeGridViewView 1", "type edittextUserSeed " + text, "tap buttonShuffle");
            app.WaitFor("ad: interstitial");
            app.Run("back");
            app.WaitFor("page: 3");
            app.WaitForScreen("[21] adaptImage image");
            return app;
        }

        public static void StartService() => _service ??= service::ServiceHost.Start();

        public static void StopService()
        {
            // Both tasks are waited on, so the host is stopped and disposed when this returns.
            _service?.StopAsync().Wait();
            _service?.DisposeAsync().AsTask().Wait();
            _service = null;
        }

        public static string Text(int id) => Android.App.Application.Context.Resources.GetString(id);

        public static string Pref(int keyId) => PreferenceManager.GetDefaultSharedPreferences(null).GetString(Text(keyId), null);

        public void Run(params string[] commands)
        {
            foreach (var command in commands) Phone.Run(command);
        }

        /// <summary>Waits for a line shown after the last one waited for; gives that line.</summary>
        public string WaitFor(string text, int seconds = 10)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                lock (_lines)
                {
                    // The search starts at _seen, so a line already matched is never matched
                    // again: with lines a, b, a, two calls to WaitFor("a") give indexes 0 and then
                    // 2.
                    int i = _lines.FindIndex(_seen, l => l.Contains(text));
                    if (i >= 0)
                    {
                        _seen = i + 1;
                        return _lines[i];
                    }
                }
                Thread.Sleep(50);
            }
            throw new Xunit.Sdk.XunitException("not shown: " + text + "\n" + string.Join("\n", Lines));
        }

        public string WaitForScreen(string text, int seconds = 10, bool shown = true)
        {
            var clock = Stopwatch.StartNew();
            string screen;
            // Loops until whether the screen contains the text equals shown, so shown false waits
            // for the text to go; the timeout is checked only after a look, so a screen already in
            // that state returns at once.
            while ((screen = Phone.Screen()).Contains(text) != shown)
            {
                if (clock.Elapsed.TotalSeconds > seconds) throw new Xunit.Sdk.XunitException("not on screen: " + text + "\n" + screen);
                Thread.Sleep(100);
            }
            return screen;
        }

        public string[] Lines
        {
            get { lock (_lines) return _lines.ToArray(); }
        }

        public void Dispose() => Phone.Dispose();
    }
}
