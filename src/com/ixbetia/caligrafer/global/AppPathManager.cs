/*
 * Builds the file-system paths and server URLs the app reads and writes images through. It uses
 * three folders: a Caligrafer folder under the common application data folder, a Caligrafer folder
 * under the device's public Pictures folder, and the personal folder. A file path is made by
 * taking the last segment of a URL and joining it to one of these. Only GetSharedPath and
 * GetStoragePath create their folder, so they need to run before a file is written to the matching
 * file path. The service URLs are joined from string resources, so their values come from the
 * app's resources.
 */
using System;
using System.IO;
using System.Linq;


using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Util;


using Android.Provider;
using Java.IO;

using Environment = System.Environment;

namespace com.ixbetia.caligrafer.@global
{
    internal class AppPathManager
    {
        /// <summary>
        /// Log tag for caught errors.
        /// </summary>
        public const string ERRORTAG = "Caligrafer";

        public AppPathManager()
        {
        }

        public static String GetSharedPath()
        {
            // This is the same Caligrafer subfolder that GetSharedFilePath joins file names to.
            String lSpHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                          "Caligrafer");
            try
            {
                Java.IO.File lSpHomeFile = new Java.IO.File(lSpHome);
                if (!lSpHomeFile.Exists())
                {
                    // Mkdirs also creates missing parent folders. Its false result is not checked
                    // here, unlike in GetStoragePath.
                    lSpHomeFile.Mkdirs();
                }
            }
            catch (Exception e)
            {
                // A failure to check or create the folder is only logged. The path is returned
                // whether or not the folder exists, so a later write may still fail.
                Log.Debug("AppPathManager", e.Message);
            }
            return lSpHome;
        }

        public static String GetStoragePath()
        {
            String lHome = GetExternalStoragePath();
            try
            {
                Java.IO.File lHomeFile = new Java.IO.File(lHome);
                if (!lHomeFile.Exists())
                {
                    // Unlike GetSharedPath, failures here reach the caller. A false Mkdirs becomes
                    // an exception with a user-facing message, and any other exception is
                    // rethrown.
                    if (!lHomeFile.Mkdirs()) 
                        throw new Exception("A different user is already using this device. Please restart the App.");
                }

            }catch(Exception ex)
            {
                throw;
            }
            return lHome;
        }

        public static String GetExternalStoragePath()
        {
            // Android.OS.Environment is named in full because Environment in this file refers to
            // System.Environment. The result is the Caligrafer folder inside the public Pictures
            // folder, which is the folder GetStoragePath creates.
            return Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures)
                                                      .AbsolutePath, "Caligrafer");
        }

        public static String GetLocalFilePath(String url)
        {
            try
            {
                String localHome = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                String filename = Path.GetFileName(url); // retrieve filename from url 
                return Path.Combine(localHome, filename);
            }
            catch (Exception e)
            {
                // Any exception is logged and null is returned, so callers must handle a null
                // path.
                Log.Debug("AppPathManager", e.Message);
            }
            return null;
        }

        public static String GetSharedFilePath(String url)
        {
            try
            {
                String localHome = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                String filename = Path.GetFileName(url); // retrieve filename from url 
                // The Caligrafer folder is not created here; GetSharedPath does that.
                return Path.Combine(localHome, "Caligrafer", filename);
            }
            catch (Exception e)
            {
                Log.Debug("AppPathManager", e.Message);
            }
            return null;
        }

        public static String GetStorageFilePath(String url)
        {
            try
            {
                String localHome = GetExternalStoragePath();
                String filename = Path.GetFileName(url); // retrieve filename from url 
                // The folder is not created here; GetStoragePath does that.
                return Path.Combine(localHome, filename);
            }
            catch (Exception e)
            {
                Log.Debug("AppPathManager", e.Message);
            }
            return null;
        }

        #region ServiceApi related

        public static string GetServerFilePath(string url)
        {
            // On Android, Path.Combine joins the parts with '/' and adds none when a part already
            // ends with one. A part that starts with '/' makes it drop the parts before it, so
            // these resource values must not begin with one. The file name is taken from the URL
            // as in GetLocalFilePath.
            return Path.Combine(
                                Application.Context.Resources.GetString(Resource.String.uri_base),
                                Application.Context.Resources.GetString(Resource.String.uri_images),
                                Path.GetFileName(url)
                               );
        }

        public static string GetServiceGetImagesUrl()
        {
            // This uses the same joining as GetServerFilePath, with the service path in place of
            // the images folder. The three service URLs differ only in their last resource.
            return Path.Combine(
                                Application.Context.Resources.GetString(Resource.String.uri_base),
                                Application.Context.Resources.GetString(Resource.String.service_path),
                                Application.Context.Resources.GetString(Resource.String.uri_get_images)

                               );
        }

        public static string GetServiceUploadImageUrl()
        {
            return Path.Combine(
                                Application.Context.Resources.GetString(Resource.String.uri_base),
                                Application.Context.Resources.GetString(Resource.String.service_path),
                                Application.Context.Resources.GetString(Resource.String.uri_upload_image)
                               );
        }

        public static string GetServiceGetThemesUrl()
        {
            return Path.Combine(
                                Application.Context.Resources.GetString(Resource.String.uri_base),
                                Application.Context.Resources.GetString(Resource.String.service_path),
                                Application.Context.Resources.GetString(Resource.String.uri_get_themes)
                               );
        }

        public static string GetStaticAdUrl()
        {
            // This uses the static images path and the adv_img_exit resource rather than the
            // service path.
            return Path.Combine(
                                Application.Context.Resources.GetString(Resource.String.uri_base),
                                Application.Context.Resources.GetString(Resource.String.static_images_path),
                                Application.Context.Resources.GetString(Resource.String.adv_img_exit)
                               );
        }
        #endregion
    }
}
