/*
 * Wraps the session with the archive server's UD instance for an export run. Login first checks
 * that the scanning module is installed, licensed and at a fitting version. It then creates the UD
 * instance lazily through the private property and logs in, unless the instance is already
 * registered. _isStarted remembers whether this object did the login, and Logout only tears the
 * session down in that case. CreateExchangeFiles and GetExportComToolsResources use the same
 * lazily created instance as Login. The extension methods on RecordInfo build the login user name
 * and check whether that user may log in for the given client.
 */
using System;
using Uniarchiv;
using Uniarchiv.UDUCommon;
using Uniarchiv.SDK.BBS;
using Uniarchiv.SDK;
using Uniarchiv.SDK.DMS;
using Dorrinex.Diagnostics;
using UAManagement.BBS;
using SBA.Tools.ExportHelper.Enumerations;
using SBA.Tools.ExportHelper;
using Uniarchiv.SearchData;
using Uniarchiv.UVUCommon;
using System.Security.AccessControl;
using System.Security.Principal;

namespace SBA.Tools.Export.Resources
{
    //Klasse zur Anmeldung an der SBA-Instanz
    public class ResourcesInstance
    {
        /// <summary>
        /// Created on first access to UDInstance and null until then; Logout uses this to tell that
        /// nothing was ever started.
        /// </summary>
        private UDInstance _udInstance;
        
        private readonly SBA.Record.Interface.RecordInfo _info;
        /// <summary>
        /// True only when Login itself performed the login; an instance that was already registered
        /// leaves it false, so Logout does not end a session this object did not open.
        /// </summary>
        private bool _isStarted;

        public ResourcesInstance(SBA.Record.Interface.RecordInfo info)
        {
            _info = info;
        }

        /// <summary>
        /// NoSBA covers a missing, unlicensed or wrongly versioned scanning module; NotSuccessful
        /// covers instance creation and login failures.
        /// </summary>
        public enum ResourcesLoginResult
        {
            Successful,
            NotSuccessful,
            NoSBA
        }

        /// <summary>
        /// Fetches the UD instance from the instance server on the first read and caches it; later
        /// reads return the cached object.
        /// </summary>
        private UDInstance UDInstance
        {
            get
            {
                if (_udInstance == null)
                {
                    _udInstance = UAInstanceServer.GetInstance().GetUDInstance();
                }
                return _udInstance;
            }
        }

        /// <summary>
        /// Returns NoSBA with the same message for all three module checks, NotSuccessful when
        /// creating the instance throws or the login fails, and Successful otherwise; message stays
        /// empty on success.
        /// </summary>
        public ResourcesLoginResult Login(out string message)
        {
            message = string.Empty;

            const string sbaNotInstalled = @"'Scannen - Buchen - Archivieren' ist nicht mit der korrekten Version installiert.";

            var connector = new SBA.ArchiveConnector.BDV.ConnectorBDV();

            // The checks run in the order installed, licensed, version, and the first failing one
            // ends the call.
            if (!connector.IsInstalled(SBA.Record.Interface.Connector.SBAModul.Scannen))
            {
                message = sbaNotInstalled;
                Statics.Trace.TraceInformation(message);
                return ResourcesLoginResult.NoSBA;
            }

            if (!connector.IsLicenced(SBA.Record.Interface.Connector.SBAModul.Scannen))
            {
                message = sbaNotInstalled;
                Statics.Trace.TraceInformation(message);
                return ResourcesLoginResult.NoSBA;
            }

            if (!connector.IsVersionOk(SBA.Record.Interface.Connector.SBAModul.Scannen))
            {
                message = sbaNotInstalled;
                Statics.Trace.TraceInformation(message);
                return ResourcesLoginResult.NoSBA;
            }

            try
            {
                // Reading the property forces creation here, so an exception from the instance
                // server becomes a NotSuccessful result instead of escaping from the later calls.
                var instance = UDInstance; //nur zur Initialisierung
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return ResourcesLoginResult.NotSuccessful;
            }

            // An instance that is already registered is reused as it is, with no login and no
            // SetMandant call.
            if (UDInstance.SuccessfullRegistered)
            {
                _isStarted = false;
                return ResourcesLoginResult.Successful;
            }

            // LoginUD reports two separate texts; the branch below decides which one reaches the
            // caller.
            _isStarted = Utils.LoginUD(UDInstance, _info, out string customError, out string loginMessage);

            if (!_isStarted)
            {
                // customError, when present, wins over loginMessage and is prefixed with the user
                // name.
                if (!string.IsNullOrEmpty(customError))
                {
                    message = "Die Anmeldung des Benutzers " + _info.User + " war nicht erfolgreich:\n" + customError;
                    return ResourcesLoginResult.NotSuccessful;
                }
                else
                {
                    message = loginMessage;
                    return ResourcesLoginResult.NotSuccessful;
                }
            }

            // After a successful login the instance is bound to the client and office numbers of
            // the record info.
            UDInstance.SetMandant(_info.ClientNo, _info.OfficeNo, 0, -1);

            return ResourcesLoginResult.Successful;
        }

        /// <summary>
        /// Always passes useLinkToDoc as true; the int result and the message come straight from
        /// CreateExchangeFilesFromUA.
        /// </summary>
        public int CreateExchangeFiles(string[] uaArchiveIds, string pathName, out string message)
        {
            bool useLinkToDoc = true;
            return UDInstance.CreateExchangeFilesFromUA(uaArchiveIds, pathName, out message, useLinkToDoc);
        }

        public void Logout()
        {
            // No instance was ever created, so there is nothing to log out.
            if (_udInstance == null)
                return;

            var udInstance = UDInstance;

            // Sessions this object did not start are left untouched.
            if (!_isStarted)
                return;

            // Logs out, disposes the user context, and then removes the instance from the instance
            // server by its UID.
            udInstance.Logout();
            if (udInstance.UserContext != null)
                udInstance.UserContext.Dispose();

            UAInstanceServer.GetInstance().DeleteUDInstance(udInstance.InstanceUID);
        }

        /// <summary>
        /// The returned object shares this object's UD instance and releases its COM object only
        /// when it is disposed.
        /// </summary>
        public SBAExportComToolsResources GetExportComToolsResources()
        {
            return new SBAExportComToolsResources(UDInstance);
        }
    }

    internal static class InternalClassExtensions
    {
        /// <summary>
        /// Builds "&lt;AkteUser&gt;_M&lt;ClientNo&gt;" when OfficeNo is 0 and
        /// "&lt;AkteUser&gt;_K&lt;ClientNo&gt;" otherwise; for example AkteUser "abc", ClientNo 12
        /// and OfficeNo 0 give "abc_M12". Returns null for null info.
        /// </summary>
        internal static string AspUserName(this SBA.Record.Interface.RecordInfo info)
        {
            if (info == null)
                return null;

            var strMandOff = info.OfficeNo == 0 ? "M" : "K";
            return $"{info.AkteUser}_{strMandOff}{info.ClientNo}";
        }

        /// <summary>
        /// Decides which user name to log in with and writes it to info.User. With UserIsMandant
        /// set, the client-specific name from AspUserName is used unless the plain user is already
        /// bound to this client or to none (MBF 0). Throws ApplicationException when the chosen
        /// user is bound to another client, and info.User is then left unchanged.
        /// </summary>
        internal static void BuildUpSbaUser(this SBA.Record.Interface.RecordInfo info, out bool loginAsUserIsMandant)
        {
            loginAsUserIsMandant = false;

            var userName = info.AkteUser;
            var useMandantAsUser = info.UserIsMandant;
            var message = string.Empty;

            var ok = true;

            // The SDK user object is opened for the lookups below and closed before the validation
            // exception is thrown.
            var sdkUser = new SDKUser("SDK_ACCESS_KEY_PLACEHOLDER");
            sdkUser.Open();

            //Prüfung, ob der Aufruf des SDK in diesem Fall zulässig ist, durchführen
            if (useMandantAsUser)
            {
                // Example: a plain user with MBF 12 and ClientNo 12, or with MBF 0, switches back
                // to the plain name; a missing entry (null) keeps the client-specific name.
                var mandInfo = sdkUser.GetByExternUser(userName);

                if (mandInfo != null)
                {
                    if(mandInfo.MBF == info.ClientNo)
                        useMandantAsUser = false; //es ist dann trotzdem sinnvoll den normalen User stattdessen zu verwenden

                    if (mandInfo.MBF == 0)
                        useMandantAsUser = false; //es ist dann trotzdem sinnvoll den normalen User stattdessen zu verwenden
                }
            }

            if (useMandantAsUser)
            {
                userName = info.AspUserName();
                loginAsUserIsMandant = true;
            }

            // Only reached with the client-specific name, which must not be bound to a different
            // client.
            if (info.UserIsMandant & useMandantAsUser)
            {
                var mandInfo = sdkUser.GetByExternUser(userName);

                if (mandInfo != null && mandInfo.MBF != info.ClientNo)
                {
                    ok = false;
                    message = string.Format("Der Benutzer {0} kann nicht als Selbstbucher für Mandant {1} angemeldet werden.", userName, info.ClientNo);
                }
            }

            // For plain users a binding to another client blocks the login: MBF 7 with ClientNo 12
            // throws, while MBF 0 or 12 passes. When UserIsMandant was set but switched back
            // above, neither check runs.
            if (!info.UserIsMandant)
            {
                var mandInfo = sdkUser.GetByExternUser(userName);

                if (mandInfo != null && mandInfo.MBF != 0 && mandInfo.MBF != info.ClientNo)
                {
                    ok = false;
                    message = string.Format("Der Benutzer {0} ist Selbstbucher für Mandant {1} und kann deshalb nicht für Mandant {2} angemeldet werden."
                        , userName, mandInfo.MBF, info.ClientNo);
                }

            }

            sdkUser.Close();

            if (!ok)
                throw new ApplicationException(message);

            // Mutates the passed record info, so later code reading info.User sees the chosen
            // name.
            info.User = userName;
        }
    }
}
