/*
 * Holds ADO.NET connection, command, adapter and reader objects as public fields that callers set
 * and use directly. openConnection builds and opens con from the configured connection string,
 * closeConnection closes it, and ClearPools empties the connection pools. Test uses these in a
 * fixed order for each query: ClearPools, openConnection, run the statement through com, dr or da,
 * then closeConnection.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace BRADENO
{
    public class DBConnection
    {
        /// <summary>
        /// Replaced on every openConnection call, so closeConnection closes whichever connection
        /// was opened last.
        /// </summary>
        public SqlConnection con;
        public SqlConnection con1;
        public SqlConnection con2;

        public SqlCommand com;
        public SqlCommand com1;
        public SqlCommand com2;

        public SqlDataAdapter da;
        public SqlDataAdapter da1;
        
        public SqlDataReader dr;
        public SqlDataReader dr1;

        public DataSet ds;

        public void openConnection()
        {
            // Each call builds a new connection from web.config's "wordutipia"; MultipleActiveResultSets
            // there lets a reader stay open while other commands run on the same connection.
            con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["wordutipia"].ConnectionString);
            // Closing a connection that was never opened does nothing, so Open is the step that
            // matters here.
            con.Close();
            con.Open();
        }
        public void openConnection1()
        {
            con1 = new SqlConnection(@"Data Source=sqlserver.example; Initial Catalog=appdb; User ID=appuser; Password='<db-password>';Max Pool Size=100;Min Pool Size=0;Pooling=true;");
            con1.Open();
        }        
        public void closeConnection()
        {
            con.Close();
        }
        public void closeConnection1()
        {
            con1.Close();
        }
         /// <summary>
         /// SqlConnection.ClearAllPools empties every pool in the process, not only the pool for
         /// this connection string, so the next Open needs a new physical connection.
         /// </summary>
         public void ClearPools()
        {
            System.Data.SqlClient.SqlConnection.ClearAllPools();
        }
    }
}
