using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace COM1000AudioStreamer
{
    //this class will be used to get the channel name and rename it
    public class Renamer
    {
        //Added 06/10/2014
        //  to Encrypt text
        //      params:
        //          Plaintext = text to convert
        //        pw = password setting used to derive the key
        //        st = salt setting
        //        iv = setting used as initialization vector
        public static string AESEncrypt(string PlainText)
        {
            //Complete Pre-requisite check
            if (string.IsNullOrEmpty(PlainText))
                return "The Text to be Decryped by AES must not be null...";

            // Failures come back as message strings, not exceptions, so callers cannot tell an
            // error text from real cipher text.
            if (string.IsNullOrEmpty(Properties.Settings.Default.pw))
                return "The Password for AES Decryption must not be null...";
            
            //Convert Strings to Bytes Before Encrypting
            byte[] iv =  Encoding.ASCII.GetBytes(Properties.Settings.Default.iv);   // Initialization vector
            // The ASCII iv bytes must come to exactly 16 for the AES block size, or
            // CreateEncryptor throws.
            byte[] st = Encoding.ASCII.GetBytes(Properties.Settings.Default.st);   // Salt Value
            byte[] clearText = Encoding.UTF8.GetBytes(PlainText);   // Clear Text

            // Set up the encryption objects
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Properties.Settings.Default.pw, st, "SHA1", 1);
            // Key derivation uses one SHA1 iteration and a 16-byte key; it must match AESDecrypt
            // exactly or decryption fails.
            byte[] key = pdb.GetBytes(16);  // Generate 128-bit key
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Mode = CipherMode.CBC; // CBC required for Initialization Vector
            byte[] encryptedData;

            using (ICryptoTransform transform = rDel.CreateEncryptor(key, iv))
            {
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream encStream = new CryptoStream(msEncrypt, transform, CryptoStreamMode.Write))
                    {
                        // Encrypt
                        encStream.Write(clearText, 0, clearText.Length);
                        // Writes the final padded block; without it the last block would be
                        // missing from the output.
                        encStream.FlushFinalBlock();

                        // Get the encrypted array of bytes
                        encryptedData = msEncrypt.ToArray();

                        msEncrypt.Close();
                        encStream.Close();
                    }
                }
            }

            rDel.Clear();

            // Return base-64 string (from binary)
            return Convert.ToBase64String(encryptedData);
        }


        //Added 06/10/2014
        //      to Decrypt text
        //      params:
        //          Cipher = text to convert
        //          pw = password setting used to derive the key
        //          st = salt setting
        //          iv = setting used as initialization vector
        public static string AESDecrypt(string CipherText)
        {
           //Complete Pre-requisite check
            if (string.IsNullOrEmpty(CipherText))
                return "The Text to be Decryped by AES must not be null...";

            // The same message text as in AESEncrypt is returned here.
            if (string.IsNullOrEmpty(Properties.Settings.Default.pw))
                return "The Password for AES Decryption must not be null...";

            //Convert Strings to Bytes Before Decrypting
            byte[] iv =  Encoding.ASCII.GetBytes(Properties.Settings.Default.iv);    // Initialization vector
            byte[] st = Encoding.ASCII.GetBytes(Properties.Settings.Default.st);    // Salt value
            // Throws FormatException for text that is not valid Base64; this runs before the try
            // block, so it is not caught.
            byte[] dataToDecrypt = Convert.FromBase64String(CipherText);   // Encrypted data

            // Set up the encryption objects
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Properties.Settings.Default.pw, st, "SHA1", 1);
            byte[] key = pdb.GetBytes(16);  // Generate 128-bit key
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Mode = CipherMode.CBC; // CBC required for Initialization Vector
            // Padding makes cipher text at least as long as the plain text, so its length is
            // enough for the buffer.
            byte[] decryptedData = new byte[dataToDecrypt.Length];
            // Only the bytes actually read are decoded, which drops the unused tail of the buffer.
            int decryptedCount = 0;

            // Any failure inside, such as a wrong key or bad padding, is turned into an empty
            // string.
            try
            {
                using (ICryptoTransform transform = rDel.CreateDecryptor(key, iv))
                {
                    using (MemoryStream msDecrypt = new MemoryStream(dataToDecrypt))
                    {
                        using (CryptoStream crypto = new CryptoStream(msDecrypt, transform, CryptoStreamMode.Read))
                        {
                            // Decrypt
                            decryptedCount = crypto.Read(decryptedData, 0, decryptedData.Length);

                            msDecrypt.Close();
                            crypto.Close();
                        }
                    }
                }
            }
            catch
            {   
              // this is intended to barf out
              return "";
            }

            rDel.Clear();

            // Return clear text string
            return Encoding.UTF8.GetString(decryptedData, 0, decryptedCount);
        }

    }
}
