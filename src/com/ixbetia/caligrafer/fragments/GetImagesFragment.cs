/*
 * Shows a list of images fetched from a web service and lets the user pick one to share.
 * LoadImages shows a progress overlay, clears the list, and then fetches on a background task. The
 * JSON array it gets back becomes URLs, with ad markers inserted, and is handed to the UI thread,
 * which builds a new adapter and hides the overlay. A tap stores the chosen URL in preferences and
 * passes its bitmap to the share fragment before moving to that page. OnCreateView must run before
 * LoadImages, because both use the list view it finds.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using com.ixbetia.caligrafer.@global;
using com.ixbetia.caligrafer.@global.stl;
using com.ixbetia.caligrafer.adapters;
using System;
using System.Collections.Generic;
using System.Json;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace com.ixbetia.caligrafer.fragments
{
    /// <summary>
    /// Fragment that fetches the image list and hands the chosen image on to the share page.
    /// </summary>
    public class GetImagesFragment : Android.Support.V4.App.Fragment
    {
        private View _root;
        private ListView _ListView;
        /// <summary>
        /// Static, so every instance and the static animation methods share one holder; it stays
        /// null until OnCreateView runs.
        /// </summary>
        private static FrameLayout _ProgressBarHolder;

        /// <summary>
        /// The last animation built by InAnimation or OutAnimation; each call replaces the one
        /// before.
        /// </summary>
        private static AlphaAnimation _InAnimation;
        private static AlphaAnimation _OutAnimation;

        public GetImagesFragment()
        {
            // Required empty public constructor
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with attachToRoot false, so the view is returned here and the fragment
            // manager attaches it.
            _root = inflater.Inflate(Resource.Layout.fragment_get_images, container, false);
            _ProgressBarHolder = _root.FindViewById<FrameLayout>(Resource.Id.imageview_layout);
            _ListView = _root.FindViewById<ListView>(Resource.Id.list_view);

            // Kept hidden until UpdateImageList receives a list.
            _ListView.Visibility = ViewStates.Invisible;
            _ListView.DividerHeight = 20;
            ((MainActivity)Activity).DisableTouchTheft(_ListView);

            _ListView.ItemClick += ListView_ItemClick;
            return _root;
        }
        /// <summary>
        /// Call on the UI thread, since it touches views directly before starting the background
        /// task.
        /// </summary>
        public void LoadImages()
        {
            InAnimation();
            // Passing null hides the list and empties the current adapter, so old images do not
            // stay visible while new ones load.
            UpdateImageList(default);
            // Fetches only when the ReferenceLetters preference holds text; otherwise the list
            // stays empty and hidden.
            if (PreferenceManager.GetDefaultSharedPreferences(Application.Context).GetString(Activity.Resources.GetString(Resource.String.ReferenceLetters), "").Length > 0)
            {
                // The async lambda runs off the UI thread, so every view change below goes through
                // RunOnUiThread.
                new Task(async () =>
                {
                    try
                    {
                        List<string> list = new List<string>();
                        // Any exception thrown while fetching or parsing, including a null
                        // response from GetImages, ends in the catch below.
                        foreach (JsonValue image in JsonValue.Parse(await GetImages()))
                        {
                            // Each JSON string keeps its quote characters when converted, so they
                            // are stripped before the Photos prefix is added.
                            list.Add(Activity.Resources.GetString(Resource.String.Photos) + (image.ToString()).Replace("\"", ""));
                        }
                        // Integer division: a count of 12 or more gives at least 3, so a marker
                        // goes in at index 8.
                        if (list.Count / 4 > 2)
                        {
                            list.Insert(8, "CustomAd");
                        }
                        // This is checked after the first insert, so with 19 URLs the count is
                        // already 20 and 20/4 = 5 adds a second marker at 16. With 18 URLs, 19/4 =
                        // 4 adds none.
                        if (list.Count / 4 > 4)
                        {
                            list.Insert(16, "CustomAd");
                        }
                        if (list.Count > 0)
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                UpdateImageList(list);
                                OutAnimation();
                            });
                        }
                        else
                        {
                            // An empty result is thrown so that it shares the error toast and the
                            // return to SelectThemeFragment.
                            throw new Exception();
                        }
                    }
                    catch (Exception e)
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(Activity, Activity.Resources.GetString(Resource.String.Facing_problem_msg), ToastLength.Short).Show();
                            ((MainActivity)Activity).SetPageType(typeof(SelectThemeFragment));
                        });
                    }
                }).Start();
            }
        }
        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Rows whose item is null or empty are ignored. The adapter gives an entry only once its
            // bitmap is cached, and an ad row's "CustomAd" never is, so ad rows are ignored too.
            if (!String.IsNullOrEmpty((string)((ListView)sender).Adapter.GetItem(e.Position)))
            {
                ShowImage(e.Position);
            }
        }
        /// <summary>
        /// The result depends on the adapter's bitmap cache. The share fragment gets whatever
        /// GetBitmap returns for this URL.
        /// </summary>
        private void ShowImage(int position)
        {
            try
            {
                ImageAdapter imageAdapter = ((ImageAdapter)_ListView.Adapter);
                string imageUrl = (string)_ListView.GetItemAtPosition(position);
                // Neither a missing URL nor a missing adapter stores or navigates anything.
                if (imageUrl != null && imageAdapter != null)
                {
                    ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit();
                    editor.PutString(Activity.Resources.GetString(Resource.String.SelectedImageReferenceLetter), imageUrl);
                    // Apply writes asynchronously, so the next page can run before the value
                    // reaches disk. Reads through the same preferences object still see it.
                    editor.Apply();

                    ShareImageFragment shareImageFragment = ((ShareImageFragment)((MainActivity)Activity).GetFragmentInstance(typeof(ShareImageFragment)));
                    // If the share fragment has not been created yet, the page change still
                    // happens but no bitmap is passed.
                    if (shareImageFragment != null)
                    {
                        Bitmap bitmap = imageAdapter.GetBitmap(imageUrl);
                        shareImageFragment.LoadImage(bitmap);
                    }
                    ((MainActivity)Activity).SetNextPage(Resource.Id.nav_share_Image);
                }
            }
            catch (Exception e)
            {
                Activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, Activity.Resources.GetString(Resource.String.SelectSignReference), ToastLength.Short).Show();
                });
            }
        }
        /// <summary>
        /// A new adapter is created for every non-null list, rather than adding to the existing
        /// one.
        /// </summary>
        private void UpdateImageList(List<string> images)
        {
            try
            {
                if (images == null)
                {
                    _ListView.Visibility = ViewStates.Invisible;
                    // The adapter may still be null on the first load, hence the null-conditional
                    // call.
                    ImageAdapter imageAdapter = ((ImageAdapter)_ListView.Adapter);
                    imageAdapter?.ClearImages();
                }
                else
                {
                    _ListView.Visibility = ViewStates.Visible;
                    ImageAdapter imageAdapter = new ImageAdapter();
                    imageAdapter.AddImages(Activity, images);
                    _ListView.Adapter = imageAdapter;
                }
            }
            catch (Exception e)
            {
                Activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, Activity.Resources.GetString(Resource.String.Error_caused_while_opening_images), ToastLength.Short).Show();
                });
            }
        }
        /// <summary>
        /// Returns the parsed service response, or null after showing a toast when building or
        /// sending the request fails.
        /// </summary>
        private async Task<JsonValue> GetImages()
        {
            try
            {
                ISharedPreferences sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
                // The values read here are used as stored; only appstring is URL-escaped before it
                // goes into the query.
                string accessKey = sharedPreferences.GetString(Activity.Resources.GetString(Resource.String.access_token), Resources.GetString(Resource.String.empty_));
                string translationId = sharedPreferences.GetString(Activity.Resources.GetString(Resource.String.translation_id), Resources.GetString(Resource.String.empty_));
                string languageCode = sharedPreferences.GetString(Activity.Resources.GetString(Resource.String.language_code), Resources.GetString(Resource.String.en_));
                string language = sharedPreferences.GetString(Activity.Resources.GetString(Resource.String.LanguageCode), "");
                string str = ST.ST3(Activity.Resources.GetString(Resource.String.ST3), ((MainActivity)Activity).PackageManager.GetPackageInfo(((MainActivity)Activity).ApplicationContext.PackageName, 0).VersionName);
                // The two requests differ only in that TransGUID is added when a translation id is
                // stored.
                if (translationId.Length == 0)
                {
                    return await com.ixbetia.caligrafer.networkmanager.NetworkManager.GetServiceResponse(AppPathManager.GetServiceGetImagesUrl()
                        + "?ClientSecret=" + language
                        + "&WordCount=20"
                        + "&AccessToken=" + accessKey
                        + "&Append=FALSE"
                        + "&LanguageCode=" + languageCode
                        + "&start=1"
                        + "&InternalClientKey=" + sharedPreferences.GetString(Activity.Resources.GetString(Resource.String.internal_client_key), Resources.GetString(Resource.String.content_disposition))
                        + "&appstring=" + Uri.EscapeDataString(str)
                        + "&Cols=3"
                        + "&Width=" + Activity.Resources.DisplayMetrics.WidthPixels
                        + "&device=" + sharedPreferences.GetString(Activity.Resources.GetString(Resource.String.device), Resources.GetString(Resource.String.Android))
                        );
                }
                else
                {
                    return await com.ixbetia.caligrafer.networkmanager.NetworkManager.GetServiceResponse(AppPathManager.GetServiceGetImagesUrl()
                        + "?ClientSecret=" + language
                        + "&WordCount=20"
                        + "&AccessToken=" + accessKey
                        + "&Append=FALSE"
                        + "&LanguageCode=" + languageCode
                        + "&start=1"
                        + "&InternalClientKey=" + sharedPreferences.GetString(Activity.Resources.GetString(Resource.String.internal_client_key), Resources.GetString(Resource.String.content_disposition))
                        + "&TransGUID=" + translationId
                        + "&appstring=" + Uri.EscapeDataString(str)
                        + "&Cols=3"
                        + "&Width=" + Activity.Resources.DisplayMetrics.WidthPixels
                        + "&device=" + sharedPreferences.GetString(Activity.Resources.GetString(Resource.String.device), Resources.GetString(Resource.String.Android))
                        );
                }
            }
            catch (Exception e)
            {
                Activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, Activity.Resources.GetString(Resource.String.Facing_problem_msg), ToastLength.Short).Show();
                });
                return null;
            }
        }
        /// <summary>
        /// Fades the overlay in over 200 ms. The null check lets it run safely before OnCreateView.
        /// </summary>
        private static void InAnimation()
        {
            AlphaAnimation inAnimation = new AlphaAnimation(0f, 1f)
            {
                Duration = 200
            };
            _InAnimation = inAnimation;
            if (_ProgressBarHolder != null)
            {
                _ProgressBarHolder.Animation = _InAnimation;
                _ProgressBarHolder.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Fades out over 60 ms, then sets the overlay to Gone, so it takes no layout space.
        /// </summary>
        private static void OutAnimation()
        {
            AlphaAnimation outAnimation = new AlphaAnimation(1f, 0f)
            {
                Duration = 60
            };
            _OutAnimation = outAnimation;
            if (_ProgressBarHolder != null)
            {
                _ProgressBarHolder.Animation = _OutAnimation;
                _ProgressBarHolder.Visibility = ViewStates.Gone;
            }
        }
    }
}
