/*
 * Reads a person's portal login from Person_Portal and turns its LoginFlags into a LoginInfo. A
 * missing row and a database error both return null; the exception flag tells them apart.
 */
using System;
using DRAVABEX.Data;

namespace DRAVABEX.Applications.Global.Portal
{
    /// <summary>A person's portal login (Person_Portal).</summary>
    public class LoginInfo
    {
        public bool LoginAktiviert { get; private set; }

        /// <summary>
        /// The person's portal login, null without one; a database error gives null and sets
        /// exception.
        /// </summary>
        public static LoginInfo GetDefaultOrLinkTarget(int psId, bool linkTarget, out bool exception)
        {
            // Reset first, so every path that does not throw reports false.
            exception = false;
            try
            {
                IAkteDbBo service = new AkteDbBo();
                using (var connection = service.CreateSqlConnection())
                using (var command = service.CreateSqlCommand("SELECT LoginFlags FROM Person_Portal WHERE Ps_Id = @psId", connection))
                {
                    command.Parameters.AddWithValue("@psId", psId);
                    var flags = command.ExecuteScalar();
                    // ExecuteScalar gives null when there is no row and DBNull when the column is
                    // NULL; both mean no login. Otherwise bit 8 decides: flags 12 gives 12 & 8 =
                    // 8, so active; flags 5 gives 0, so inactive.
                    return flags == null || flags == DBNull.Value ? null : new LoginInfo { LoginAktiviert = (Convert.ToInt32(flags) & 8) != 0 };
                }
            }
            catch (Exception)
            {
                // Any failure, including opening the connection, lands here.
                exception = true;
                return null;
            }
        }
    }
}
