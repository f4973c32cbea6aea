/*
 * Copies a file through DES with one fixed key and IV, encrypting on save and decrypting on read.
 * ReadFile and SaveFile both hand the work to EncryptFile. EncryptFile opens the input, recreates
 * the output, then pipes the input through a CryptoStream in 100-byte chunks. Failures are logged
 * through GlobalLog and reported as false, with a German message in the ref error text. SaveFile
 * removes the source only after a successful copy.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using DRAVABEX.Common.KOrg.TransferableObjectSystem;

namespace DRAVABEX.Applications.KOrg.EMail
{
    public class FileAccess
    {
        public FileAccess()
        {
        }

        /// <summary>
        /// Decrypts inName into outName, so a file written by SaveFile comes back as its plain
        /// content.
        /// </summary>
        public static bool ReadFile(string inName, string outName, ref string errText)
        {
            return EncryptFile(inName, outName, false, ref errText);
        }

        public static bool SaveFile(string inName, string outName, bool deleteSource, ref string errText)
        {
            bool retVal = EncryptFile(inName, outName, true, ref errText);

            // A failed save keeps the original, because the source is deleted only when
            // EncryptFile returned true.
            if (retVal && deleteSource == true)
            {
                File.Delete(inName);
            }

            return retVal;
        }

        private static bool EncryptFile(string inName, string outName, bool encrypt, ref string errString)
        {
            // Both directions use the same key and IV, so decrypting undoes exactly what
            // encrypting wrote.
            byte[] Key = { 1, 2, 3, 4, 5, 6, 7, 8 };
            byte[] IV = { 8, 7, 6, 5, 4, 3, 2, 1 };
            FileStream InFile = null;
            FileStream OutFile = null;

            //Abfangen der Exceptionts im Code um Error-Dialog zu vermeiden
            try
            {
                InFile = new FileStream(inName, FileMode.Open, System.IO.FileAccess.Read);
            } catch (Exception e) {
                GlobalLog.GetInstance().Error("Failed to open file <" + inName + ">: " + e.ToString());
                errString = "Lesen aus dem Datenverzeichnis fehlgeschlagen.";
                return false;
            }

            try
            {
                // Deleting the file first and setting its length to 0 below leave no bytes of an
                // older, longer outName behind.
                File.Delete(outName);
                OutFile = new FileStream(outName, FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                OutFile.SetLength(0);
            } catch (Exception e) {
                GlobalLog.GetInstance().Error("Failed to write file <" + outName + ">: " + e.ToString());
                errString = "Schreiben in das Datenverzeichnis fehlgeschlagen.";
                InFile.Close();
                return false;
            }

            byte[] bin = new byte[100]; //Puffer
            long rdlen = 0;                         //Anzahl der Bytes die gelesen wurden
            long totlen = InFile.Length;    //Gesamte Länge der Input-File

            CryptoStream encStream = null;
            try
            {
                // DES-Crypto
                DES des = new DESCryptoServiceProvider();
                if (encrypt) //Encrypt
                {
                    encStream = new CryptoStream(OutFile, des.CreateEncryptor(Key, IV),
                        CryptoStreamMode.Write);
                } else { //Decrypt
                    encStream = new CryptoStream(OutFile, des.CreateDecryptor(Key, IV),
                        CryptoStreamMode.Write);
                }
            } catch (Exception e) {
                GlobalLog.GetInstance().Error("The Encryption-Provider caused an error: " + e.ToString());
                errString = "Der Verschlüsselungsdienst ist nicht bereit.";
                return false;
            }

            try
            {
                // The loop counts bytes against InFile.Length instead of waiting for Read to
                // return 0; for example, a 250-byte file is read as 100, 100 and 50.
                while (rdlen < totlen)
                {
                    int len = InFile.Read(bin, 0, 100);
                    encStream.Write(bin, 0, len);
                    rdlen = rdlen + len;
                }
                // Closing the CryptoStream flushes the final padded 8-byte DES block, so 250 input
                // bytes become 256 when encrypting.
                encStream.Close();
                OutFile.Close();
                InFile.Close();
            } catch (Exception e) {
                GlobalLog.GetInstance().Error("Failed writing to encryptionstream: " + e.ToString());
                errString = "Die Verschlüsselung hat einen Fehler verursacht.";
                OutFile.Close();
                InFile.Close();
                return false;
            }

            return true;
        }
    }
}
