/*
 * Bundles ADO.NET objects as public fields that callers set and share. openConnection stores a
 * newly opened connection in con, replacing any earlier one. closeConnection closes whatever con
 * holds at that moment. ClearPools empties every SqlClient connection pool in the process, so the
 * next open makes a new physical connection.
 */
using System.Web;
using System.Data.SqlClient;

namespace GARVODEX
{
    public class DBConnection
    {
        public SqlConnection con;
        public SqlConnection con1;
        public SqlConnection con2;
        public SqlCommand com;
        public SqlCommand com1;
        public SqlCommand com2;
        public SqlDataAdapter da;
        public SqlDataReader dr;
        public SqlDataReader dr1;
        public System.Data.DataSet ds;

        /// <summary>
        /// Opens a new connection each time, to the database that web.config's "Quester"
        /// connection string names.
        /// </summary>
        public void openConnection()
        {

	    con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["Quester"].ConnectionString);

            con.Open();
        }

        public void closeConnection()
        {
            con.Close();
        }

        public void ClearPools()
        {
            SqlConnection.ClearAllPools();
        }
    }
}
