/**************************************************************************************************
BaseSystemConstants.cs : This class holds all common constant values used by the framework
***************************************************************************************************/


namespace QuaviTro.Security.Utils
{
    /// <summary>
    ///  This class holds all common constant values used by the framework
    /// </summary>
    class BaseSystemConstants
    {
        //key used by encryption libary BlowFish
        public static string BLOW_FISH_KEY="";

        

        /// <summary>
        /// PATH_SEP and BACK_SLASH both hold one backslash, and ESC_BACK_SLASH holds two, the
        /// escaped form of it.
        /// </summary>
        public const string SPACE = " ";
        public const string IDIND = "#";
        public const string PIPE_SEP = "|";
        public const string PATH_SEP = "\\";
        public const string FORWARD_SLASH = "/";
        public const string BACK_SLASH = "\\";
        public const string ESC_BACK_SLASH = "\\\\";
        public const string HTML_NEWLINE = "<BR>";
        public const string RTF_NEWLINE = "\r\n";
        /// <summary>
        /// Holds the four characters backslash, r, backslash, n as plain text, the escaped spelling
        /// of RTF_NEWLINE and not a real line break.
        /// </summary>
        public const string ESC_RTF_NEWLINE = "\\r\\n";
        public const string UNDERSCORE = "_";
        public const string COMMA = ",";
        public const string DOT = ".";
        public const string PERCENTAGE = "%";
        public const string _IND = "_ind";
        public const string OPERATER_EQUAL = "=";

        /// <summary>
        /// Padding sizes fall from big to small: 5, 3, 2.
        /// </summary>
        public const int CELL_PADDING_BIG = 5;
        public const int CELL_PADDING_MEDIUM = 3;
        public const int CELL_PADDING_SMALL = 2;
        public const int ADMIN_USER_NUM = 1;

        //Generic formatting related
        public const int BLOW_FISH_SIZE = 32;
        /// <summary>
        /// Same value as the 1024 that GTDE uses as its smallest block size, for inputs under 100
        /// bytes.
        /// </summary>
        public const int BLOW_FISH_LIC_SIZE = 1024; 

        public const int MAX_EXPORT_TEXT_FIELDCOUNT = 25;
        public const int MAX_EXPORT_BLOB_FIELDCOUNT = 1;
        /// <summary>
        /// Kept equal by hand to the two counts above (25 text plus 1 blob gives 26), so change it
        /// with them.
        /// </summary>
        public const int MAX_EXPORT_TOTAL_FIELDCOUNT = 26;

        /// <summary>
        /// Equal width and height give a square default of 120 by 120.
        /// </summary>
        public const int THUMBNAIL_DEFAULT_WIDTH = 120;
        public const int THUMBNAIL_DEFAULT_HEIGHT = 120;
        public const int FORM_DESGIN_SCREEN_RES_WIDTH = 1024;
        public const int FORM_DESGIN_SCREEN_RES_HEIGHT = 768;


    }
}
