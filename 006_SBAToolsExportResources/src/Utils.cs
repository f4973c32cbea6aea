using System;
using Uniarchiv;

namespace SBA.Tools.Export.Resources
{
    internal static class Utils
    {
        /// <summary>
        /// Logs the record's user in to the instance under the name BuildUpSbaUser decides.
        /// customError carries a refused name (self-booking conflicts), loginMessage the server's
        /// answer to a failed login.
        /// </summary>
        internal static bool LoginUD(UDInstance udInstance, SBA.Record.Interface.RecordInfo info, out string customError, out string loginMessage)
        {
            customError = string.Empty;
            loginMessage = string.Empty;

            try
            {
                info.BuildUpSbaUser(out bool loginAsUserIsMandant);
            }
            catch (ApplicationException ex)
            {
                customError = ex.Message;
                return false;
            }

            return udInstance.Login(info.User, out loginMessage);
        }
    }
}
