/*
 * Shows an advertisement page made of an interstitial ad and a static image that is fetched from a
 * web service and drawn through a bitmap cache. OnCreateView must run first, because it builds the
 * interstitial, the 64-entry cache, and the image and button that the other methods use.
 * ShowStaticAd fetches the URL list only when the cache is empty, then hands the first URL to a
 * BitmapCacheTask. ShowAdvertisement disables the skip button and runs a countdown that shows the
 * interstitial once it has loaded. Closing the interstitial or pressing the skip button moves
 * MainActivity to the home layout.
 */
using Android.App;
using Android.Graphics;
using Android.Gms.Ads;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using com.ixbetia.caligrafer.@global;
using com.ixbetia.caligrafer.@global.stl;
using com.ixbetia.caligrafer.networkmanager;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;



namespace com.ixbetia.caligrafer.fragments
{
    public class AdvtFragment : Android.Support.V4.App.Fragment
    {
        private View _root;
                       
        private Button _button;

        InterstitialAd mInterstitialAd;

        private ImageView _image;

        /// <summary>
        /// Passed by ref to each BitmapCacheTask; ShowStaticAd fetches URLs only while its size is
        /// zero.
        /// </summary>
        private LruCache _LruCache;

        /// <summary>
        /// Holds full image URLs, each made of the firl string resource followed by a posturl
        /// entry; the fetch task replaces the whole list, and only its first entry is shown.
        /// </summary>
        private List<string> _advts = new List<string>();
        public AdvtFragment()
        {

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _root = inflater.Inflate(Resource.Layout.Advtlayout, container, false);

            _LruCache = new LruCache(64);

            // A failure here is only logged; if the constructor itself throws, mInterstitialAd
            // stays null, and LoadAdvertisement and TimerAsync check for that.
            try
            {
                mInterstitialAd = new InterstitialAd(Activity)
                {
                    AdUnitId=Activity.Resources.GetString(Resource.String.fullscreen_ad_unit_id)
                };

                // The listener requests a new ad after a failed load and after the ad is closed,
                // so another ad is pending for the next show.
                mInterstitialAd.AdListener = new AdListener((MainActivity)Activity, mInterstitialAd);
            }
            catch(System.Exception e)
            {
                Log.Debug(AppPathManager.ERRORTAG, e.Message);
            }

            _image = _root.FindViewById<ImageView>(Resource.Id.ImgvAdvertisement);

            _button = _root.FindViewById<Button>(Resource.Id.buttonSkipAdvt);
            _button.Click += delegate
            {
                try
                {
                    ((MainActivity)Activity).SetNextPage(Resource.Layout.Homelayout);


                }
                catch (System.Exception ex)
                {
                    Log.Debug(AppPathManager.ERRORTAG, ex.Message);
                }
            };
            return _root;
        }

        /// <summary>
        /// Starts an interstitial request, or does nothing if the ad could not be built.
        /// </summary>
        public void LoadAdvertisement()
        {
            if (mInterstitialAd != null)
            {
                mInterstitialAd.LoadAd(new AdRequest.Builder().Build());
            }
        }

        public async void ShowStaticAd()
        {
            try
            {
                CancellationTokenSource cts = new CancellationTokenSource();
                if (_LruCache.Size() == 0)
                {
                    var t = new Task(async () =>
                    {
                        try
                        {
                            // The entries are gathered apart and handed over whole, so the waiting
                            // loop never reads a list that is still being filled.
                            List<string> advts = new List<string>();
                            _advts.Clear();
                            // The user data sent to the service comes from ST.ST3, applied to the
                            // conf string resource and the app's version name; it is URL-escaped
                            // into the request path below.
                            string userData = ST.ST3(Resources.GetString(Resource.String.conf), ((MainActivity)Activity).PackageManager.GetPackageInfo(((MainActivity)Activity).ApplicationContext.PackageName, Android.Content.PM.PackageInfoFlags.MetaData).VersionName);


                            // The posturl field holds JSON text of its own, so it is parsed a
                            // second time to get the image paths; any failure here leaves the list
                            // empty.
                            var images = JsonValue.Parse((await NetworkManager.GetServiceResponse(AppPathManager.GetStaticAdUrl() + '/' + Uri.EscapeDataString(userData)))["posturl"]);

                            foreach (var item in images)
                            {
                                // ToString on a JSON string keeps its quotes, so they are removed
                                // before the path is joined to the firl prefix.
                                advts.Add(Resources.GetString(Resource.String.firl) + item.ToString().Replace("\"", ""));
                            }
                            _advts = advts;
                        }
                        catch (System.Exception)
                        {
                        }

                    }, cts.Token);

                    t.Start();


                    int i = 0;
                    // Waits for the fetch task to fill the list, polling once a second without
                    // holding the calling (UI) thread; after ten polls (10 x 1000 ms) it cancels and
                    // gives up, so an empty list leaves the placeholder drawable with no download.
                    while (_advts.Count == 0)
                    {
                        if (i == 10000)
                        {
                            cts?.Cancel(); break;
                        }

                        await Task.Delay(1000);
                        i = i + 1000;
                    }

                }

                // A new task is built on every call, whether or not a fetch ran, and the view gets
                // a transparent DownloadedDrawable wrapping that task before the download starts.
                BitmapCacheTask bitmapCacheTask = new BitmapCacheTask(_image, ref _LruCache);

                _image.SetImageDrawable(new DownloadedDrawable(bitmapCacheTask, Color.Transparent));


                // Only the first URL is downloaded.
                if (_advts.Count > 0)
                    bitmapCacheTask.Execute(new string[] { _advts[0] });


            }
            catch (System.Exception)
            {
            }

        }
       

        /// <summary>
        /// Runs on the UI thread because TimerAsync changes the button and shows the ad; the cancel
        /// below keeps the button disabled for at most about ten seconds.
        /// </summary>
        public void ShowAdvertisement()
        {
            Activity.RunOnUiThread(async () =>
            {
                try
                {
                    _button.Enabled = false;
                    CancellationTokenSource cts = new CancellationTokenSource();
                    cts.CancelAfter(10000);

                    await this.TimerAsync(1000, cts.Token);
                }
                catch (System.Exception ex)
                {
                    Log.Debug(AppPathManager.ERRORTAG, ex.Message);
                }
            });
        }
        async Task TimerAsync(int interval, CancellationToken token)
        {
            // i is the number shown on the button. With no ad it shows 10, 9, and so on, and
            // breaks after showing 1, which is ten passes. Once the ad has loaded and been shown,
            // i is forced to 1, so the button shows 1 and the loop ends.
            int i = 10;
            while (!token.IsCancellationRequested)
            {
                if (mInterstitialAd != null && mInterstitialAd.IsLoaded)
                {
                    mInterstitialAd.Show();
                    i = 1;
                }

                _button.Text = Activity.Resources.GetString(Resource.String.countdown) + i-- + Resources.GetString(Resource.String.slash)+ Activity.Resources.GetString(Resource.String.sec2);
                if (i == 0)
                {
                    break;
                }

                // A cancel during the delay ends the loop too, so the button is enabled below.
                try { await Task.Delay(interval, token); } catch (TaskCanceledException) { }
            }

            // Reached after the countdown ends, after the ad is shown, or after cancellation, so
            // the button is always enabled again and given the adunit label.
            _button.Enabled = true;
            _button.Text = Activity.Resources.GetString(Resource.String.adunit);
        }


        /// <summary>
        /// Keeps the interstitial reloading and sends MainActivity home when the ad is closed.
        /// </summary>
        private class AdListener : Android.Gms.Ads.AdListener
        {
            MainActivity _MainActivity;
            InterstitialAd _InterstitialAd;
            public AdListener(MainActivity mainActivity, InterstitialAd interstitialAd)
            {
                _MainActivity = mainActivity;
                _InterstitialAd = interstitialAd;
            }

            public override void OnAdFailedToLoad(int errorCode)
            {
                base.OnAdFailedToLoad(errorCode);

                // A failed load at once requests another ad.
                _InterstitialAd.LoadAd(new AdRequest.Builder().Build());
            }

            public override void OnAdLoaded()
            {
                base.OnAdLoaded();
            }

            public override void OnAdClosed()
            {
                // The next ad is requested before navigating; the home page is then shown, just as
                // the skip button does.
                _InterstitialAd.LoadAd(new AdRequest.Builder().Build());

                _MainActivity.SetNextPage(Resource.Layout.Homelayout);

              
            }
        }

      


    }
}
