/*
 * Drives the app through AppSession commands and checks the screen text and the phone's log lines,
 * such as page:, toast:, dialog: and ad:. The tests cover the theme grids with the service
 * running, stopped, or with no network, the text page and its list of images, and the ad page.
 * Where the UI gives no way in, a test runs code on the phone through Phone.Send or sets a private
 * field by reflection.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Android.Widget;
using com.ixbetia.caligrafer;
using com.ixbetia.caligrafer.adapters;
using com.ixbetia.caligrafer.fragments;
using Xunit;

namespace App.Tests
{
    /// <summary>The themes, the text to images and the ad page, with the service stand-in.</summary>
    public class PagesTests
    {
        [Fact]
        public void Themes_FillBothGrids_AndPickingOneOpensTheTextPage()
        {
            using var app = AppSession.AtThemePage();
            string screen = app.Phone.Screen();
            Assert.Contains("selectNewThemeGridViewView 1 rows\n    [0] txtTheme \"DejaVu Serif\"", screen);
            Assert.Contains("selectAllThemeGridViewView 3 rows", screen);
            // Item 2 of all themes is DejaVu Sans Mono, which the text page's hint names.
            app.Run("item selectAllThemeGridViewView 2");
            app.WaitFor("page: 1");
            Assert.Contains("hint \"Please enter some text here; DejaVu Sans Mono\"", app.Phone.Screen());
        }

        [Fact]
        public void Themes_ServiceStopped_ScreenAnswersWhileTheAdWaits_ToastAndTheDefaultThemeAlone()
        {
            using var app = new AppSession(serviceRunning: false);
            app.WaitFor("dialog: Select a language");
            // The static ad's fetch has failed by now, and its wait keeps the screen free.
            System.Threading.Thread.Sleep(1000);
            var clock = Stopwatch.StartNew();
            app.Run("choose 0", "ok");
            // Choosing the language must return within 3 seconds, so the ad's wait does not hold
            // up the screen.
            Assert.InRange(clock.Elapsed.TotalSeconds, 0, 3);
            app.WaitFor("toast: " + AppSession.Text(Resource.String.system_toast_network_operation_failed), 40);
            // With no service only the default theme is listed, and the new-theme grid is not
            // shown at all.
            string screen = app.WaitForScreen("selectAllThemeGridViewView 1 rows");
            Assert.Contains("[0] txtTheme \"DejaVu Sans\"", screen);
            Assert.DoesNotContain("selectNewThemeGridViewView", screen);
        }

        [Fact]
        public void Themes_NetworkOff_NoRequestAndNoDialog()
        {
            using var app = new AppSession(network: false);
            app.WaitFor("activity: MainActivity");
            // The pause gives a late request, dialog or toast time to show before their absence is
            // checked.
            System.Threading.Thread.Sleep(1500);
            string screen = app.Phone.Screen();
            Assert.DoesNotContain("GridView", screen);
            Assert.DoesNotContain("dialog:", screen);
            Assert.DoesNotContain(app.Lines, l => l.StartsWith("toast:"));
        }

        [Fact]
        public void TextToImages_ButtonFollowsText_RefusesControlCharacters_ListsImagesWithAdRows()
        {
            using var app = AppSession.AtThemePage();
            app.Run("item selectAllThemeGridViewView 1");
            Assert.Contains("buttonShuffle \"Get images\" disabled", app.Phone.Screen());
            // This text turns the button on but is refused with a toast on tap; an empty type
            // command then clears the field before plain words are typed.
            app.Run("type edittextUserSeed Bad\\tword");
            Assert.DoesNotContain("buttonShuffle \"Get images\" disabled", app.Phone.Screen());
            app.Run("tap buttonShuffle");
            app.WaitFor("toast: The theme DejaVu Serif cannot draw");
            app.Run("type edittextUserSeed", "type edittextUserSeed Good words", "tap buttonShuffle");
            app.WaitFor("ad: interstitial");
            // After the tap the typed text and the theme name are stored in preferences under
            // these keys.
            Assert.Equal("Good words", AppSession.Pref(Resource.String.access_token));
            Assert.Equal("DejaVu Serif", AppSession.Pref(Resource.String.internal_client_key));
            app.Run("back");
            app.WaitFor("page: 3");
            string screen = app.WaitForScreen("[21] adaptImage image 360x360");
            // 22 rows of images and ads; the first token of each line is its index, so the ads sit
            // at [8] and [16].
            Assert.Contains("list_view 22 rows", screen);
            var adRows = screen.Split('\n').Where(l => l.Contains("adView")).Select(l => l.Trim().Split(' ')[0]);
            Assert.Equal(new[] { "[8]", "[16]" }, adRows);
            // An empty list is taken, and a list of one image loads it.
            var row = Phone.Send(() =>
            {
                // This lambda runs through Phone.Send, whose result becomes row; the fresh adapter
                // takes the empty list without error, then one image taken from row 0 of the shown
                // list.
                var list = Phone.Top.ContentView.FindViewById<ListView>(Resource.Id.list_view);
                var adapter = new ImageAdapter();
                adapter.AddImages(Phone.Top, new List<string>());
                adapter.AddImages(Phone.Top, new List<string> { (string)list.GetItemAtPosition(0) });
                return adapter.GetView(0, null, list);
            });
            // The row built on the phone must hold a drawable, so the one-image list was loaded.
            Assert.NotNull(row.FindViewById<ImageView>(Resource.Id.adaptImage).Drawable);
        }

        [Fact]
        public void TextToImages_ServiceStopped_ToastAndBackToThemes()
        {
            using var app = AppSession.AtThemePage();
            // The themes are already loaded, so only the request for images fails.
            AppSession.StopService();
            app.Run("item selectAllThemeGridViewView 0", "type edittextUserSeed Hello", "tap buttonShuffle");
            app.WaitFor("toast: " + AppSession.Text(Resource.String.Facing_problem_msg));
            app.WaitFor("page: 0");
        }

        [Fact]
        public void AdPage_StaticAdAndInterstitial_ClosingGoesToImages()
        {
            using var app = AppSession.AtThemePage();
            app.Run("item selectAllThemeGridViewView 0", "type edittextUserSeed Hello", "tap buttonShuffle");
            app.WaitFor("ad: interstitial");
            Assert.Contains("ad on screen", app.WaitForScreen("ImgvAdvertisement image 320x50"));
            app.Run("back");
            app.WaitFor("ad closed");
            app.WaitFor("page: 3");
        }

        [Fact]
        public void AdPage_NoAdLoaded_SkipDisabledDuringCountdown_ThenLeadsToImages()
        {
            // With no network at start the themes are not fetched, so the interstitial never loads;
            // no grid shows either, so the text page is opened as a theme pick does.
            using var app = new AppSession(network: false);
            app.WaitFor("activity: MainActivity");
            // SetNextPage with frag_edit opens the text page directly.
            Phone.Send(() => ((MainActivity)Phone.Top).SetNextPage(Resource.String.frag_edit));
            // An interstitial that could not be made leaves its field null, as OnCreateView allows.
            var advt = ((MainActivity)Phone.Top).GetFragmentInstance(typeof(AdvtFragment));
            typeof(AdvtFragment).GetField("mInterstitialAd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(advt, null);
            app.Run("type edittextUserSeed Hello", "tap buttonShuffle");
            app.WaitFor("page: 2");
            // The skip button starts disabled with a 10 second countdown; up to 12 seconds are
            // allowed for it to read Skip.
            Assert.Contains("buttonSkipAdvt \"Skip in 10/10 s\" disabled", app.Phone.Screen());
            app.WaitForScreen("buttonSkipAdvt \"Skip\"", 12);
            app.Run("tap buttonSkipAdvt");
            app.WaitFor("page: 3");
        }
    }
}
