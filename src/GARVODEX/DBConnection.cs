using System.Web;
using System.Data.SqlClient;

namespace GARVODEX
{
    /// <summary>
    /// Holds one connection, command, adapter and reader at a time. A caller's next command
    /// replaces the previous one in these shared fields, so a single instance is used by one
    /// sequence of calls at a time.
    /// </summary>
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
        /// Opens a new LocalDB connection each time, attaching the database file given in the
        /// connection string.
        /// </summary>
        public void openConnection()
        {

	    con = new SqlConnection(@"Data Source=(LocalDB)\v11.0;AttachDbFilename=C:\Users\devuser\OneDrive\Documents\Visual Studio 2012\Projects\sybevik (Latest)\sybevik (Latest)\sybevik\sybevik\App_Data\Quester.mdf;Integrated Security=True");

            con.Open();
        }

        /// <summary>
        /// Closes only the connection opened by the last openConnection call; with pooling, this
        /// returns it to the pool.
        /// </summary>
        public void closeConnection()
        {
            con.Close();
        }

        /// <summary>
        /// Empties every SqlClient connection pool in the process, not only this class's pool.
        /// </summary>
        public void ClearPools()
        {
            SqlConnection.ClearAllPools();
        }
    }
}
