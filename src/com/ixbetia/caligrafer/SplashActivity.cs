/*
 * Shows the splash theme for three seconds, then opens MainActivity, and NoHistory keeps the
 * splash out of the back stack.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Util;
using System.Timers;
using System.Threading;


namespace com.ixbetia.caligrafer
{
    [Activity(Label = "SplashScreen",MainLauncher = true,Theme ="@style/Theme.SplashActivity",NoHistory =true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // AutoReset false makes the 3000 ms timer fire once, so MainActivity is started a
                // single time.
                System.Timers.Timer timer = new System.Timers.Timer() { Interval = 3000, AutoReset = false };

                // Elapsed runs on a thread-pool thread, not the UI thread.
                timer.Elapsed += delegate {
                    this.StartActivity(typeof(MainActivity));
                };

                timer.Start();
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, this.Resources.GetString(Resource.String.msg_unable_load), ToastLength.Long).Show();
            }
        }
    }
}
