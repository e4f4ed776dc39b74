/*
 * Builds and checks a short-lived token. ST3 joins app name, version, the current UTC time and
 * their combined length with "~", passes that text to GTDE3 and returns the output. The public
 * constructor reads a token back through GTDE4 and splits it into the same four fields. ST2 then
 * accepts it only if the stored length matches the recomputed one and the timestamp is under two
 * days old.
 */
using System;
using System.Globalization;
using QuaviTro.GTCES;

namespace com.ixbetia.caligrafer.@global.stl
{

    public class ST
    {
        public string Now { get; set; }
        public string AppName { get; set; }
        public string AppVersion { get; set; }
        public const string dis = "00000000-0000-0000-0000-000000000000";
        private int Checksum { get; set; }
        private static string SplitChar = "~";

        /// <summary>
        /// Example: "App" (3) plus "1.0" (3) plus a 22-character timestamp gives 28, which ToString
        /// writes as the fourth field.
        /// </summary>
        public int Length
        {
            get { return AppName.Length + AppVersion.Length + Now.Length; }
            set { Length = value; }
        }

        public ST(string token)
        {
                GTDE gtde = new GTDE(dis);
                if (gtde != null)
                {
                    int validate = gtde.GTDE4(token, out string content);
                // Empty pieces are dropped, so an empty field shifts later ones, and fewer than
                // four pieces throws on indexing.
                var items = content.Split(SplitChar.ToCharArray()[0],StringSplitOptions.RemoveEmptyEntries);
                AppName = items[0];
                    AppVersion = items[1];
                    Now = items[2];
                    // The length must parse as a 16-bit integer, or Convert throws.
                    Checksum = Convert.ToInt16(items[3]);
                }
        }

        public override string ToString()
        {
            return
                AppName + SplitChar +
                AppVersion + SplitChar +
                Now + SplitChar +
                Length;
        }

        private ST(string p1, string p2, string p3)
        {
            this.AppName = p1;
            this.AppVersion = p2;
            this.Now = p3;
        }

        public bool ST2()
        {

            bool isValid = false;
            // A mismatch skips the date check entirely.
            bool isChkSumMatched = Length == Checksum ? true : false;
            try
            {
                if (isChkSumMatched)
                {
                    if (Now.Length > 0)
                    {
                        // The format must match ST3's exactly; any other text throws
                        // FormatException, which is rethrown.
                        DateTime dateTime = DateTime.ParseExact(Now, "MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
          
                        var days = DateTime.UtcNow - dateTime;
                        // A result of 1 means two days exceeds the token's age, so only stamps
                        // under 48 hours old pass.
                        if (TimeSpan.Compare(TimeSpan.FromDays(2), days) == 1)
                        {
                            isValid = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return isValid && isChkSumMatched;
        }




        public static string ST3(string p1, string p2)
        {
            try
            {

            string token = "";
            string appName = p1;
            string appversion = p2;
            ST st;
            GTDE gtde;

            // The private constructor is only used here, stamping the token with the current UTC
            // time.
            st = new ST(appName, appversion, DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture));

            gtde = new GTDE(dis);
            if (gtde != null)
            {
                int validate = gtde.GTDE3(st.ToString(), out token);
            }
            return token;
            }
            catch (Exception ex)
            {

                throw;
            }
        }
    }
}
