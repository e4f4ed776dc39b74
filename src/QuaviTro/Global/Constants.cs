/**************************************************************************************************
Constants.cs : This class contains the constant values and strings used by the framework.
***************************************************************************************************/

namespace QuaviTro.Global
{
    /// <summary>
    /// This class contains the constant values and strings used by the framework.
    /// </summary>
    internal class Constants
    {
        //used to seperate node-element pairs in XML files
        public const char DELIMITER_EQUAL = '=';

        //used as base64 seperator
        public const char DELIMITER_UNDERSCORE = '_';


        //used to increment Delta file versions in XML files
        public const double VERSION_INC_BY = 1;

        //used for Xml Versioning
        public const double DEFAULT_VER_STARTS_WITH = 1.0;

        //used to Set Max file size
        public const ushort DEFAULT_FILE_SIZE = 5;

        #region Generic XML strings
        //Name of Start Node in XML Files
        public static string ROOT_NODE_NAME=@"<root>";
        //Name of End Node in XML Files
        public static string EOF=@"</root>";
        //Blank string value for XML files
        public static string BLANK = @"";
        //Key to query Current Version value in XML files
        public static string VERSION_NODE=@"<incrementby>";
        #endregion
        
        #region REGEX Strings
        //REGEX Pattern used to check for Version string validation
        public const string REGEX_PATTERN = @"^[0-9]\d{0,9}(\.\d{0,1})?%?$";
        #endregion


        #region MeltaTia Strings
        public static string KEY = "";
        #endregion

        #region GenTools Constants
        // return code constants
        public static int SUCCESS = 1;
        /// <summary>
        /// GTDE returns this for empty input or when BaseCryptoUtil gives null or an empty string.
        /// </summary>
        public static int ERROR_CODE = 2;
        /// <summary>
        /// GTDE returns this whenever an exception was caught, including null input and a missing
        /// end marker on decryption.
        /// </summary>
        public static int EXCEPTION_CODE = 99;
        public static double EXCEL_CELL_DEFAULT_WIDTH = 9.46;
        public static double CELL_DEFAULT_WIDTH = 9.46;
        public static int CELL_ROW_INDEX = 0;
        public static int CELL_COLOUMN_INDEX = 0;
        #endregion

    }
}
