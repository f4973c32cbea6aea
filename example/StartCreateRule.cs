using DRAVABEX.Applications.KOrg.EMail;

// Host.exe CreateRule <mail file>…: the Outlook add-in loader's "create rule" command. It hands the
// mails over as for ImportMails (temporary copies of the files) to the E-mail application.
static class StartCreateRule
{
    public static int Run(string[] args)
    {
        return StartImportMails.HandOver("CreateRule", Constants.CommandCreateRule, args);
    }
}
