using System;
using System.Data;

namespace GARVODEX
{
    public class User
    {
        /// <summary>
        /// Every method reuses this single helper and overwrites its com, dr and da members,
        /// opening the connection and closing it again before returning.
        /// </summary>
        DBConnection dbconn = new DBConnection();
        /// <summary>
        /// Holds the last integer result across calls; methods that read no row return whatever an
        /// earlier call left here, starting from 0.
        /// </summary>
        public int retint = 0;
        /// <summary>
        /// SelectUsers clears and refills this one DataSet, so every call returns the same
        /// instance.
        /// </summary>
        public DataSet retds = new DataSet();
        /// <summary>
        /// Keeps the last RegMode read; GetUserRegMode returns it unchanged when no row matches.
        /// </summary>
        public string retstring = "";

        /// <summary>
        /// Returns the UserId of an Active user whose name and password both match, or 0 when none
        /// does. Null arguments are sent as empty strings, and only the first matching row is read.
        /// </summary>
        public int AuthenticateUser(string UserName, string UserPassword)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT UserId FROM dbo.tblUser WHERE (UserName = @UserName) AND (Password=@Password) AND Status='Active'", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@UserName", UserName ?? "");
            dbconn.com.Parameters.AddWithValue("@Password", UserPassword ?? "");
            dbconn.dr = dbconn.com.ExecuteReader();
            int ret;
            if (dbconn.dr.Read())
            {
                ret = dbconn.dr.GetInt32(0);
            }
            else
            {
                ret = 0;
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return ret;
        }
        /// <summary>
        /// Fills a "Users" table with the ids and names of active users. Clear runs first so that
        /// repeated calls don't add rows onto the previous result.
        /// </summary>
        public DataSet SelectUsers()
        {
            retds.Clear();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT UserId,UserName FROM dbo.tblUser WHERE Status='Active'", dbconn.con);
            dbconn.da.Fill(retds, "Users");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Stores the largest UserId in retint and returns it.
        /// </summary>
        public int GetMaxUserId()
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Max(UserId) from tblUser", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retint = dbconn.dr.GetInt32(0);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// True when any tblUser row has this name, whatever its Status, so names of inactive users
        /// still count as taken.
        /// </summary>
        public Boolean IsUserNameExist(String UserName)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT UserName from tblUser where UserName=@UserName", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@UserName", UserName ?? "");
            dbconn.dr = dbconn.com.ExecuteReader();
            Boolean ret = false;
            if (dbconn.dr.Read())
            {
                ret = true;
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return ret;
        }
        /// <summary>
        /// Inserts the user as an Active Trial account and reads the new identity in the same
        /// batch. It then adds a tblUserDetails row that joins today and ends today plus 30 days,
        /// with RemainingDays 30. Returns the affected-row count of that second insert, which is 1
        /// when it succeeds.
        /// </summary>
        public int InsertUser(String UserName, String Password, String ForeName, String SurName, String Email)
        {
            DateTime presdate = DateTime.Today;
            DateTime enddate = presdate.AddDays(30);
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblUser (UserName, Password, ForeName, SurName, Email, RegMode, Status) values(@UserName,@Password,@ForeName,@SurName,@Email,'Trial', 'Active');SELECT SCOPE_IDENTITY()", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@UserName", UserName ?? "");
            dbconn.com.Parameters.AddWithValue("@Password", Password ?? "");
            dbconn.com.Parameters.AddWithValue("@ForeName", ForeName ?? "");
            dbconn.com.Parameters.AddWithValue("@SurName", SurName ?? "");
            dbconn.com.Parameters.AddWithValue("@Email", Email ?? "");
            // SCOPE_IDENTITY comes back as a decimal, and Convert.ToInt32 turns it into the key
            // used for the details row.
            int UserId = Convert.ToInt32(dbconn.com.ExecuteScalar());
            dbconn.closeConnection();

            // The details insert is a separate command on a reopened connection, so it runs only
            // after the user insert has returned its id.
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblUserDetails (UserId, JoiningDate, EndDate, RemainingDays) values(@UserId,@JoiningDate,@EndDate,30)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@UserId", UserId);
            dbconn.com.Parameters.AddWithValue("@JoiningDate", presdate);
            dbconn.com.Parameters.AddWithValue("@EndDate", enddate);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Restarts the 30-day period from today for an existing details row. Returns the affected
        /// rows, which is 0 if the user has no details row.
        /// </summary>
        public int UpdateUserDetails(int UserId)
        {
            DateTime presdate = DateTime.Today;
            DateTime enddate = presdate.AddDays(30);

            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblUserDetails set JoiningDate=@JoiningDate, EndDate=@EndDate, RemainingDays=30 Where UserId=@UserId", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@JoiningDate", presdate);
            dbconn.com.Parameters.AddWithValue("@EndDate", enddate);
            dbconn.com.Parameters.AddWithValue("@UserId", UserId);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Stores the whole days from CurrDate to EndDate in RemainingDays and returns the UPDATE's
        /// affected-row count, not the day count. For example, an EndDate 10.5 days ahead gives
        /// ts.Days 10, since Days truncates, and a CurrDate past EndDate gives a negative number.
        /// </summary>
        public int CalculateRemainingDays(int UserId, DateTime CurrDate)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT JoiningDate, EndDate, RemainingDays from tblUserDetails where UserId=" + UserId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                DateTime EndDate = dbconn.dr.GetDateTime(1);
                TimeSpan ts = EndDate - CurrDate;
                retint = int.Parse(ts.Days.ToString());
            }
            dbconn.dr.Close();
            // If no row was read, retint still holds its earlier value and that value is written,
            // although the UPDATE then matches no row.
            dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblUserDetails Set RemainingDays=" + retint + " where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns RemainingDays as last stored by CalculateRemainingDays, or the 30 set by
        /// InsertUser or UpdateUserDetails, so call CalculateRemainingDays first to get a current
        /// count.
        /// </summary>
        public int GetRemainingDays(int UserId)
        {
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT RemainingDays from tblUserDetails where UserId=" + UserId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retint = dbconn.dr.GetInt32(0);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns the user's RegMode, which InsertUser sets to 'Trial'.
        /// </summary>
        public String GetUserRegMode(int UserId)
        {
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT RegMode from tblUser where UserId=" + UserId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr.GetString(0);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retstring;
        }
    }
}
