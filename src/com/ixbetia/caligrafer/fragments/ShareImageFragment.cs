/*
 * Shows a finished image and lets the user share it through a chooser or save it to device storage
 * and then open it in a viewer. Both the share and save buttons read a stored image path from the
 * default shared preferences, turn it into a server URL and pass it to DownloadImage.
 * DownloadImage uses the cached local copy if it exists; otherwise it downloads the bytes, writes
 * them to the cache path and then carries on. While a download runs, the three buttons are
 * disabled and a progress overlay is shown; both are restored on completion or error. When the
 * share chooser returns, a dialog offers to reload themes and go back to the first page.
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using com.ixbetia.caligrafer.networkmanager;
using com.ixbetia.caligrafer.@global;
using System.IO;

namespace com.ixbetia.caligrafer.fragments
{
    public class ShareImageFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Kept so LoadImage can look up the image view after OnCreateView has run.
        /// </summary>
        View _root;
        ImageView _ImageView;
        /// <summary>
        /// Request code passed with the share chooser; OnActivityResult uses it to tell that result
        /// apart from others, which go to the base class.
        /// </summary>
        const int SHARE_IMAGE = 9999;
        Button _share, _back, _save;
        ProgressBar _ProgressBar;
        /// <summary>
        /// Static so the static InAnimation and OutAnimation can reach it; it holds the holder
        /// found by the most recent OnCreateView call.
        /// </summary>
        static FrameLayout _ProgressBarHolder;
        /// <summary>
        /// Both fields are replaced with a new animation on every InAnimation or OutAnimation call.
        /// </summary>
        static AlphaAnimation _InAnimation = null, _OutAnimation = null;

        public ShareImageFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // Inflated without attaching to the container, because the fragment manager
                // attaches the returned view itself.
                _root = inflater.Inflate(Resource.Layout.ShareImage_Layout, container, false);
                _ImageView = _root.FindViewById<ImageView>(Resource.Id.imgThemes);
                ((MainActivity)Activity).DisableTouchTheft(_ImageView);
                _ProgressBarHolder = _root.FindViewById<FrameLayout>(Resource.Id.ProgressBarHolder);
                _ProgressBar = _root.FindViewById<ProgressBar>(Resource.Id.CardProgressBar);

                _share = _root.FindViewById<Button>(Resource.Id.btnShare);
                ((MainActivity)Activity).DisableTouchTheft(_share);
                // Share and save both go through DownloadImage and differ only in its share flag.
                _share.Click += _share_Click;

                _save = _root.FindViewById<Button>(Resource.Id.btnSave);
                ((MainActivity)Activity).DisableTouchTheft(_save);
                _save.Click += _save_Click;

                _back = _root.FindViewById<Button>(Resource.Id.btnBack);
                ((MainActivity)Activity).DisableTouchTheft(_back);
                // Back navigates to SelectThemeFragment; any failure is only logged.
                _back.Click += delegate {
                    try
                    {
                                ((MainActivity)Activity).SetPreviousPage(typeof(SelectThemeFragment));
                            }
                    catch (Exception ex)
                    {
                        Android.Util.Log.Debug(Resources.GetString(Resource.String.Tag), ex.Message);
                    }
                };
                return _root;
            }
            catch (Exception ex)
            {
                // Any failure while finding or wiring views leaves the fragment with no view at
                // all.
                return null;
            }
        }

        /// <summary>
        /// Can be called from any thread, since it posts its work to the UI thread. If _root is
        /// still null, the exception is caught and the user sees the cant_load_image toast.
        /// </summary>
        public void LoadImage(Android.Graphics.Bitmap bitmap)
        {
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    var imgThemes = _root.FindViewById<ImageView>(Resource.Id.imgThemes);
                    if (imgThemes != null)
                    {
                        imgThemes.SetImageBitmap(bitmap);
                    }
                }
                catch (Exception ex)
                {
                    Android.Util.Log.Debug(Resources.GetString(Resource.String.Tag), ex.Message);
                    Toast.MakeText(Activity, Resource.String.cant_load_image, ToastLength.Short).Show();
                }
            });
        }

        private void DownloadImage(string url, bool share)
        {
            try
            {
                // localPath is the cache location for this URL. externalPath is the save target,
                // built from the URL's file name with every "_thumb" removed; for example,
                // "flower_thumb.jpg" becomes "flower" plus ".jpg", giving "flower.jpg".
                var localPath = AppPathManager.GetSharedFilePath(url);
                var fileName = Path.GetFileNameWithoutExtension(url);
                fileName = fileName.Replace("_thumb", "");
                var fileExtension = Path.GetExtension(url);
                var externalPath = AppPathManager.GetStorageFilePath(fileName + fileExtension);
                // The cached branch runs synchronously, with no progress overlay and no buttons
                // disabled.
                if (File.Exists(localPath))
                {
                    if (share)
                    {
                        ShareImage(localPath);
                    }
                    else
                    {
                        try
                        {
                            // Overwrite is true, so saving the same image twice replaces the
                            // earlier copy.
                            File.Copy(localPath, externalPath, true);
                        }
                        catch (IOException ex)
                        {
                            // An IOException whose message contains "..Test" is swallowed and
                            // SaveImage still runs; any other IOException is rethrown to the outer
                            // catch.
                            if (!ex.Message.Contains("..Test"))
                                throw;
                        }

                        SaveImage(externalPath);
                    }
                }
                else
                {
                    // Both handlers are attached before DownloadDataAsync starts, so no completion
                    // or progress event is missed.
                    var client = NetworkManager.GetWebClientInstance();
                    client.DownloadDataCompleted += (s, ddce) =>
                    {
                        try
                        {
                            // On a failed download, the UI is restored and a toast is shown; its
                            // text comes from the share flag. Nothing is written to the cache.
                            if (ddce.Error != null)
                            {
                                _share.Enabled = true;
                                _back.Enabled = true;
                                _save.Enabled = true;
                                _ProgressBar.ClearAnimation();
                                OutAnimation();
                                Toast.MakeText(Activity, share ? Activity.Resources.GetString(Resource.String.share_error_message) : Activity.Resources.GetString(Resource.String.save_error_message), ToastLength.Short).Show();
                                return;
                            }

                            var bytes = ddce.Result;

                            // The cache file is written before sharing or saving, so later clicks
                            // for the same URL take the cached branch.
                            File.WriteAllBytes(localPath, bytes);
                            _share.Enabled = true;
                            _back.Enabled = true;
                            _save.Enabled = true;
                            _ProgressBar.Progress = 100;
                            OutAnimation();
                            if (share)
                            {
                                ShareImage(localPath);
                            }
                            else
                            {
                                try
                                {
                                    // Same copy-then-save sequence as the cached branch, run after
                                    // a fresh download.
                                    File.Copy(localPath, externalPath, true);
                                }
                                catch (IOException ex)
                                {
                                    if (!ex.Message.Contains("..Test"))
                                        throw;
                                }
                                SaveImage(externalPath);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure after the download, such as writing the cache or copying,
                            // restores the UI the same way the error path does.
                            _share.Enabled = true;
                            _back.Enabled = true;
                            _save.Enabled = true;
                            _ProgressBar.ClearAnimation();
                            OutAnimation();
                            Toast.MakeText(Activity, share ? Activity.Resources.GetString(Resource.String.share_error_message) : Activity.Resources.GetString(Resource.String.save_error_message), ToastLength.Short).Show();
                        }
                    };

                    // Progress events are marshalled to the UI thread before they touch the bar.
                    client.DownloadProgressChanged += (s, e) => {
                        Activity.RunOnUiThread(() =>
                        {
                            _ProgressBar.Progress = e.ProgressPercentage;
                        });
                    };

                    // The UI is prepared before the request starts. Progress starts at 10 so the
                    // bar is not empty before the first progress event.
                    InAnimation();
                    _ProgressBar.Progress = 10;
                    _share.Enabled = false;
                    _back.Enabled = false;
                    _save.Enabled = false;
                    // Returns at once; the rest of the work happens in the DownloadDataCompleted
                    // handler.
                    client.DownloadDataAsync(new System.Uri(url));
                }
            }
            catch (Exception ex)
            {
                // Catches synchronous failures only: path building, the cached branch, or starting
                // the download. The completion handler has its own catch.
                OutAnimation();
                Toast.MakeText(Activity, share ? Activity.Resources.GetString(Resource.String.share_error_message) : Activity.Resources.GetString(Resource.String.save_error_message), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Runs on the UI thread. It exposes the file as a content URI through the FileProvider
        /// whose authority comes from a string resource. The read-permission grant lets the
        /// receiving app open that URI. The MIME type is image/jpeg whatever the file's extension.
        /// </summary>
        private void ShareImage (string localPath)
        {
            Activity.RunOnUiThread(() => { 
                try
                {
                    var file = new Java.IO.File(localPath);
                    var uri = FileProvider.GetUriForFile(Activity.ApplicationContext, Resources.GetString(Resource.String.Caligrafer_FileProvider), file);


                    var shareIntent = new Intent(Intent.ActionSend);
                    shareIntent.SetType("image/jpeg");
                    shareIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    shareIntent.PutExtra(Intent.ExtraStream, uri);

                    // Started for a result with SHARE_IMAGE so that OnActivityResult can show the
                    // follow-up dialog.
                    StartActivityForResult(Intent.CreateChooser(shareIntent, Resources.GetString(Resource.String.share_via)), SHARE_IMAGE);
                }
                catch (Exception ex)
                {
                    Android.Util.Log.Debug(Resources.GetString(Resource.String.Tag), ex.Message);
                    Toast.MakeText(Activity, Resource.String.cant_share, ToastLength.Short).Show();
                }
            });
        }

        /// <summary>
        /// Two URIs are built from the same file: a plain file URI for the media scan, and the
        /// FileProvider content URI for the viewer intent.
        /// </summary>
        private void SaveImage(string localPath)
        {
            Activity.RunOnUiThread(() => {
                try
                {
                    var file = new Java.IO.File(localPath);
                    var uri = FileProvider.GetUriForFile(Activity.ApplicationContext, Resources.GetString(Resource.String.Caligrafer_FileProvider), file);

                    // Asks the media scanner to index the file so it appears in gallery apps; the
                    // scanner takes the file's own URI, not the provider's.
                    var intent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                    intent.SetData(Android.Net.Uri.FromFile(file));
                    Activity.SendBroadcast(intent);
                    // The image_saved format string is filled with the external storage path, not
                    // with the file's full path.
                    Toast.MakeText(Activity, string.Format(Resources.GetString(Resource.String.image_saved), AppPathManager.GetExternalStoragePath()), ToastLength.Short).Show();

                    var viewIntent = new Intent(Intent.ActionView);
                    viewIntent.SetType("image/jpeg");
                    viewIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    viewIntent.SetDataAndType(uri, "image/jpeg");
                    // Opens the saved image in a viewer app; the read-permission flag lets that
                    // app read the content URI.
                    StartActivity(viewIntent);
                }
                catch (Exception ex)
                {
                    Android.Util.Log.Debug(Resources.GetString(Resource.String.Tag), ex.Message);
                    // The error toast is posted to the UI thread once more, although this block
                    // already runs there.
                    Activity.RunOnUiThread(() => {
                        Toast.MakeText(Activity, Resource.String.cant_save, ToastLength.Short).Show();
                    });
                }
            });
        }

        /// <summary>
        /// The result code is not checked, so the dialog appears whenever the share chooser
        /// returns, including when the user cancels.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (requestCode == SHARE_IMAGE)
            {
                var builder = new AlertDialog.Builder(Activity);
                builder.SetTitle(Resources.GetString(Resource.String.want_to_share_message));
                builder.SetMessage(Resources.GetString(Resource.String.new_theme_message))
                .SetNegativeButton(Resources.GetString(Resource.String.no), (senderAlert, args) => { })
                .SetPositiveButton(Resources.GetString(Resource.String.yes), (senderAlert, args) => {
                    // The theme list is reloaded only if a SelectThemeFragment instance exists,
                    // but the first page is set in either case.
                    var selectThemeFragment = (SelectThemeFragment)((MainActivity)Activity).GetFragmentInstance(typeof(SelectThemeFragment));
                    if (selectThemeFragment != null)
                    {
                        selectThemeFragment.GetThemes();
                    }
                    ((MainActivity)Activity).SetFirstPage();
                });
                builder.Show();
            }
            else
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        /// <summary>
        /// Attaches a new 200 ms fade-in to the overlay and makes it visible. If no holder has been
        /// found yet, it does nothing.
        /// </summary>
        private static void InAnimation()
        {
            _InAnimation = new AlphaAnimation(0.0f, 1.0f);
            _InAnimation.Duration = 200;
            if (_ProgressBarHolder != null)
            {
                _ProgressBarHolder.Animation = _InAnimation;
                _ProgressBarHolder.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Attaches a new 200 ms fade-out and sets the overlay to Gone. Like InAnimation, it does
        /// nothing when the holder is null.
        /// </summary>
        private static void OutAnimation()
        {
            _OutAnimation = new AlphaAnimation(1.0f, 0.0f);
            _OutAnimation.Duration = 200;
            if (_ProgressBarHolder != null)
            {
                _ProgressBarHolder.Animation = _OutAnimation;
                _ProgressBarHolder.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The preference key is itself a string resource. An unset preference yields "", which is
        /// still passed through GetServerFilePath and DownloadImage.
        /// </summary>
        private void _share_Click(object sender, EventArgs e)
        {
            try
            {
                var imageUrl = PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString(Resources.GetString(Resource.String.DestinationImagePath), "");
                imageUrl = AppPathManager.GetServerFilePath(imageUrl);

                DownloadImage(imageUrl, true);
            }
            catch (Exception ex)
            {
                // Only failures before DownloadImage is called reach this catch, because
                // DownloadImage handles its own errors.
                Android.Util.Log.Debug(Resources.GetString(Resource.String.Tag), ex.Message);
            }
            
        }

        /// <summary>
        /// Identical to _share_Click except that it passes false, so DownloadImage copies the file
        /// to storage and opens it instead of sharing it.
        /// </summary>
        private void _save_Click(object sender, EventArgs e)
        {
            try
            {
                var imageUrl = PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString(Resources.GetString(Resource.String.DestinationImagePath), "");
                imageUrl = AppPathManager.GetServerFilePath(imageUrl);

                DownloadImage(imageUrl, false);
            }
            catch (Exception ex)
            {
                Android.Util.Log.Debug(Resources.GetString(Resource.String.Tag), ex.Message);
            }
        }
    }
}
