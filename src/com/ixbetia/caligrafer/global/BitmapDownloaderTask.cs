/*
 * Downloads a remote image to a file in the personal folder on a background thread, then points an
 * ImageView at that file by URI. As in the cached task, a DownloadedDrawable on the view names the
 * task meant to fill it, and only that task sets the image.
 */
using Android.Widget;
using System;

using Android.Graphics;
using Android.OS;
using Android.Util;
using com.ixbetia.caligrafer.adapters;
using System.Net;
using Java.Lang;
using Android.Views;

using com.ixbetia.caligrafer.@global;

namespace com.ixbetia.caligrafer.@global
{
    public static class ImageViewExtension
    {
        public static BitmapDownloaderTask GetBitmapDownloaderTask(this ImageView imageView)
        {
            if (imageView != null)
            {
                var downloadedDrawable = imageView.Drawable as DownloadedDrawable;
                if (downloadedDrawable != null)
                {
                    return downloadedDrawable.GetBitmapDownloaderTask();
                }
            }
            return null;
        }
    }

    public class BitmapDownloaderTask : AsyncTask<string, Java.Lang.Void, string>
    {
        private readonly WeakReference<ImageView> _imageViewReference;

        public BitmapDownloaderTask(ImageView imageView)
        {
            if (imageView == null)
            {
                throw new ArgumentNullException("imageView");
            }
            _imageViewReference = new WeakReference<ImageView>(imageView);
        }

        public string Url { get; private set; }

        /// <summary>
        /// Only the first parameter is used. The URL checks in DownloadRemoteImage throw before its
        /// try block, so a blank or non-absolute URL raises out of this method instead of returning
        /// null.
        /// </summary>
        protected override string RunInBackground(params string[] @params)
        {
            Url = @params[0];
            return DownloadRemoteImage(Url);
        }

        protected override void OnPostExecute(string localurl)
        {
            if (IsCancelled)
            {
                localurl = null;
            }

            // A null path, from cancellation or a failed download, leaves the view as it is,
            // unlike in the cached task.
            if (_imageViewReference != null && localurl != null)
            {
                ImageView imageView;
                if (!_imageViewReference.TryGetTarget(out imageView))
                {
                    return;
                }
               
                BitmapDownloaderTask bitmapDownloaderTask = imageView.GetBitmapDownloaderTask();
                if (this == bitmapDownloaderTask)
                {
                    imageView.SetImageURI(Android.Net.Uri.Parse(localurl));
                }
            }
        }

        private string DownloadRemoteImage(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                throw new System.ArgumentException(Android.App.Application.Context.GetString(Resource.String.argument_exception_empty));
            }

            Uri uri;
            bool isCreated = Uri.TryCreate(url, UriKind.Absolute, out uri);
            if (!isCreated)
            {
                throw new System.ArgumentException(Android.App.Application.Context.GetString(Resource.String.argument_exception_url));
            }

            try
            {
                string localurl = "";

                using (WebClient webClient = new WebClient())
                {
                    byte[] dataBuffer = webClient.DownloadData(url);
                    // An empty body writes nothing and returns the empty string set above, which
                    // passes the null check in OnPostExecute.
                    if (dataBuffer != null && dataBuffer.Length > 0)
                    {
                        // The file is named by the URL's last segment, so a later download with
                        // the same name replaces the earlier file. A null path from
                        // GetLocalFilePath makes WriteAllBytes throw, and the catch then returns
                        // null.
                        localurl = AppPathManager.GetLocalFilePath(url);
                        System.IO.File.WriteAllBytes(localurl, dataBuffer);
                    }
                }

                return localurl;
            }
            catch (System.Exception e)
            {
                return null;
            }
        }
    }

}
