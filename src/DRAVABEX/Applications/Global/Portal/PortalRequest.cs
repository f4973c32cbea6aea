using System;
using System.Data.SqlClient;

namespace DRAVABEX.Applications.Global.Portal
{
    /// <summary>
    /// Portal settings and logins, read from the product database (connection string "DRAVABEX").
    /// </summary>
    public static class PortalRequest
    {
        /// <summary>
        /// A global value (tGlobalValue) counts as set when it exists and is not 0.
        /// </summary>
        public static bool GetGlobalValueBool(int id)
        {
            object value = Scalar("SELECT Value FROM tGlobalValue WHERE Id = @p", id);
            return value != null && value != DBNull.Value && Convert.ToInt32(value) != 0;
        }

        /// <summary>
        /// The clerk logged on to the product (srvBS: the login's employee id).
        /// </summary>
        public static OfficeClerk GetAngemeldeterMitarbeiterEx()
        {
            return new OfficeClerk { Ps_Id = new Interop.srvBS.BSGlobalClass().BS_plMitIdLogin };
        }

        /// <summary>
        /// True when the client or office has a linked portal login (LoginFlags 8).
        /// </summary>
        public static bool HasActivatedPortallogin(int psId)
        {
            const string sql = "SELECT COUNT(*) FROM Person_Portal WHERE Ps_Id = @p AND dlNetworkMemberType IN (5, 10) AND LoginFlags & 8 <> 0";
            return Convert.ToInt32(Scalar(sql, psId)) > 0;
        }

        private static object Scalar(string sql, object value)
        {
            using (var connection = new DRAVABEX.Data.AkteDbBo().CreateSqlConnection())
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@p", value);
                return command.ExecuteScalar();
            }
        }
    }
}
