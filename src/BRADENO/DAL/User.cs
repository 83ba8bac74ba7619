/*
 * Reads and writes the database records behind user accounts, trial periods, payments, contact
 * messages and the sharing of words and tests between users, each public method running one or two
 * SQL statements. Every public method works through the single DBConnection held in dbconn,
 * calling openConnection before its statements and closeConnection after, and most query methods
 * call ClearPools first. DataSet results go into the shared retds field under the table name
 * "Users" (a few use the default table name or a local DataSet), so a method that does not call
 * retds.Clear() adds its rows to whatever earlier calls on the same instance left there. Scalar
 * results pass through retint and retstring, and string inputs become parameters through AddParam.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace BRADENO.DAL
{
	public class User
	{
		/// <summary>
		/// One DBConnection is shared by every call on this instance, and each method overwrites
		/// the members it assigns on it, so two calls must not run at the same time on the same
		/// User object.
		/// </summary>
		DBConnection dbconn=new DBConnection();
		/// <summary>
		/// Holds the last scalar result. GetMaxUserId and GetRemainingDays return it unchanged when
		/// their SELECT finds no row, so the value then comes from an earlier call on this
		/// instance, or 0 on a new instance.
		/// </summary>
		public int retint;
        /// <summary>
        /// Shared result set for all DataSet queries. Methods that skip Clear() add rows to the
        /// existing "Users" table, so a caller may see rows from earlier calls on the same
        /// instance.
        /// </summary>
        public DataSet retds = new DataSet();
		/// <summary>
		/// Returned by GetUserRegMode; it stays "" until a RegMode row has been read and afterwards
		/// keeps the last value read.
		/// </summary>
		public string retstring="";

        /// <summary>
        /// Returns the UserId of the one user whose name and password both match and whose Status
        /// is 'Active', or 0 when no such row exists. Only the first matching row is read.
        /// </summary>
        public int AuthenticateUser(string UserName, string UserPassword)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("SELECT UserId FROM tblUserC WHERE (UserName = @UserName) AND (Password=@Password) AND Status='Active'", dbconn.con);
			AddParam(dbconn.com,"@UserName",UserName);
			AddParam(dbconn.com,"@Password",UserPassword);
			dbconn.dr=dbconn.com.ExecuteReader();
			int uId;
			if(dbconn.dr.Read())
			{
				uId= dbconn.dr.GetInt32(0);
				
			}
			else
			{
				uId=0;
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return uId;
		}

		/// <summary>
		/// Reports whether at least one user row has exactly this Email (under the column's
		/// collation); no row data is used beyond existence.
		/// </summary>
		public bool IsEmailExist(string email)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("SELECT Email from tblUserC where Email=@Email",dbconn.con);
			AddParam(dbconn.com,"@Email",email);
			dbconn.dr=dbconn.com.ExecuteReader();
			bool isExit = false;
			if(dbconn.dr.Read())
			{
				isExit= true;
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return isExit;
		}

        /// <summary>
        /// Clears retds first, so the returned set holds only the UserId and UserName of active
        /// users and nothing from earlier calls.
        /// </summary>
        public DataSet SelectUsers()
        {
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT UserId,UserName FROM tblUserC WHERE Status='Active'",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
        }

        /// <summary>
        /// Inner join, so users without a tblUserDetailsC row are left out; every column of both
        /// tables comes back in one row per user.
        /// </summary>
        public DataSet getUserDetail()
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblUserC.*,tblUserDetailsC.* from tblUserC inner join tblUserDetailsC on tblUserC.UserId=tblUserDetailsC.UserId", dbconn.con);
            dbconn.da.Fill(retds, "Users");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Returns one row with two counts, both taken from tblUserDetailsC. For example, with 12
        /// detail rows of which 3 have RemainingDays of 0 or less, the row is totalUser=12,
        /// duepayment=3.
        /// </summary>
        public DataSet SelectUsersCount()
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("select count(*) as totalUser,( select count(*) from tblUserDetailsC where  RemainingDays<=0) as duepayment from tblUserDetailsC", dbconn.con);
            dbconn.da.Fill(retds, "Users");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Substring match on both name and email, and a row must match both. A null argument
        /// becomes "" through AddParam, which gives the pattern '%%' for that field.
        /// </summary>
        public DataSet getUserDetailBySearch(string userName, string Email)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblUserC.*,tblUserDetailsC.* from tblUserC inner join tblUserDetailsC on tblUserC.UserId=tblUserDetailsC.UserId"
                + " WHERE tblUserC.UserName like '%' + @UserName + '%' and tblUserC.Email like '%' + @Email + '%' "
                + "", dbconn.con);
            AddParam(dbconn.da.SelectCommand, "@UserName", userName);
            AddParam(dbconn.da.SelectCommand, "@Email", Email);
            dbconn.da.Fill(retds, "Users");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Exact Email match returning every tblUserC column; the rows are added to retds without
        /// clearing it.
        /// </summary>
        public DataSet SelectUserDetailByEmail(string Email)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT * FROM tblUserC WHERE Email=@Email",dbconn.con);
			AddParam(dbconn.da.SelectCommand,"@Email",Email);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Returns the highest UserId. The table must hold at least one user, because on an empty
		/// table MAX returns one NULL row and GetInt32 throws on it.
		/// </summary>
		public int GetMaxUserId()
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("SELECT Max(UserId) from tblUserC",dbconn.con);
			dbconn.dr=dbconn.com.ExecuteReader();
			if(dbconn.dr.Read())
			{
				retint= dbconn.dr.GetInt32(0);
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Same existence check as IsEmailExist, applied to an exact UserName match.
		/// </summary>
		public bool IsUserNameExist(string UserName)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("SELECT UserName from tblUserC where UserName=@UserName",dbconn.con);
			AddParam(dbconn.com,"@UserName",UserName);
			dbconn.dr=dbconn.com.ExecuteReader();
			bool isExit = false;
			if(dbconn.dr.Read())
			{
				isExit= true;
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return isExit;
		}

        /// <summary>
        /// Fills a new local DataSet instead of retds, so the result never contains rows from other
        /// calls; Fill without a table name creates the default table "Table".
        /// </summary>
        public DataSet getUserDetailBySearchForSharedWordWithFriends(string userName)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblUserC.* from tblUserC"
                + " WHERE tblUserC.UserName = @UserName"
                + "", dbconn.con);
            AddParam(dbconn.da.SelectCommand, "@UserName", userName);
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }

		/// <summary>
		/// Creates the user and then the matching details row in two separate commands, returning
		/// the row count of the second insert (1 on success) rather than the new UserId.
		/// </summary>
		public int InsertUser(string UserName,string Password,string ForeName,string SurName,string Email,string Company)
		{
			DateTime date=DateTime.Now;
			DateTime endDate= date.AddDays(30);
			dbconn.openConnection();
			// The batch ends with SELECT SCOPE_IDENTITY(), so ExecuteScalar returns the identity
			// created by this insert. It comes back as a numeric value, which Convert.ToInt32
			// turns into the int id used below.
			dbconn.com=new SqlCommand("Insert into tblUserC (UserName, Password, ForeName, SurName, Email, RegMode, Status,Company) values(@UserName,@Password,@ForeName,@SurName,@Email,'Trial', 'Active',@Company);SELECT SCOPE_IDENTITY()",dbconn.con);
			AddParam(dbconn.com,"@UserName",UserName);
			AddParam(dbconn.com,"@Password",Password);
			AddParam(dbconn.com,"@ForeName",ForeName);
			AddParam(dbconn.com,"@SurName",SurName);
			AddParam(dbconn.com,"@Email",Email);
			AddParam(dbconn.com,"@Company",Company);
			int uid=Convert.ToInt32(dbconn.com.ExecuteScalar());
			dbconn.closeConnection();
			dbconn.openConnection();
			// Starts a 30-day trial: a user created on day D gets JoiningDate D, EndDate D+30 and
			// RemainingDays 30. The new id is put directly into the SQL text.
			dbconn.com=new SqlCommand("Insert into tblUserDetailsC (UserId, JoiningDate, EndDate, RemainingDays) values(" + uid + ",'" + date.ToString("MM/dd/yyyy") + "','"+endDate.ToString ("MM/dd/yyyy")+"',30)",dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}
 
		/// <summary>
		/// Overwrites all five columns, Password included, for the given UserId and returns the
		/// number of rows changed, 0 when the id matches no user.
		/// </summary>
		public int UpdateUser(string UserName,string Password,string ForeName,string SurName,string Email,int UserId)
		{
			dbconn.openConnection();
			dbconn.com=new SqlCommand("Update tblUserC set UserName=@UserName,Password=@Password,ForeName=@ForeName,SurName=@SurName,Email=@Email Where UserId="+UserId,dbconn.con);
			AddParam(dbconn.com,"@UserName",UserName);
			AddParam(dbconn.com,"@Password",Password);
			AddParam(dbconn.com,"@ForeName",ForeName);
			AddParam(dbconn.com,"@SurName",SurName);
			AddParam(dbconn.com,"@Email",Email);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Restarts the period from midnight of today: JoiningDate is today, EndDate is 30 days
		/// later and RemainingDays is 30. Here the dates go into the SQL through DateTime's default
		/// string form rather than a fixed format.
		/// </summary>
		public int UpdateUserDetails(int UserId)
		{
			DateTime date=DateTime.Today;
			DateTime endDate= date.AddDays(30);
			dbconn.openConnection();
			dbconn.com=new SqlCommand("Update tblUserDetailsC set JoiningDate='"+date+"', EndDate='"+endDate+"', RemainingDays=30 Where UserId="+UserId,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Like UpdateUserDetails, but the length is chosen by the caller and the current time is
		/// the start. For example, days=90 gives EndDate 90 days after today and RemainingDays 90.
		/// </summary>
		public int UpdateUserDetailsNew(int UserId,int days)
		{
			DateTime date=DateTime.Now;
			DateTime endDate= date.AddDays(days);
			dbconn.openConnection();
			string strsql = "Update tblUserDetailsC set JoiningDate='"+date.ToString("MM/dd/yyyy") +"', EndDate='"+endDate.ToString("MM/dd/yyyy")+"', RemainingDays='"+days+"' Where UserId="+UserId;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Recomputes RemainingDays as the whole days from CurrDate to the stored EndDate, writes
		/// it back and returns the number of rows updated (1 or 0), not the day count.
		/// </summary>
		public int CalculateRemainingDays(int UserId, DateTime CurrDate)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("SELECT JoiningDate, EndDate, RemainingDays from tblUserDetailsC where UserId="+UserId+"",dbconn.con);
			dbconn.dr=dbconn.com.ExecuteReader();
		    if(dbconn.dr.Read())
			{
				// Column index 1 is EndDate in this SELECT.
				DateTime testDate=dbconn.dr.GetDateTime(1);
				TimeSpan time = testDate - CurrDate;
				// TimeSpan.Days drops the fraction toward zero: 9 days 18 hours gives 9, and 12
				// hours past EndDate gives 0, not -1. A full day past EndDate gives -1.
				retint=  int.Parse((time.Days.ToString()));
			}
			dbconn.dr.Close();
			// The UPDATE runs even when no row was read; it then writes whatever retint held
			// before and matches no row.
			dbconn.com=new SqlCommand("Update tblUserDetailsC Set RemainingDays=" + retint +" where UserId="+UserId+"",dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Returns the stored RemainingDays without recomputing it, so it reflects the last
		/// CalculateRemainingDays or update that wrote the column.
		/// </summary>
		public int GetRemainingDays(int UserId)
		{
			dbconn.openConnection();
			dbconn.com=new SqlCommand("SELECT RemainingDays from tblUserDetailsC where UserId="+UserId+"",dbconn.con);
			dbconn.dr=dbconn.com.ExecuteReader();
			if(dbconn.dr.Read())
			{
				retint=dbconn.dr.GetInt32(0);
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return  retint;
			
		}

		/// <summary>
		/// InsertUser stores 'Trial' here; if no row matches, the previous retstring is returned.
		/// </summary>
		public string GetUserRegMode(int UserId)
		{
			dbconn.openConnection();
			dbconn.com=new SqlCommand("SELECT RegMode from tblUserC where UserId="+UserId+"",dbconn.con);
			dbconn.dr=dbconn.com.ExecuteReader();
			if(dbconn.dr.Read())
			{
				retstring=dbconn.dr.GetString(0);
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return  retstring;
			
		}

        
		/// <summary>
		/// Returns every tblUserC column for one UserId; the rows are added to retds without
		/// clearing it.
		/// </summary>
		public DataSet SelectUserDetail(int UserId)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT * FROM tblUserC WHERE UserID='"+UserId+"'",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// The admin gives both dates and the day count separately; the code does not check that
		/// days equals eDate minus sDate.
		/// </summary>
		public int UpdateUserDetailsByAdmin(int UserId, DateTime sDate,DateTime eDate,int days)
		{
			DateTime date=sDate;
			DateTime endDate= eDate;
			dbconn.openConnection();
			string strsql = "Update tblUserDetailsC set JoiningDate='"+date.ToString("MM/dd/yyyy") +"', EndDate='"+endDate.ToString("MM/dd/yyyy")+"', RemainingDays='"+days+"' Where UserId="+UserId;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Stores only the date part of Date as MM/dd/yyyy and returns the inserted row count; only
		/// Type goes in as a parameter.
		/// </summary>
		public int InsertPayment(int UserId,decimal Amount,DateTime Date,string Type)
		{
			
			dbconn.openConnection();
			string strsql = "Insert into tbl_PaymentsC (user_Id, payment_Amount, payment_Date, payment_Type) values(" + UserId + ","+ Amount +",'"+Date.ToString("MM/dd/yyyy") +"',@Type)";
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			AddParam(dbconn.com,"@Type",Type);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;

		}
		/// <summary>
		/// ISNULL turns the NULL that SUM gives over an empty table into 0, so GetDecimal always
		/// reads a number.
		/// </summary>
		public decimal SelectPaymentSum()
		{
			decimal Amount= 0;
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("select ISNULL(sum(payment_Amount),0) from tbl_PaymentsC",dbconn.con);
			dbconn.dr=dbconn.com.ExecuteReader();
			if(dbconn.dr.Read())
			{
				Amount= dbconn.dr.GetDecimal(0);
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return Amount;
		}

		/// <summary>
		/// Sums payments of the given month in the current calendar year only. For example, Month=3
		/// covers March of this year; a month with no payments gives 0.
		/// </summary>
		public decimal SelectPaymentSumByMonth(int  Month)
		{
			decimal Amount= 0;
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("select ISNULL(sum(payment_Amount),0) from tbl_PaymentsC where Year(tbl_PaymentsC.payment_Date)='"+Convert.ToInt32 (DateTime.Now.Year )+"' and Month(tbl_PaymentsC.payment_Date)='"+Month+"'",dbconn.con);
			dbconn.dr=dbconn.com.ExecuteReader();
			if(dbconn.dr.Read())
			{
				Amount= dbconn.dr.GetDecimal(0);
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return Amount;
		}

		/// <summary>
		/// One row per payment joined with its user's columns; payments whose user_Id matches no
		/// user are left out.
		/// </summary>
		public DataSet getUserDetailWithPayment()
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tblUserC.*,tbl_PaymentsC.* from tblUserC inner join tbl_PaymentsC on tblUserC.UserId=tbl_PaymentsC.user_Id",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Removes one payment by id and returns the rows deleted, 0 when the id is unknown.
		/// </summary>
		public int DeletePayment(int payment_Id)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("Delete from tbl_PaymentsC Where payment_Id="+payment_Id,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Uses the same year and month filter as SelectPaymentSumByMonth, so the amounts listed
		/// here add up to that sum, except for payments whose user_Id has no user row.
		/// </summary>
		public DataSet getUserDetailWithPaymentBySearch(int Month)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tblUserC.*,tbl_PaymentsC.* from tblUserC inner join tbl_PaymentsC"
			+" on tblUserC.UserId=tbl_PaymentsC.user_Id"
			+" where Year(tbl_PaymentsC.payment_Date)='"+Convert.ToInt32 (DateTime.Now.Year )+"' and Month(tbl_PaymentsC.payment_Date)='"+Month+"'",dbconn.con);			
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Text fields go in as parameters; the date is stored without time, and Seen is written as
		/// 'True' or 'False', which SQL Server converts to bit 1 or 0.
		/// </summary>
		public int InsertContactUs(string Name, string Email, string Phone, string Description,string Website, DateTime Date, bool Seen)
		{
			dbconn.openConnection();
			string strsql="Insert into tbl_ContactUsC" 
				+"(contact_Name,contact_Email,contact_Phone,contact_Description,contact_Website,contact_Date,contact_Seen)"
				+" values(@Name,@Email,@Phone,@Description,@Website,'"+Date.ToString("MM/dd/yyyy")+"','"+Seen+"')";
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			AddParam(dbconn.com,"@Name",Name);
			AddParam(dbconn.com,"@Email",Email);
			AddParam(dbconn.com,"@Phone",Phone);
			AddParam(dbconn.com,"@Description",Description);
			AddParam(dbconn.com,"@Website",Website);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}
		/// <summary>
		/// All contact messages, newest date first.
		/// </summary>
		public DataSet getContacts()
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT * from tbl_ContactUsC order by contact_Date desc",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Date equal to "%" switches off the date filter; any other value is matched exactly
		/// against contact_Date. Website is always a substring match.
		/// </summary>
		public DataSet getContactsBySearch(string Website, string Date)
		{
			if(Date=="%")
			{
				dbconn.ClearPools();
				dbconn.openConnection();
				dbconn.da=new SqlDataAdapter("SELECT * from tbl_ContactUsC where contact_Website like '%' + @Website + '%' order by contact_Date desc",dbconn.con);
				AddParam(dbconn.da.SelectCommand,"@Website",Website);
				dbconn.da.Fill(retds,"Users");
				dbconn.closeConnection();
				return retds;
			}
			else
			{
				dbconn.ClearPools();
				dbconn.openConnection();
				// @Date is sent as a string and SQL Server converts it to the column's type for
				// the equality test, so its format must be one the server can read.
				dbconn.da=new SqlDataAdapter("SELECT * from tbl_ContactUsC where contact_Website like '%' + @Website + '%' and contact_Date =@Date order by contact_Date desc",dbconn.con);
				AddParam(dbconn.da.SelectCommand,"@Website",Website);
				AddParam(dbconn.da.SelectCommand,"@Date",Date);
				dbconn.da.Fill(retds,"Users");
				dbconn.closeConnection();
				return retds;
			}
		}

		/// <summary>
		/// LIKE with no wildcard acts as an equality test here. Counts unseen messages for this
		/// website dated today; retds is cleared first, so the set holds only this count row.
		/// </summary>
		public DataSet SelectRandomtestmeContactsCount()
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("select count(*) as totalRandomtestmeContacts from tbl_ContactUsC where contact_Website like'Choicer' and contact_Seen=0 and contact_Date='"+DateTime.Now.ToString("MM/dd/yyyy")+"'",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Same count as the method above for a different website value, also clearing retds first.
		/// </summary>
		public DataSet SelectWordutopiaContactsCount()
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("select count(*) as totalWordutopiaContacts from tbl_ContactUsC where contact_Website like'Wordutopia' and contact_Seen=0 and contact_Date='"+DateTime.Now.ToString("MM/dd/yyyy")+"'",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}
		/// <summary>
		/// Same count for a third website value; this one does not clear retds before filling it.
		/// </summary>
		public DataSet SelectQuesterContactsCount()
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("select count(*) as totalQuesterContacts from tbl_ContactUsC where contact_Website like'Quester' and contact_Seen=0 and contact_Date='"+DateTime.Now.ToString("MM/dd/yyyy")+"'",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Setting contact_Seen to 1 removes the message from the three unseen-count queries above.
		/// </summary>
		public int UpdateConatctSeen(int Contact_Id)
		{
			dbconn.openConnection();
			string strsql="Update tbl_ContactUsC set contact_Seen=1 where Contact_Id="+Contact_Id;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		#region Share With Friends
		/// <summary>
		/// Adds one shared word from user_Id to SharedUser_Id under a password. The lists below
		/// show only rows whose SharedWords_IsApproved is 0, so passing false makes the row appear
		/// there.
		/// </summary>
		public int InsertSharedWithFriends(int user_Id,int SharedUser_Id, bool SharedWords_IsApproved,int Word_Id,string Password)
		{
			dbconn.openConnection();
			string strsql="Insert into tbl_SharedWordsC" 
				+"(user_Id,SharedUser_Id,SharedWords_IsApproved,Word_Id,SharedWords_Password)"
				+" values("+user_Id+","+SharedUser_Id+",'"+SharedWords_IsApproved+"',"+Word_Id+",@Password)";
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			AddParam(dbconn.com,"@Password",Password);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Pending words shared with this recipient under this password, each joined with its word
		/// and category columns.
		/// </summary>
		public DataSet getSharedWordsByUserID(int SharedUserID,string Password)
		{
				retds.Clear();
				dbconn.ClearPools();
				dbconn.openConnection();
				dbconn.da=new SqlDataAdapter("SELECT tbl_SharedWordsC.*,tblWords.*,tblCategory.* from tbl_SharedWordsC"
				+" inner join tblWords on tbl_SharedWordsC.Word_Id=tblWords.WordId"
				+" inner join tblCategory on tblWords.CategoryId=tblCategory.CategoryId"
				+" where tbl_SharedWordsC.SharedWords_IsApproved=0 and tbl_SharedWordsC.SharedUser_Id="+SharedUserID+" and tbl_SharedWordsC.SharedWords_Password=@Password",dbconn.con);
				AddParam(dbconn.da.SelectCommand,"@Password",Password);
				dbconn.da.Fill(retds,"Users");
				dbconn.closeConnection();
			return retds;
		}
		/// <summary>
		/// Same as getSharedWordsByUserID but matches the password alone, for any recipient.
		/// </summary>
		public DataSet getSharedWordsByPassword(string Password)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tbl_SharedWordsC.*,tblWords.*,tblCategory.* from tbl_SharedWordsC"
				+" inner join tblWords on tbl_SharedWordsC.Word_Id=tblWords.WordId"
				+" inner join tblCategory on tblWords.CategoryId=tblCategory.CategoryId"
				+" where tbl_SharedWordsC.SharedWords_IsApproved=0  and tbl_SharedWordsC.SharedWords_Password=@Password",dbconn.con);
			AddParam(dbconn.da.SelectCommand,"@Password",Password);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}
		/// <summary>
		/// Pending words shared by this user. The password is compared with LIKE, so the caller can
		/// pass wildcards, and the left join keeps rows whose SharedUser_Id matches no user, with
		/// UserName NULL.
		/// </summary>
		public DataSet getSharedWordsByForManage(int UserID,string Password)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tbl_SharedWordsC.*,tblWords.*,tblUserC.UserName from tbl_SharedWordsC"
			+" inner join tblWords on tbl_SharedWordsC.Word_Id=tblWords.WordId"
			+" left outer join tblUserC on tbl_SharedWordsC.SharedUser_Id=tblUserC.UserId"
			+" where tbl_SharedWordsC.SharedWords_IsApproved=0 and tbl_SharedWordsC.user_Id="+UserID+" and tbl_SharedWordsC.sharedWords_Password like @Password",dbconn.con);			
			AddParam(dbconn.da.SelectCommand,"@Password",Password);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}
		
		/// <summary>
		/// Adds a LIKE filter on the word text to getSharedWordsByForManage; any wildcards must
		/// come with the argument.
		/// </summary>
		public DataSet getFilterSharedWordsByForManage(int UserID,string Word,string Password)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tbl_SharedWordsC.*,tblWords.*,tblUserC.UserName from tbl_SharedWordsC"
				+" inner join tblWords on tbl_SharedWordsC.Word_Id=tblWords.WordId"
				+" left outer join tblUserC on tbl_SharedWordsC.SharedUser_Id=tblUserC.UserId"
				+" where tbl_SharedWordsC.SharedWords_IsApproved=0 and tbl_SharedWordsC.user_Id="+UserID+" and tbl_SharedWordsC.sharedWords_Password like @Password and tblWords.Word Like @Word",dbconn.con);			
			AddParam(dbconn.da.SelectCommand,"@Password",Password);
			AddParam(dbconn.da.SelectCommand,"@Word",Word);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}
		/// <summary>
		/// The UserName LIKE test is in the WHERE clause, so rows whose recipient matches no user
		/// (UserName NULL) are dropped here even with the left join.
		/// </summary>
		public DataSet getFilterSharedUserNameByForManage(int UserID,string UserName,string Password)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tbl_SharedWordsC.*,tblWords.*,tblUserC.UserName from tbl_SharedWordsC"
				+" inner join tblWords on tbl_SharedWordsC.Word_Id=tblWords.WordId"
				+" left join tblUserC on tbl_SharedWordsC.SharedUser_Id=tblUserC.UserId"
				+" where tbl_SharedWordsC.SharedWords_IsApproved=0 and tbl_SharedWordsC.user_Id="+UserID + "and tbl_SharedWordsC.sharedWords_Password like @Password and tblUserC.UserName Like @UserName",dbconn.con);			
			AddParam(dbconn.da.SelectCommand,"@Password",Password);
			AddParam(dbconn.da.SelectCommand,"@UserName",UserName);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Setting SharedWords_IsApproved to 1 removes the row from every pending list above.
		/// </summary>
		public int UpdateSharedWordByID(int SharedWord_Id)
		{
			dbconn.openConnection();
			string strsql="Update tbl_SharedWordsC set SharedWords_IsApproved=1" 
			+" where SharedWords_Id="+SharedWord_Id;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}
		/// <summary>
		/// Deletes one shared-word row by id and returns the rows deleted.
		/// </summary>
		public int DeleteSharedWordByID(int SharedWord_Id)
		{
			dbconn.openConnection();
			string strsql="delete from tbl_SharedWordsC" 
			+" where SharedWords_Id="+SharedWord_Id;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}
		
		/// <summary>
		/// Returns a one-row set with column UId holding the highest sharedWords_UId, or 0 when the
		/// table is empty.
		/// </summary>
		public DataSet getMaxSharedWordUID()
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT isnull(max(sharedWords_UId),0) as UId from tbl_SharedWordsC",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Adds one row linking a user to a word in tbl_LastSharedWords.
		/// </summary>
		public int InsertLastSharedWords(int user_Id,int Word_Id)
		{
			dbconn.openConnection();
			string strsql="Insert into tbl_LastSharedWords" 
				+"(LastSharedWords_UserId,LastSharedWords_WordId)"
				+" values("+user_Id+","+Word_Id+")";
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Removes every tbl_LastSharedWords row of this user and returns how many were removed.
		/// </summary>
		public int DeleteLastSharedWordByUserID(int UserID)
		{
			dbconn.openConnection();
			string strsql="delete from tbl_LastSharedWords" 
				+" where LastSharedWords_UserId="+UserID;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// All tbl_LastSharedWords rows of this user, after clearing retds.
		/// </summary>
		public DataSet getLastSharedWordsByUserID(int UserID)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT * from tbl_LastSharedWords where LastSharedWords_UserId="+UserID,dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}
		#endregion Share With Friends

		#region Share A Test With Friends
		/// <summary>
		/// Inserts one word row of a shared test; the row is stamped with today's date. Each bool
		/// is written as 'True' or 'False' and converted to bit by SQL Server, and the title,
		/// password and messages go in as parameters.
		/// </summary>
		public int InsertTestSharedWithFriends(int user_Id,int SharedTest_UserId, int SharedTest_WordId,string SharedTest_Title,string SharedTest_Password, bool SharedTest_IsApproved,bool SharedTest_IsPerWordTime,int SharedTest_Min, int SharedTest_Sec,int UId,string SharedTest_PreMessage,string SharedTest_PostMessage,bool SharedTest_TestType,bool SharedTest_ShowMessages)
		{
			dbconn.openConnection();
			string strsql="Insert into tbl_SharedTestC" 
			+"(user_Id,SharedTest_UserId,SharedTest_WordId,SharedTest_Title,SharedTest_Password,SharedTest_IsApproved,SharedTest_IsPerWordTime,SharedTest_Min,SharedTest_Sec,SharedTest_UId,SharedTest_Date,SharedTest_PreMessage,SharedTest_PostMessage,SharedTest_TestType,SharedTest_ShowMessages)"
			+" values("+user_Id+","+SharedTest_UserId+","+SharedTest_WordId+",@Title,@Password,'"+SharedTest_IsApproved+"','"+SharedTest_IsPerWordTime+"',"+SharedTest_Min+","+SharedTest_Sec+","+UId+",'"+DateTime.Now.ToString("MM/dd/yyyy")+"',@PreMessage,@PostMessage,'"+SharedTest_TestType+"','"+SharedTest_ShowMessages+"')";
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			AddParam(dbconn.com,"@Title",SharedTest_Title);
			AddParam(dbconn.com,"@Password",SharedTest_Password);
			AddParam(dbconn.com,"@PreMessage",SharedTest_PreMessage);
			AddParam(dbconn.com,"@PostMessage",SharedTest_PostMessage);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}
		
		/// <summary>
		/// Distinct titles of pending tests shared with this user, added to retds without clearing
		/// it.
		/// </summary>
		public DataSet getSharedTestByUserID(int SharedUserID)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT distinct SharedTest_Title from tbl_SharedTestC where SharedTest_IsApproved=0 and SharedTest_UserId="+SharedUserID,dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}
		
		/// <summary>
		/// Every pending row with this UId, title and password, each joined with its word, category
		/// and the sharing user's name (User_Id). A row whose word, category or sharer is missing
		/// drops out through the inner joins.
		/// </summary>
		public DataSet getSharedTest(int Uid,string Title,string Password)
		{
				retds.Clear();
				dbconn.ClearPools();
				dbconn.openConnection();
				dbconn.da=new SqlDataAdapter("SELECT tbl_SharedTestC.*,tblWords.*,tblCategory.*,tblUserC.UserName from tbl_SharedTestC"
				+" inner join tblWords on tbl_SharedTestC.SharedTest_WordId=tblWords.WordId"
				+" inner join tblCategory on tblWords.CategoryId=tblCategory.CategoryId"
				+" inner join tblUserC on tbl_SharedTestC.User_Id=tblUserC.UserId"
				+" where tbl_SharedTestC.SharedTest_IsApproved=0 and tbl_SharedTestC.SharedTest_UId="+ Uid +" and tbl_SharedTestC.SharedTest_Password=@Password and tbl_SharedTestC.SharedTest_Title=@Title",dbconn.con);
				AddParam(dbconn.da.SelectCommand,"@Password",Password);
				AddParam(dbconn.da.SelectCommand,"@Title",Title);
				dbconn.da.Fill(retds,"Users");
				dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Same as getSharedTest with the extra condition that the test was shared with userID.
		/// </summary>
		public DataSet getSharedTestbySharedUserID(int userID,int Uid,string Title,string Password)
		{
				retds.Clear();
				dbconn.ClearPools();
				dbconn.openConnection();
				dbconn.da=new SqlDataAdapter("SELECT tbl_SharedTestC.*,tblWords.*,tblCategory.*,tblUserC.UserName from tbl_SharedTestC"
				+" inner join tblWords on tbl_SharedTestC.SharedTest_WordId=tblWords.WordId"
				+" inner join tblCategory on tblWords.CategoryId=tblCategory.CategoryId"
				+" inner join tblUserC on tbl_SharedTestC.User_Id=tblUserC.UserId"
				+" where tbl_SharedTestC.SharedTest_IsApproved=0 and tbl_SharedTestC.sharedTest_UserId="+userID+" and tbl_SharedTestC.SharedTest_UId="+ Uid +" and tbl_SharedTestC.SharedTest_Password=@Password and tbl_SharedTestC.SharedTest_Title=@Title",dbconn.con);
				AddParam(dbconn.da.SelectCommand,"@Password",Password);
				AddParam(dbconn.da.SelectCommand,"@Title",Title);
				dbconn.da.Fill(retds,"Users");
				dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Setting SharedTest_IsApproved to 1 removes the row from the pending queries in this
		/// region.
		/// </summary>
		public int UpdateSharedTestByID(int SharedTest_Id)
		{
			dbconn.openConnection();
			string strsql="Update tbl_SharedTestC set SharedTest_IsApproved=1" 
			+" where SharedTest_Id="+SharedTest_Id;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}
			

		/// <summary>
		/// Pending rows of one test shared by User_ID, with the recipient's name through a left
		/// join. The password uses LIKE, and TestID is a string that SQL Server compares with
		/// sharedTest_UID.
		/// </summary>
		public DataSet getSharedTestForManage(int User_ID,string Password,string TestID)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tbl_SharedTestC.*,tblWords.*,tblUserC.UserName from tbl_SharedTestC"
				+" inner join tblWords on tbl_SharedTestC.SharedTest_WordId=tblWords.WordId"
				+" left outer join tblUserC on tbl_SharedTestC.SharedTest_UserId=tblUserC.UserId"
				+" where tbl_SharedTestC.SharedTest_IsApproved=0 and tbl_SharedTestC.sharedTest_Password like @Password and tbl_SharedTestC.sharedTest_UID=@TestID  and tbl_SharedTestC.user_Id="+User_ID,dbconn.con);
			AddParam(dbconn.da.SelectCommand,"@Password",Password);
			AddParam(dbconn.da.SelectCommand,"@TestID",TestID);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Fill without a table name puts these rows into the default table "Table" of retds, not
		/// "Users".
		/// </summary>
		public DataSet getSharedSummary(string Password)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT * from  tbl_SharedTestC where SharedTest_IsApproved=0 and tbl_SharedTestC.sharedTest_Password =@Password",dbconn.con);
			AddParam(dbconn.da.SelectCommand,"@Password",Password);
			dbconn.da.Fill(retds);
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Deletes one shared-test row by SharedTest_Id and returns the rows deleted.
		/// </summary>
		public int DeleteSharedTestByID(int SharedWord_Id)
		{
			dbconn.openConnection();
			string strsql="delete from tbl_SharedTestC" 
				+" where SharedTest_Id="+SharedWord_Id;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}
		
		/// <summary>
		/// getSharedTestForManage narrowed by a LIKE match on the word text.
		/// </summary>
		public DataSet getFilterSharedTestWordForManage(int UserID,string Word,string Password,string TestID)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tbl_SharedTestC.*,tblWords.*,tblUserC.UserName from tbl_SharedTestC"
				+" inner join tblWords on tbl_SharedTestC.SharedTest_WordId=tblWords.WordId"
				+" left outer join tblUserC on tbl_SharedTestC.SharedTest_UserId=tblUserC.UserId"
				+" where tbl_SharedTestC.SharedTest_IsApproved=0 and tbl_SharedTestC.sharedTest_Password like @Password and tbl_SharedTestC.sharedTest_UID=@TestID and tbl_SharedTestC.user_Id="+UserID+"and tblWords.Word Like @Word",dbconn.con);			
			AddParam(dbconn.da.SelectCommand,"@Password",Password);
			AddParam(dbconn.da.SelectCommand,"@TestID",TestID);
			AddParam(dbconn.da.SelectCommand,"@Word",Word);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}
		/// <summary>
		/// getSharedTestForManage narrowed by a LIKE match on the recipient's UserName, which drops
		/// rows with no matching user. This method does not clear retds first.
		/// </summary>
		public DataSet getFilterSharedTestUserNameForManage(int UserID,string UserName,string Password,string TestID)
		{			
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tbl_SharedTestC.*,tblWords.*,tblUserC.UserName from tbl_SharedTestC"
			+ " inner join tblWords on tbl_SharedTestC.SharedTest_WordId=tblWords.WordId"
			+ " left outer join tblUserC on tbl_SharedTestC.SharedTest_UserId=tblUserC.UserId"
			+" where tbl_SharedTestC.SharedTest_IsApproved=0 and tbl_SharedTestC.sharedTest_Password like @Password and tbl_SharedTestC.sharedTest_UID=@TestID and tbl_SharedTestC.user_Id="+UserID + "and tblUserC.UserName Like @UserName",dbconn.con);
			AddParam(dbconn.da.SelectCommand,"@Password",Password);
			AddParam(dbconn.da.SelectCommand,"@TestID",TestID);
			AddParam(dbconn.da.SelectCommand,"@UserName",UserName);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		

		/// <summary>
		/// Words owned by this user whose text equals Word exactly, with their category name,
		/// sorted by category.
		/// </summary>
		public DataSet getWordID(int UserId,string Word)
		{	
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT tblWords.WordId, tblWords.Word, tblWords.Phrase, tblWords.Hint, "
				+" tblWords.Definition, tblWords.AdditionalInfo, tblWords.Appearance, tblWords.TWrongAppearance,"
				+" tblWords.Score, tblCategory.Category FROM tblWords INNER JOIN"
				+" tblCategory ON tblWords.CategoryId = tblCategory.CategoryId"
				+" WHERE (tblWords.UserId = "+UserId+") AND tblWords.Word = @Word"
				+" ORDER BY tblCategory.Category",dbconn.con);
			AddParam(dbconn.da.SelectCommand,"@Word",Word);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}
		/// <summary>
		/// Returns a one-row set with column UId holding the highest sharedTest_UId, or 0 when
		/// tbl_SharedTestC is empty.
		/// </summary>
		public DataSet getMaxUID()
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT isnull(max(sharedTest_UId),0) as UId from tbl_SharedTestC",dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Reads one row from tbl_SharedTestC by SharedTest_Id into the default table "Table" of
		/// retds.
		/// </summary>
		public DataSet getSharedWordsByID(int ID)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("select * from tbl_SharedTestC where SharedTest_Id="+ID,dbconn.con);
			dbconn.da.Fill(retds);
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Records that a user completed the test with the given UId and returns the inserted row
		/// count.
		/// </summary>
		public int InsertTestCompleted(int TestCompleted_UserId, int TestCompleted_UId )
		{
			dbconn.openConnection();
			string strsql="Insert into tbl_TestCompletedC" 
				+"(TestCompleted_UserId,TestCompleted_UId)"
				+" values("+TestCompleted_UserId+","+TestCompleted_UId+")";
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}
		/// <summary>
		/// True when at least one completion row exists for this user and UId; IsTestCompletedExist
		/// and InsertTestCompleted work on the same pair of columns.
		/// </summary>
		public bool IsTestCompletedExist(int UserId,int Uid)
		{
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.com=new SqlCommand("SELECT TestCompleted_UserId from tbl_TestCompletedC where TestCompleted_UserId="+UserId+" and TestCompleted_UId="+ Uid +"",dbconn.con);
			dbconn.dr=dbconn.com.ExecuteReader();
			bool isCompleted = false;
			if(dbconn.dr.Read())
			{
				isCompleted= true;
			}
			dbconn.dr.Close();
			dbconn.closeConnection();
			return isCompleted;
		}

		/// <summary>
		/// Adds one row linking a user to a word in tbl_LastSharedTestC.
		/// </summary>
		public int InsertLastSharedTest(int user_Id,int Word_Id)
		{
			dbconn.openConnection();
			string strsql="Insert into tbl_LastSharedTestC" 
				+"(LastSharedTest_UserId,LastSharedTest_WordId)"
				+" values("+user_Id+","+Word_Id+")";
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// Removes every tbl_LastSharedTestC row of this user and returns how many were removed.
		/// </summary>
		public int DeleteLastSharedTestByUserID(int UserID)
		{
			dbconn.openConnection();
			string strsql="delete from tbl_LastSharedTestC" 
				+" where LastSharedTest_UserId="+UserID;
			dbconn.com=new SqlCommand(strsql,dbconn.con);
			retint=dbconn.com.ExecuteNonQuery();
			dbconn.closeConnection();
			return retint;
		}

		/// <summary>
		/// All tbl_LastSharedTestC rows of this user, after clearing retds.
		/// </summary>
		public DataSet getLastSharedTestByUserID(int UserID)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da=new SqlDataAdapter("SELECT * from tbl_LastSharedTestC where LastSharedTest_UserId="+UserID,dbconn.con);
			dbconn.da.Fill(retds,"Users");
			dbconn.closeConnection();
			return retds;
		}

		/// <summary>
		/// Adds a day filter to the two-argument search: RemainingDays is cast to text and matched
		/// with LIKE. For example, Days "3%" matches 3, 30 and 31, and "%" matches every row.
		/// </summary>
		public DataSet getUserDetailBySearch(string userName, string Email, string Days)
		{
			retds.Clear();
			dbconn.ClearPools();
			dbconn.openConnection();
			dbconn.da = new SqlDataAdapter("SELECT tblUserC.*,tblUserDetailsC.* from tblUserC inner join tblUserDetailsC on tblUserC.UserId=tblUserDetailsC.UserId"
				+ " WHERE tblUserC.UserName like '%' + @UserName + '%' and tblUserC.Email like '%' + @Email + '%' and cast(tblUserDetailsC.RemainingDays as varchar) like @Days "
				+ "", dbconn.con);
			AddParam(dbconn.da.SelectCommand, "@UserName", userName);
			AddParam(dbconn.da.SelectCommand, "@Email", Email);
			AddParam(dbconn.da.SelectCommand, "@Days", Days);
			dbconn.da.Fill(retds, "Users");
			dbconn.closeConnection();
			return retds;
		}
		#endregion Share A Test With Friends

		/// <summary>
		/// A null value becomes "", so every parameter is sent as a string and never as NULL;
		/// AddWithValue takes the SQL type from the .NET string.
		/// </summary>
		private static void AddParam(SqlCommand command, string name, string value)
		{
			command.Parameters.AddWithValue(name, value ?? "");
		}
	}
}
