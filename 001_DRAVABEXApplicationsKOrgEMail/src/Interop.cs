/*
 * Declares a one-value enum labelled through Description attributes, and a Features flags enum
 * whose bits can be combined.
 */
using System;
using System.ComponentModel;

using DRAVABEX.Applications.Global.Base;
using DRAVABEX.Applications.KOrg.Postbuch;
using DRAVABEX.Windows.Forms;

namespace DRAVABEX.Applications.KOrg.EMail
{
    [Description("E-Mail")]
    public enum BearbeitungszustaendeApplication
    {
        [Description("E-Mail")] Document1
    }

    /// <summary>
    /// Flags allows OR-ing values, e.g. External | UpdateMode equals 3.
    /// </summary>
    [Flags]
    public enum Features
    {
        None = 0,

        External = 0x1,

        UpdateMode = 0x2
    }
}
