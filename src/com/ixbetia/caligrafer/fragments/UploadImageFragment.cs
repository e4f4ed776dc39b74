/*
 * Lets the user pick or photograph an image, previews it with its EXIF rotation and manual quarter
 * turns, shrinks a copy toward 1280 by 720 pixels, posts it to the upload service, and then asks
 * where text should be placed. The chosen file's path moves through shared preferences:
 * OnActivityResult stores it once the image decodes, and the Upload handler reads it back on a
 * background task, resizes and rotates it with LoadAndResizeBitmap, saves a copy and passes that
 * to UploadFileResponse. The upload's completion handler stores the URL it finds in the reply and
 * restores the buttons. On success it also opens the placement dialog built in OnCreateView and
 * enables Next. The nested static App class and _RotateAngle hold the current file, folder,
 * preview and quarter-turn count shared by picking, rotation and upload.
 * CreateDirectoryForPictures runs during view creation, before any photo or upload writes a new
 * file into App._dir.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using com.ixbetia.caligrafer.global;
using com.ixbetia.caligrafer.networkmanager;
using static Android.App.AlertDialog;

namespace com.ixbetia.caligrafer.fragments
{
    /// <summary>
    /// Fragment for the image upload page; every view is looked up and wired in OnCreateView, and
    /// Activity is cast to MainActivity for navigation and touch handling.
    /// </summary>
    public class UploadImageFragment : Android.Support.V4.App.Fragment
    {
        private View _root;
        private ISharedPreferences _sharedPref;
        private Button _SelectImageButton;
        private Button _TakePhotoButton;
        private Button _UploadButton;
        private Button _BackButton;
        private Button _NextButton;
        private ImageButton _RotateImageButton;
        private ImageView _ImageView;
        private ProgressBar _ProgressBar;
        private TextView _TextView;
        /// <summary>
        /// Static, so the overlay and its fade animations are shared by every instance of the
        /// fragment; InAnimation and OutAnimation check only this field for null before touching
        /// the other views.
        /// </summary>
        private static FrameLayout _ProgressBarHolder;
        private static AlphaAnimation _InAnimation;
        private static AlphaAnimation _OutAnimation;
        /// <summary>
        /// Request codes passed to StartActivityForResult; OnActivityResult compares against them
        /// to tell a gallery pick from a camera capture.
        /// </summary>
        private static readonly int PickImageId = 7599;
        private static readonly int TakePhotoId = 7603;
        /// <summary>
        /// This is static because the nested listener class has no reference to the fragment
        /// instance. It holds the value string of the preselected or last tapped placement.
        /// </summary>
        private static string _placement = "";
        private int[] _RotateArray;
        /// <summary>
        /// Number of quarter turns, 0 to 3, applied to the raw decoded pixels. It is set from EXIF
        /// when an image arrives, stepped by each rotate tap, and read by LoadAndResizeBitmap for
        /// both preview and upload, so the uploaded copy matches the last preview.
        /// </summary>
        private int _RotateAngle;
        /// <summary>
        /// Built once by CreateTextPlacementSelectionDialog and shown after each successful upload;
        /// it stays null if building failed.
        /// </summary>
        private AlertDialog _TextPlacementSelectionDialog;
        /// <summary>
        /// A non-null builder marks that the dialog has already been built.
        /// </summary>
        private AlertDialog.Builder _builder;

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Inflate the view for this fragment
            _root = inflater.Inflate(Resource.Layout.fragment_upload_image, container, false);

            // The overlay starts hidden; InAnimation shows it only while an upload runs.
            _ProgressBarHolder = _root.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            _ProgressBarHolder.Visibility = ViewStates.Gone;

            _ProgressBar = _root.FindViewById<ProgressBar>(Resource.Id.progressBar);

            _TextView = _root.FindViewById<TextView>(Resource.Id.progress_label);

            _sharedPref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

            _ImageView = _root.FindViewById<ImageView>(Resource.Id.imageview);
            ((MainActivity)Activity).DisableTouchTheft(_ImageView);

            // Run once here so the overlay, progress bar and label start hidden and the rotate
            // button visible.
            OutAnimation();

            // App._dir must exist before the camera or the upload handler creates a file in it.
            CreateDirectoryForPictures();

            _SelectImageButton = _root.FindViewById<Button>(Resource.Id.selectimage);
            _SelectImageButton.Click += (sender, e) =>
            {
                try
                {
                    // Any app able to return an image may answer; the result arrives in
                    // OnActivityResult under PickImageId, with a content URI in data.Data.
                    Intent imageIntent = new Intent();
                    imageIntent.SetType("image/*");
                    imageIntent.SetAction(Intent.ActionGetContent);
                    StartActivityForResult(Intent.CreateChooser(imageIntent, "Select photo"), PickImageId);
                }
                catch (Exception ex)
                {
                    Log.Debug("UploadPage", ex.Message);
                }
            };

            _TakePhotoButton = _root.FindViewById<Button>(Resource.Id.takephoto);
            _TakePhotoButton.Click += (sender, e) =>
            {
                try
                {
                    Intent intent = new Intent(MediaStore.ActionImageCapture);
                    // App._file is set before the camera starts, so OnActivityResult can read the
                    // photo from it; the camera app only receives a FileProvider URI whose
                    // authority is the application id plus ".fileprovider".
                    App._file = new Java.IO.File(App._dir, string.Format("Img-{0}.jpg", System.IO.Path.GetRandomFileName()));
                    Android.Net.Uri photoURI = FileProvider.GetUriForFile(Activity.ApplicationContext, BuildConfig.APPLICATION_ID + ".fileprovider", App._file);
                    intent.PutExtra(MediaStore.ExtraOutput, photoURI);
                    StartActivityForResult(intent, TakePhotoId);
                }
                catch (ActivityNotFoundException ex)
                {
                    // Raised when no installed app handles the image capture intent.
                    Log.Error("UploadPage", "take, photo action is not supported." + ex);
                }
                catch (Exception ex)
                {
                    Log.Debug("UploadPage", ex.Message);
                }
            };

            _RotateAngle = 0;
            _RotateArray = new int[] { 90, 180, 270, 360 };
            _RotateImageButton = _root.FindViewById<ImageButton>(Resource.Id.rotate);
            // Rotation stays off until OnActivityResult decodes an image.
            _RotateImageButton.Enabled = false;
            _RotateImageButton.Click += RotateImageFunction;

            _UploadButton = _root.FindViewById<Button>(Resource.Id.upload);
            // Upload stays off until OnActivityResult has stored a decodable path.
            _UploadButton.Enabled = false;
            ((MainActivity)Activity).DisableTouchTheft(_UploadButton);
            _UploadButton.Click += (sender, e) =>
            {
                // All navigation and source buttons stay disabled until the completion handler, or
                // the catch below, re-enables them, so a second upload or a page change cannot start
                // mid-upload.
                _SelectImageButton.Enabled = false;
                _TakePhotoButton.Enabled = false;
                _UploadButton.Enabled = false;
                _BackButton.Enabled = false;
                _NextButton.Enabled = false;

                InAnimation();

                // The resize and file write run on a thread-pool task, off the UI thread; every UI
                // change from inside it goes through RunOnUiThread.
                new Task(async () =>
                {
                    try
                    {
                        string path = _sharedPref.GetString(Resources.GetString(Resource.String.uploaded_image_path), "");

                        //load the image into memory
                        BitmapFactory.Options options = new BitmapFactory.Options();
                        // Bounds-only decode: fills OutWidth and OutHeight without allocating
                        // pixels, so the size check costs no memory.
                        options.InJustDecodeBounds = true;
                        BitmapFactory.DecodeFile(path, options);
                        int bitmapHeight = options.OutHeight;
                        int bitmapWidth = options.OutWidth;

                        // The longer side is capped at 1280 and the other at 720 only when the
                        // longer side exceeds 1280, keeping the orientation; squares take the
                        // landscape branch. Example: a 3000 by 4000 portrait photo gets the target
                        // 720 by 1280, while a 1000 by 800 image keeps its own size as the target.
                        if (bitmapHeight > bitmapWidth)
                        {
                            if (bitmapHeight > 1280)
                            {
                                bitmapHeight = 1280;
                                bitmapWidth = 720;
                            }
                        }
                        else
                        {
                            if (bitmapWidth > 1280)
                            {
                                bitmapHeight = 720;
                                bitmapWidth = 1280;
                            }
                        }

                        // The result only approaches the target because sampling is by whole
                        // numbers: 3000 by 4000 with a 720 wide target samples by 3000 / 720 = 4
                        // and decodes at 750 by 1000, then is turned by _RotateAngle.
                        Bitmap resizedBitmap = LoadAndResizeBitmap(path, bitmapWidth, bitmapHeight);

                        //save the resized bitmap to disk, beside the picked file, which rotation
                        //keeps reading
                        Java.IO.File uploadFile = new Java.IO.File(App._dir, string.Format("Img-{0}.jpg", System.IO.Path.GetRandomFileName()));
                        // Written as a quality 100 JPEG into a new randomly named file, so the
                        // picked or captured original is left unchanged.
                        using (System.IO.FileStream os = new System.IO.FileStream(uploadFile.Path, System.IO.FileMode.Create))
                        {
                            resizedBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, os);
                        }

                        string uploadUrl = AppPathManager.GetServiceUploadImageUrl();
                        // Its return value is not used; the outcome reaches the UI through the
                        // completion handler registered inside it.
                        UploadFileResponse(uploadUrl, uploadFile.Path);
                    }
                    catch (Exception ex)
                    {
                        Log.Debug("UploadPage", ex.Message);
                        // The photo could not be read or resized: the user is told, and the
                        // buttons and overlay come back as after a failed upload.
                        Activity.RunOnUiThread(() =>
                        {
                            _SelectImageButton.Enabled = true;
                            _TakePhotoButton.Enabled = true;
                            _UploadButton.Enabled = true;
                            _BackButton.Enabled = true;
                            Toast.MakeText(Activity, Resources.GetString(Resource.String.upload_error_message), ToastLength.Long).Show();
                            OutAnimation();
                        });
                    }
                }).Start();
            };

            _NextButton = _root.FindViewById<Button>(Resource.Id.next);
            // Next is enabled only after an upload returns a URL.
            _NextButton.Enabled = false;
            _NextButton.Click += (sender, e) =>
            {
                try
                {
                    MainActivity mainActivity = (MainActivity)Activity;
                    mainActivity.EnableOptionsMenu();
                    // Both navigation buttons re-enable the options menu before changing page.
                    mainActivity.SetNextPage(Resource.Id.navigation_selection_page);
                }
                catch (Exception ex)
                {
                    Log.Debug("UploadPage", ex.Message);
                }
            };

            _BackButton = _root.FindViewById<Button>(Resource.Id.back);
            _BackButton.Click += (sender, e) =>
            {
                try
                {
                    MainActivity mainActivity = (MainActivity)Activity;
                    mainActivity.EnableOptionsMenu();
                    mainActivity.SetPreviousPage(Resource.Id.navigation_welcome_first_page);
                }
                catch (Exception ex)
                {
                    Log.Debug("UploadPage", ex.Message);
                }
            };

            CreateTextPlacementSelectionDialog();

            return _root;
        }

        /// <summary>
        /// Handles the gallery pick and the camera capture with one body. resultCode is not
        /// consulted, so whether an image arrived is decided only by whether App._file decodes.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            try
            {
                // The stored path is cleared first, so a cancelled or failed pick leaves Upload
                // with nothing to read instead of an old image; so Upload and rotate are off, and
                // the old preview is gone, until a new image decodes.
                _sharedPref.Edit().PutString(Activity.Resources.GetString(Resource.String.uploaded_image_path), "").Apply();
                _UploadButton.Enabled = false;
                _RotateImageButton.Enabled = false;
                _ImageView.SetImageBitmap(null);

                switch (requestCode)
                {
                    // PickImageId and TakePhotoId are static readonly, not const, so they cannot
                    // be case labels; the when guards compare them instead, and the empty first
                    // section stacks both labels onto one body.
                    case var value when value == PickImageId:
                    case var _ when requestCode == TakePhotoId:

                        if (requestCode == PickImageId)
                        {
                            _ImageView.SetImageBitmap(null);
                            // A gallery result comes as a content URI that
                            // UriHelper.GetPathFromUri turns into a path for App._file. If data is
                            // null, as when the chooser is cancelled, this throws and the empty
                            // catch leaves the cleared state in place.
                            App._file = new Java.IO.File(UriHelper.GetPathFromUri(Activity, data.Data));
                        }

                        // Asks the media scanner to index the file, so a new camera photo becomes
                        // visible to other apps.
                        Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
                        Android.Net.Uri contentUri = Android.Net.Uri.FromFile(App._file);
                        mediaScanIntent.SetData(contentUri);
                        Activity.SendBroadcast(mediaScanIntent);

                        if (App._file != null)
                        {
                            // Full decode only to test that the file holds a readable image; it is
                            // replaced below by a view-sized copy.
                            App.bitmap = BitmapFactory.DecodeFile(App._file.Path);
                            if (App.bitmap != null)
                            {
                                // EXIF orientation maps to quarter turns: 90 degrees to 1, 180 to
                                // 2, 270 to 3. A missing tag defaults to 1, the normal
                                // orientation, and it and the mirrored values fall to 0.
                                Android.Media.Orientation rotation = (Android.Media.Orientation)( new ExifInterface(App._file.Path)).GetAttributeInt(ExifInterface.TagOrientation, 1);
                                switch (rotation)
                                {
                                    case Android.Media.Orientation.Rotate180:
                                        {
                                            _RotateAngle = 2;
                                            break;
                                        }
                                    case Android.Media.Orientation.Rotate90:
                                        {
                                            _RotateAngle = 1;
                                            break;
                                        }
                                    case Android.Media.Orientation.Rotate270:
                                        {
                                            _RotateAngle = 3;
                                            break;
                                        }
                                    default:
                                        {
                                            _RotateAngle = 0;
                                            break;
                                        }
                                }

                                // Decoded against the view's current size, so the preview is
                                // sampled down and turned by the _RotateAngle just set.
                                App.bitmap = LoadAndResizeBitmap(App._file.Path, _ImageView.Width, _ImageView.Height);

                                _ImageView.SetImageBitmap(App.bitmap);

                                _UploadButton.Enabled = true;
                                _RotateImageButton.Enabled = true;
                                // The path is stored only after the decode succeeded; the Upload
                                // handler reads it from here.
                                _sharedPref.Edit().PutString(Resources.GetString(Resource.String.uploaded_image_path), App._file.Path).Apply();
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Starts an asynchronous POST of file to url and returns at once. response is assigned
        /// only inside the completion handler, which runs later, so the URL reaches other code
        /// through the uploaded_image_url preference rather than the return value.
        /// </summary>
        private string UploadFileResponse(string url, string file)
        {
            string response = null;

            try
            {
                WebClient client = NetworkManager.GetWebClientInstance();

                client.UploadFileCompleted += delegate (object s, UploadFileCompletedEventArgs e)
                {
                    try
                    {
                        // A failed upload is toasted here but the handler carries on: reading
                        // e.Result below then throws because the operation failed, which routes
                        // control to the outer catch that clears the URL and restores the buttons.
                        if(e.Error != null)
                        {
                            Activity.RunOnUiThread(() =>
                            {
                                try
                                {
                                    Toast.MakeText(Activity, Resources.GetString(Resource.String.upload_error_message), ToastLength.Long)
                                        .Show();
                                }
                                catch (Exception) { }
                            });
                        }

                        // Set before e.Result is read, so the bar reaches 100 even when the upload
                        // failed.
                        _ProgressBar.Progress = 100;

                        
                        string responseText = Encoding.Default.GetString(e.Result);

                        Regex regex = new Regex("http://[a-zA-z0-9./]*");
                        Match match = regex.Match(responseText);

                        // Concatenating with an empty string gives the matched text, or an empty
                        // string when nothing matched.
                        response = match + "";

                        // Stored before the UI update so the next page can read it; an empty value
                        // is stored when no URL was found.
                        _sharedPref.Edit().PutString(Resources.GetString(Resource.String.uploaded_image_url), response).Apply();

                        Activity.RunOnUiThread(
                            () =>
                            {
                                try
                                {
                                    _SelectImageButton.Enabled = true;
                                    _TakePhotoButton.Enabled = true;
                                    _UploadButton.Enabled = true;
                                    _BackButton.Enabled = true;

                                    _ProgressBar.ClearAnimation();

                                    OutAnimation();

                                    // An empty match counts as a failed upload: the fail message
                                    // is shown and Next stays disabled.
                                    if (response == "upload_successful.html" || response == "")
                                    {
                                        Toast.MakeText(Activity, Resources.GetString(Resource.String.upload_fail_message), ToastLength.Long).Show();
                                    }
                                    else
                                    {
                                        Toast.MakeText(Activity, Resources.GetString(Resource.String.upload_success_message), ToastLength.Long).Show();
                                        // Only this path asks for a text placement and enables
                                        // Next.
                                        ShowTextPlacementSelectionDialog();
                                        _NextButton.Enabled = true;
                                    }
                                }
                                catch (Exception) { }
                            });
                    }
                    catch (Exception ex)
                    {
                        // No URL came from this attempt, so none is left for the next page, and Next
                        // stays off.
                        _sharedPref.Edit().PutString(Resources.GetString(Resource.String.uploaded_image_url), "").Apply();
                        Activity.RunOnUiThread(() =>
                        {
                            try
                            {
                                _SelectImageButton.Enabled = true;
                                _TakePhotoButton.Enabled = true;
                                _UploadButton.Enabled = true;
                                _BackButton.Enabled = true;
                                _NextButton.Enabled = false;

                                // A failed upload was told already, above.
                                if (e.Error == null)
                                    Toast.MakeText(Activity, Resources.GetString(Resource.String.upload_error_message), ToastLength.Long).Show();

                                OutAnimation();
                            }
                            catch (Exception) { }
                        });
                    }
                };

                // Progress events update the bar on the UI thread; the completion handler sets 100
                // at the end.
                client.UploadProgressChanged += (s, e) =>
                {
                    Activity.RunOnUiThread(() =>
                    {
                        _ProgressBar.Progress = e.ProgressPercentage;
                    });
                };

                client.Headers.Add("Content-Type", "binary/octet-stream");
                // Not awaited, so the surrounding catch sees only errors raised while starting;
                // failures of the transfer itself arrive through UploadFileCompleted.
                client.UploadFileTaskAsync(url, "POST", file);
            }
            catch (Exception e)
            {
            }
            
            return response;
        }

        /// <summary>
        /// Posts to the UI thread, so callers on any thread may use it. It fades the overlay in
        /// over 200 ms, hides the rotate button so the image cannot be turned mid-upload, and
        /// resets progress to 0.
        /// </summary>
        private void InAnimation()
        {
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    AlphaAnimation inAnimation = new AlphaAnimation(0f, 1f);
                    inAnimation.Duration = 200;
                    _InAnimation = inAnimation;
                    if (_ProgressBarHolder != null)
                    {
                        _RotateImageButton.Visibility = ViewStates.Gone;
                        _ProgressBarHolder.Animation = _InAnimation;
                        _ProgressBarHolder.Visibility = ViewStates.Visible;
                        _ProgressBar.Visibility = ViewStates.Visible;
                        _ProgressBar.Progress = 0;
                        _TextView.Visibility = ViewStates.Visible;
                    }
                }
                catch (Exception e)
                {
                }
            });
        }

        /// <summary>
        /// Reverse of InAnimation: fades the overlay out over 200 ms, hides the bar and label, and
        /// brings back the rotate button. It runs at startup and when an upload ends.
        /// </summary>
        private void OutAnimation()
        {
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    AlphaAnimation outAnimation = new AlphaAnimation(1f, 0f);
                    outAnimation.Duration = 200;
                    _OutAnimation = outAnimation;
                    if (_ProgressBarHolder != null)
                    {
                        _ProgressBarHolder.Animation = _OutAnimation;
                        _ProgressBarHolder.Visibility = ViewStates.Gone;
                        _ProgressBar.Visibility = ViewStates.Gone;
                        _TextView.Visibility = ViewStates.Gone;
                        _RotateImageButton.Visibility = ViewStates.Visible;
                    }
                }
                catch (Exception e)
                {
                }
            });
        }

        /// <summary>
        /// Sets the shared App._dir from AppPathManager's storage path and creates it, with any
        /// missing parents, when it does not exist yet.
        /// </summary>
        private void CreateDirectoryForPictures()
        {
            App._dir = new Java.IO.File(AppPathManager.GetStoragePath());
            if (!App._dir.Exists())
            {
                App._dir.Mkdirs();
            }
        }

        /// <summary>
        /// Decodes fileName sampled down toward width by height, then turns it by _RotateAngle
        /// quarter turns; both the preview and the upload copy are produced here.
        /// </summary>
        public Bitmap LoadAndResizeBitmap(string fileName, int width, int height)
        {
            // Bounds-only decode, so resizedBitmap is null after it and is reassigned below.
            BitmapFactory.Options options = new BitmapFactory.Options() { InJustDecodeBounds = true };
            Bitmap resizedBitmap = BitmapFactory.DecodeFile(fileName, options);
            int outHeight = options.OutHeight;
            int outWidth = options.OutWidth;
            int inSampleSize = 1;

            // Samples by the whole-number ratio of the shorter side to its target: height for
            // landscape, width for portrait or square. BitmapFactory treats values up to 1 as no
            // sampling and rounds others down to a power of two, so a 4000 by 3000 file with
            // target 1280 by 720 gets 3000 / 720 = 4 and decodes at 1000 by 750.
            if (outHeight > height || outWidth > width)
            {
                inSampleSize = outWidth > outHeight
                    ? outHeight / height
                    : outWidth / width;
            }

            options.InSampleSize = inSampleSize;
            options.InJustDecodeBounds = false;
            resizedBitmap = BitmapFactory.DecodeFile(fileName, options);

            Matrix matrix = new Matrix();
            // Rotation about the origin; CreateBitmap with this matrix offsets the result so the
            // whole turned image fits, and the filter flag smooths it.
            matrix.SetRotate(_RotateAngle * 90);

            // recreate the new Bitmap and set it back
            resizedBitmap = Bitmap.CreateBitmap(resizedBitmap, 0, 0, resizedBitmap.Width, resizedBitmap.Height, matrix, true);
            matrix.Dispose();
            matrix = null;

            return resizedBitmap;
        }

        /// <summary>
        /// State shared by picking, rotation and upload: _file is the current source image, _dir
        /// the folder new files go to, and bitmap the last preview decoded in OnActivityResult.
        /// </summary>
        public static class App
        {
            public static Java.IO.File _file;
            public static Java.IO.File _dir;
            public static Bitmap bitmap;
        }

        /// <summary>
        /// Returns the page to its starting state: sources and Back on, Upload and Next off,
        /// preview cleared, and the stored path emptied.
        /// </summary>
        public void ResetUploadImage()
        {
            _SelectImageButton.Enabled = true;
            _TakePhotoButton.Enabled = true;
            _UploadButton.Enabled = false;
            _BackButton.Enabled = true;
            _NextButton.Enabled = false;

            _ImageView.SetImageBitmap(null);

            _sharedPref.Edit().PutString(Resources.GetString(Resource.String.uploaded_image_path), "").Apply();
        }

        /// <summary>
        /// Builds the placement dialog once; showing it is left to
        /// ShowTextPlacementSelectionDialog.
        /// </summary>
        private void CreateTextPlacementSelectionDialog()
        {
            try
            {
                _sharedPref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

                // The builder and dialog are created once per fragment instance, and kept by it, so
                // a destroyed activity is not held by a later one.
                if (_builder == null)
                {
                    _builder = new AlertDialog.Builder(Activity);
                    _builder.SetTitle(Resources.GetString(Resource.String.text_placement_selection_title));

                    // Index 2 is preselected in the list, and _placement starts as its value, so
                    // closing without a tap keeps it.
                    _placement = Resources.GetStringArray(Resource.Array.text_placement_values)[2];
                    // The list shows the labels array while DialogClickListener gets the values
                    // array, so a tap stores the value at the same index as the tapped label.
                    _builder.SetSingleChoiceItems(Resources.GetStringArray(Resource.Array.text_placements), 2, new DialogClickListener(Resources.GetStringArray(Resource.Array.text_placement_values)));

                    _builder.SetPositiveButton(Resources.GetString(Resource.String.text_placement_selection_close_btn), OkButtonClickEvent);

                    // Each dismissal, including the one after the close button, saves _placement;
                    // an empty placement reopens the dialog, so it cannot be left without one.
                    _builder.SetOnDismissListener(new OnDismissListener(() =>
                    {
                        try
                        {
                            _sharedPref.Edit().PutString(Resources.GetString(Resource.String.text_placement), _placement).Apply();

                            if (_placement.Length == 0)
                            {
                                ShowTextPlacementSelectionDialog();
                            }
                        }
                        catch (Exception e) { }
                    }));

                    _TextPlacementSelectionDialog = _builder.Create();
                }
            }
            catch (Exception ex)
            {
                // Building failed, so no dialog exists and the user is told with a toast instead.
                Activity.RunOnUiThread(() =>
                {
                    Toast.MakeText(Activity, Resources.GetString(Resource.String.unable_to_create_text_placement_dialog), ToastLength.Long).Show();
                });
            }
        }

        /// <summary>
        /// The null-conditional shows nothing when building failed; any exception from Show is
        /// swallowed.
        /// </summary>
        private void ShowTextPlacementSelectionDialog()
        {
            try
            {
                _TextPlacementSelectionDialog?.Show();
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Turns the preview one more quarter turn, rebuilding it from the file at App._file on
        /// each tap rather than from the current preview.
        /// </summary>
        private void RotateImageFunction(object sender, EventArgs e)
        {
            try
            {
                _ImageView.DrawingCacheEnabled = true;
                _ImageView.BuildDrawingCache(true);
                _ImageView.GetDrawingCache(true);

                // The raw file is decoded without EXIF correction; _RotateAngle already includes
                // the EXIF turn, so applying the absolute count gives the right orientation.
                BitmapDrawable bitmapDrawable = new BitmapDrawable(BitmapFactory.DecodeFile(App._file.Path));

                // The drawable is drawn into a same-sized ARGB_8888 bitmap; both it and the canvas
                // are disposed when the block ends.
                using (Bitmap bitmap = Bitmap.CreateBitmap(bitmapDrawable.IntrinsicWidth, bitmapDrawable.IntrinsicHeight, Bitmap.Config.Argb8888))
                using (Canvas canvas = new Canvas(bitmap))
                {
                    bitmapDrawable.SetBounds(0, 0, canvas.Width, canvas.Height);
                    bitmapDrawable.Draw(canvas);

                    // Example: a 4000 by 3000 file in a 1000 by 800 view gives 0.25 and about
                    // 0.267; the smaller, 0.25, makes a 1000 by 750 preview before it is turned.
                    float scaleWidth = (float)_ImageView.Width / bitmap.Width;
                    float scaleHeight = (float)_ImageView.Height / bitmap.Height;

                    Matrix matrix = new Matrix();
                    // Steps the quarter-turn count 0, 1, 2, 3, then back to 0, so each tap turns.
                    if (_RotateAngle > 2)
                        _RotateAngle = 0;
                    else
                        _RotateAngle = _RotateAngle + 1;
                    matrix.PostRotate(_RotateAngle * 90);
                    // The bitmap is scaled to the view's size before rotating, so each rotated
                    // preview is built at view resolution rather than file resolution; by one
                    // factor, the smaller, so its shape stays.
                    matrix.PreScale(Math.Min(scaleWidth, scaleHeight), Math.Min(scaleWidth, scaleHeight));

                    using (Bitmap resizedBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true))
                    {
                        _ImageView.SetImageBitmap(resizedBitmap);
                    }
                }
                _ImageView.DestroyDrawingCache();
                _ImageView.DrawingCacheEnabled = false;
            }
            catch (Exception ex)
            {
                Log.Debug("UploadPage", ex.Message);
            }
        }

        /// <summary>
        /// Single-choice listener of the placement dialog; it copies the value for the tapped row
        /// into the static _placement.
        /// </summary>
        internal class DialogClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
        {
            string[] text_position;

            public DialogClickListener(string[] textPositions)
            {
                text_position = textPositions;
            }

            void IDialogInterfaceOnClickListener.OnClick(IDialogInterface dialog, int which)
            {
                try
                {
                    if (text_position != null)
                    {
                        // An index beyond the array throws and is swallowed, leaving _placement as
                        // it was.
                        _placement = text_position[which];
                    }
                    else
                    {
                        _placement = "";
                    }

                }
                catch (Exception er)
                {
                }
               
            }
        }

        /// <summary>
        /// Adapts a C# Action to the Java dismiss-listener interface, since SetOnDismissListener
        /// needs a Java object.
        /// </summary>
        private sealed class OnDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
        {
            readonly Action action;

            public OnDismissListener(Action action)
            {
                this.action = action;
            }

            public void OnDismiss(IDialogInterface dialog)
            {
                action();
            }
        }

        /// <summary>
        /// Saves the current placement when the close button is pressed; the dismissal that follows
        /// saves it again through the dismiss listener.
        /// </summary>
        private void OkButtonClickEvent(object sender, DialogClickEventArgs e)
        {
            try
            {
                _sharedPref.Edit().PutString(Resources.GetString(Resource.String.text_placement), _placement).Apply();
            }
            catch (Exception ex) { }
        }
    }
}
