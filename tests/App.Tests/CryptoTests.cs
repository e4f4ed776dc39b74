// Tests of the QuaviTro crypto library (GTDE) and the app token (ST) built on it.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using com.ixbetia.caligrafer.@global.stl;
using QuaviTro.GTCES;
using Xunit;

namespace App.Tests
{
    public class CryptoTests
    {
        // QuaviTro.Global.Constants (internal): SUCCESS and ERROR_CODE.
        private const int Success = 1;
        private const int ErrorCode = 2;

        // Every test uses the app's own key.
        private readonly GTDE _gtde = new GTDE(ST.dis);

        [Fact]
        public void StringRoundTrip()
        {
            // The test expects GTDE3 to turn text into cipher text and GTDE4 to turn it back, each
            // returning Success and giving its result through the out argument.
            Assert.Equal(Success, _gtde.GTDE3("Caligrafer~1.0 text", out string cipher));
            Assert.NotEqual("Caligrafer~1.0 text", cipher);
            Assert.Equal(Success, _gtde.GTDE4(cipher, out string plain));
            Assert.Equal("Caligrafer~1.0 text", plain);
            // The end marker in the text itself, and characters past U+00FF, come back whole.
            foreach (string text in new[] { "<root>a</root> tail", "Grüße, 日本" })
            {
                Assert.Equal(Success, _gtde.GTDE3(text, out cipher));
                Assert.Equal(Success, _gtde.GTDE4(cipher, out plain));
                Assert.Equal(text, plain);
            }
        }

        [Fact]
        public void BytesRoundTrip()
        {
            // Encoding.Unicode is UTF-16 little-endian, so this input has an even length, 26 bytes
            // for 13 characters; the next case covers an odd length.
            byte[] input = Encoding.Unicode.GetBytes("bytes to hide");
            Assert.Equal(Success, _gtde.GTDE1(input, out byte[] cipher));
            Assert.Equal(Success, _gtde.GTDE2(cipher, out byte[] plain));
            Assert.Equal(input, plain);
            // An odd length, with zeros at even places.
            Assert.Equal(Success, _gtde.GTDE1(new byte[] { 0, 1, 0 }, out cipher));
            Assert.Equal(Success, _gtde.GTDE2(cipher, out plain));
            Assert.Equal(new byte[] { 0, 1, 0 }, plain);
        }

        [Fact]
        public void FileRoundTrip()
        {
            // Three temporary files, removed in finally even when an assertion fails.
            string source = Path.GetTempFileName();
            string cipher = Path.GetTempFileName();
            string plain = Path.GetTempFileName();
            try
            {
                File.WriteAllText(source, "line one</root>\nline two");
                Assert.Equal(Success, _gtde.GTDE5(source, cipher));
                // The cipher file must not hold the plain first line.
                Assert.DoesNotContain("line one", File.ReadAllText(cipher));
                Assert.Equal(Success, _gtde.GTDE6(cipher, plain));
                Assert.Equal("line one</root>\nline two", File.ReadAllText(plain));
            }
            finally
            {
                File.Delete(source);
                File.Delete(cipher);
                File.Delete(plain);
            }
        }

        [Fact]
        public void EmptyInputGivesErrorCode()
        {
            // Empty input gives ErrorCode rather than an exception; the outputs are discarded.
            Assert.Equal(ErrorCode, _gtde.GTDE3("", out _));
            Assert.Equal(ErrorCode, _gtde.GTDE4("", out _));
            Assert.Equal(ErrorCode, _gtde.GTDE1(new byte[0], out _));
            Assert.Equal(ErrorCode, _gtde.GTDE2(new byte[0], out _));
        }

        [Fact]
        public void FreshTokenIsReadBackAndAccepted()
        {
            ST st = new ST(ST.ST3("Caligrafer", "1.0"));
            Assert.Equal("Caligrafer", st.AppName);
            Assert.Equal("1.0", st.AppVersion);
            Assert.True(st.ST2());
        }

        [Fact]
        public void StaleTokenIsRefused()
        {
            // This format always gives 22 characters: two-digit month, day, hour, minute and
            // second, a four-digit year, the separators and AM or PM, all in the invariant
            // culture.
            string then = DateTime.UtcNow.AddDays(-3).ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
            // The checksum is the sum of the three field lengths, here 10 + 3 + 22 = 35, the same
            // rule the accepted case below uses, so the three-day-old date is what differs.
            Assert.False(new ST(Token(then, "Caligrafer".Length + "1.0".Length + then.Length)).ST2());
        }

        [Fact]
        public void TokenWithWrongChecksumIsRefused()
        {
            string now = DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
            int length = "Caligrafer".Length + "1.0".Length + now.Length;
            // The same fields with the correct sum are accepted first, so the refusal that follows
            // comes only from the sum being one too high.
            Assert.True(new ST(Token(now, length)).ST2());
            Assert.False(new ST(Token(now, length + 1)).ST2());
        }

        private string Token(string date, int checksum)
        {
            // Fields are joined with tildes in the order name, version, date, checksum, then
            // encrypted with GTDE3 like any other text.
            Assert.Equal(Success, _gtde.GTDE3("Caligrafer~1.0~" + date + "~" + checksum, out string token));
            return token;
        }
    }
}
