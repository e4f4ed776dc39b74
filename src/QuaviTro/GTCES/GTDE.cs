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
        /// <summary>
        ///  This constructor is used to initialize the encryption key
        /// </summary>
        /// <param name="sP1">key</param>
        public GTDE(string sP1)
        {
            // perform the assignment
            BaseSystemConstants.BLOW_FISH_KEY = sP1;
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

            baP2 = null;
            try
            {
                // Check the lengths
                if (baP1.Length != 0)
                {
                    // perform the assignment
                    iInputTextLength = baP1.Length;
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    if ((baR = BaseCryptoUtil.Encrypt(baP1, BaseSystemConstants.BLOW_FISH_KEY, iBlowFishSize)) != null)
                    {
                        baP2 = baR;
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
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    if ((baR = BaseCryptoUtil.Decrypt(baP1, BaseSystemConstants.BLOW_FISH_KEY, iBlowFishSize)) != null)
                    {
                        for (int i = 0; i < baR.Length; i += 2)
                        {
                            if (baR[i] == 0)
                            {
                                Array.Resize(ref baR, i);
                                baP2 = baR;
                                break;
                            }
                        }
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
                    // perform the assignment
                    if (!sP1.Contains(Constants.EOF))
                    {
                        sP1 = sP1 + (Constants.EOF);
                    }
                    iInputTextLength = sP1.Length;
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    if (String.Empty != (sR = BaseCryptoUtil.Encrypt(sP1, BaseSystemConstants.BLOW_FISH_KEY, iBlowFishSize)))
                    {
                        sP2 = sR;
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
                    iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                    if (String.Empty != (sR = BaseCryptoUtil.Decrypt(sP1, BaseSystemConstants.BLOW_FISH_KEY, iBlowFishSize)))
                    {
                        iDelimPos = sR.IndexOf(Constants.EOF);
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
                        // perform assignments
                        sOutputString = sr.ReadToEnd().Trim();
                        if (!sOutputString.Contains(Constants.EOF))
                        {
                            sOutputString = sOutputString + (Constants.EOF);
                        }
                        iInputTextLength = sOutputString.Length;
                        iBlowFishSize = (iInputTextLength < 100) ? 1024 : 1024 * ((iInputTextLength / 1024) + 1);
                        if (String.Empty == (sOutputString = BaseCryptoUtil.Encrypt(sOutputString, BaseSystemConstants.BLOW_FISH_KEY, iBlowFishSize)))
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
                    if (String.Empty == (sEncStr = BaseCryptoUtil.Decrypt(sEncStr, BaseSystemConstants.BLOW_FISH_KEY, iBlowFishSize)))
                    {
                        return Constants.ERROR_CODE;
                    }
                }
                finally
                {
                    // close all the file handles
                    sr.Close();
                }
                if ((sw = new StreamWriter(sP2, false, UnicodeEncoding.UTF8)) == null)
                {
                    return Constants.ERROR_CODE;
                }
                try
                {
                    // perform file operations
                    // write the output to target file
                    iDelimpos = sEncStr.IndexOf(Constants.EOF);
                    sDecryptedText = sEncStr.Remove(iDelimpos);
                    sw.Write(sDecryptedText);
                }
                catch (Exception e)
                {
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
