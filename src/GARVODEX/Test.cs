/*
 * Wraps SQL statements for tests, test words and notes around one DBConnection, and every method
 * follows the same pattern: clear all pools, open a fresh connection, run one command or adapter,
 * close, and return. Writes return ExecuteNonQuery's affected-row count. Scalar reads store their
 * value in the shared retint, retdouble or retstring field and return it. List reads fill the
 * shared retds DataSet under a named table. Test words start with Result 'No' and
 * UpdateTestWordResult changes them; the count methods read those results and feed
 * UpdateTestScore. Because all state sits in instance fields, two overlapping calls on one
 * instance would share the same connection and result fields.
 */
using System;
using System.Linq;
using System.Web;

using System.Data.SqlClient;
using System.Data;

namespace GARVODEX
{
    public class Test
    {
        /// <summary>
        /// Every method uses this one DBConnection, and each openConnection call replaces its con.
        /// </summary>
        private DBConnection dbconn = new DBConnection();

        /// <summary>
        /// Each method writes its result into one of these fields and then returns that field, so
        /// the value stays readable after the call.
        /// </summary>
        public string retstring;
        public int retint;
        /// <summary>
        /// This DataSet is created once per instance and every Select method fills into it. After
        /// SelectTestWords and SelectInCorrectWords on one instance it holds both tables, and
        /// repeating a Select with the same table name adds rows to the table already there.
        /// </summary>
        public DataSet retds = new DataSet();
        public double retdouble;

       

        /// <summary>
        /// Inserts one tblTests row and returns the affected-row count (1 on success), not the new
        /// id; MaxTestId reads the highest TestId for the user. Null strings are stored as empty
        /// strings.
        /// </summary>
        public int InsertTest(int UserId, string StartTime, string EndTime, string TType, string Status)
        {
            // ClearAllPools empties every pool, so the open that follows makes a new physical
            // connection. The same pair starts every method below.
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Insert into tblTests (UserId,StartTime,TestType, Status) values (@UserId,@StartTime,@TType,@Status)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@UserId", UserId);
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@TType", TType ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Adds a word to a test with Result 'No', so until UpdateTestWordResult changes it, the
        /// word counts as wrong in GetTotalWrongWords and SelectInCorrectWords.
        /// </summary>
        public int InsertTestWords(int TestId, int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Insert into tblTestWords (TestId,WordId,Result) values (" + TestId + "," + WordId + ",'No')", dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Returns the highest TestId in tblTests for the user, or 0 when the user has none; for
        /// tests 3, 5 and 9 it returns 9.
        /// </summary>
        public int MaxTestId(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT MAX(TestId) AS MaxTestId FROM dbo.tblTests Where UserId=" + UserId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            // MAX over no rows still returns one row holding NULL, so the DBNull branch is the
            // usual empty case. The outer else runs only if no row comes back at all.
            if (dbconn.dr.Read())
            {
                if (dbconn.dr["MaxTestId"] is DBNull)
                {
                    retint = 0;
                }
                else
                {
                    retint = int.Parse(dbconn.dr["MaxTestId"].ToString());
                }
            }
            else
            {
                retint = 0;
            }

            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Works like MaxTestId but reads tblTestsQ and counts only rows whose Status equals
        /// 'Complete'. Returns 0 when there are none.
        /// </summary>
        public int MaxCompletedTestId(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT MAX(TestId) AS MaxTestId FROM dbo.tblTestsQ Where UserId=" + UserId+" AND Status='Complete'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                if (dbconn.dr["MaxTestId"] is DBNull)
                {
                    retint = 0;
                }
                else
                {
                    retint = int.Parse(dbconn.dr["MaxTestId"].ToString());
                }
            }
            else
            {
                retint = 0;
            }

            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Lists the words of one test joined with their tblWords text, and a word id missing from
        /// tblWords drops out because of the inner join. Rows land in retds as table tblTestWords.
        /// </summary>
        public DataSet SelectTestWords(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT dbo.tblWords.WordId, dbo.tblWords.Word, dbo.tblWords.Definition, tblTestWords.Result FROM dbo.tblTestWords INNER JOIN dbo.tblWords ON dbo.tblTestWords.WordId = dbo.tblWords.WordId WHERE (dbo.tblTestWords.TestId = " + TestId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblTestWords");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Sets Result for one word of one test and returns 0 if that pair is not in tblTestWords.
        /// GetTotalCorrectWords counts rows whose Result equals 'Yes'.
        /// </summary>
        public int UpdateTestWordResult(int TestId, int WordId, string Result)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblTestWords set Result=@Result Where TestId=" + TestId + " AND WordId=" + WordId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Result", Result ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Sets EndTime and Status for one test and leaves StartTime as it is; the overload below
        /// also rewrites StartTime. A null string is sent as an empty string.
        /// </summary>
        public int UpdateTest(int TestId, string EndTime, string Status)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblTests set EndTime=@EndTime,Status=@Status Where TestId=" + TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@EndTime", EndTime ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        public int UpdateTest(int TestId, string StartTime, string EndTime, string Status)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblTests set StartTime=@StartTime, EndTime=@EndTime,Status=@Status Where TestId=" + TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@EndTime", EndTime ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Puts the words of one test whose Result is 'No', with AdditionalInfo, into retds as
        /// tblInCorrectWords. Words never answered still hold the 'No' that InsertTestWords gave
        /// them.
        /// </summary>
        public DataSet SelectInCorrectWords(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT dbo.tblWords.WordId, dbo.tblWords.Word, dbo.tblWords.Definition, dbo.tblWords.AdditionalInfo FROM dbo.tblTestWords INNER JOIN dbo.tblWords ON dbo.tblTestWords.WordId = dbo.tblWords.WordId WHERE (dbo.tblTestWords.TestId = " + TestId + ") AND Result='No'", dbconn.con);
            dbconn.da.Fill(retds, "tblInCorrectWords");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Writes IsArchived as given. SelectArchiveTests lists only tblTestsQ rows whose value is
        /// 'Yes'.
        /// </summary>
        public int UpdateTestArchiveStatus(int TestId, string IsArchived)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblTests set IsArchived=@IsArchived Where TestId=" + TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@IsArchived", IsArchived ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        public DataSet SelectArchiveTests(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            // STime and ETime are text copies in SQL Server style 113, which gives day, month
            // name, year and 24-hour time with milliseconds. The raw StartTime and EndTime are
            // returned too, with the newest start first.
            dbconn.da = new SqlDataAdapter("SELECT TestId, TestType, convert(varchar, StartTime, 113) as STime, convert(varchar, EndTime, 113) as ETime, StartTime,EndTime FROM dbo.tblTestsQ WHERE (IsArchived = 'Yes') AND (UserId = " + UserId + ") ORDER BY StartTime DESC", dbconn.con);
            dbconn.da.Fill(retds, "tblArchiveTests");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Returns the number of words in a test as a double, so UpdateTestScore divides without
        /// integer truncation. The result is 0 when the test has no words, because the HAVING
        /// filter leaves no group to read.
        /// </summary>
        public double GetTotalTestWords(int TestId)
        {
            // Reset first, because the field keeps the previous call's value when no row is read.
            retdouble = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT COUNT(WordId) AS TWords FROM dbo.tblTestWords GROUP BY TestId HAVING (TestId = " + TestId + ")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retdouble = double.Parse(dbconn.dr["TWords"].ToString());
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retdouble;
        }
        public double GetTotalCorrectWords(int TestId)
        {
            retdouble = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            // Groups by TestId and Result, then keeps the one group for this test whose Result is
            // 'Yes'. With 7 of 10 words 'Yes' it returns 7; with none 'Yes', no group remains and
            // the result stays 0.
            dbconn.com = new SqlCommand("SELECT COUNT(WordId) AS TCorrectWords FROM dbo.tblTestWords GROUP BY TestId,Result HAVING (TestId = " + TestId + ") AND Result='Yes'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retdouble = double.Parse(dbconn.dr["TCorrectWords"].ToString());
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retdouble;
        }
        public double GetTotalWrongWords(int TestId)
        {
            retdouble = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            // Mirrors GetTotalCorrectWords for Result 'No'. A Result other than 'Yes' or 'No' is
            // counted by neither, so correct plus wrong can be less than the total.
            dbconn.com = new SqlCommand("SELECT COUNT(WordId) AS TWrongWords FROM dbo.tblTestWords GROUP BY TestId,Result HAVING (TestId = " + TestId + ") AND Result='No'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retdouble = double.Parse(dbconn.dr["TWrongWords"].ToString());
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retdouble;
        }
        /// <summary>
        /// Score is correct over total times 100. For example, 7 of 10 gives 70. A test with no
        /// words scores 0.
        /// </summary>
        public int UpdateTestScore(int TestId)
        {
            // Each count call opens and closes its own connection before this method opens one.
            // GetTotalCorrectWords runs only when TotalWords is non-zero, so no division by zero
            // happens.
            double TotalWords = GetTotalTestWords(TestId);
            double TestScore = TotalWords == 0 ? 0 : (GetTotalCorrectWords(TestId) / TotalWords) * 100;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblTests set Score=@Score Where TestId=" + TestId, dbconn.con);
            // AddWithValue sends the double as a float parameter, for example 66.666… for 2 of 3
            // correct, and storing it applies the Score column's type.
            dbconn.com.Parameters.AddWithValue("@Score", TestScore);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Deletes the tblTests row for one id and returns the number removed, which is 0 when the
        /// id is absent.
        /// </summary>
        public int DeleteTest(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblTests Where TestId=" + TestId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Deletes every tblTestsQ row of the user and returns how many were removed.
        /// </summary>
        public int DeleteAllTest(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblTestsQ Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Reads Score as Int32. If the id is missing, this returns 0.
        /// </summary>
        public int GetTestScoreById(int TestId)
        {
            retint = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            // The reader below reads Score by position 0, so Score must stay the first selected
            // column.
            dbconn.com = new SqlCommand("SELECT Score from tblTestsQ where TestId=" + TestId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                // A test not yet scored has a NULL score: 0.
                retint = dbconn.dr.IsDBNull(0) ? 0 : dbconn.dr.GetInt32(0);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// AVG over int Score is integer in SQL Server, so the average is truncated. For example,
        /// 70 and 75 give 72. The result is 0 when every score is null or the user has no tests.
        /// </summary>
        public int GetAverageTestScore(int UserId)
        {
            retint = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT CASE When AVG(Score) IS NULL then 0 else AVG(Score) END AS Score FROM  dbo.tblTestsQ GROUP BY UserId HAVING (UserId = " + UserId + ")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                // AVG over an int column yields an int, so its text parses with int.Parse.
                retint = int.Parse(dbconn.dr["Score"].ToString());
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Fills all notes of the user into retds as tblNotes, ordered by NoteId.
        /// </summary>
        public DataSet SelectUserNotes(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT NoteId, Category, Title, NoteContent FROM dbo.tblNotesQ WHERE (UserId = " + UserId + ") ORDER BY NoteId", dbconn.con);
            dbconn.da.Fill(retds, "tblNotes");
            dbconn.closeConnection() ;
            return retds;
        }
        /// <summary>
        /// Deletes one note by id and returns 0 when none matched.
        /// </summary>
        public int DeleteUserNote(int NoteId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblNotesQ Where NoteId=" + NoteId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        public int DeleteAllUserNotes(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblNotesQ Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Null strings are stored as empty strings. Returns the affected-row count, not the new
        /// NoteId.
        /// </summary>
        public int InsertUserNote(int UserId, string Category, string Title, string Content)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Insert into tblNotesQ(UserId, Category, Title, NoteContent) values(@UserId,@Category,@Title,@Content)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@UserId", UserId);
            dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
            dbconn.com.Parameters.AddWithValue("@Title", Title ?? "");
            dbconn.com.Parameters.AddWithValue("@Content", Content ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Puts the category, title and content of one note into retds table tblNotesDetail as zero
        /// or one row; NoteId is not among the columns.
        /// </summary>
        public DataSet SelectNoteByNoteId(int NoteId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT Category, Title, NoteContent FROM dbo.tblNotesQ WHERE (NoteId = " + NoteId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblNotesDetail");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Returns the TestType of one tblTestsQ row. It returns an empty string when the id is
        /// missing or TestType is NULL, because DBNull's ToString gives an empty string.
        /// </summary>
        public string GetTestType(int TestId)
        {
            retstring = "";
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT TestType FROM dbo.tblTestsQ Where TestId=" + TestId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring =dbconn.dr["TestType"].ToString();
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retstring;
        }
    }
}
