/**************************************************************************************************
GTDE.cs : This class Handles GT3 Encryption and Decryption
***************************************************************************************************/

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QuaviTro.Global;
using QuaviTro.Security.Utils;

namespace QuaviTro.GTCES
{
    /// <summary>
    /// This class Handles GT3 Encryption and Decryption
    /// </summary>
    public class GTDE
    {
        // the key of this instance
        private string sKey;

        /// <summary>
        ///  This constructor is used to initialize the encryption key
        /// </summary>
        /// <param name="sP1">key</param>
        public GTDE(string sP1)
        {
            // perform the assignment
            BaseSystemConstants.BLOW_FISH_KEY = sP1;
            // This static is read by the one-argument BaseCryptoUtil overloads, so they use the
            // key of the most recently built GTDE. This instance keeps its own copy in sKey, which
            // every GTDE method passes explicitly.
            sKey = sP1;
        }


        /// <summary>
        /// To Encrypt Byte Array
        /// </summary>
        /// <param name="baP1">input string</param>
        /// <param name="baP2">Encrypted output string</param>
        /// <returns>SUCCESS/ERRORCODE/EXCEPTIONCODE</returns>
        public int GTDE1(byte[] baP1, out byte[] baP2)
        {
            // variable declaration
            byte[] baR;
            int iInputTextLength = 0, iBlowFishSize = 0;

            // The out value is set before the try so that it is null on every ERROR_CODE and
            // EXCEPTION_CODE return.
            baP2 = null;
            try
            {
                // Check the lengths
                if (baP1.Length != 0)
                {
                    // perform the assignment: the data goes after its length (4 bytes), so GTDE2
                    // gives back exactly these bytes
                    iInputTextLength = baP1.Length + 4;
                    // Integer division gives 1024 for any length up to 1023, e.g. 10 bytes + 4 =
                    // 14 -> 1024. A length of 2004 gives 1024 * (1 + 1) = 2048. The result is
                    // always larger than the input, and BaseCryptoUtil adds one more byte.
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    byte[] baIn = new byte[iInputTextLength];
                    // BitConverter uses the machine byte order, and GTDE2 reads the prefix back
                    // the same way.
                    BitConverter.GetBytes(baP1.Length).CopyTo(baIn, 0);
                    baP1.CopyTo(baIn, 4);
                    // The cipher output is always the whole buffer of iBlowFishSize + 1 bytes,
                    // e.g. 1025 bytes for a 10-byte input.
                    if ((baR = BaseCryptoUtil.Encrypt(baIn, sKey, iBlowFishSize)) != null)
                    {
                        baP2 = baR;
                    }
                    else
                    {
                        return Constants.ERROR_CODE;
                    }
                }
                else
                {
                    // Empty input gives ERROR_CODE. Null input throws on Length and ends as
                    // EXCEPTION_CODE.
                    return Constants.ERROR_CODE;
                }
                return Constants.SUCCESS;
            }
            catch (Exception e)
            {

            }
            return Constants.EXCEPTION_CODE;
        }
        /// <summary>
        /// To Decrypt Byte array
        /// </summary>
        /// <param name="baP1">input string</param>
        /// <param name="baP2">decrypted output string</param>
        /// <returns>SUCCESS/ERRORCODE/EXCEPTIONCODE</returns>
        public int GTDE2(byte[] baP1, out byte[] baP2)
        {
            // variable declaration
            byte[] baR = null;
            int iInputTextLength = 0, iBlowFishSize = 0;

            baP2 = null;
            try
            {
                // Check the lengths
                if (baP1.Length != 0)
                {
                    // perform the assignment
                    iInputTextLength = baP1.Length;
                    // Sizing from the ciphertext gives a larger buffer than encryption used, e.g.
                    // 1025 -> 1024 * (1 + 1) = 2048. ECB handles each 8-byte block alone, so the
                    // leading blocks still decrypt the same.
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    if ((baR = BaseCryptoUtil.Decrypt(baP1, sKey, iBlowFishSize)) != null)
                    {
                        // the first 4 bytes hold the length of the data (see GTDE1)
                        baP2 = new byte[BitConverter.ToInt32(baR, 0)];
                        // With a wrong key the length prefix is arbitrary. A negative value or one
                        // past the buffer throws and is returned as EXCEPTION_CODE.
                        Array.Copy(baR, 4, baP2, 0, baP2.Length);
                    }
                    else
                    {
                        return Constants.ERROR_CODE;
                    }
                }
                else
                {
                    return Constants.ERROR_CODE;
                }
                return Constants.SUCCESS;
            }
            catch (Exception e)
            {

            }
            return Constants.EXCEPTION_CODE;
        }
        /// <summary>
        /// encrypt a string
        /// </summary>
        /// <param name="sP1">input string</param>
        /// <param name="sP2">Encrypted output string</param>
        /// <returns>SUCCESS/ERRORCODE/EXCEPTIONCODE</returns>
        public int GTDE3(string sP1, out string sP2)
        {
            // variable declaration
            string sR = Constants.BLANK;
            int iInputTextLength = 0, iBlowFishSize = 0;

            sP2 = "";
            try
            {
                // Check the lengths
                if (sP1.Length != 0)
                {
                    // perform the assignment: the end marker is always added, and GTDE4 cuts at
                    // the last one, so a text that holds the marker itself comes back whole
                    sP1 = sP1 + (Constants.EOF);
                    // Counts UTF-8 bytes because that is what BaseCryptoUtil copies into its
                    // buffer. A character count would come out too small for non-ASCII text.
                    iInputTextLength = Encoding.UTF8.GetByteCount(sP1);
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    // BaseCryptoUtil reports failure as an empty string, so an empty result is
                    // treated as an error.
                    if (String.Empty != (sR = BaseCryptoUtil.Encrypt(sP1, sKey, iBlowFishSize)))
                    {
                        sP2 = sR;
                    }
                    else
                    {
                        return Constants.ERROR_CODE;
                    }
                }
                else
                {
                    return Constants.ERROR_CODE;
                }
                return Constants.SUCCESS;
            }
            catch (Exception e)
            {

            }
            return Constants.EXCEPTION_CODE;
        }


        /// <summary>
        /// decrypt a string
        /// </summary>
        /// <param name="sP1">input string</param>
        /// <param name="sP2">decrypted output string</param>
        /// <returns>SUCCESS/ERRORCODE/EXCEPTIONCODE</returns>
        public int GTDE4(string sP1, out string sP2)
        {
            sP2 = "";

            // variable declaration
            string sR = Constants.BLANK;
            string sInputText = Constants.BLANK;
            string sTempText = Constants.BLANK;
            int iInputTextLength = 0, iBlowFishSize = 0, iDelimPos = 0;

            try
            {
                // Check the lengths
                if (sP1.Length != 0)
                {
                    // perform the assignment
                    iInputTextLength = sP1.Length;
                    // Base64 text is about 4/3 the length of the cipher bytes, so this size is
                    // never smaller than the one used to encrypt.
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    if (String.Empty != (sR = BaseCryptoUtil.Decrypt(sP1, sKey, iBlowFishSize)))
                    {
                        // If the marker is absent, e.g. with a wrong key or text not made by
                        // GTDE3, this is -1. Remove then throws, and the result is EXCEPTION_CODE,
                        // not ERROR_CODE.
                        iDelimPos = sR.LastIndexOf(Constants.EOF);
                        sTempText = sR.Remove(iDelimPos);
                    }
                    else
                    {
                        return Constants.ERROR_CODE;
                    }
                }
                else
                {
                    return Constants.ERROR_CODE;
                }
                sP2 = sTempText;
                return Constants.SUCCESS;
            }
            catch (Exception e)
            {

            }
            return Constants.EXCEPTION_CODE;
        }

        /// <summary>
        /// This Method reads a text file and encrypts it.
        /// </summary>
        /// <param name="sP1">source text file name</param>
        /// <param name="sP2">name of the target file where encrypted output will be placed</param>
        /// <returns>SUCCESS/ERRORCODE/EXCEPTIONCODE</returns>
        public int GTDE5(string sP1, string sP2)
        {
            // variable declaration
            string sOutputString;
            int iInputTextLength = 0, iBlowFishSize = 0;
            StreamReader sr;
            StreamWriter sw;
            try
            {
                // perform file operations
                // read from source file
                if ((sr = File.OpenText(sP1)) != null)
                {
                    try
                    {
                        // perform assignments: the end marker is always added (see GTDE3)
                        sOutputString = sr.ReadToEnd().Trim();
                        sOutputString = sOutputString + (Constants.EOF);
                        iInputTextLength = Encoding.UTF8.GetByteCount(sOutputString);
                        iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                        // Encryption finishes and the source closes before the target is opened.
                        // On failure the target is neither created nor changed.
                        if (String.Empty == (sOutputString = BaseCryptoUtil.Encrypt(sOutputString, sKey, iBlowFishSize)))
                        {
                            return Constants.ERROR_CODE;
                        }
                    }
                    finally
                    {
                        // close all the file handles
                        sr.Close();
                    }
                    //write encrypted data to target file
                    if ((sw = new StreamWriter(sP2, false, UnicodeEncoding.UTF8)) != null)
                    {
                        try
                        {
                            sw.Write(sOutputString);
                        }
                        finally
                        {
                            // close all the file handles
                            sw.Close();
                        }
                        return Constants.SUCCESS;
                    }
                    else
                    {
                        return Constants.ERROR_CODE;
                    }
                }
                else
                {
                    return Constants.ERROR_CODE;
                }
            }
            catch (Exception e)
            {

            }
            return Constants.EXCEPTION_CODE;
        }

        /// <summary>
        /// This Method reads encrypted text file and decrypts it.
        /// </summary>
        /// <param name="sP1">encrypted file name</param>
        /// <param name="sP2">name of the target file where decrypted output will be placed</param>
        /// <returns>SUCCESS/ERRORCODE/EXCEPTIONCODE</returns>
        public int GTDE6(string sP1, string sP2)
        {
            // variable declaration
            string sEncStr = "";
            int iInputTextLength = 0, iBlowFishSize = 0;
            int iDelimpos;
            string sDecryptedText;

            StreamReader sr;
            StreamWriter sw;
            try
            {
                // perform file operations
                // read from source file
                if ((sr = File.OpenText(sP1)) == null)
                {
                    return Constants.ERROR_CODE;
                }
                try
                {
                    // perform assignment
                    sEncStr = sr.ReadToEnd().Trim();
                    iInputTextLength = sEncStr.Length;
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    if (String.Empty == (sEncStr = BaseCryptoUtil.Decrypt(sEncStr, sKey, iBlowFishSize)))
                    {
                        return Constants.ERROR_CODE;
                    }
                }
                finally
                {
                    // close all the file handles
                    sr.Close();
                }
                // The target is opened only after decryption succeeded, so earlier failures leave
                // it untouched.
                if ((sw = new StreamWriter(sP2, false, UnicodeEncoding.UTF8)) == null)
                {
                    return Constants.ERROR_CODE;
                }
                try
                {
                    // perform file operations
                    // write the output to target file
                    iDelimpos = sEncStr.LastIndexOf(Constants.EOF);
                    sDecryptedText = sEncStr.Remove(iDelimpos);
                    sw.Write(sDecryptedText);
                }
                catch (Exception e)
                {
                    // The finally block below still closes the writer after this return.
                    return Constants.EXCEPTION_CODE;
                }
                finally
                {
                    // close all file handles
                    sw.Close();
                }
                return Constants.SUCCESS;
            }
            catch (Exception e)
            {

            }
            return Constants.EXCEPTION_CODE;
        }
    }
}
