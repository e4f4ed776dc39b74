/*
 * Drives the share, save and photo upload pages through AppSession and checks log lines, screen
 * text, stored preferences and files on disk. Jpeg writes test photos with SkiaSharp, white with a
 * red top-left quarter and an EXIF segment set in, and Preview reads the shown preview back as a
 * Skia bitmap, so a test can tell where the red ended up after a turn. Failures come from stopping
 * the service, deleting a picked file, or answering on the same address with an HttpListener,
 * which can only bind once StopService has freed the port.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Preferences;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Widget;
using com.ixbetia.caligrafer;
using com.ixbetia.caligrafer.fragments;
using SkiaSharp;
using Xunit;

namespace App.Tests
{
    /// <summary>Share, save and the user's own photo, with the service stand-in.</summary>
    public class ShareSaveUploadTests
    {
        /// <summary>A JPEG, white with a red top-left quarter, with an EXIF orientation tag.</summary>
        static string Jpeg(int width, int height, int orientation = 1)
        {
            using var bitmap = new SKBitmap(width, height);
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);
                // The red rectangle covers width/2 by height/2 from the origin, so for 40x20 it is
                // the 20x10 top-left quarter.
                canvas.DrawRect(0, 0, width / 2, height / 2, new SKPaint { Color = SKColors.Red });
            }
            byte[] jpeg = bitmap.Encode(SKEncodedImageFormat.Jpeg, 95).ToArray();
            byte[] exif = { 0xFF, 0xE1, 0, 34, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0, (byte)'M', (byte)'M', 0, 42, 0, 0, 0, 8,
                            0, 1, 0x01, 0x12, 0, 3, 0, 0, 0, 1, 0, (byte)orientation, 0, 0, 0, 0, 0, 0 };
            string path = Path.Combine(Path.GetTempPath(), "photo-" + Guid.NewGuid().ToString("N") + ".jpg");
            // The segment goes in after the first two bytes, the JPEG start-of-image marker, ahead
            // of the rest of Skia's output.
            File.WriteAllBytes(path, jpeg.Take(2).Concat(exif).Concat(jpeg.Skip(2)).ToArray());
            return path;
        }

        /// <summary>The upload page's preview, as the user sees it.</summary>
        static SKBitmap Preview()
        {
            var view = Android.Runtime.Phone.Top.ContentView.FindViewById<ImageView>(Resource.Id.imageview);
            var stream = new MemoryStream();
            ((BitmapDrawable)view.Drawable).Bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
            return SKBitmap.Decode(stream.ToArray());
        }

        static AppSession AtUploadPage()
        {
            var app = AppSession.AtThemePage();
            // From the theme page, button_skip leads straight to page 5, the upload page.
            app.Run("tap button_skip");
            app.WaitFor("page: 5");
            return app;
        }

        [Fact]
        public void Share_DownloadsAndOpensChooser_BackAsksForNewDesign()
        {
            using var app = AppSession.AtImagesPage();
            app.Run("item list_view 0");
            app.WaitFor("page: 4");
            Assert.Contains("imgThemes image 360x360", app.Phone.Screen());
            app.Run("tap btnShare");
            string request = app.WaitFor("request: android.intent.action.CHOOSER");
            Assert.Contains("INTENT=android.intent.action.SEND image/jpeg STREAM=content://com.ixbetia.caligrafer.fileprovider/", request);
            // The URI is the text after STREAM= up to the next space.
            string uri = request.Split("STREAM=")[1].Split(' ')[0];
            Assert.True(File.Exists(FileProvider.GetFile(Android.Net.Uri.Parse(uri))));
            app.Run("back");
            app.WaitFor("dialog: Shared! | Make a new design?");
            // Cancel keeps the page; a second share and back brings the same dialog, and OK then
            // returns to page 0, where the grid first goes and then comes back with three rows.
            app.Run("cancel", "tap btnShare", "back");
            app.WaitFor("dialog: Shared!");
            app.Run("ok");
            app.WaitFor("page: 0");
            app.WaitForScreen("selectAllThemeGridViewView", shown: false);
            app.WaitForScreen("selectAllThemeGridViewView 3 rows");
        }

        [Fact]
        public void Share_FailedDownload_ErrorToastAndButtonsBack()
        {
            using var app = AppSession.AtImagesPage();
            app.Run("item list_view 0");
            // The service stops after the image is opened, so only the download for sharing fails.
            AppSession.StopService();
            app.Run("tap btnShare");
            app.WaitFor("toast: " + AppSession.Text(Resource.String.share_error_message));
            // After the error the share button is on again.
            Assert.DoesNotContain("disabled", app.WaitForScreen("btnShare"));
        }

        [Fact]
        public void Save_StoresWithoutThumb_FromCacheOnceDownloaded_BackGoesToThemes()
        {
            using var app = AppSession.AtImagesPage();
            app.Run("item list_view 2", "tap btnSave");
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Pictures", "Caligrafer");
            app.WaitFor("broadcast: android.intent.action.MEDIA_SCANNER_SCAN_FILE file:///");
            app.WaitFor("toast: Image saved in " + folder);
            app.WaitFor("intent: android.intent.action.VIEW image/jpeg content://");
            // The saved name is the stored image's file name without _thumb, so x_thumb.jpg is
            // saved as x.jpg in the Caligrafer pictures folder.
            string saved = Path.Combine(folder, Path.GetFileName(AppSession.Pref(Resource.String.DestinationImagePath)).Replace("_thumb", ""));
            Assert.True(File.Exists(saved));
            File.Delete(saved);
            // The file is deleted and the service stopped, so a second save that brings the file
            // back cannot have downloaded it.
            AppSession.StopService();
            app.Run("tap btnSave");
            app.WaitFor("toast: Image saved in");
            Assert.True(File.Exists(saved));
            app.Run("tap btnBack");
            app.WaitFor("page: 0");
        }

        [Fact]
        public void OwnPhoto_PickRotateUpload_ThenImagesAreDrawnOnIt()
        {
            using var app = AtUploadPage();
            app.Run("tap selectimage");
            app.WaitFor("request: android.intent.action.CHOOSER INTENT=android.intent.action.GET_CONTENT");
            app.Run("pick " + Jpeg(400, 200));
            Assert.Contains("imageview image 400x200", app.Phone.Screen());
            app.Run("tap rotate");
            // One turn gives a portrait preview: the turned 200x400 photo at 2.7 times, 540x1080.
            Assert.Contains("imageview image 540x1080", app.Phone.Screen());
            app.Run("tap upload");
            app.WaitFor("toast: " + AppSession.Text(Resource.String.upload_success_message));
            app.WaitFor("dialog: Where should the text go on the photo?");
            // The uploaded address is stored under translation_id.
            Assert.StartsWith("http://127.0.0.1/uploads/", AppSession.Pref(Resource.String.translation_id));
            app.Run("choose 3", "ok");
            // Turning on after the upload turns the picked photo, not the uploaded copy: red goes bottom right.
            app.Run("tap rotate");
            using (var preview = Preview())
                Assert.True(preview.GetPixel(preview.Width - 2, preview.Height - 2).Green < 80);
            app.Run("tap next");
            // Choice 3 in the placement dialog is stored as bottom.
            Assert.Equal("bottom", AppSession.Pref(Resource.String.text_placement));
            app.WaitFor("page: 0");
            app.Run("item selectAllThemeGridViewView 0", "type edittextUserSeed On photo", "tap buttonShuffle", "back");
            // The images are then drawn at 360x720, the 1:2 shape of the turned photo rather than
            // the square 360x360 of plain images.
            app.WaitForScreen("[0] adaptImage image 360x720");
        }

        [Fact]
        public void OwnPhoto_CameraPhotoTurnedUprightByExifOrientation()
        {
            using var app = AtUploadPage();
            // EXIF orientation 1 is upright, 3 a half turn, 6 a quarter turn clockwise and 8 a
            // quarter turn counter-clockwise, so the red top-left quarter of the 40x20 photo ends
            // at top left, bottom right, top right and bottom left.
            foreach (var (orientation, redRight, redBottom) in new[] { (1, false, false), (3, true, true), (6, true, false), (8, false, true) })
            {
                app.Run("tap takephoto");
                app.WaitFor("request: android.media.action.IMAGE_CAPTURE output=content://com.ixbetia.caligrafer.fileprovider/");
                app.Run("pick " + Jpeg(40, 20, orientation));
                using var preview = Preview();
                // Orientations 5 to 8 swap width and height, so 6 and 8 give a preview 20 pixels
                // wide.
                Assert.Equal(orientation < 5 ? 40 : 20, preview.Width);
                var corner = preview.GetPixel(redRight ? preview.Width - 2 : 1, redBottom ? preview.Height - 2 : 1);
                Assert.True(corner.Red > 200 && corner.Green < 80, "orientation " + orientation + ": " + corner);
            }
        }

        [Fact]
        public void Upload_Failing_ErrorToastOnceAndButtonsBack_NextStaysOff()
        {
            using var app = AtUploadPage();
            string error = "toast: " + AppSession.Text(Resource.String.upload_error_message);
            string photo = Jpeg(300, 200);
            // A cancelled second pick leaves nothing to upload.
            app.Run("tap selectimage", "pick " + photo, "tap selectimage", "back");
            Assert.Contains("upload \"Upload\" disabled", app.Phone.Screen());
            // The picked photo is gone before the upload.
            app.Run("tap selectimage", "pick " + photo);
            File.Delete(photo);
            app.Run("tap upload");
            app.WaitFor(error);
            // A newline right after the button text means no disabled mark follows, so both
            // buttons are on again after the error.
            Assert.Contains("upload \"Upload\"\n", app.WaitForScreen("selectimage \"Select image\"\n"));
            // The service is stopped: an earlier upload's address is not left for the next page.
            app.Run("tap selectimage", "pick " + Jpeg(300, 200));
            // An earlier upload's address is planted in preferences before this upload fails.
            PreferenceManager.GetDefaultSharedPreferences(null).Edit().PutString(AppSession.Text(Resource.String.uploaded_image_url), "http://127.0.0.1/uploads/earlier.jpg").Apply();
            AppSession.StopService();
            app.Run("tap upload");
            app.WaitFor(error);
            string screen = app.WaitForScreen("selectimage \"Select image\"\n");
            Assert.Contains("upload \"Upload\"\n", screen);
            Assert.Contains("next \"Next\" disabled", screen);
            // Exactly two error toasts for two failed uploads, so none is shown twice.
            Assert.Equal(2, app.Lines.Count(l => l == error));
            // translation_id ends as an empty string rather than holding the planted address.
            Assert.Equal("", AppSession.Pref(Resource.String.translation_id));
        }

        [Fact]
        public void Upload_ReplyWithoutUrl_CountsAsFailure()
        {
            using var app = AtUploadPage();
            app.Run("tap selectimage", "pick " + Jpeg(300, 200));
            // The service must stop first so the listener can bind the same address and port.
            AppSession.StopService();
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:80/");
            listener.Start();
            using var held = new ManualResetEventSlim();
            var reply = Task.Run(() =>
            {
                // The listener takes the upload, reads its whole body, then holds the reply until
                // the test sets held.
                var context = listener.GetContext();
                context.Request.InputStream.CopyTo(Stream.Null);
                held.Wait();
                // The reply is a page name without any URL, which the app must treat as a failed
                // upload.
                byte[] body = Encoding.UTF8.GetBytes("upload_successful.html");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            app.Run("tap upload");
            // The progress overlay shows while the upload runs, and goes when it ends.
            app.WaitForScreen("progressBarHolder");
            // Releasing the reply only after the overlay is seen proves it shows while the upload
            // runs.
            held.Set();
            app.WaitFor("toast: " + AppSession.Text(Resource.String.upload_fail_message));
            // Waiting for the reply task makes sure the response went out before the final screen
            // checks.
            reply.Wait();
            Assert.Contains("next \"Next\" disabled", app.Phone.Screen());
            Assert.DoesNotContain("progressBarHolder", app.Phone.Screen());
            Assert.DoesNotContain("dialog:", app.Phone.Screen());
        }

        [Fact]
        public void LoadAndResizeBitmap_SamplesByTheShorterSide_LandscapeAndPortrait()
        {
            var fragment = new UploadImageFragment();
            // Going by the shorter side, 1500 against the requested 720 halves once to 750, since
            // another halving would give 375, under 720; both sides halve, to 1500x750.
            var landscape = fragment.LoadAndResizeBitmap(Jpeg(3000, 1500), 1280, 720);
            Assert.Equal((1500, 750), (landscape.Width, landscape.Height));
            var portrait = fragment.LoadAndResizeBitmap(Jpeg(1500, 3000), 720, 1280);
            Assert.Equal((750, 1500), (portrait.Width, portrait.Height));
            // The shorter side, 100, is already under 720, so the photo comes back at full size.
            var wideOnly = fragment.LoadAndResizeBitmap(Jpeg(2000, 100), 1280, 720);
            Assert.Equal((2000, 100), (wideOnly.Width, wideOnly.Height));
        }
    }
}
