/*
 * Turns a request to create a company, an office or both into a licence and permission check,
 * followed by a creation dialog. CreateNew builds one status flag set for each kind. Checked is
 * set when that template is requested, Licenced when the licensing service accepts the matching
 * activity, and HasPermission when access control grants Execute on the matching global function.
 * If the statuses fail the AllOK test, GetErrors and AppendErrorMessage turn missing flags into
 * warning resources that go to the caller's callback. Otherwise the creation dialog opens with
 * both statuses as its setup parameter.
 */
using System;
using System.Collections.Generic;

using Daltetec.Framework.Client.Core.Infrastructure;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Rewe.Client.Core.Infrastructure;
using Daltetec.Rewe.Shared.Core.Allgemein;

using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using System.Windows;

namespace Daltetec.Rewe.Client.Modules.Startup
{
    /// <summary>
    /// ICompanyMasterData-Implementierung für den Client.
    /// </summary>
    public class CompanyMasterData : ICompanyMasterData
    {
        #region private const constants

        /// <summary>
        /// Resource base for the message keys built in AppendErrorMessage; each message pairs it
        /// with the Warning icon from the dialog resources base.
        /// </summary>
        private const string _NavigationResourceBaseKey = "Daltetec.Rewe.Client.Modules.Navigation.NavigationResourceStrings";
        private const string _WarningResourceKey = "Warning";

        private const string _DialogResourcesBaseKey = "Daltetec.Framework.Client.Core.Infrastructure.DialogResources";

        #endregion // private const constants

        #region private fields
        /// <summary>
        /// Source of the licensing channel, access control and view manager; nothing else is
        /// stored, so an instance keeps no state between calls.
        /// </summary>
        private IServiceLocator _ServiceLocator;
        #endregion // private fields

        #region constructors
        public CompanyMasterData(IServiceLocator serviceLocator)
        {
            _ServiceLocator = serviceLocator;
        }
        #endregion // constructors

        #region public methods

        public bool CreateNew(AvailabeTemplate availabeTemplate, Action<List<ErrorResource>> errorMessageCallback)
        {
            // Statuses start at NA and only gain bits. A kind that was not requested never gets
            // Checked, so AppendErrorMessage produces no messages for it.
            CompanyTemplateStatus createCompany = CompanyTemplateStatus.NA;
            
            if (availabeTemplate.HasFlag(AvailabeTemplate.Company))
            {
                createCompany |= CompanyTemplateStatus.Checked;
            }

            CompanyTemplateStatus createOffice = CompanyTemplateStatus.NA;

            if (availabeTemplate.HasFlag(AvailabeTemplate.Office))
            {
                createOffice |= CompanyTemplateStatus.Checked;
            }

            // The lambda writes to the captured locals createCompany and createOffice, so the
            // Licenced bits it sets are what the checks below read. The HasFlag test comes first,
            // so CheckActivity is skipped for kinds that were not requested.
            _ServiceLocator.ExecuteChannelAction((ILicensingService service) =>
            {
                if (availabeTemplate.HasFlag(AvailabeTemplate.Company) && service.CheckActivity("CreateNewCompany"))
                {
                    createCompany |= CompanyTemplateStatus.Licenced;
                }

                if (availabeTemplate.HasFlag(AvailabeTemplate.Office) && service.CheckActivity("CreateNewOffice"))
                {
                    createOffice |= CompanyTemplateStatus.Licenced;
                }
            });

            if (availabeTemplate.HasFlag(AvailabeTemplate.Company) && IsAccessAllowed(AccessControlPermissions.Execute, FunctionPermissionResourceIds.Akten_neu_anlegen__loeschen))
            {
                createCompany |= CompanyTemplateStatus.HasPermission;
            }

            if (availabeTemplate.HasFlag(AvailabeTemplate.Office) && IsAccessAllowed(AccessControlPermissions.Execute, FunctionPermissionResourceIds.Kanzleien_neu_anlegen__loeschen))
            {
                createOffice |= CompanyTemplateStatus.HasPermission;
            }

            // Compares AllOK with both statuses through EqualsAny. When this fails, messages for
            // both kinds go to the callback in one list, no dialog is shown and the method returns
            // false.
            if (!CompanyTemplateStatus.AllOK.EqualsAny(createCompany, createOffice))
            {
                List<ErrorResource> errorMessages = new List<ErrorResource>();

                GetErrors(CompanyType.Company, createCompany).AllExecute(e => errorMessages.Add(e));
                GetErrors(CompanyType.Office, createOffice).AllExecute(e => errorMessages.Add(e));

                errorMessageCallback(errorMessages);
                return false;
            }

            // Casts the view model to ISetupTeardown, so the view activated by the name below must
            // supply one; returning true lets activation continue.
            Func<IView, IViewModel, bool> setupView = (v, vm) =>
            {
                ((ISetupTeardown)vm).SetupParameter = new CreateCompanySetupParameter { CompanyTemplates = createCompany, OfficeTemplates = createOffice };
                v.IsModal = true;
                v.StartupHeight = 400;
                v.StartupWidth = 500;
                v.ResizeMode = ResizeMode.CanResizeWithGrip;
                v.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                return true;
            };

            DialogResult result = _ServiceLocator.GetInstance<IViewManager>().ActivateViewAsDialog("Daltetec.Rewe.Shared.Core.Allgemein.CreateCompanyStructure", DialogButtonsKind.OkCancel, DialogImageKind.Nothing, setupView);

            // Only an Ok result counts as created; Cancel or any other result returns false.
            return result == DialogResult.Ok;
        }

        public IEnumerable<ErrorResource> GetErrors(CompanyType companyType, CompanyTemplateStatus companyTemplateStatus)
        {
            // Any CompanyType other than Company or Office leaves the name null, and the method
            // then returns null instead of an empty list.
            string templateTypeName = null;

            switch (companyType)
            {
                case CompanyType.Company:
                    templateTypeName = "Companies";
                    break;
                case CompanyType.Office:
                    templateTypeName = "Offices";
                    break;
            }

            if (string.IsNullOrEmpty(templateTypeName))
            {
                return null;
            }
            else
            {
                List<ErrorResource> errorMessages = new List<ErrorResource>();
                AppendErrorMessage(companyTemplateStatus, errorMessages, templateTypeName);

                return errorMessages;
            }
        }

        private void AppendErrorMessage(CompanyTemplateStatus templateStatus, List<ErrorResource> messages, string templateTypeName)
        {
            // Messages come only for requested kinds. Example: an Office status of
            // Checked|Licenced gives one entry with the key
            // "CreateCompany_NoPermittionOffices_Text"; Checked alone adds
            // "CreateCompany_NoLicenceOffices_Text" as well.
            if (templateStatus.HasFlag(CompanyTemplateStatus.Checked))
            {
                if (!templateStatus.HasFlag(CompanyTemplateStatus.Licenced))
                {
                    messages.Add(new ErrorResource { MessageResourceKey = "CreateCompany_NoLicence" + templateTypeName + "_Text", MessageResourceBaseKey = _NavigationResourceBaseKey, IconResourceKey = _WarningResourceKey, IconResourceBaseKey = _DialogResourcesBaseKey });
                }

                if (!templateStatus.HasFlag(CompanyTemplateStatus.HasPermission))
                {
                    messages.Add(new ErrorResource { MessageResourceKey = "CreateCompany_NoPermittion" + templateTypeName + "_Text", MessageResourceBaseKey = _NavigationResourceBaseKey, IconResourceKey = _WarningResourceKey, IconResourceBaseKey = _DialogResourcesBaseKey });
                }
            }
        }
        
        #endregion public methods

        #region helper methods
        private bool IsAccessAllowed(AccessControlPermissions requestedPermissions, Guid functionPermission)
        {
            // Checks the permission in the "FunktionGlobal" category for the given function id;
            // the other arguments are null or Guid.Empty, so no company or object scope is passed.
            return _ServiceLocator.GetInstance<IAccessControlCmc>().IsAccessAllowed(null, requestedPermissions, null, Guid.Empty, "FunktionGlobal", functionPermission);
        }
        #endregion // helper methods
    }
}
