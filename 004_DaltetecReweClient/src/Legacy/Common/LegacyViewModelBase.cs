/*
 * Base for legacy document view models: it loads the DocumentData that describes the open
 * document, wires document events and offers print and send-to helpers. BuildUp subscribes to
 * title changes and, when DocumentData is still null, loads it through LegacyRepository from the
 * document POCO, the current company and the logged-in user. It registers the result in the
 * service locator and only then runs the base BuildUp. SetupAsync and TeardownAsync add and remove
 * the active-document handler on a thread-pool thread, and teardown also drops the title
 * subscription from BuildUp. SendToIsPossible checks portal and login conditions before a send and
 * notifies the integration object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.Security;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Client.Core.Infrastructure;
using Daltetec.Framework.Client.Core.Infrastructure.ClientModelCachesInterfaces;
using Daltetec.Framework.Server.Core.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Rewe.Client.Core.Infrastructure;
using Daltetec.Rewe.Client.Legacy.Common.Services;
using Daltetec.Rewe.Sys.ExceptionHandling;
using Tampa.Kernel;
using DRAVABEX.Applications.Global.Portal;
using DRAVABEX.Data;

namespace Daltetec.Rewe.Client.Legacy.Common
{
    public abstract class LegacyViewModelBase : LegacyBusinessApplicationViewModelBase
    {
        private static int _UserLoggedIn;

        private System.Windows.Input.Cursor _CurrentCursor;

        private SubscriptionToken _DocumentTitleChangedToken;

        private ICommand _PrintCommand;

        private ICommand _PrintPreviewCommand;

        /// <summary>
        /// Stays null until BuildUp loads it. A value a subclass sets before BuildUp is kept, and
        /// is then neither reloaded nor registered.
        /// </summary>
        public DocumentData DocumentData { get; protected set; }

        public System.Windows.Input.Cursor CurrentCursor
        {
            get { return _CurrentCursor; }
            set
            {
                // PropertyChanged is raised only when the cursor actually changes, so reassigning
                // the same cursor does not notify the view.
                if (_CurrentCursor != value)
                {
                    _CurrentCursor = value;
                    this.RaisePropertyChanged(() => CurrentCursor);
                }
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                // Created once. Both execute and can-execute forward to PrintDocumentCommand with
                // PrintMode.PrintWithDialog, so the command is only available when that command is.
                return _PrintCommand ?? (_PrintCommand = new DelegateCommand<object>(param => PrintDocumentCommand.Execute(PrintMode.PrintWithDialog), param => PrintDocumentCommand.CanExecute(PrintMode.PrintWithDialog)));
            }
        }

        public ICommand PrintPreviewCommand
        {
            get
            {
                // Same as PrintCommand, but with PrintMode.Preview.
                return _PrintPreviewCommand ?? (_PrintPreviewCommand = new DelegateCommand<object>(param => PrintDocumentCommand.Execute(PrintMode.Preview), param => PrintDocumentCommand.CanExecute(PrintMode.Preview)));
            }
        }

        #region construct and destruct

        protected LegacyViewModelBase(IServiceLocator serviceLocator, ILicensingCmc licensingCmc)
            : base(serviceLocator, licensingCmc)
        {
        }

        /// <summary>
        /// Resolved in RegisterEvents(true) and cleared again in RegisterEvents(false), so it is
        /// null before setup and after teardown.
        /// </summary>
        protected IActiveDocumentService ActiveDocumentService { get; private set; }

        protected abstract void OnActiveDocumentChanged(object sender, EventArgs e);

        /// <summary>
        /// With true, resolves the active-document service and hooks OnActiveDocumentChanged. With
        /// false, unsubscribes the title-change token from BuildUp and unhooks the handler. Each
        /// handle is set to null after removal, so a repeated teardown finds nothing left and does
        /// nothing.
        /// </summary>
        protected virtual void RegisterEvents(bool register)
        {
            if (register)
            {
                ActiveDocumentService = ServiceLocator.GetInstance<IActiveDocumentService>();
                ActiveDocumentService.SelectedDocumentChanged += OnActiveDocumentChanged;
            }
            else
            {
                if (_DocumentTitleChangedToken != null)
                {
                    var documentTitleChangedEvent = ServiceLocator.GetInstance<DocumentTitleChangedEvent>();
                    documentTitleChangedEvent.Unsubscribe(_DocumentTitleChangedToken);
                    _DocumentTitleChangedToken = null;
                }

                if (ActiveDocumentService != null)
                {
                    ActiveDocumentService.SelectedDocumentChanged -= OnActiveDocumentChanged;
                    ActiveDocumentService = null;
                }
            }
        }

        /// <summary>
        /// Registration runs inside Task.Run, so it happens on a thread-pool thread and is only
        /// complete once the returned task finishes. Callers that rely on the handler must await
        /// it.
        /// </summary>
        public virtual Task SetupAsync()
        {
            return Task.Run(() => { RegisterEvents(true); });
        }

        /// <summary>
        /// Counterpart of SetupAsync, removing the same registrations on a thread-pool thread.
        /// </summary>
        public virtual Task TeardownAsync()
        {
            return Task.Run(() => { RegisterEvents(false); });
        }

        /// <summary>
        /// Picks the ribbon structure resource for the document. For AppId 12 and DocVKey "ABC" the
        /// key is "12-ABC.xml", looked up in the concrete subclass's assembly under its namespace
        /// plus ".RibbonStructures". Until BuildUp has loaded DocumentData the method returns null.
        /// </summary>
        public override IEnumerable<IRibbonContextualTabGroup> CreateRibbonContextualTabGroups(IRibbon ribbon)
        {
            if (DocumentData != null)
            {
                var keyTabGroup = string.Format("{0}-{1}.xml", DocumentData.AppId, DocumentData.DocVKey);

                return GetContextualTabgroups(ribbon, GetType().Assembly, GetType().Namespace + ".RibbonStructures", keyTabGroup);
            }

            return null;
        }


        public override bool BuildUp()
        {
            ServiceLocator.WriteLog(TraceEventType.Verbose, "ViewModelBase BuilUp Start");

            // The token is kept so that RegisterEvents(false) can unsubscribe. Each published
            // title is written into DocumentData.DocumentName.
            _DocumentTitleChangedToken = ServiceLocator.GetInstance<DocumentTitleChangedEvent>().Subscribe(title =>
            {
                this.DocumentData.DocumentName = title;
            });


            if (DocumentData == null)
            {
                var srpService = ServiceLocator.GetInstance<LegacyRepository>();
                // No current company, or one without a name, is passed on as an empty string.
                string mandant = ServiceLocator.GetInstance<INavigationCmc>().CurrentCompany?.Name ?? String.Empty;
                // The login name of the current principal identifies the user, both for the
                // user-id lookup and for GetDocumentData.
                string userLogin = ((IPrincipal)ServiceLocator.GetInstance<IPrincipalCmc>().CurrentPrincipal).Identity.Name;


                // There are three load paths. A document flagged as outside the navigation loads
                // by template id, with company data taken from navigation. One without a
                // folder-structure id loads by template. Any other loads from the POCO itself. The
                // first two paths share the ContextData built from the document template.
                if (DocumentPoco.IdFolderStructure == Guid.Empty || DocumentPoco.DocumentNotInNavigation)
                {
                    var docTemplatePoco = DocumentPoco.DocumentTemplate;
                    var ctxData = new ContextData()
                    {
                        AppId = docTemplatePoco.ApplicationId.ToInteger(),
                        AppName = docTemplatePoco.DisplayName,
                        DocVId = docTemplatePoco.Id.ToInteger(),
                        DocVKey = docTemplatePoco.DocumentTemplateKey,
                        Jahr = DocumentPoco.CalendarYear,
                        MitId = srpService.GetUserIdByName(userLogin),
                    };

                    // The company fields are filled only when navigation has a current company;
                    // otherwise PersonId, ManNr and Aktentyp are left unset in ContextData.
                    if (DocumentPoco.DocumentNotInNavigation)
                    {
                        var cmc = ServiceLocator.GetInstance<INavigationCmc>();
                        if (cmc != null && cmc.CurrentCompany != null)
                        {
                            ctxData.PersonId = cmc.CurrentCompany.PersonId.ToInteger();
                            ctxData.ManNr = cmc.CurrentCompany.CompanyNumber;
                            ctxData.Aktentyp = (int) cmc.CurrentCompany.CompanyType;
                        }

                        DocumentData = srpService.GetDocumentDataByDocumentTemplateId(ctxData, mandant, applyFrom: true);
                        // The name from the POCO replaces whatever name the repository returned.
                        DocumentData.DocumentName = DocumentPoco.DocumentName;
                        // For application id 1000027 only, a SecureString registered under the
                        // name "password" is converted to a plain string and stored in
                        // AppSpecific. If the lookup yields null, AppSpecific stays as loaded.
                        if (DocumentData.AppId == 1000027)
                        {
                            var password = ServiceLocator.GetInstance<SecureString>("password");
                            if (password != null)
                            {
                                DocumentData.AppSpecific = password.ConvertToUnsecureString();
                            }
                        }
                    }
                    else
                    { 
                        DocumentData = srpService.GetDocumentDataByDocumentTemplate(docTemplatePoco.Id.ToInteger(), ctxData, mandant);
                    }
                }
                else
                {
                    DocumentData = srpService.GetDocumentData(DocumentPoco, userLogin, mandant);
                }

                // Registered so that later resolves of DocumentData from the service locator
                // return this same instance.
                ServiceLocator.RegisterInstance<DocumentData>(DocumentData);
            }


            // The base BuildUp runs only after DocumentData is available. Its result is ignored,
            // and true is always returned.
            base.BuildUp();

            ServiceLocator.WriteLog(TraceEventType.Verbose, "ViewModelBase BuilUp End");
            return true;
        }

        /// <summary>
        /// Only FpServ and FpIntServ are checked; any other output type returns true at once,
        /// without notification. For both checked types the portal must be active and the
        /// document's Aktentyp must not be Direct, and FpServ also needs an activated login for the
        /// person. On the first failed check a message box is shown and false is returned. When all
        /// checks pass, the integration object receives the create-object notification with the
        /// user's MitId.
        /// </summary>
        protected bool SendToIsPossible(SendToOutputType outputType)
        {
            if (outputType == SendToOutputType.FpServ || outputType == SendToOutputType.FpIntServ)
            {
                if (!PortalStatusHelper.PortalAktiviert())
                {
                    MessageBox.Show(
                        "DORRINEX Online ist nicht aktiviert. Bitte wenden Sie sich an Ihren Systemadministrator.",
                        "Abbruch",
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                    return false;
                }

                if (this.DocumentData.Aktentyp == (int) CompanyType.Direct)
                {
                    MessageBox.Show("Das Senden von Dokumenten an DORRINEX Direkt ist aus den Zentralen Stammdaten heraus nicht möglich.", "Abbruch", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return false;
                }
            }

            if (outputType == SendToOutputType.FpServ)
            {
                bool exception;
                var login = LoginInfo.GetDefaultOrLinkTarget(DocumentData.PersonId, false, out exception);
                if (login == null || !login.LoginAktiviert)
                {
                    // The recipient shown defaults to the mandator as "Name (Number)", e.g.
                    // "Muster (4711)". For Bca it is replaced by the person's short name and
                    // number, or by an empty string when that person row is not found.
                    string who = this.DocumentData.Aktentyp == ((int) CompanyType.Bca) ? "diese Kanzlei" : "diese Firma";
                    string empfaenger = String.Format("{0} ({1})", DocumentData.MandantorName, DocumentData.ManNr);
                    if (this.DocumentData.Aktentyp == ((int)CompanyType.Bca))
                    {
                        string name;
                        int nr;
                        bool success = GetPersonData(DocumentData.PersonId, out name, out nr);
                        if (success)
                        {
                            empfaenger = String.Format("{0} ({1})", name, nr);
                        }
                        else
                        {
                            empfaenger = "";
                        }

                    }
                    MessageBox.Show("DORRINEX Online Empfänger nicht gefunden:" + "\r\n'" + empfaenger + "'" + "\r\n\r\nFür " + who + " / Empfänger besteht kein aktives DORRINEX Online Login.", "Abbruch", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }

            if (outputType == SendToOutputType.FpServ || outputType == SendToOutputType.FpIntServ)
            {
                // Sent only after every check above has passed, through a newly created proxy.
                IntegrationProxy.Create().SendCreateObjectNotifyMessage(DocumentData.MitId);
            }

            return true;
        }

        /// <summary>
        /// Reads the number and short name of one person row by Ps_Id, with the id passed as a SQL
        /// parameter. Only the first returned row is used; when none exists the method returns
        /// false with an empty name and 0. The using blocks dispose the connection, command and
        /// reader.
        /// </summary>
        bool GetPersonData(int personId, out string kurzname, out int nr)
        {
            bool readSucceeded = false;
            kurzname = "";
            nr = 0;
            IAkteDbBo service = new AkteDbBo();
            using (var connection = service.CreateSqlConnection())
            {
                string sql = "SELECT Ps_Nr, Ps_Kurzname FROM Person_v4 WHERE Ps_Id = @personId";
                using (var command = service.CreateSqlCommand(sql, connection))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Parameters.AddWithValue("@personId", personId);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            nr = reader.GetInt32(0);
                            kurzname = reader.GetString(1);
                            readSucceeded = true;
                        }
                    }
                }
            }
            return readSucceeded;
        }

        static int _MaxGdiObjectsCount = -1;

        #endregion
    }
}
