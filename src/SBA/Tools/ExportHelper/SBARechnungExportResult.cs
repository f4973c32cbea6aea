using System.Linq;
using SBA.Tools.ExportHelper.Enumerations;
using Uniarchiv.UACommonUD.ArcExportUDD2;

namespace SBA.Tools.ExportHelper
{
    /// <summary>
    /// Outcome of an export for the caller: the overall state and a message that lists every
    /// document that could not be exported.
    /// </summary>
    public class SBARechnungExportResult
    {
        public EnExportResult Exportresult { get; set; }
        public string Message { get; set; }

        public SBARechnungExportResult()
        {
        }

        /// <summary>
        /// Builds the result from the archive's export result; throws when it carries no state.
        /// </summary>
        public SBARechnungExportResult(ArcExportResult exportResult)
        {
            switch (exportResult.ExportState.Result)
            {
                case ExportState.RESULT.NoError:
                    Exportresult = EnExportResult.Erfolgreich;
                    break;
                case ExportState.RESULT.PartiallyOk:
                    Exportresult = EnExportResult.TeilweiseErfolgreich;
                    break;
                default:
                    Exportresult = EnExportResult.Fehler;
                    break;
            }

            var failed = (exportResult.DocsExportResult ?? new ExpDocResult[0])
                .Where(d => d.ExportState == null || d.ExportState.Result != ExportState.RESULT.NoError)
                .Select(d => d.ExportState?.Message ?? d.ArchivID);
            Message = string.Join("\n", new[] { exportResult.ExportState.Message }.Concat(failed));
        }
    }
}
