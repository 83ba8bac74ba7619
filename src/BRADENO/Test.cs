/*
 * Data access for tests, test words, scores, notes and exam notes, with each method running one
 * SQL statement through a shared DBConnection. Every method follows the same sequence: clear the
 * connection pools, open dbconn.con, execute, close the reader if there is one, close the
 * connection, and return the result, which also stays in one of the public ret fields. Integer ids
 * are concatenated into the SQL text, while string values go in as parameters with null replaced
 * by an empty string. Insert, update and delete methods return the rows affected, and select
 * methods return a scalar or the shared retds DataSet.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace BRADENO
{
    public class Test
    {
        /// <summary>
        /// One DBConnection per Test instance, and each call overwrites its con, com, dr and da
        /// fields, so calls on one instance must not overlap.
        /// </summary>
        DBConnection dbconn = new DBConnection();
        /// <summary>
        /// Each method sets one of these result fields before returning it.
        /// </summary>
        public string retstring;
        public int retint;
        /// <summary>
        /// Every select method fills this same DataSet under its own table name. Tables from
        /// earlier calls on the instance stay in it, and repeating a call adds its rows to the
        /// table of that name that is already there.
        /// </summary>
        public DataSet retds = new DataSet();
        public double retdouble = 0;

        /// <summary>
        /// Inserts a test row for the user and returns the rows inserted, 1 on success. EndTime is
        /// not part of the insert; the UpdateTest overloads are the methods here that set it.
        /// </summary>
        public int InsertTest(int UserId,string StartTime,string EndTime,string TType,string Status)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Insert into tblTests (UserId,StartTime,TestType, Status) values (" + UserId + ",@StartTime,@TestType,@Status)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@TestType", TType ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Same as InsertTest, plus IsPerWordTime, which bool.ToString stores as the text "True" or
        /// "False".
        /// </summary>
        public int InsertTest1(int UserId, string StartTime, string EndTime, string TType, string Status,bool IsPerWordTime)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Insert into tblTests (UserId,StartTime,TestType, Status,IsPerWordTime) values (" + UserId + ",@StartTime,@TestType,@Status,@IsPerWordTime)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@TestType", TType ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            dbconn.com.Parameters.AddWithValue("@IsPerWordTime", IsPerWordTime.ToString());
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Adds one word to a test with Result preset to 'No'. The word counts as wrong in
        /// SelectInCorrectWords and GetTotalWrongWords until UpdateTestWordResult changes it.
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
        /// Returns the highest TestId for the user, or 0 if the user has none.
        /// </summary>
        public int MaxTestId(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT MAX(TestId) AS MaxTestId FROM dbo.tblTests Where UserId=" + UserId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            // An aggregate without GROUP BY always yields one row, so for a user with no tests
            // Read succeeds and the value is DBNull. The else branch only covers a missing row.
            if (dbconn.dr.Read())
            {
                if (dbconn.dr["MaxTestId"] is System.DBNull)
                {
                    retint = 0;
                }
                else
                {
                    // Parsed from its text form: a MAX of 42 becomes "42" and then 42.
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
        /// Same as MaxTestId, but only over tests whose Status is exactly 'Complete'; returns 0
        /// when there are none.
        /// </summary>
        public int MaxCompletedTestId(int UserId) 
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT MAX(TestId) AS MaxTestId FROM dbo.tblTests Where UserId=" + UserId + " AND Status='Complete'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                if (dbconn.dr["MaxTestId"] is System.DBNull)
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
        /// Returns word, definition and current Result for each word in the test, in retds table
        /// "tblTestWords". There is no ORDER BY, so the server decides the row order.
        /// </summary>
        public DataSet SelectTestWords(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT dbo.tblWords.WordId, dbo.tblWords.Word, dbo.tblWords.Definition, tblTestWords.Result FROM dbo.tblTestWords INNER JOIN dbo.tblWords ON dbo.tblTestWords.WordId = dbo.tblWords.WordId WHERE (dbo.tblTestWords.TestId = " + TestId + ")", dbconn.con);
            // Fill uses the already-open con and leaves it open, which is why closeConnection
            // follows.
            dbconn.da.Fill(retds, "tblTestWords");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Sets Result for one word of one test and returns 0 if that pair is not in tblTestWords.
        /// GetTotalCorrectWords counts only 'Yes', and the incorrect-word queries count only 'No'.
        /// </summary>
        public int UpdateTestWordResult(int TestId,int WordId,string Result)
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
        /// Sets EndTime and Status of a test and returns rows updated, 0 for an unknown TestId.
        /// </summary>
        public int UpdateTest(int TestId,string EndTime,string Status)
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
        /// <summary>
        /// Overload that also rewrites StartTime.
        /// </summary>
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
        /// Same as the four-argument UpdateTest, plus IsPerWordTime stored as "True" or "False".
        /// </summary>
        public int UpdateTest1(int TestId, string StartTime, string EndTime, string Status,bool IsPerWordTime)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblTests set StartTime=@StartTime, EndTime=@EndTime,Status=@Status,IsPerWordTime=@IsPerWordTime Where TestId=" + TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@EndTime", EndTime ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            dbconn.com.Parameters.AddWithValue("@IsPerWordTime", IsPerWordTime.ToString());
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns the test's words whose Result is still 'No', in retds table "tblInCorrectWords".
        /// </summary>
        public DataSet SelectInCorrectWords(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT dbo.tblWords.WordId, dbo.tblWords.Word, dbo.tblWords.Definition FROM dbo.tblTestWords INNER JOIN dbo.tblWords ON dbo.tblTestWords.WordId = dbo.tblWords.WordId WHERE (dbo.tblTestWords.TestId = " + TestId + ") AND Result='No'", dbconn.con);
            dbconn.da.Fill(retds, "tblInCorrectWords");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// IsArchived is stored exactly as given; SelectArchiveTests only lists tests where it
        /// equals 'Yes'.
        /// </summary>
        public int UpdateTestArchiveStatus(int TestId,string IsArchived)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblTests set IsArchived=@IsArchived Where TestId=" + TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@IsArchived", IsArchived ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns the user's archived tests, newest StartTime first. Style 113 formats each date
        /// as day, month abbreviation, year and 24-hour time with milliseconds; these come back as
        /// STime and ETime next to the raw StartTime and EndTime.
        /// </summary>
        public DataSet SelectArchiveTests(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT TestId, TestType, convert(varchar, StartTime, 113) as STime, convert(varchar, EndTime, 113) as ETime, StartTime,EndTime,IsPerWordTime FROM dbo.tblTests WHERE (IsArchived = 'Yes') AND (UserId = " + UserId + ") ORDER BY StartTime DESC", dbconn.con);
            dbconn.da.Fill(retds, "tblArchiveTests");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Returns the number of words in the test as a double, so UpdateTestScore can divide
        /// without integer truncation. It is 0 when the test has no words, because HAVING then
        /// leaves no group and Read returns false.
        /// </summary>
        public double GetTotalTestWords(int TestId)
        {
            // Reset first because retdouble still holds the previous call's value and is returned
            // unchanged when no row is read.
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
        /// <summary>
        /// Counts words with Result 'Yes'. Grouping by TestId and Result gives at most one matching
        /// group, and no group leaves 0.
        /// </summary>
        public double GetTotalCorrectWords(int TestId)
        {
            retdouble = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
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
        /// <summary>
        /// Counts words with Result 'No', using the same one-group-or-none logic as
        /// GetTotalCorrectWords.
        /// </summary>
        public double GetTotalWrongWords(int TestId)
        {
            retdouble = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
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
        /// Stores the percentage of correct words in Score and returns rows updated.
        /// GetTotalTestWords and GetTotalCorrectWords each open and close the connection
        /// themselves, so this method only opens its own after both have returned. Example: 7 'Yes'
        /// out of 10 words gives 7 / 10 * 100 = 70.
        /// </summary>
        public int UpdateTestScore(int TestId)
        {
            // A test with no words scores 0.
            double TotalWords = GetTotalTestWords(TestId);
            // The counts are doubles, so 2 correct of 3 gives 66.66... instead of truncating 2 / 3
            // to 0 before the multiplication.
            double Score = TotalWords == 0 ? 0 : GetTotalCorrectWords(TestId) / TotalWords * 100;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblTests set Score=@Score Where TestId=" + TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Score", Score);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Deletes one tblTests row by id and returns the rows affected, 0 if none matched.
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
        /// Deletes every test of the user in one statement and returns how many rows went.
        /// </summary>
        public int DeleteAllTest(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblTests Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// A NULL Score (a test not yet scored) and an unknown test id both give 0.
        /// </summary>
        public int GetTestScoreById(int TestId)
        {
            retint = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com=new SqlCommand("SELECT Score from tblTests where TestId="+TestId,dbconn.con);
            dbconn.dr=dbconn.com.ExecuteReader();
            if(dbconn.dr.Read())
            {
                // GetInt32 needs Score to come back as an int and throws on NULL, so the IsDBNull
                // check must come first.
                retint=dbconn.dr.IsDBNull(0) ? 0 : dbconn.dr.GetInt32(0);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// The CASE turns an all-NULL average into 0. A user with no tests returns no row, and so 0.
        /// </summary>
        public int GetAverageTestScore(int UserId)
        {
            retint = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT CASE When AVG(Score) IS NULL then 0 else AVG(Score) END AS Score FROM  dbo.tblTests GROUP BY UserId HAVING (UserId = " + UserId + ")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                // The average is read back through its text form with int.Parse.
                retint = int.Parse(dbconn.dr["Score"].ToString());
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns all notes of the user in NoteId order, in retds table "tblNotes".
        /// </summary>
        public DataSet SelectUserNotes(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT NoteId, Category, Title, NoteContent FROM dbo.tblNotes WHERE (UserId = " + UserId + ") ORDER BY NoteId", dbconn.con);
            dbconn.da.Fill(retds, "tblNotes");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Deletes one note by id and returns 0 if the id does not exist.
        /// </summary>
        public int DeleteUserNote(int NoteId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblNotes Where NoteId=" + NoteId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Deletes every note of the user and returns the count removed.
        /// </summary>
        public int DeleteAllUserNotes(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblNotes Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        public int InsertUserNote(int UserId, string Title, string Content)
        {
            // Category is always empty here, so it goes into the SQL text as the literal '' rather
            // than as a parameter.
            string Category = "";
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Insert into tblNotes(UserId, Category, Title, NoteContent) values(" + UserId + ",'" + Category + "',@Title,@Content)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Title", Title ?? "");
            dbconn.com.Parameters.AddWithValue("@Content", Content ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns category, title and content of one note in retds table "tblNotesDetail"; an
        /// unknown id gives an empty table.
        /// </summary>
        public DataSet SelectNoteByNoteId(int NoteId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT Category, Title, NoteContent FROM dbo.tblNotes WHERE (NoteId = " + NoteId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblNotesDetail");
            dbconn.closeConnection();
            return retds;
        }
       
        /// <summary>
        /// Returns the TestType of the test, or an empty string when no row matches. A NULL
        /// TestType also comes back empty, because DBNull.ToString returns an empty string.
        /// </summary>
        public String GetTestType(int TestId)
        {
            retstring = "";
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT TestType FROM dbo.tblTests Where TestId="+TestId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr["TestType"].ToString().ToString();
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retstring;
        }
        /// <summary>
        /// Adds a note tied to an exam; a null Title or Content becomes an empty string.
        /// </summary>
        public int InsertExamNote(int UserId, int ExamId, string Title, string Content)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Insert into tblExamNotes(UserId, ExamId, Title, Content) values(" + UserId + "," + ExamId + ",@Title,@Content)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Title", Title ?? "");
            dbconn.com.Parameters.AddWithValue("@Content", Content ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns all notes of the exam in retds table "tblExamNotes", in no set order.
        /// </summary>
        public DataSet SelectExamNoteByExamId(int ExamId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT Title, Content FROM tblExamNotes WHERE (ExamId = " + ExamId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblExamNotes");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Deletes every note of the exam at once, because the filter is ExamId rather than a note
        /// id.
        /// </summary>
        public int DeleteExamNote(int ExamId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblExamNotes Where ExamId=" + ExamId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
    }

    
}
