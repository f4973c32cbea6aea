/*
 * Exports archive documents through the archive server's UD instance, either all in one library
 * call or as single PDFs with a progress display. SbaArchivExport maps SBARechnungExportSettings
 * onto the exporter settings, runs the exporter synchronously and returns its output file names.
 * SbaBelegDokumenteAlsPdf validates the target folder, stores the path and document list in
 * fields, then shows a modal progress form whose callback starts a BackgroundWorker. DoWork
 * creates one PDF per document, logs to the log file and the trace, and fills the shared
 * _exportResult; the completion handler turns this into the returned result, closes the form and
 * sets the done flag the caller waits on. Dispose detaches the worker handlers and releases the
 * COM tools object.
 */
using System;
using System.IO;
using Dorrinex.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using SBA.Tools.ExportHelper.Enumerations;
using SBA.Tools.ExportHelper;
using System.Collections.Generic;
using System.Linq;
using Uniarchiv;
using Uniarchiv.Common;
using Uniarchiv.UACommonUD.ArcExportUDD2;
using SBA.Windows.Forms;
using SBA.Record.Interface;
using System.ComponentModel.Design;
using System.Reflection.Emit;
using System.Resources;
using UAManagement;
using System.Security.Principal;
using System.Security.AccessControl;

namespace SBA.Tools.Export.Resources
{
    public partial class SBAExportComToolsResources : IDisposable
    {
        #region IDisposable Support

        /// <summary>
        /// Guards Dispose so the handlers are detached and the COM object released once; later
        /// calls do nothing.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// With disposing true, unhooks the worker's DoWork and RunWorkerCompleted handlers and
        /// releases the COM tools object when it is a runtime-callable wrapper; with false only the
        /// flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _workerBelegDocAsPdf.DoWork -= _workerBelegDocAsPdf_DoWork;
                    _workerBelegDocAsPdf.RunWorkerCompleted -= _workerBelegDocAsPdf_RunWorkerCompleted;

                    if (_bs != null && Marshal.IsComObject(_bs))
                    {
                        Marshal.ReleaseComObject(_bs);
                    }
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Either the instance handed to the constructor or, if that was null, one fetched lazily
        /// by the UDInstance property.
        /// </summary>
        private UDInstance _UDInstance;
        private string _protokollFile;
        /// <summary>
        /// Reset to false when the worker starts and set to true by the completion handler;
        /// SbaBelegDokumenteAlsPdf pumps messages until it is true before returning.
        /// </summary>
        private bool _workerBelegDocAsPdfDone;

        /// <summary>
        /// COM object created for every instance; released in Dispose.
        /// </summary>
        private readonly Interop.srvBS.BSToolsClass _bs = new Interop.srvBS.BSToolsClass();
        private readonly BackgroundWorker _workerBelegDocAsPdf = new BackgroundWorker { WorkerReportsProgress = true };
        /// <summary>
        /// Result of the last PDF run, written by the completion handler and returned by
        /// SbaBelegDokumenteAlsPdf.
        /// </summary>
        private SBARechnungExportResult _aktBelegAlsPdfResult;
        /// <summary>
        /// Shared across PDF runs: DoWork fills DocsExportResult and ExportState on each run, and
        /// the completion handler converts it into _aktBelegAlsPdfResult.
        /// </summary>
        private readonly Uniarchiv.UACommonUD.ArcExportUDD2.ArcExportResult _exportResult = new Uniarchiv.UACommonUD.ArcExportUDD2.ArcExportResult();

        private UDInstance UDInstance
        {
            get
            {
                if (_UDInstance == null)
                {
                    _UDInstance = UAInstanceServer.GetInstance().GetUDInstance();
                }
                return _UDInstance;
            }
        }

        /// <summary>
        /// Target folder and document list for the worker, set by SbaBelegDokumenteAlsPdf before
        /// the worker starts, because RunWorkerAsync is called without an argument.
        /// </summary>
        private string _pathNameBelegDocAsPdf;
        private List<ArchivDokProperties> _archivIdsBelegDocAsPdf;

        /// <summary>
        /// Modal progress form for the PDF run; the ProgressChanged and RunWorkerCompleted handlers
        /// update it and close it.
        /// </summary>
        private ProgressBar _frmProgressBar;

        /// <summary>
        /// Wires the worker's three events once per object, so the same worker serves every PDF run
        /// of this object.
        /// </summary>
        public SBAExportComToolsResources(UDInstance udInstance)
        {
            _UDInstance = udInstance;

            _workerBelegDocAsPdf.DoWork += _workerBelegDocAsPdf_DoWork;
            _workerBelegDocAsPdf.ProgressChanged += _workerBelegDocAsPdf_ProgressChanged;
            _workerBelegDocAsPdf.RunWorkerCompleted += _workerBelegDocAsPdf_RunWorkerCompleted;
        }

        /// <summary>
        /// Exports the given archive documents in one call to the library exporter; archiveIds must
        /// not be null. Each setup step has its own try block, so the returned message names the
        /// stage that failed. outputFileNames stays empty unless ExportDocuments succeeds.
        /// </summary>
        public SBARechnungExportResult SbaArchivExport(string pathName, List<string> archiveIds, SBARechnungExportSettings settings, out List<string> outputFileNames)
        {
            outputFileNames = new List<string>();

            SetProtokollPath();

            var returnValue = new SBARechnungExportResult();
            var exportResult = new Uniarchiv.UACommonUD.ArcExportUDD2.ArcExportResult();

            #region Parameter-Checks vor Export

            // The property fetches a new instance only if none was given, so null here means the
            // instance server returned none.
            if (UDInstance == null)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Keine SBA-Serverinstanz gefunden.";
                return returnValue;
            }

            if (archiveIds.Count == 0)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Keine zu exportierenden Archiv-ID's angegeben.";
                return returnValue;
            }

            //doppelte Archiv-IDs unterdrücken
            var arcIds = archiveIds.Distinct().ToArray();

            //Eventuelle Präfixe (z.B. "UA:") bei Archiv-IDs vor Übergabe an Export entfernen
            for (var i = 0; i < arcIds.Length; i++)
            {
                // Replace removes "UA:" anywhere in the ID, e.g. "UA:123" becomes "123".
                arcIds[i] = arcIds[i].Replace("UA:", "");
            }
            // Without prefixes "UA:123" and "123" are one document.
            arcIds = arcIds.Distinct().ToArray();

            // Always true here and handed unchanged to ExportDocuments.
            var runNativeFileConverter = true;
            Uniarchiv.UACommonUD.ArcExportUDD2.ArcExportUDSettings exp;
            Archive archive;
            Uniarchiv.UACommonUD.ArcExportUDD2.ArcUDDocExporter exporter;

            //ExportSettings Initialisierung
            try
            {
                // A null settings object throws inside GetArcExportSettings and is reported
                // through this catch.
                exp = GetArcExportSettings(settings);
            }
            catch (Exception ex)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Fehler bei der Initialisierung der Exporteinstellungen: " + ex.Message;
                return returnValue;
            }

            //Archiv Initialisierung
            try
            {
                // A fresh archive and exporter are created for each call from the instance's user
                // context.
                archive = new Archive(UDInstance.UserContext);
            }
            catch (Exception ex)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Fehler bei der Initialisierung des Archivs: " + ex.Message;
                return returnValue;
            }

            //DocExporter Initialisierung
            try
            {
                exporter = archive.GetUDDocExporter();
            }
            catch (Exception ex)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Fehler bei der Initialisierung des Exporteurs: " + ex.Message;
                return returnValue;
            }

            //DocExporter Initialisierung Exception-Event
            try
            {
                exporter.DocExportExceptionOccurs += Exporter_DocExportExceptionOccurs;
            }
            catch (Exception ex)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Fehler bei der Initialisierung des Events \"DocExportExceptionOccurs: " + ex.Message;
                return returnValue;
            }

            //DocExporter Initialisierung Progress-Event
            try
            {
                exporter.ProgressChanged += Exporter_ProgressChanged;
            }
            catch (Exception ex)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Fehler bei der Initialisierung des Events \"ProgressChanged: " + ex.Message;
                return returnValue;
            }

            //Export ausführen
            try
            {
                // Output file names are copied right after the export, so they reach the caller
                // even if building the result below fails.
                exportResult = exporter.ExportDocuments(arcIds, pathName, exp, runNativeFileConverter);
                outputFileNames = exportResult.OutputFileNames.ToList();
            }
            catch (Exception ex)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Fehler während des Exportvorgangs: " + ex.Message;
                return returnValue;
            }

            //Protokolldatei erzeugen
            try
            {
                // On success the result is built entirely from the exporter's ArcExportResult,
                // replacing the object used on the error paths.
                returnValue = new SBARechnungExportResult(exportResult);
            }
            catch (Exception ex)
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Fehler während der Protokollerstellung: " + ex.Message;
                return returnValue;
            }
            return returnValue;

            #endregion
        }

        /// <summary>
        /// Clears Cancel on every progress event of the exporter.
        /// </summary>
        private void Exporter_ProgressChanged(object sender, ExportProgressArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// Sets Cancel to false for each reported document exception; the exception itself is not
        /// logged here.
        /// </summary>
        private void Exporter_DocExportExceptionOccurs(object sender, DocExportExceptionOccursArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>
        /// Returns the ArcExportSettings
        /// </summary>
        /// <param name="settings">SBARechnungExportSettings</param>
        /// <returns></returns>
        public Uniarchiv.UACommonUD.ArcExportUDD2.ArcExportUDSettings GetArcExportSettings(SBARechnungExportSettings settings)
        {
            // Copies each setting one to one into the exporter's settings type, with no value
            // checked or changed.
            return new Uniarchiv.UACommonUD.ArcExportUDD2.ArcExportUDSettings
            {
                AnnotationOutput = settings.AnnotationOutput,
                BuchungsExport = settings.BuchungsExport,
                DmsHistoryExport = settings.DmsHistoryExport,
                DocAnnoBrandingViewOutput = settings.DocAnnoBrandingViewOutput,
                DocOutput = settings.DocOutput,
                DocViewOutput = settings.DocViewOutput,
                Embedded_XML_Schema = settings.Embedded_XML_Schema,
                ExportAsZipFile = settings.ExportAsZipFile,
                IndexExport = settings.IndexExport,
                MandantenInfoExport = settings.MandantenInfoExport,

                MaxPackagedDocCount = settings.MaxPackagedDocCount,
                NestedXMLFormat = settings.NestedXMLFormat,
                OutputFileName = settings.OutputFileName,
                PersonenkontenExport = settings.PersonenkontenExport,
                SachkontenExport = settings.SachkontenExport,
                ShowProgressBar = settings.ShowProgressBar,
                ThumbOutput = settings.ThumbOutput,
                ThumbViewOutput = settings.ThumbViewOutput,
                UseAbsoluteFilePath = settings.UseAbsoluteFilePath,
                UseOriginalDocFileName = settings.UseOriginalDocFileName,
                VolltextOutput = settings.VolltextOutput,
                ZipMaxOutputSegmentSize = settings.ZipMaxOutputSegmentSize
            };
        }

        /// <summary>
        /// Creates PDFs one document at a time on a background worker while a modal progress form
        /// is shown, and blocks until the run is done; pathName and archivIds must not be null.
        /// Validation comes before any UI, in this order: empty path, directory creation, directory
        /// attributes, instance, empty list. Each failure returns a Fehler result.
        /// </summary>
        public SBARechnungExportResult SbaBelegDokumenteAlsPdf(string pathName, List<ArchivDokProperties> archivIds)
        {
            DirectoryInfo dir = null;

            if (pathName.Length == 0)
            {
                var result = new SBARechnungExportResult();
                result.Exportresult = EnExportResult.Fehler;
                result.Message = "Pfadangabe fehlt";
                return result;
            }

            //Probe-Erstellung des Pfades
            try
            {
                // CreateDirectory also succeeds for an existing folder, so this both checks and
                // creates the target. It runs before the list check, so a call with no IDs can
                // still leave a new folder behind.
                dir = Directory.CreateDirectory(pathName);
            }
            catch (Exception ex)
            {
                var result = new SBARechnungExportResult();
                result.Exportresult = EnExportResult.Fehler;
                result.Message = "Das Verzeichnis \"" + pathName + "\" konnte nicht erstellt werden. Fehler: " + ex.Message;
                return result;
            }

            SBARechnungExportResult ergebnis;

            // Rejects read-only, hidden or system folders.
            if (!CheckDirectoryState(dir, out ergebnis))
            {
                return ergebnis;
            }

            if (UDInstance == null)
            {
                var result = new SBARechnungExportResult();
                result.Exportresult = EnExportResult.Fehler;
                result.Message = "Keine SBA-Serverinstanz gefunden.";
                return result;
            }

            if (archivIds.Count == 0)
            {
                var result = new SBARechnungExportResult();
                result.Exportresult = EnExportResult.Fehler;
                result.Message = "Keine zu exportierenden Archiv-ID's angegeben.";
                return result;
            }

            // Handed over in fields because the worker is started without an argument.
            _pathNameBelegDocAsPdf = pathName;
            _archivIdsBelegDocAsPdf = archivIds;

            SetProtokollPath();

            //Progressbar erstellen
            _frmProgressBar = new ProgressBar(StarteBackgroundWorker)
            {
                ProgressBarMaxValue = 100,
                ProgressBarMinValue = 0,
                ProgressBarStep = 1,
                Caption = string.Format("SBA: Erstellen von {0} pdf-Dateien", _archivIdsBelegDocAsPdf.Count),
                ProgressBarWithPercentText = true
            };

            // ShowDialog returns after the completion handler closes the form, and the loop then
            // pumps messages until the done flag is set, so _aktBelegAlsPdfResult is filled before
            // it is returned.
            _frmProgressBar.ShowDialog();

            while (!_workerBelegDocAsPdfDone)
            {
                System.Windows.Forms.Application.DoEvents();
            }
            _frmProgressBar.Dispose();

            return _aktBelegAlsPdfResult;
        }

        /// <summary>
        /// Resets the done flag first, then starts DoWork on a thread-pool thread.
        /// </summary>
        private void StarteBackgroundWorker()
        {
            _workerBelegDocAsPdfDone = false;
            _workerBelegDocAsPdf.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a worker thread. For each entry it exports one PDF via
        /// InvoiceExportAsSingleFile, renames it to "&lt;archive ID&gt;&lt;extension&gt;" in the
        /// target folder and records an ExpDocResult. The start of each document and its end or
        /// error go to the log file, and further details go to the trace. Errors are caught per
        /// document, so the loop always moves on to the next entry.
        /// </summary>
        private void _workerBelegDocAsPdf_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker == null)
                return;

            // Each processed document sets exactly one of these flags, and together they pick the
            // overall state at the end: all ok, all failed or mixed.
            bool noErrorOccured = false;
            bool errorOccured = false;
            Archive archive = null;

            try
            {
                // If the archive cannot be opened, no document is tried and the run ends with an
                // Error state and an empty result list.
                archive = new Archive(UDInstance.UserContext);
            }
            catch (Exception ex)
            {
                string error = "Fehler bei der Initialisierung des SBA-Archivs: " + ex.Message;
                Statics.Trace.TraceInformation(error);

                _exportResult.ExportState = new Uniarchiv.UACommonUD.ArcExportUDD2.ExportState
                {
                    Result =
                        Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.Error,
                    Message = error
                };
                _exportResult.DocsExportResult = new Uniarchiv.UACommonUD.ArcExportUDD2.ExpDocResult[0];
                return;
            }


            var docResults = new List<Uniarchiv.UACommonUD.ArcExportUDD2.ExpDocResult>();

            // Progress per document in percent; the list holds at least one entry here. For
            // example, 3 documents give a step of 33.33 and reported values of 33, 66 and 100.
            var percentStep = (100.0d / _archivIdsBelegDocAsPdf.Count);
            int aktPdfDok = 0;
            foreach (var archivIdProps in _archivIdsBelegDocAsPdf)
            {
                string pdfFileName = null;
                var archivId = archivIdProps.ArchivGUID;
                // The "UA:" prefix is stripped for the export call and the file name, while
                // messages keep the original ArchivGUID.
                if (archivIdProps.ArchivGUID.Contains("UA:"))
                {
                    archivId = archivIdProps.ArchivGUID.Replace("UA:", "");
                }
                var docResult = new Uniarchiv.UACommonUD.ArcExportUDD2.ExpDocResult(archivId);
                var expState = new Uniarchiv.UACommonUD.ArcExportUDD2.ExportState();

                //Bucharbeit-Beschreibung
                string buchungsZustand = "";
                // Maps 1 to "vorläufig", 2 to "endgültig" and any other value to "unbestimmt" for
                // the log text.
                switch (archivIdProps.BusZustand)
                {
                    case 1:
                        buchungsZustand = "vorläufig";
                        break;

                    case 2:
                        buchungsZustand = "endgültig";
                        break;

                    default:
                        buchungsZustand = "unbestimmt";
                        break;
                }

                var busNr = archivIdProps.BusLfdNr.ToString();

                var calMonIdent = "";
                // With KalMonat 0 the booking month is logged instead; for example KalMonat 0 and
                // BusMonat 5 give "Busmonat: 5".
                if (archivIdProps.KalMonat == 0)
                {
                    calMonIdent = string.Format("Busmonat: {0}", archivIdProps.BusMonat);
                }
                else
                {
                    calMonIdent = string.Format("Monat: {0}", archivIdProps.KalMonat);
                }

                var startMessage = "Start pdf-Erstellung für Buchungssatz. Bu-Nr.: " + busNr + ", " +
                                   calMonIdent + ", Zustand: " + buchungsZustand + ", Archiv-ID: " +
                                   archivIdProps.ArchivGUID + ". ";

                //Protokollierung
                writeProtokoll(_protokollFile, startMessage);

                //Statische Klasse für Ausgabe in das .Net-Trace
                Statics.Trace.TraceInformation(startMessage);

                try
                {
                    string exportedDocAbsPathName = null;
                    string exportedDocAbsPathNameError = string.Empty;
                    string protMessage = string.Empty;

                    //InvoiceExportAsSingleFile
                    var exRes = archive.InvoiceExportAsSingleFile(archivId, Uniarchiv.UACommon.INV_OUT_FILE_TYPE.invOutFileTypePDF, _pathNameBelegDocAsPdf);
                    exportedDocAbsPathName = exRes.Result;
                    exportedDocAbsPathNameError = exRes.Error?.ErrorMsg ?? string.Empty;

                    // A null Result also passes this check, then fails File.Exists and ends in the
                    // "could not be created" branch.
                    if (exportedDocAbsPathName != string.Empty)
                    {
                        if (File.Exists(exportedDocAbsPathName))
                        {
                            string extension = Path.GetExtension(exportedDocAbsPathName);

                            //Umbenennen der durch das SBA-Modul erzeugten Datei in <Archiv-ID> mit gleicher Dateiendung

                            try
                            {
                                // Archive ID "123" with extension ".pdf" gives the target folder
                                // plus "123.pdf". File.Move throws when that file already exists,
                                // which is handled as a per-document error.
                                pdfFileName = Path.Combine(_pathNameBelegDocAsPdf, archivId + extension);
                                File.Move(exportedDocAbsPathName, pdfFileName);

                                protMessage = "Archiv-ID " + archivIdProps.ArchivGUID + ": " + extension +
                                               "-Dokument " + exportedDocAbsPathName + " erfolgreich als " +
                                               pdfFileName + " erstellt.";
                                expState.Result = Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.NoError;
                                expState.Message = protMessage;
                                docResult.ExportState = expState;
                                Statics.Trace.TraceInformation(protMessage);

                                noErrorOccured = true;
                            }
                            catch (Exception ex)
                            {
                                protMessage = "Archiv-ID " + archivIdProps.ArchivGUID + ": Fehler bei der Umbenennung des Dokument \"" + exportedDocAbsPathName + "\" in \"" + pdfFileName + "\". Fehlermeldung: " + ex.Message + ".";
                                expState.Result = Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.Error;
                                expState.Message = protMessage;
                                docResult.ExportState = expState;

                                errorOccured = true;

                                // The rename error replaces the end message in the log, and
                                // continue skips the common end step below, so the document is
                                // counted once.
                                ProtokollierePdfErstellungEnde(_protokollFile, docResults, docResult, ref aktPdfDok, percentStep, worker, protMessage);

                                continue;
                            }
                        }
                        else
                        {
                            protMessage = "Archiv-ID " + archivIdProps.ArchivGUID + ": Dokument " + exportedDocAbsPathName + " konnte nicht erstellt werden.";
                            errorOccured = true;
                            expState.Result = Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.Error;
                            expState.Message = protMessage;
                        }
                    }
                    else
                    {
                        if (exportedDocAbsPathNameError.Length > 0)
                        {
                            protMessage = "Archiv-ID " + archivIdProps.ArchivGUID + ": Fehler bei der Erstellung des PDF-Dokumentes: " + exportedDocAbsPathNameError;
                        }
                        else
                        {
                            protMessage = "Archiv-ID " + archivIdProps.ArchivGUID + ": Fehler bei der Erstellung des PDF-Dokumentes";
                        }
                        errorOccured = true;
                        expState.Result = Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.Error;
                        expState.Message = protMessage;
                    }

                    // protMessage is only traced here; the log file later gets this document's end
                    // message, not this text.
                    if (protMessage.Length > 0)
                    {
                        Statics.Trace.TraceInformation(protMessage);
                    }

                    // Sets the state for the branches that have not assigned it yet; after a
                    // successful rename it is the same object again.
                    docResult.ExportState = expState;
                }
                catch (Exception ex)
                {
                    // Any other exception, for example from InvoiceExportAsSingleFile, marks only
                    // this document as failed and logs its message in place of the end message.
                    expState.Message = "Archiv-ID " + archivIdProps.ArchivGUID + ": Fehler " + "\"" + ex.Message + "\"" + " bei der Erstellung des PDF-Dokumentes aufgetreten.";
                    expState.Result = Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.Error;

                    errorOccured = true;

                    docResult.ExportState = expState;

                    ProtokollierePdfErstellungEnde(_protokollFile, docResults, docResult, ref aktPdfDok, percentStep, worker, expState.Message);

                    continue;
                }

                var endMessage = "Ende pdf-Erstellung für Buchungssatz. Bu-Nr.: " + busNr + ", " +
                                   calMonIdent + ", Zustand: " + buchungsZustand + ", Archiv-ID: " +
                                   archivIdProps.ArchivGUID + ". ";
                // Every document passes through ProtokollierePdfErstellungEnde exactly once,
                // either here or on one of the two continue paths, so docResults matches the input
                // count and progress ends near 100.
                ProtokollierePdfErstellungEnde(_protokollFile, docResults, docResult, ref aktPdfDok, percentStep, worker, endMessage);
            }

            _exportResult.DocsExportResult = docResults.ToArray();

            // With at least one document, each document sets one of the flags, so exactly one of
            // these three blocks assigns the overall state.
            if (noErrorOccured && !errorOccured)
            {
                _exportResult.ExportState = new Uniarchiv.UACommonUD.ArcExportUDD2.ExportState
                {
                    Result =
                        Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.NoError,
                    Message = "PDF-Dokumente erfolgreich erstellt."
                };
            }

            if (!noErrorOccured && errorOccured)
            {
                _exportResult.ExportState = new Uniarchiv.UACommonUD.ArcExportUDD2.ExportState
                {
                    Result =
                        Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.Error,
                    Message = "PDF-Dokumente konnten nicht erstellt werden."
                };
            }

            if (noErrorOccured && errorOccured)
            {
                _exportResult.ExportState = new Uniarchiv.UACommonUD.ArcExportUDD2.ExportState
                {
                    Result =
                        Uniarchiv.UACommonUD.ArcExportUDD2.ExportState.RESULT.PartiallyOk,
                    Message = "Es konnten nicht alle PDF-Dokumente erstellt werden."
                };
            }
        }

        /// <summary>
        /// Common end step per document: appends the text to the log file and the trace, adds the
        /// result to the list and reports progress. aktPdfDok is passed by ref so the caller's
        /// counter advances.
        /// </summary>
        private void ProtokollierePdfErstellungEnde(string protokollFile, List<Uniarchiv.UACommonUD.ArcExportUDD2.ExpDocResult> docResults, Uniarchiv.UACommonUD.ArcExportUDD2.ExpDocResult docResult, ref int aktPdfDok, double percentStep, BackgroundWorker worker, string protText)
        {
            writeProtokoll(protokollFile, protText);

            //Statische Klasse für Ausgabe in das .Net-Trace
            Statics.Trace.TraceInformation(protText);
            docResults.Add(docResult);

            aktPdfDok++;
            worker.ReportProgress((int)(aktPdfDok * percentStep));
        }

        /// <summary>
        /// Appends one line "Export-Status: &lt;Result&gt;" to the log; write failures only go to
        /// the trace.
        /// </summary>
        private static void writeProtokoll(string protokollFile, Uniarchiv.UACommonUD.ArcExportUDD2.ExportState expState)
        {
            try
            {
                using (StreamWriter protokollWriter = File.AppendText(protokollFile))
                {
                    protokollWriter.WriteLine(string.Format("Export-Status: {0}", expState.Result));
                }
            }
            catch (Exception ex)
            {
                Statics.Trace.TraceInformation("Fehler beim Schreiben des Export-Status in das Protokoll: " + ex.Message);
            }
        }

        /// <summary>
        /// File.AppendText creates the log if it does not exist, and the file is reopened for each
        /// line; a failing write is traced and never stops the export.
        /// </summary>
        private static void writeProtokoll(string protokollFile, string text)
        {
            try
            {
                using (StreamWriter protokollWriter = File.AppendText(protokollFile))
                {
                    protokollWriter.WriteLine(text);
                }
            }
            catch (Exception ex)
            {
                Statics.Trace.TraceInformation("Fehler beim Schreiben des Textes in das Protokoll: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker and moves the form's bar; values above the
        /// maximum are capped, so 101 becomes 100.
        /// </summary>
        private void _workerBelegDocAsPdf_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!(sender is BackgroundWorker))
                return;

            if (e.ProgressPercentage <= _frmProgressBar.ProgressBarMaxValue)
            {
                _frmProgressBar.ProgressBarAktValue = e.ProgressPercentage;
            }
            else
            {
                _frmProgressBar.ProgressBarAktValue = _frmProgressBar.ProgressBarMaxValue;
            }
        }

        /// <summary>
        /// When DoWork threw, the result carries its message and the log file is kept. Otherwise
        /// the log file is deleted whatever the per-document outcome, and the result is built from
        /// _exportResult. In both cases the form is closed and the done flag is set, which ends the
        /// wait loop in SbaBelegDokumenteAlsPdf.
        /// </summary>
        private void _workerBelegDocAsPdf_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                _aktBelegAlsPdfResult = new SBARechnungExportResult
                {
                    Exportresult = EnExportResult.Fehler,
                    Message = "Fehler bei der PDF-Erstellung: " + e.Error.Message
                };
                _workerBelegDocAsPdfDone = true;
                _frmProgressBar.Close();
                return;
            }

            if (File.Exists(_protokollFile))
            {
                File.Delete(_protokollFile);
            }

            _aktBelegAlsPdfResult = new SBARechnungExportResult(_exportResult);
            _frmProgressBar.Close();

            _workerBelegDocAsPdfDone = true;
        }

        /// <summary>
        /// Tests ReadOnly, Hidden and System in that order and reports only the first that applies;
        /// on success, result is an untouched default result that the caller ignores.
        /// </summary>
        private bool CheckDirectoryState(DirectoryInfo dirInfo, out SBARechnungExportResult result)
        {
            var returnValue = new SBARechnungExportResult();
            result = returnValue;

            //Prüfen, ob Export-Verzeichnis schreibgeschützt ist
            if (dirInfo.Attributes.HasFlag(FileAttributes.ReadOnly))
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Das Verzeichnis " + dirInfo.FullName + " ist schreibgeschützt.";
                result = returnValue;
                return false;
            }

            //Prüfen, ob Export-Verzeichnis ist versteckt
            if (dirInfo.Attributes.HasFlag(FileAttributes.Hidden))
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Das Verzeichnis " + dirInfo.FullName + " ist versteckt.";
                result = returnValue;
                return false;
            }

            //Prüfen, ob Export-Verzeichnis ein Systemverzeichnis ist
            if (dirInfo.Attributes.HasFlag(FileAttributes.System))
            {
                returnValue.Exportresult = EnExportResult.Fehler;
                returnValue.Message = "Das Verzeichnis " + dirInfo.FullName + " ist ein Systemverzeichnis.";
                result = returnValue;
                return false;
            }

            return true;
        }
    }
}
