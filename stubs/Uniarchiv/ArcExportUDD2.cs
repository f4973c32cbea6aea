// Stand-in for the SBA SDK's document exporter (ArcExportUDD2): copies archived documents into a
// folder and writes the index (XML) and the ZIP package that the settings ask for.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Uniarchiv.UACommonUD.ArcExportUDD2
{
    public class ArcExportUDSettings
    {
        public bool AnnotationOutput { get; set; }
        public bool BuchungsExport { get; set; }
        public bool DmsHistoryExport { get; set; }
        public bool DocAnnoBrandingViewOutput { get; set; }
        public bool DocOutput { get; set; }
        public bool DocViewOutput { get; set; }
        public bool Embedded_XML_Schema { get; set; }
        public bool ExportAsZipFile { get; set; }
        public bool IndexExport { get; set; }
        public bool MandantenInfoExport { get; set; }
        public int MaxPackagedDocCount { get; set; }
        public bool NestedXMLFormat { get; set; }
        public string OutputFileName { get; set; }
        public bool PersonenkontenExport { get; set; }
        public bool SachkontenExport { get; set; }
        public bool ShowProgressBar { get; set; }
        public bool ThumbOutput { get; set; }
        public bool ThumbViewOutput { get; set; }
        public bool UseAbsoluteFilePath { get; set; }
        public bool UseOriginalDocFileName { get; set; }
        public bool VolltextOutput { get; set; }
        public long ZipMaxOutputSegmentSize { get; set; }
    }

    public class ExportState
    {
        public enum RESULT
        {
            NoError,
            Error,
            PartiallyOk
        }

        public RESULT Result { get; set; }
        public string Message { get; set; }
    }

    public class ExpDocResult
    {
        public ExpDocResult(string archivID)
        {
            ArchivID = archivID;
        }

        public string ArchivID { get; }
        public ExportState ExportState { get; set; }
    }

    public class ArcExportResult
    {
        public string[] OutputFileNames { get; set; } = new string[0];
        public ExpDocResult[] DocsExportResult { get; set; }
        public ExportState ExportState { get; set; }
    }

    public class ExportProgressArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class DocExportExceptionOccursArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class ArcUDDocExporter
    {
        public event EventHandler<DocExportExceptionOccursArgs> DocExportExceptionOccurs;
        public event EventHandler<ExportProgressArgs> ProgressChanged;

        /// <summary>
        /// Exports the documents into pathName (which must exist). A document that fails raises
        /// DocExportExceptionOccurs; either event's Cancel stops the export.
        /// </summary>
        public ArcExportResult ExportDocuments(string[] archivIds, string pathName, ArcExportUDSettings settings, bool runNativeFileConverter)
        {
            if (!Directory.Exists(pathName))
                throw new DirectoryNotFoundException("Das Exportverzeichnis " + pathName + " existiert nicht.");

            var outputs = new List<string>();
            var docResults = new List<ExpDocResult>();
            var index = new XElement("SBAExport");
            var baseName = string.IsNullOrEmpty(settings.OutputFileName) ? "SBAExport" : settings.OutputFileName;
            for (var i = 0; i < archivIds.Length; i++)
            {
                var docResult = new ExpDocResult(archivIds[i]);
                docResults.Add(docResult);
                try
                {
                    var doc = UAInstanceServer.FindDocument(archivIds[i]) ?? throw new FileNotFoundException("Dokument " + archivIds[i] + " nicht im Archiv gefunden.");
                    var fileName = settings.UseOriginalDocFileName ? Path.GetFileName(doc) : archivIds[i] + Path.GetExtension(doc);
                    if (settings.DocOutput)
                    {
                        File.Copy(doc, Path.Combine(pathName, fileName), true);
                        outputs.Add(Path.Combine(pathName, fileName));
                    }
                    index.Add(new XElement("Dokument", new XAttribute("ArchivID", archivIds[i]),
                        new XAttribute("Datei", settings.UseAbsoluteFilePath ? Path.Combine(pathName, fileName) : fileName)));
                    docResult.ExportState = new ExportState { Result = ExportState.RESULT.NoError, Message = archivIds[i] + " exportiert." };
                }
                catch (Exception ex)
                {
                    docResult.ExportState = new ExportState { Result = ExportState.RESULT.Error, Message = ex.Message };
                    var args = new DocExportExceptionOccursArgs { Cancel = true };
                    DocExportExceptionOccurs?.Invoke(this, args);
                    if (args.Cancel)
                        break;
                }
                var progress = new ExportProgressArgs();
                ProgressChanged?.Invoke(this, progress);
                if (progress.Cancel)
                    break;
            }

            if (settings.IndexExport)
            {
                var indexFile = Path.Combine(pathName, baseName + ".xml");
                index.Save(indexFile);
                outputs.Add(indexFile);
            }

            if (settings.ExportAsZipFile)
            {
                var zipFile = Path.Combine(pathName, baseName + ".zip");
                using (var zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
                {
                    foreach (var file in outputs)
                    {
                        zip.CreateEntryFromFile(file, Path.GetFileName(file));
                        File.Delete(file);
                    }
                }
                outputs = new List<string> { zipFile };
            }

            var ok = docResults.Count(d => d.ExportState.Result == ExportState.RESULT.NoError);
            var state = ok == archivIds.Length ? ExportState.RESULT.NoError : ok == 0 ? ExportState.RESULT.Error : ExportState.RESULT.PartiallyOk;
            return new ArcExportResult
            {
                OutputFileNames = outputs.ToArray(),
                DocsExportResult = docResults.ToArray(),
                ExportState = new ExportState { Result = state, Message = ok + " von " + archivIds.Length + " Dokumenten exportiert." }
            };
        }
    }
}
