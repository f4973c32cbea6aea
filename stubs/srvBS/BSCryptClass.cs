// Stand-in for the srvBS COM server's BSCryptClass, which cannot be had here: RC4 over the text's
// Latin-1 bytes, cipher text as hex. The server's numbered keys are not known here: key number N is
// read from appSettings "BSCryptKeyN".
using System;
using System.Configuration;
using System.Linq;
using System.Text;

namespace Interop.srvBS
{
    public class BSCryptClass
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        /// <summary>encrypt: text to hex cipher; else hex cipher to text.</summary>
        public string gsCryptStringRC4Hex(string text, string key, ref bool encrypt)
        {
            if (encrypt)
                return string.Concat(Rc4(Latin1.GetBytes(text), key).Select(b => b.ToString("X2")));
            byte[] cipher = Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(2 * i, 2), 16)).ToArray();
            return Latin1.GetString(Rc4(cipher, key));
        }

        /// <summary>Decrypts a hex cipher with key number keyNo; result tells success.</summary>
        public string gsCryptStringRC4Key(int keyNo, string text, ref bool result)
        {
            string key = ConfigurationManager.AppSettings["BSCryptKey" + keyNo];
            if (key == null)
                throw new InvalidOperationException("Schlüssel " + keyNo + " ist nicht eingerichtet (appSettings BSCryptKey" + keyNo + ").");
            bool encrypt = false;
            string plain = gsCryptStringRC4Hex(text, key, ref encrypt);
            result = true;
            return plain;
        }

        private static byte[] Rc4(byte[] data, string key)
        {
            byte[] k = Latin1.GetBytes(key);
            int[] s = Enumerable.Range(0, 256).ToArray();
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + k[i % k.Length]) & 255;
                int t = s[i]; s[i] = s[j]; s[j] = t;
            }
            var output = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                int t = s[i]; s[i] = s[j]; s[j] = t;
                output[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
            }
            return output;
        }
    }
}
