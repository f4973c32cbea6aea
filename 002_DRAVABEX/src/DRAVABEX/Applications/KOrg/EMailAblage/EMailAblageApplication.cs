/*
 * Declares the application's single document type, labelled through Description attributes.
 */
using System.ComponentModel;

namespace DRAVABEX.Applications.KOrg.EMailAblage
{
    [Description("EMailAblage")]
    public enum EMailAblageApplication
    {
        [Description("Liste der E-Mails")]Document1
    }
}
