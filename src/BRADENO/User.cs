/*
 * Reads and writes user accounts in tblUser and each user's trial period in tblUserDetails. All
 * work goes through one private DBConnection whose command, reader and adapter fields every method
 * reuses. Each method opens a connection, runs one or two statements, closes the connection, and
 * returns an id, a flag, a count, a value or a DataSet. Methods named InQuester use the separate
 * con1, com1, dr1 and da1 members, opened with openConnection1. Results are also left in the
 * public retint, retds and retstring fields, so each call overwrites what the last one left there.
 */
namespace BRADENO
{
    using System;
    using System.Data;

    public class User
    {
        /// <summary>
        /// Every method shares this single instance, so each call replaces the command, reader or
        /// adapter that the previous call stored in it.
        /// </summary>
        private DBConnection dbconn = new DBConnection();
        /// <summary>
        /// Methods that read a row leave this unchanged when no row is found. They then return
        /// whatever an earlier call stored, which is 0 on a fresh instance.
        /// </summary>
        public int retint;
        /// <summary>
        /// Every User method that fills this clears it first, so callers always get the same
        /// DataSet object back, and its contents change on the next call.
        /// </summary>
        public DataSet retds = new DataSet();
        /// <summary>
        /// Only GetUserRegMode sets this. A lookup that finds no row returns the empty starting
        /// value, or the previous result.
        /// </summary>
        public string retstring = "";

        /// <summary>
        /// Returns the UserId of the first active user whose name and password both match, or 0
        /// when no row matches. Null arguments are bound as empty strings, so they can only match
        /// stored empty values.
        /// </summary>
        public int AuthenticateUser(string UserName, string UserPassword)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT UserId FROM dbo.tblUser WHERE (UserName = @UserName) AND (Password=@Password) AND Status='Active'", this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@UserName", UserName ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Password", UserPassword ?? "");
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            int num = 0;
            if (this.dbconn.dr.Read())
            {
                num = this.dbconn.dr.GetInt32(0);
            }
            else
            {
                num = 0;
            }
            this.dbconn.dr.Close();
            this.dbconn.closeConnection();
            return num;
        }

        /// <summary>
        /// Fills a table named Users with the id and name of every active user. Clearing retds
        /// first means only this query's rows remain in it.
        /// </summary>
        public DataSet SelectUsers()
        {
            this.retds.Clear();
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT UserId,UserName FROM dbo.tblUser WHERE Status='Active'", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "Users");
            this.dbconn.closeConnection();
            return this.retds;
        }

        /// <summary>
        /// Returns every column of one user row. The id is placed in the SQL text as a quoted
        /// literal: UserId 7 produces WHERE UserID='7'.
        /// </summary>
        public DataSet SelectUserDetail(int UserId)
        {
            this.retds.Clear();
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT * FROM dbo.tblUser WHERE UserID='" + UserId + "'", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "Users");
            this.dbconn.closeConnection();
            return this.retds;
        }
        /// <summary>
        /// Looks the user up by email through con1 and da1 instead of the main connection. The rows
        /// are filled into the same Users table of retds.
        /// </summary>
        public DataSet SelectUserDetailInQuesterbyEmail(String email)
        {
            this.retds.Clear();
            this.dbconn.ClearPools();
            this.dbconn.openConnection1();
            this.dbconn.da1 = new System.Data.SqlClient.SqlDataAdapter("SELECT * FROM tblUser WHERE Email=@Email", this.dbconn.con1);
            this.dbconn.da1.SelectCommand.Parameters.AddWithValue("@Email", email ?? "");
            this.dbconn.da1.Fill(this.retds, "Users");
            this.dbconn.closeConnection1();
            return this.retds;
        }

        /// <summary>
        /// Returns the highest UserId. MAX always yields one row, so Read succeeds even on an empty
        /// table; the value is then NULL and GetInt32 throws instead of returning 0.
        /// </summary>
        public int GetMaxUserId()
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Max(UserId) from tblUser", this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                this.retint = this.dbconn.dr.GetInt32(0);
            }
            this.dbconn.dr.Close();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// True when at least one tblUser row has this exact name, whatever its Status. Inactive
        /// accounts therefore still count as taken.
        /// </summary>
        public bool IsUserNameExist(string UserName)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT UserName from tblUser where UserName=@UserName", this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@UserName", UserName ?? "");
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            bool flag = false;
            if (this.dbconn.dr.Read())
            {
                flag = true;
            }
            this.dbconn.dr.Close();
            this.dbconn.closeConnection();
            return flag;
        }

        /// <summary>
        /// True when any tblUser row, active or not, already holds this email. Null is checked as
        /// an empty string.
        /// </summary>
        public bool IsEmailExist(string email)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Email from tblUser where Email=@Email", this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@Email", email ?? "");
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            bool flag = false;
            if (this.dbconn.dr.Read())
            {
                flag = true;
            }
            this.dbconn.dr.Close();
            this.dbconn.closeConnection();
            return flag;
        }

        /// <summary>
        /// Same name check as IsUserNameExist, but run through con1, com1 and dr1.
        /// </summary>
        public bool IsUserNameExistInQuester(string UserName)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection1();
            this.dbconn.com1 = new System.Data.SqlClient.SqlCommand("SELECT UserName from tblUser where UserName=@UserName", this.dbconn.con1);
            this.dbconn.com1.Parameters.AddWithValue("@UserName", UserName ?? "");
            this.dbconn.dr1 = this.dbconn.com1.ExecuteReader();
            bool flag = false;
            if (this.dbconn.dr1.Read())
            {
                flag = true;
            }
            this.dbconn.dr1.Close();
            this.dbconn.closeConnection1();
            return flag;
        }

        /// <summary>
        /// True whenever a row with this UserId exists. The Email column is selected but its value
        /// is never read, so a NULL or empty email still returns true.
        /// </summary>
        public bool IsEmailExistCheckByUserID(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Email from tblUser where UserId='" + UserId + "'", this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            bool flag = false;
            if (this.dbconn.dr.Read())
            {
                flag = true;
            }
            this.dbconn.dr.Close();
            this.dbconn.closeConnection();
            return flag;
        }


        /// <summary>
        /// Uses an adapter fill instead of a reader. Clear removes rows but keeps the Users table,
        /// so Tables[0] is that table, and its row count reflects only this query. The matched rows
        /// stay in retds afterwards.
        /// </summary>
        public bool IsEmailExistInQuester(string email)
        {
            this.retds.Clear();

            this.dbconn.ClearPools();
            this.dbconn.openConnection1();
            this.dbconn.da1 = new System.Data.SqlClient.SqlDataAdapter("SELECT Email from tblUser where Email=@Email", this.dbconn.con1);
            this.dbconn.da1.SelectCommand.Parameters.AddWithValue("@Email", email ?? "");
            this.dbconn.da1.Fill(this.retds, "Users");
            this.dbconn.closeConnection1();
            bool flag = false;
            if((this.retds.Tables.Count>0) && (this.retds.Tables[0].Rows.Count>0))
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Creates an active user in Trial mode, then a tblUserDetails row that gives the user 30
        /// days from today. It returns the row count of the second insert (1 on success), not the
        /// new id.
        /// </summary>
        public int InsertUser(string UserName, string Password, string ForeName, string SurName, string Email)
        {
            DateTime today = DateTime.Today;
            DateTime time2 = today.AddDays(30.0);
            this.dbconn.openConnection();
            // SCOPE_IDENTITY in the same batch returns the identity generated by this insert.
            // ExecuteScalar hands it back as a decimal, and Convert.ToInt32 turns it into the id
            // linked below.
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblUser (UserName, Password, ForeName, SurName, Email, RegMode, Status) values(@UserName,@Password,@ForeName,@SurName,@Email,'Trial', 'Active');SELECT SCOPE_IDENTITY()", this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@UserName", UserName ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Password", Password ?? "");
            this.dbconn.com.Parameters.AddWithValue("@ForeName", ForeName ?? "");
            this.dbconn.com.Parameters.AddWithValue("@SurName", SurName ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Email", Email ?? "");
            int maxUserId = Convert.ToInt32(this.dbconn.com.ExecuteScalar());
            this.dbconn.closeConnection();
            this.dbconn.openConnection();
            // Both dates are joined into the SQL as text using DateTime's current-culture
            // ToString. How SQL Server reads them therefore depends on the formats of both the
            // application and the server.
            this.dbconn.com = new System.Data.SqlClient.SqlCommand(string.Concat(new object[] { "Insert into tblUserDetails (UserId, JoiningDate, EndDate, RemainingDays) values(", maxUserId, ",'", today, "','", time2, "',30)" }), this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Overwrites all five fields of one user and returns the rows affected, which is 0 for an
        /// unknown UserId. A null argument becomes an empty string, so it clears that column
        /// instead of keeping it.
        /// </summary>
        public int UpdateUser(string UserName, string Password, string ForeName, string SurName, string Email, int UserId)
        {
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblUser set UserName=@UserName,Password=@Password,ForeName=@ForeName,SurName=@SurName,Email=@Email Where UserId=" + UserId, this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@UserName", UserName ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Password", Password ?? "");
            this.dbconn.com.Parameters.AddWithValue("@ForeName", ForeName ?? "");
            this.dbconn.com.Parameters.AddWithValue("@SurName", SurName ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Email", Email ?? "");
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Restarts the period: JoiningDate becomes today, EndDate 30 days later, and RemainingDays
        /// 30. It returns the rows affected, so 0 means the user has no details row.
        /// </summary>
        public int UpdateUserDetails(int UserId)
        {
            DateTime today = DateTime.Today;
            DateTime time2 = today.AddDays(30.0);
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand(string.Concat(new object[] { "Update tblUserDetails set JoiningDate='", today, "', EndDate='", time2, "', RemainingDays=30 Where UserId=", UserId }), this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }
        /// <summary>
        /// Like UpdateUserDetails, but with a period length the caller chooses. days 0 makes
        /// EndDate equal JoiningDate, and a negative value puts EndDate before it.
        /// </summary>
        public int UpdateUserDetailsNew(int UserId, int days)
        {
            DateTime today = DateTime.Now;
            DateTime enddat = today.AddDays(days);
            
            this.dbconn.openConnection();
            
            // The MM/dd/yyyy format drops the time of day taken from DateTime.Now. RemainingDays
            // is sent as a quoted value, such as '45', for the server to convert.
            String updateQuery = "Update tblUserDetails set JoiningDate='" + today.ToString("MM/dd/yyyy") + "', EndDate='" + enddat.ToString("MM/dd/yyyy") + "', RemainingDays='" + days + "' Where UserId=" + UserId;
            
            this.dbconn.com = new System.Data.SqlClient.SqlCommand( updateQuery, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Recomputes RemainingDays as whole days from CurrDate to the stored EndDate and writes it
        /// back. It returns the update's row count, not the day count, so call GetRemainingDays
        /// afterwards to read the value.
        /// </summary>
        public int CalculateRemainingDays(int UserId, DateTime CurrDate)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT JoiningDate, EndDate, RemainingDays from tblUserDetails where UserId=" + UserId, this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                DateTime time2 = Convert.ToDateTime(this.dbconn.dr.GetDateTime(1));
                // TimeSpan.Days truncates toward zero. EndDate at midnight with CurrDate at 18:00
                // the day before gives 0, and a CurrDate past EndDate gives a negative count.
                TimeSpan span = time2 - CurrDate;
                this.retint = int.Parse(span.Days.ToString());
            }
            this.dbconn.dr.Close();
            // The reader is closed first because this update runs on the same connection. When no
            // details row exists, this update matches nothing and 0 is returned.
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblUserDetails Set RemainingDays=" + this.retint + " where UserId=" + UserId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Returns the stored RemainingDays without recomputing it. When no row exists, it returns
        /// the previous retint.
        /// </summary>
        public int GetRemainingDays(int UserId)
        {
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT RemainingDays from tblUserDetails where UserId=" + UserId, this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                this.retint = this.dbconn.dr.GetInt32(0);
            }
            this.dbconn.dr.Close();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Returns RegMode, which is 'Trial' for users created by InsertUser. When no user matches,
        /// it returns the previous retstring, which is empty on a new instance.
        /// </summary>
        public string GetUserRegMode(int UserId)
        {
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT RegMode from tblUser where UserId=" + UserId, this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                this.retstring = this.dbconn.dr.GetString(0);
            }
            this.dbconn.dr.Close();
            this.dbconn.closeConnection();
            return this.retstring;
        }


        /// <summary>
        /// Same update as UpdateUserDetailsNew, but sent through con1 and com1, with the same
        /// MM/dd/yyyy formatting and quoted days value.
        /// </summary>
        public int UpdateUserDetailsInQuester(int UserId, int days)
        {
            DateTime today = DateTime.Now;
            DateTime enddate = today.AddDays(days);

            this.dbconn.openConnection1();
            String query = "Update tblUserDetails set JoiningDate='" + today.ToString("MM/dd/yyyy") + "', EndDate='" + enddate.ToString("MM/dd/yyyy") + "', RemainingDays='" + days + "' Where UserId=" + UserId;
            
            this.dbconn.com1 = new System.Data.SqlClient.SqlCommand(query, this.dbconn.con1);
            this.retint = this.dbconn.com1.ExecuteNonQuery();
            this.dbconn.closeConnection1();
            return this.retint;
        }
    }
}
