/*
 * Overall export outcome, mapped from the archive's no-error, partial and other states.
 */
namespace SBA.Tools.ExportHelper.Enumerations
{
    public enum EnExportResult
    {
        Erfolgreich,
        TeilweiseErfolgreich,
        Fehler
    }
}
