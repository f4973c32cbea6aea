// Stand-in for the SBA SDK's archive access of a logged-in user: the document exporter and the
// single-file invoice export.
using System;
using System.IO;
using Uniarchiv.SDK;
using Uniarchiv.UACommon;
using Uniarchiv.UACommonUD.ArcExportUDD2;

namespace Uniarchiv.Common
{
    public class UserContext : IDisposable
    {
        public int Mandant { get; set; }

        public void Dispose()
        {
        }
    }

    public class Archive
    {
        private readonly UserContext _context;

        public Archive(UserContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context), "Kein angemeldeter Benutzer.");
        }

        public ArcUDDocExporter GetUDDocExporter()
        {
            return new ArcUDDocExporter();
        }

        /// <summary>
        /// Writes the invoice document as one file into pathName and returns its full name; Result
        /// is empty and Error says why when the document is missing or no PDF.
        /// </summary>
        public SDKResult<string> InvoiceExportAsSingleFile(string archivId, INV_OUT_FILE_TYPE fileType, string pathName)
        {
            var doc = UAInstanceServer.FindDocument(archivId);
            if (doc == null)
                return SDKResult<string>.Failed("Dokument " + archivId + " nicht im Archiv gefunden.");
            if (!string.Equals(Path.GetExtension(doc), ".pdf", StringComparison.OrdinalIgnoreCase))
                return SDKResult<string>.Failed("Dokument " + archivId + " liegt nicht als PDF vor.");

            var target = Path.Combine(pathName, "Rechnung_" + Path.GetFileName(doc));
            File.Copy(doc, target, true);
            return new SDKResult<string> { Result = target };
        }
    }
}

namespace Uniarchiv.SDK
{
    public class SDKResult<T>
    {
        public T Result { get; set; }
        public SDKError Error { get; set; }

        internal static SDKResult<string> Failed(string message)
        {
            return new SDKResult<string> { Result = string.Empty, Error = new SDKError { ErrorMsg = message } };
        }
    }

    public class SDKError
    {
        public string ErrorMsg { get; set; }
    }
}

namespace Uniarchiv.UACommon
{
    public enum INV_OUT_FILE_TYPE
    {
        invOutFileTypePDF
    }
}

// Namespaces of the SDK that the callers import but take nothing from.
namespace Uniarchiv.UDUCommon { }
namespace Uniarchiv.SDK.DMS { }
namespace Uniarchiv.SearchData { }
namespace Uniarchiv.UVUCommon { }
