using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Ads;
using Android.Util;

using com.ixbetia.caligrafer.global;

namespace com.ixbetia.caligrafer.adapters
{
    public class ImageAdapter : BaseAdapter<string>
    {
        Context _context;
        List<string> _imageUrls = new List<string>();
        LruCache _LruCache = new LruCache(32 /* Number of Entries allowed in the cache */);

        public override string this[int position]
        {
            get
            {                
                // Returns the URL only once its bitmap is cached; otherwise null, even for a valid
                // position.
                if (_LruCache.Get(_imageUrls[position]) != null)
                {
                    return _imageUrls[position];
                }
                return null;
            }
        }

        public override int Count
        {
            get
            {
                return _imageUrls.Count;
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        // Ad slots and image slots have their own layouts, so a row is only recycled as its own kind.
        public override int ViewTypeCount
        {
            get
            {
                return 2;
            }
        }

        public override int GetItemViewType(int position)
        {
            return _imageUrls[position].Equals("CustomAd", StringComparison.CurrentCultureIgnoreCase) ? 1 : 0;
        }
        // Get a View that displays the data at the specified position in the data set.
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            // An entry equal to this marker string, in any case, is a slot for a banner ad instead
            // of an image; GetImagesFragment inserts it.
            if (_imageUrls[position].Equals("CustomAd", StringComparison.CurrentCultureIgnoreCase))
            {
                // add admob
                if (view == null)
                {
                    try
                    {
                        // inflate the GridView item layout
                        view = LayoutInflater.From(_context).Inflate(Resource.Layout.list_item_admob, parent, false);
                        var adView = view.FindViewById<AdView>(Resource.Id.adView);
                        var request = new AdRequest.Builder().Build();
                        adView.LoadAd(request);
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                }
                return view;
            }

            if (view == null)
            {
                // inflate the GridView item layout
                view = LayoutInflater.From(_context).Inflate(Resource.Layout.image_adapter, parent, false);
            }
            if (_imageUrls.Count > 0)
            {
                if (!string.IsNullOrEmpty(_imageUrls[position]))
                {
                    var path = AppPathManager.GetLocalFilePath(_imageUrls[position]);
                    var progressBar = view.FindViewById<ProgressBar>(Resource.Id.adaptProgress);
                    var pathText = view.FindViewById<TextView>(Resource.Id.adaptText);
                    if (pathText != null)
                    {
                        pathText.SetText(path, TextView.BufferType.Normal);
                    }
                    var queryImage = view.FindViewById<ImageView>(Resource.Id.adaptImage);
                    if (queryImage != null)
                    {
                        var bmap = (Bitmap)_LruCache.Get(_imageUrls[position]);
                        if (bmap != null)
                        {
                            progressBar.Visibility = ViewStates.Gone;
                            queryImage.SetImageBitmap(bmap);
                            queryImage.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            // On a cache miss a BitmapCacheTask fills the cache, and the
                            // DownloadedDrawable holding the task marks which download this
                            // ImageView is waiting for.
                            var task = new BitmapCacheTask(this, queryImage, progressBar, ref _LruCache);
                            queryImage.SetImageDrawable(new DownloadedDrawable(task, Color.Transparent));
                            task.Execute(_imageUrls[position]);
                            // 300 pixel minimum height keeps the cell visible while its bitmap is
                            // still loading.
                            queryImage.SetMinimumHeight(300);
                            queryImage.Visibility = ViewStates.Visible;
                            progressBar.Visibility = ViewStates.Visible;
                        }
                    }
                }
            }
            return view;
        }
        
        public void AddImages(Context context, List<string> uris)
        {
            _context = context;
            // Every earlier cached bitmap is evicted before the new list is loaded.
            if (_LruCache != null || uris.Count == 0)
            {
                _LruCache.EvictAll();
            }
            // Capacity is resized to one entry per URL, e.g. 20 URLs allow 20 cached bitmaps, and
            // at least one, as the cache takes no size of 0; the caller must still call
            // NotifyDataSetChanged.
            _LruCache.Resize(Math.Max(uris.Count, 1));
            _imageUrls.Clear();
            _imageUrls.AddRange(uris);
        }
        public void ClearImages()
        {
            _imageUrls.Clear();
            _LruCache.EvictAll();
            NotifyDataSetChanged();
        }

        public Bitmap GetBitmap(string url)
        {
            return (Bitmap)_LruCache.Get(url);
        }    
    }
}
