/*
 * Shows a solid placeholder colour while remembering which background task it belongs to, either a
 * BitmapDownloaderTask or a BitmapCacheTask depending on the constructor used. The task is held
 * only weakly, so the drawable never keeps a finished or abandoned task alive.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using System;

namespace com.ixbetia.caligrafer.@global
{
    /// <summary>
    /// This class is to facilitate concurrency handling of this task.
    /// </summary>
    public class DownloadedDrawable : ColorDrawable
    {
        /// <summary>
        /// Exactly one of the two references is set per instance; the other stays null.
        /// </summary>
        private readonly WeakReference<BitmapDownloaderTask> _bitmapDownloaderTaskReference;

        private readonly WeakReference<BitmapCacheTask> _bitmapCacheTaskReference;

        public DownloadedDrawable(BitmapDownloaderTask bitmapDownloaderTask, Color loadingBackgroundColor) 
            : base(loadingBackgroundColor)
        {
            _bitmapDownloaderTaskReference = new WeakReference<BitmapDownloaderTask>(bitmapDownloaderTask);
        }

        public DownloadedDrawable(BitmapCacheTask bitmapCacheTask, Color loadingBackgroundColor) 
            : base(loadingBackgroundColor)
        {
            _bitmapCacheTaskReference = new WeakReference<BitmapCacheTask>(bitmapCacheTask);
        }

        /// <summary>
        /// Returns null when this instance was built for a cache task, or once the downloader task
        /// has been collected.
        /// </summary>
        public BitmapDownloaderTask GetBitmapDownloaderTask()
        {
            BitmapDownloaderTask task = null;
            _bitmapDownloaderTaskReference?.TryGetTarget(out task);
            return task;
        }

        public BitmapCacheTask GetBitmapCacheTask()
        {
            BitmapCacheTask task = null;
            _bitmapCacheTaskReference?.TryGetTarget(out task);
            return task;
        }
    }
}
