/*
 * Helpers for the archive connector: an integration notification carrying the login user ID, an
 * ini switch, a reversible three-digit encoding of ASCII text, and conversion between nullable
 * booleans and "Ja"/"Nein".
 */
using System.Text;

namespace SBA.ArchiveConnector.Dw
{
    internal static class Static
    {
        #region Bemerkungen in DORRINEX anlegen

        /// <summary>
        /// Sends a create-object notify message through an integration proxy, passing the ID of the
        /// logged-in user.
        /// </summary>
        internal static void ConnectToDORRINEX()
        {
            Daltetec.Rewe.Client.Legacy.Common.IntegrationProxy.Create().SendCreateObjectNotifyMessage(GetCurrentUserId());
        }

        private static int GetCurrentUserId()
        {
            Interop.srvBS.BSGlobalClass bsGlobal = new Interop.srvBS.BSGlobalClass();
            return bsGlobal.BS_plMitIdLogin;
        }

        #endregion

        #region SBA-Felder

        /// <summary>
        /// Reads the DW2SBAFelder entry of the DMS section from the ini file named by
        /// psDravabexIni. Only the exact value "1" returns true. The arguments are locals because
        /// the interop method takes them by ref.
        /// </summary>
        internal static bool UseDW2SBAFelder()
        {
            Interop.srvBS.BSToolsClass bsTools = new Interop.srvBS.BSToolsClass();
            string value = bsTools.psDravabexIni;
            string section = "DMS";
            string entry = "DW2SBAFelder";
            return bsTools.BS_gsLeseIniDatei(ref value, ref section, ref entry) == "1";
        }

        #endregion

        #region kodieren und dekodieren

        /// <summary>
        /// Each ASCII byte gets two position-dependent offsets and is written as three digits.
        /// Non-ASCII characters become '?' first. For index 0 the offset is 37 + 119 = 156, so "A"
        /// (65) becomes "221". Offsets range from 54 to 230, so every value fits into three digits.
        /// </summary>
        internal static string EncodeString(string decoded)
        {
            string strReturn = string.Empty;
            if(string.IsNullOrEmpty(decoded))
                return string.Empty;

            byte[] decodedBytes = Encoding.ASCII.GetBytes(decoded);
            for(int i = 0; i < decodedBytes.Length; i++)
            {
                int tempDecodedZeichen = decodedBytes[i];
                tempDecodedZeichen += ((i % 3) + 1) * 37;
                tempDecodedZeichen += (7 - (i % 7)) * 17;
                strReturn += tempDecodedZeichen.ToString("000", null);
            }
            return strReturn;
        }

        /// <summary>
        /// Reverses EncodeString three digits at a time, and trailing digits beyond a multiple of
        /// three are ignored. A group that is not numeric becomes a space. Values outside 0–255
        /// wrap when cast to byte, and ASCII decoding turns bytes above 127 into '?'.
        /// </summary>
        internal static string DecodeString(string encoded)
        {
            if(string.IsNullOrEmpty(encoded))
                return string.Empty;
            byte[] decoded = new byte[encoded.Length / 3];

            for(int i = 0; i < decoded.Length; i++)
            {
                if(int.TryParse(encoded.Substring(i * 3, 3), out int tempDecodedZeichen))
                {
                    tempDecodedZeichen -= (7 - (i % 7)) * 17;
                    tempDecodedZeichen -= ((i % 3) + 1) * 37;
                    decoded[i] = (byte)(tempDecodedZeichen % 256);
                }
                else
                    decoded[i] = 0x20; // Space
            }
            return Encoding.ASCII.GetString(decoded);
        }
        #endregion

        #region Konvertieren zwischen "Ja" und "Nein" "Ja und Nein"-Werte

        /// <summary>
        /// Matching is exact and case-sensitive. null, "ja" or any other text returns defaultValue.
        /// </summary>
        internal static bool? ConvertFromJaNein(string value, bool? defaultValue = null)
        {
            switch(value)
            {
                case "Ja":
                    return true;
                case "Nein":
                    return false;
                default:
                    return defaultValue;
            }

        }

        /// <summary>
        /// null maps to an empty string, which ConvertFromJaNein maps back to its default value.
        /// </summary>
        internal static string ConvertToJaNein(bool? value)
        {
            if(value.HasValue)
                return value.Value ? "Ja" : "Nein";
            else
                return string.Empty;
        }
        #endregion
    }
}
