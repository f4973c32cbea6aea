using System;
using System.Collections.Generic;
using Daltetec.Framework.Client.Core.Infrastructure;

namespace Daltetec.Rewe.Shared.Core.Allgemein
{
    /// <summary>Creating companies and offices from their templates.</summary>
    public interface ICompanyMasterData
    {
        bool CreateNew(AvailabeTemplate availabeTemplate, Action<List<ErrorResource>> errorMessageCallback);

        IEnumerable<ErrorResource> GetErrors(CompanyType companyType, CompanyTemplateStatus companyTemplateStatus);
    }

    /// <summary>The kinds of templates a new company can be made from.</summary>
    [Flags]
    public enum AvailabeTemplate
    {
        Company = 1,
        Office = 2
    }

    /// <summary>What the checks found for one kind of template; AllOK when it may be created.</summary>
    [Flags]
    public enum CompanyTemplateStatus
    {
        NA = 0,
        Checked = 1,
        Licenced = 2,
        HasPermission = 4,
        AllOK = Checked | Licenced | HasPermission
    }

    /// <summary>A message and its icon, each named by resource key and the base name of its resources.</summary>
    public class ErrorResource
    {
        public string MessageResourceKey { get; set; }
        public string MessageResourceBaseKey { get; set; }
        public string IconResourceKey { get; set; }
        public string IconResourceBaseKey { get; set; }
    }

    /// <summary>The parameter of the dialog that creates a company structure.</summary>
    public class CreateCompanySetupParameter
    {
        public CompanyTemplateStatus CompanyTemplates { get; set; }
        public CompanyTemplateStatus OfficeTemplates { get; set; }
    }

    /// <summary>The licence server's service, reached through a channel.</summary>
    public interface ILicensingService
    {
        /// <summary>Whether the licence allows the activity.</summary>
        bool CheckActivity(string activity);
    }

    /// <summary>Ids of the functions whose use the access control grants.</summary>
    public static class FunctionPermissionResourceIds
    {
        public static readonly Guid Akten_neu_anlegen__loeschen = new Guid("0B6E4F52-93A1-4C1B-8E0D-5B7A3C2F1D01");
        public static readonly Guid Kanzleien_neu_anlegen__loeschen = new Guid("0B6E4F52-93A1-4C1B-8E0D-5B7A3C2F1D02");
    }
}
