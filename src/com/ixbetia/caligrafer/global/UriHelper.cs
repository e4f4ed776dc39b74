using Android.App;
using Android.Database;
using Android.Provider;

namespace com.ixbetia.caligrafer.@global
{
    public static class UriHelper
    {
        /// <summary>
        /// The file path behind a content URI, read from the MediaStore data column.
        /// </summary>
        public static string GetPathFromUri(Activity activity, Android.Net.Uri uri)
        {
            string[] projection = { MediaStore.Images.Media.InterfaceConsts.Data };
            using (ICursor cursor = activity.ContentResolver.Query(uri, projection, null, null, null))
            {
                int column = cursor.GetColumnIndexOrThrow(projection[0]);
                cursor.MoveToFirst();
                return cursor.GetString(column);
            }
        }
    }
}
