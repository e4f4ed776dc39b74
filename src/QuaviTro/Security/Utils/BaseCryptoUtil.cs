/**************************************************************************************************
BaseCryptoUtil.cs : This class provides methods for encrytion and decryption using BlowFish
***************************************************************************************************/

using System;
using System.Collections.Generic;
using System.Text;

namespace QuaviTro.Security.Utils
{
    /// <summary>
    ///  This class provides methods for encrytion and decryption using BlowFish
    /// </summary>
    internal class BaseCryptoUtil
    {
        public BaseCryptoUtil()
        {

        }


        /// <summary>
        /// This method encrypts a string using BlowFish
        /// </summary>
        /// <param name="strText">string to be encrypted</param>
        /// <returns>The encrypted value OR Empty string for errors</returns>
        public static string Encrypt(string strText)
        {
            // Uses the static key from the latest GTDE constructor and BLOW_FISH_SIZE. Input
            // longer than 33 bytes overruns the buffer and yields the empty string.
            return Encrypt(strText, BaseSystemConstants.BLOW_FISH_KEY, BaseSystemConstants.BLOW_FISH_SIZE);
        }

        /// <summary>
        /// This method decrypts an encrypted string using BlowFish
        /// </summary>
        /// <param name="strEncrText">string to be decrypted</param>
        /// <returns>The decrypted value OR Empty string for errors</returns>
        public static string Decrypt(string strEncrText)
        {
            return Decrypt(strEncrText, BaseSystemConstants.BLOW_FISH_KEY, BaseSystemConstants.BLOW_FISH_SIZE);
        }

        /// <summary>
        /// This method encrypts a byte[] using BlowFish
        /// </summary>
        /// <param name="arrByteData">byte[] to be encrypted</param>
        /// <returns>The encrypted value OR null for errors</returns>
        public static byte[] Encrypt(byte[] arrByteData)
        {
            return Encrypt(arrByteData, BaseSystemConstants.BLOW_FISH_KEY, BaseSystemConstants.BLOW_FISH_SIZE);
        }

        /// <summary>
        /// This method decrypts a byte[] using BlowFish
        /// </summary>
        /// <param name="arrEncrByteData">byte[] to be decrypted</param>
        /// <returns>The decrypted value OR null for errors</returns>
        public static byte[] Decrypt(byte[] arrEncrByteData)
        {
            return Decrypt(arrEncrByteData, BaseSystemConstants.BLOW_FISH_KEY, BaseSystemConstants.BLOW_FISH_SIZE);
        }

        /// <summary>
        /// This method encrypts a byte[] using BlowFish using the specified key and key size.
        /// </summary>
        /// <param name="arrByteData">byte[] to be encrypted</param>
        /// <param name="BlowFishKey">Differnet encryption key value</param>
        /// <param name="BlowFishSize">Differnet encryption key size</param>
        /// <returns>The encrypted value OR null for errors</returns>
        public static byte[] Encrypt(byte[] arrByteData, string BlowFishKey, int BlowFishSize)
        {
            try
            {
                int i;
                byte[] arrBFKey = Encoding.UTF8.GetBytes(BlowFishKey);
                BlowfishNET.BlowfishECB objBFECB = new BlowfishNET.BlowfishECB(arrBFKey, 0, arrBFKey.Length);
                // Both buffers hold BlowFishSize + 1 bytes and start zero-filled, so input shorter
                // than that is padded with zeros. Longer input throws in the copy loop and returns
                // null.
                byte[] arrInpBuff = new byte[BlowFishSize + 1];
                byte[] arrOutBuff = new byte[BlowFishSize + 1];
                for (i = 0; i < arrByteData.Length; i++)
                {
                    arrInpBuff[i] = arrByteData[i];
                }
                // The whole buffer is processed, so the output length depends only on
                // BlowFishSize, not on the input.
                objBFECB.Encrypt(arrInpBuff, 0, arrOutBuff, 0, BlowFishSize + 1);
                return arrOutBuff;
            }
            catch (Exception e)
            {

            }
            return null;
        }

        /// <summary>
        /// This method decrypts a byte[] using BlowFish using the specified key and key size.
        /// </summary>
        /// <param name="arrEncrByteData">byte[] to be decrypted</param>
        /// <param name="BlowFishKey">Differnet Decryption key value</param>
        /// <param name="BlowFishSize">Differnet Decryption key size</param>
        /// <returns>The decrypted value OR null for errors</returns>
        public static byte[] Decrypt(byte[] arrEncrByteData, string BlowFishKey, int BlowFishSize)
        {
            try
            {
                int i;
                byte[] arrBFKey = Encoding.UTF8.GetBytes(BlowFishKey);
                BlowfishNET.BlowfishECB objBFECB = new BlowfishNET.BlowfishECB(arrBFKey, 0, arrBFKey.Length);
                byte[] arrInpBuff = new byte[BlowFishSize + 1];
                byte[] arrOutBuff = new byte[BlowFishSize + 1];
                for (i = 0; i < arrEncrByteData.Length; i++)
                {
                    arrInpBuff[i] = arrEncrByteData[i];
                }
                objBFECB.Decrypt(arrInpBuff, 0, arrOutBuff, 0, BlowFishSize + 1);
                return arrOutBuff;
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// This method encrypts a string using BlowFish using the specified key and key size.
        /// </summary>
        /// <param name="strText">string to be encrypted</param>
        /// <param name="BlowFishKey">Differnet Encryption key value</param>
        /// <param name="BlowFishSize">Differnet Encryption key size</param>
        /// <returns>The encrypted value OR Empty string for errors</returns>
        public static string Encrypt(string strText, string BlowFishKey, int BlowFishSize)
        {
            try
            {
                int i;
                byte[] arrBFKey = Encoding.UTF8.GetBytes(BlowFishKey);
                BlowfishNET.BlowfishECB objBFECB = new BlowfishNET.BlowfishECB(arrBFKey, 0, arrBFKey.Length);
                byte[] arrInpBuff = new byte[BlowFishSize + 1];
                byte[] arrOutBuff = new byte[BlowFishSize + 1];
                // the text goes in as UTF-8, so no character loses its upper bits
                byte[] arrText = Encoding.UTF8.GetBytes(strText);
                for (i = 0; i < arrText.Length; i++)
                {
                    arrInpBuff[i] = arrText[i];
                }
                // Only the iLength bytes the cipher reports are Base64-encoded.
                int iLength = objBFECB.Encrypt(arrInpBuff, 0, arrOutBuff, 0, BlowFishSize + 1);
                return Convert.ToBase64String(arrOutBuff, 0, iLength);
            }
            catch (Exception e)
            {

            }
            return string.Empty;
        }

        /// <summary>
        /// This method de crypts a string using BlowFish using the specified key and key size.
        /// </summary>
        /// <param name="strEncrText">string to be decrypted</param>
        /// <param name="BlowFishKey">Differnet Decryption key value</param>
        /// <param name="BlowFishSize">Differnet Decryption key size</param>
        /// <returns>The decrypted value OR Empty string for errors</returns>
        public static string Decrypt(string strEncrText, string BlowFishKey, int BlowFishSize)
        {
            try
            {
                int i;
                byte[] arrBFKey = Encoding.UTF8.GetBytes(BlowFishKey);
                BlowfishNET.BlowfishECB objBFECB = new BlowfishNET.BlowfishECB(arrBFKey, 0, arrBFKey.Length);
                // Text that is not valid Base64 throws here and yields the empty string.
                byte[] arrByteData = Convert.FromBase64String(strEncrText);
                byte[] arrInpBuff = new byte[BlowFishSize + 1];
                byte[] arrOutBuff = new byte[BlowFishSize + 1];
                for (i = 0; i < arrByteData.Length; i++)
                {
                    arrInpBuff[i] = arrByteData[i];
                }
                objBFECB.Decrypt(arrInpBuff, 0, arrOutBuff, 0, BlowFishSize + 1);
                List<byte> arrPlainText = new List<byte>();
                // Every zero byte is dropped. This removes the zero padding, but also any NUL
                // character the original text held.
                for (i = 0; i < arrOutBuff.Length; i++)
                {
                    if (arrOutBuff[i] != 0)
                        arrPlainText.Add(arrOutBuff[i]);
                }
                // Encoding.UTF8 replaces invalid sequences instead of throwing, so a wrong key
                // returns garbage text rather than the empty string. A genuinely empty result
                // cannot be told apart from an error.
                return Encoding.UTF8.GetString(arrPlainText.ToArray());
            }
            catch
            {

            }
            return string.Empty;
        }
    }
}
