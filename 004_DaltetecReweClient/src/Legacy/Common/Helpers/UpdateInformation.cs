/*
 * Asks a COM about object for prepared master data, update and DVD texts, and reads update entries
 * from an INI-style file. The four properties share one static BSAboutClassClass instance, created
 * by whichever property is read first. Each property asks one gb method to fill a ref string and
 * returns that string, or an empty string when the call returns false.
 */
using System;
using System.Collections.Generic;
using Interop.srvBS;
using System.IO;
using Basis.Tools;

namespace Daltetec.Rewe.Client.Legacy.Common.Helpers
{
    public static class UpdateInformation
    {
		#region Private

		private static BSAboutClass _About;
		
		#endregion 

        #region Public static

        

        public static string StammdatBereit
		{
			get
			{
				string retval = "";
				if (_About == null)
					_About = new BSAboutClassClass();
				
                if (_About.gbStammdatBereit(ref retval))
					return retval;
				else
					return string.Empty;
			}
		}
		
        public static string UpdateAvailable
		{
			get
			{
				string retval = "";
				string dummy = "";
                if (_About == null)
                    _About = new BSAboutClassClass();

                if (_About.gbUpdateBereit(ref retval, ref dummy))
                    return retval;
                else
                    return string.Empty;
			}
		}

        public static string DVDAvailable
        {
			get
			{
				string retval = "";
				if (_About == null)
					_About = new BSAboutClassClass();
                if (_About.gbDVDBereit(ref retval))
					return retval;
				else
					return string.Empty;
			}
		}

        /// <summary>
        /// Inverse of DVDAvailable: returns the text only when gbDVDBereit returns false but has
        /// still filled it.
        /// </summary>
        public static string DVDAvailableOnline
        {
			get
			{
				string retval = "";
				if (_About == null)
					_About = new BSAboutClassClass();
                if (_About.gbDVDBereit(ref retval))
					return string.Empty;
				else
                    if (retval.Length > 0)
                        return retval;
                    else
                        return string.Empty;
			}
		}
		
        /// <summary>
        /// Example: for section upd, the lines [Updates], A=1.2 and B=x=y give 1.2 and x=y, since
        /// the header match is a case-insensitive substring and only the first = splits a line.
        /// Lines without = or starting with = are skipped, and a missing file makes StreamReader
        /// throw.
        /// </summary>
        public static List<string> GetUpdates(string ini, string section)
        {
           
            bool foundsection=false;

            string line = string.Empty;

            List<string> retVal = new List<string>(); 
            
            using (var sr = new StreamReader(ini))
            {
                while((line = sr.ReadLine()) !=null)
                {
                    if (!string.IsNullOrEmpty(line) &&  line.IndexOf("=",0)>0 && foundsection)
                        retVal.Add(line.Substring(line.IndexOf("=",0) + 1));

                    // A header line containing the section text switches collecting on, any other
                    // header line switches it off.
                    if (line.StartsWith("[") && line.ToUpper().Contains(section.ToUpper()))
                        foundsection = true;
                    else if(line.StartsWith("[") && line.Contains("]"))
                        foundsection=false;
                }
            }

            return retVal; 
			
        }

        #endregion

    }
}
