/*
 * Loads a bitmap from a URL on a background thread, keeps decoded bitmaps in an LruCache keyed by
 * the URL string, and shows the result in an ImageView. When the view's drawable is a
 * DownloadedDrawable, it points at the task meant to fill that view. The extension method reads
 * that link, and OnPostExecute writes to the view only when the link still points at itself, so a
 * later task started for the same view wins. The view and progress bar are held through weak
 * references so that a pending download does not keep them alive.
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
    public static class ImageViewCacheExtension
    {
        /// <summary>
        /// Returns null for a null view, for a drawable of any other type, or when any exception is
        /// thrown while reading the link.
        /// </summary>
        public static BitmapCacheTask GetBitmapCacheTask(this ImageView imageView)
        {
            try
            {
                if (imageView != null)
                {
                    var downloadedDrawable = imageView.Drawable as DownloadedDrawable;
                    if (downloadedDrawable != null)
                    {
                        return downloadedDrawable.GetBitmapCacheTask();
                    }
                }
            }
            catch(System.Exception ex)
            {

            }
            return null;
        }
    }

    public class BitmapCacheTask : AsyncTask<string, Java.Lang.Void, Bitmap>
    {
        private LruCache _lruCache;
        private ImageAdapter _adapter;
        private readonly WeakReference<ImageView> _imageViewReference;
        private readonly WeakReference<ProgressBar> _progressBarReference;

        /// <summary>
        /// The cache object is shared with the caller. The ref parameter only copies its current
        /// reference into the field, so a later reassignment of the caller's variable does not
        /// reach this task.
        /// </summary>
        public BitmapCacheTask(ImageAdapter adapter, ImageView imageView, ProgressBar progressBar, 
                               ref LruCache lruCache)
        {
            if (imageView == null)
            {
                throw new ArgumentNullException("imageView");
            }
            _adapter = adapter;
            _lruCache = lruCache;
            
            _imageViewReference = new WeakReference<ImageView>(imageView );
            _progressBarReference = new WeakReference<ProgressBar>(progressBar);
        }

        /// <summary>
        /// With no adapter or progress bar, OnPostExecute only sets the image.
        /// </summary>
        public BitmapCacheTask(ImageView imageView,
                               ref LruCache lruCache)
        {
            if (imageView == null)
            {
                throw new ArgumentNullException("imageView");
            }
            _adapter = null;
            _lruCache = lruCache;
            
            _imageViewReference = new WeakReference<ImageView>(imageView);
            _progressBarReference = null;
        }

        public string Url { get; private set; }

        /// <summary>
        /// Runs on the worker thread. Only the first parameter is used, and it is kept in Url.
        /// </summary>
        protected override Bitmap RunInBackground(params string[] @params)
        {
            Url = @params[0];
            return DownloadRemoteImage(Url);
        }

        protected override void OnPostExecute(Bitmap bitmap)
        { 
            // A cancelled task still clears the view's image and shows the view if it is still
            // that view's current task.
            if(IsCancelled)
            {
                bitmap = null;
            }

            if(_imageViewReference != null)
            {
                ImageView lImageView;
                if (!_imageViewReference.TryGetTarget(out lImageView))
                {
                    return;
                }
                ProgressBar lProgressBar = null;
                if (_progressBarReference != null )
                {
                    // If a progress bar was given but has since been collected, the image is not
                    // set either.
                    if (!_progressBarReference.TryGetTarget(out lProgressBar))
                    {
                        return;
                    }
                }

                BitmapCacheTask bitmapCacheTask = lImageView.GetBitmapCacheTask();
                if (this == bitmapCacheTask)
                {
                    if (lProgressBar != null)
                        lProgressBar.Visibility = ViewStates.Gone;

                    lImageView.Visibility = ViewStates.Visible;
                    lImageView.SetImageBitmap(bitmap);

                    // The adapter is told its data changed so that its views are redrawn after the
                    // image arrives.
                    if (_adapter != null)
                        _adapter.NotifyDataSetChanged();
                }
            }
        }

        private Bitmap DownloadRemoteImage(string url)
        {
            Bitmap lBitmap = null;
            try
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

                // A hit returns the cached bitmap without a request. The key is the exact URL
                // string, so URLs that differ only in case or query make separate entries.
                lBitmap = (Bitmap)_lruCache.Get(url);
                if (lBitmap == null)
                {
                    WebRequest webRequest = WebRequest.Create(uri);
                    // The timeout is in milliseconds, so 600000 is ten minutes.
                    webRequest.Timeout = 600000;
               
                    // The response and its stream are closed once decoded, so no connection stays open.
                    using (WebResponse webResponse = webRequest.GetResponse())
                    using (System.IO.Stream responseStream = webResponse.GetResponseStream())
                    {
                        lBitmap = BitmapFactory.DecodeStream(responseStream);
                    }
                    // If the stream does not decode, DecodeStream gives null and LruCache.Put
                    // rejects a null value, so that case ends in the catch below.
                    _lruCache.Put(url, lBitmap);
                }
                
                return lBitmap;
            }
            catch (System.Exception e)
            {
                // Every failure, including the two argument checks above, ends here as a null
                // bitmap.
                return null;
            }
        }
    }
}
