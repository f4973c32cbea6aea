using System;
using System.Configuration;
using System.IO;

namespace SBA.Tools.Export.Resources
{
    public partial class SBAExportComToolsResources
    {
        /// <summary>
        /// The export log: a new file per export in the folder of appSettings "SbaProtokollPath"
        /// (relative to the program's folder; the temp folder when unset).
        /// </summary>
        private void SetProtokollPath()
        {
            var folder = ConfigurationManager.AppSettings["SbaProtokollPath"];
            if (string.IsNullOrEmpty(folder))
                folder = Path.GetTempPath();
            folder = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder)).FullName;
            _protokollFile = Path.Combine(folder, "SBAExport_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".log");
        }
    }
}
