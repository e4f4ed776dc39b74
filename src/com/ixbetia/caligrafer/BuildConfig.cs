namespace com.ixbetia.caligrafer
{
    public static class BuildConfig
    {
        /// <summary>The package name; the FileProvider authority is it plus ".fileprovider".</summary>
        public const string APPLICATION_ID = "com.ixbetia.caligrafer";
    }
}
