/*
 * xUnit tests that drive the app through AppSession: each test opens a session, disposed by using,
 * sends text commands with Run, and waits with WaitFor for lines the phone reports. Results are
 * checked against Phone.Screen(), the stored preferences read by AppSession.Pref, and the static
 * NetworkStatusMonitor state. Tests that need the theme page start from AppSession.AtThemePage,
 * and direct calls on activities or receivers go through Phone.Send.
 */
using System;
using System.Diagnostics;
using Android.Runtime;
using com.ixbetia.caligrafer;
using com.ixbetia.caligrafer.networkmanager;
using Xunit;

namespace App.Tests
{
    /// <summary>Start, the language dialog, settings and the network, on the phone stand-in.</summary>
    public class StartTests
    {
        [Fact]
        public void Start_ShowsSplash_ThenThemePageWithLanguageDialog()
        {
            // Timing starts before the session exists, so the measured span includes startup as
            // well as the splash screen.
            var clock = Stopwatch.StartNew();
            using var app = new AppSession();
            Assert.StartsWith("screen: SplashActivity", app.Phone.Screen());
            app.WaitFor("activity: MainActivity");
            // MainActivity must appear no sooner than 2.9 s and no later than 8 s after the clock
            // started.
            Assert.InRange(clock.Elapsed.TotalSeconds, 2.9, 8);
            app.WaitFor("dialog: Select a language");
            Assert.StartsWith("screen: MainActivity page 0", app.Phone.Screen());
        }

        [Fact]
        public void LanguageDialog_ComesBackWhenDismissedEmpty_AndSavesTheChoice()
        {
            using var app = new AppSession();
            app.WaitFor("dialog: Select a language");
            // Back closes the dialog without a choice, so the test expects it to be shown again.
            app.Run("back");
            app.WaitFor("dialog: Select a language");
            // Choosing entry 3 and confirming must store "ta" and leave no dialog open.
            app.Run("choose 3", "ok");
            Assert.Equal("ta", AppSession.Pref(Resource.String.saved_language));
            Assert.DoesNotContain("dialog:", app.Phone.Screen());
        }

        [Fact]
        public void Settings_OpenOnlyWhileMenuEnabled_SaveLanguageAndPlacement()
        {
            using var app = AppSession.AtThemePage();
            // With grid item 0 selected, the settings action is expected to do nothing until
            // tmpButton is tapped.
            app.Run("item selectAllThemeGridViewView 0", "menu action_settings");
            app.WaitFor("menu action_settings: nothing happens");
            app.Run("tap tmpButton", "menu action_settings");
            app.WaitFor("activity: SettingsActivity");
            app.Run("item 0");
            app.WaitFor("preferences: com.ixbetia.caligrafer.SettingsActivity_PrefsFragment");
            // Entry 0 is the language list and entry 1 the placement list; choices 1 and 2 must
            // store "hi" and "middle".
            app.Run("item 0", "choose 1", "item 1", "choose 2");
            Assert.Equal("hi", AppSession.Pref(Resource.String.saved_language));
            Assert.Equal("middle", AppSession.Pref(Resource.String.text_placement));
            // The first back leaves the fragment and the second leaves SettingsActivity.
            app.Run("back", "back");
            app.WaitFor("activity: MainActivity");
        }

        [Fact]
        public void Settings_RefuseAnotherFragment()
        {
            using var app = AppSession.AtThemePage();
            app.Run("menu action_settings");
            app.WaitFor("activity: SettingsActivity");
            var settings = (SettingsActivity)Phone.Top;
            // OpenFragment must refuse a foreign class name and null, and leave Fragment unset.
            Assert.False(Phone.Send(() => settings.OpenFragment("com.other.PrefsFragment")));
            Assert.False(Phone.Send(() => settings.OpenFragment(null)));
            Assert.Null(settings.Fragment);
        }

        [Fact]
        public void Network_LostIsTold_AndStillAfterSettingsPausedMain()
        {
            using var app = AppSession.AtThemePage();
            string lost = "toast: " + AppSession.Text(Resource.String.msg_connection_lost);
            app.Run("network off");
            app.WaitFor(lost);
            // Opening settings pauses MainActivity; after it returns, the state must be Good and a
            // later loss must still be reported.
            app.Run("network on", "menu action_settings", "back");
            app.WaitFor("activity: MainActivity");
            Assert.Equal(NetworkStatusMonitor.NetworkState.Good, NetworkStatusMonitor.State);
            app.Run("network off");
            app.WaitFor(lost);
        }

        [Fact]
        public void NetworkReceiver_SecondStartThrows_OnceFreeAStartedOneTellsItsSubscribers()
        {
            using var app = AppSession.AtThemePage();
            // While MainActivity is in front, starting a second receiver must throw.
            Assert.Throws<InvalidOperationException>(() => new NetworkStatusBroadcastReceiver().Start());
            app.Run("menu action_settings");
            app.WaitFor("activity: SettingsActivity");
            var receiver = new NetworkStatusBroadcastReceiver();
            int told = 0;
            receiver.NetworkStatusChanged += (sender, e) => told++;
            Phone.Send(receiver.Start);
            app.Run("network off");
            app.WaitFor("toast: " + AppSession.Text(Resource.String.msg_connection_lost));
            Phone.Send(receiver.Stop);
            // One network loss must reach the subscriber exactly once.
            Assert.Equal(1, told);
        }
    }
}
