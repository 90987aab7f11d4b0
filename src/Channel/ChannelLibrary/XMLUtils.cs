/*
 * Encrypts and decrypts strings with Rijndael and writes channel or tag lists to disk as encrypted
 * XML. Both cipher methods rebuild the same key from a fixed password through Rfc2898DeriveBytes
 * (PBKDF2), using a fixed salt and iteration count, and both use a fixed IV. Output from
 * EncryptString therefore decrypts with DecryptString in any later run. The WriteXMLFile overloads
 * build the whole document from each item's ToXmlString, encrypt it and overwrite the target file.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace ChannelLibrary
{
    public class XMLUtils
    {
        public static byte[] EncryptString(string dataToEncrypt)
        {
            try
            {
                RijndaelManaged rijndael = new RijndaelManaged();
                rijndael.KeySize = 128;
                byte[] IV = new byte[16];

                byte[] Salt = new byte[11];

                Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes("ENCRYPTION_PASSWORD_PLACEHOLDER", Salt, 13);
                // Password, salt, iteration count and key length must match DecryptString exactly,
                // or files written earlier will no longer decrypt.
                byte[] key = deriveBytes.GetBytes(24);

                byte[] PlainMessage = System.Text.Encoding.UTF8.GetBytes(dataToEncrypt);

                // RijndaelManaged defaults to CBC mode with PKCS7 padding, so output is a whole
                // number of 16-byte blocks; 20 UTF-8 bytes in give 32 bytes out.
                ICryptoTransform tf = rijndael.CreateEncryptor(key, IV);
                return tf.TransformFinalBlock(PlainMessage, 0, PlainMessage.GetLength(0));

            }
            catch (Exception e)
            {
                throw new Exception("Error while encrypting data.\n" + e.Message);
            }


        }
        public static string DecryptString(byte[] dataToDecrypt)
        {
            try
            {
                RijndaelManaged rijndael = new RijndaelManaged();
                rijndael.KeySize = 128;
                byte[] IV = new byte[16];

                byte[] Salt = new byte[11];

                Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes("ENCRYPTION_PASSWORD_PLACEHOLDER", Salt, 13);
                byte[] key = deriveBytes.GetBytes(24);

                ICryptoTransform tf = rijndael.CreateDecryptor(key, IV);
                // A wrong key or truncated data usually fails during padding removal with a
                // CryptographicException, which the catch below rethrows.
                byte[] decrypt = tf.TransformFinalBlock(dataToDecrypt, 0, dataToDecrypt.GetLength(0));

                return System.Text.Encoding.UTF8.GetString(decrypt);



            }
            catch (Exception e)
            {
                throw new Exception("Error while encrypting data.\n" + e.Message);
            }


        }
        /// <summary>
        /// Wraps the channels' ToXmlString output, in list order, in an XML declaration and a
        /// TVStations root. Returns false only when encryption fails. A channel missing its name,
        /// URL or country throws from ToXmlString before that point, and file errors also
        /// propagate. FileMode.Create replaces any existing file.
        /// </summary>
        public static bool WriteXMLFile(string fName, List<XMLChannel> list, bool CDATAformat)
        {

            System.IO.FileStream f;
            StringBuilder builder = new StringBuilder();
            builder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine +"<TVStations>"+Environment.NewLine);

            foreach (XMLChannel channel in list)
                builder.Append(channel.ToXmlString(CDATAformat));

            builder.Append("</TVStations>");

            byte[] data;
            string content = builder.ToString();
            try { data = XMLUtils.EncryptString(content); }
            catch (Exception) { return false; }

            f = new System.IO.FileStream(fName, System.IO.FileMode.Create);
            f.Write(data, 0, data.Length);
            f.Flush();
            f.Close();
            return true;
        }

        /// <summary>
        /// Same flow for tags, wrapped in a TAGS root that XmlTag.GetTagsFromFile skips when
        /// reading.
        /// </summary>
        public static bool WriteXMLFile(string fName, List<XmlTag> list, bool CDATAformat)
        {

            System.IO.FileStream f;
            StringBuilder builder = new StringBuilder();
            builder.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine + "<TAGS>" + Environment.NewLine);

            foreach (XmlTag tag in list)
                builder.Append(tag.ToXmlString());

            builder.Append("</TAGS>");

            byte[] data;
            string content = builder.ToString();
            try { data = XMLUtils.EncryptString(content); }
            catch (Exception) { return false; }

            f = new System.IO.FileStream(fName, System.IO.FileMode.Create);
            f.Write(data, 0, data.Length);
            f.Flush();
            f.Close();
            return true;
        }
    }
}
