/*
 * Runs the SQL for word tests, the words in each test and their results, personal notes, exam
 * notes and shared-test statistics. Every public method follows the same order: dbconn.ClearPools,
 * dbconn.openConnection, build a command or adapter on dbconn.con, run it, then
 * dbconn.closeConnection. Scalar results are stored in retint, retdouble or retstring and then
 * returned. The first group of DataSet methods fills the shared retds, while the later reporting
 * methods fill a new local DataSet. String arguments and the score go in as SQL parameters, with
 * null sent as an empty string, while int and bool arguments are written straight into the SQL
 * text. UpdateTestScore first calls GetTotalTestWords and GetTotalCorrectWords, each of which
 * opens and closes its own connection, and only then opens a connection for its update.
 */
using System;
using System.Data;
namespace BRADENO.DAL
{
    public class Test
    {
        /// <summary>
        /// Every method of this object works through this one DBConnection and puts its new command
        /// or adapter into it, replacing the one left by the previous call.
        /// </summary>
        DBConnection dbconn = new DBConnection();
        /// <summary>
        /// Result holders: each scalar method writes its answer here before returning the same
        /// value, so after a call the field still holds the last result.
        /// </summary>
        public string retstring;
        public int retint;
        public double retdouble;
        /// <summary>
        /// Created once per Test object and used by most DataSet methods. DataAdapter.Fill adds
        /// rows to the named table, so a method that doesn't clear retds first also returns the
        /// tables and rows of earlier calls on the same object. DataSet.Clear, used by some
        /// methods, empties the rows but keeps the tables.
        /// </summary>
        public DataSet retds = new DataSet();
        /// <summary>
        /// Adds one test row for the user and returns the affected row count (1 when inserted), not
        /// the new TestId. MaxTestId reads the highest TestId of a user.
        /// </summary>
        public int InsertTest(int UserId, string StartTime, string EndTime, string TType, string Status)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            // In C#, @UserId outside the string literal is just the UserId variable, so its number
            // is written into the SQL text. Only @StartTime, @TType and @Status inside the literal
            // are SQL parameters, and they are filled below. For UserId 12 the text reads values
            // (12,@StartTime,@TType,@Status).
            dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblTestsC (UserId,StartTime,TestType, Status) values (" + @UserId + ",@StartTime,@TType,@Status)", dbconn.con);
            // A null argument is sent as an empty string, because AddWithValue with a null value
            // leaves the parameter without a value and the command fails.
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@TType", TType ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
       

        /// <summary>
        /// Like InsertTest, but also stores IsPerWordTime and writes UID into sharedTest_UId.
        /// </summary>
        public int InsertTest1(int UserId, string StartTime, string EndTime, string TType, string Status, bool IsPerWordTime, int UID)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            // A bool joined to a string gives True or False, and the quotes around it make SQL see
            // 'True' or 'False', which SQL Server converts to bit 1 or 0. UID goes in unquoted as
            // a number. With IsPerWordTime true and UID 4 the values end with ,'True',4).
            dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblTestsC (UserId,StartTime,TestType, Status,IsPerWordTime,sharedTest_UId) values (" + @UserId + ",@StartTime,@TType,@Status,'" + @IsPerWordTime + "'," + @UID + ")", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@TType", TType ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Adds one word to a test with Result 'No', so the word counts as wrong until
        /// UpdateTestWordResult changes it. Returns the affected row count.
        /// </summary>
        public int InsertTestWords(int TestId, int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblTestWordsC (TestId,WordId,Result) values (" + @TestId + "," + @WordId + ",'No')", dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Same as InsertTestWords, but also records OldWordId.
        /// </summary>
        public int InsertTestWordsWithOldWordId(int TestId, int WordId, int OldWordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblTestWordsC (TestId,WordId,Result,OldWordId) values (" + @TestId + "," + @WordId + ",'No'," + @OldWordId + ")", dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns the highest TestId of the user, or 0 when the user has no tests.
        /// </summary>
        public int MaxTestId(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT MAX(TestId) AS MaxTestId FROM tblTestsC Where UserId=" + @UserId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            // MAX without GROUP BY always returns one row. When no test matches, that row holds
            // NULL, and the DBNull check turns it into 0, so the else branch below runs only if no
            // row comes back at all.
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
        /// Same as MaxTestId, but only tests whose Status is 'Complete' count. A newer test that is
        /// still open is passed over.
        /// </summary>
        public int MaxCompletedTestId(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT MAX(TestId) AS MaxTestId FROM tblTestsC Where UserId=" + @UserId + " AND Status='Complete'", dbconn.con);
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
        /// Returns each word of the test with its definition and current Result, in the table
        /// tblTestWordsC inside retds. Without ORDER BY the rows come in no set order.
        /// </summary>
        public DataSet SelectTestWords(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Definition, tblTestWordsC.Result FROM tblTestWordsC INNER JOIN tblWordsC ON tblTestWordsC.WordId = tblWordsC.WordId WHERE (tblTestWordsC.TestId = " + TestId + ")", dbconn.con);
            // Fill adds to retds without clearing it, so a second call on the same Test object
            // adds the rows to the same table again.
            dbconn.da.Fill(retds, "tblTestWordsC");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Returns the same rows as SelectTestWords. ORDER BY NEWID() sorts on a fresh random GUID
        /// for each row, so every call gives a new shuffle.
        /// </summary>
        public DataSet SelectTestWordsRandomly(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Definition, tblTestWordsC.Result FROM tblTestWordsC INNER JOIN tblWordsC ON tblTestWordsC.WordId = tblWordsC.WordId WHERE (tblTestWordsC.TestId = " + TestId + ") ORDER BY NEWID()", dbconn.con);
            dbconn.da.Fill(retds, "tblTestWordsC");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Stores the given Result and answer_Id for one word of one test. Returns the number of
        /// rows changed, which is 0 if that word is not in the test.
        /// </summary>
        public int UpdateTestWordResult(int TestId, int WordId, string Result,int Answer)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            // Answer is written in quotes, for example answer_Id='17', and SQL Server converts the
            // text. TestId and WordId go in unquoted. Only @Result is a real parameter.
            dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblTestWordsC set Result=@Result,answer_Id='"+@Answer+"' Where TestId=" + @TestId + " AND WordId=" + @WordId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Result", Result ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Sets the end time and status of one test. The four-argument overload below also sets
        /// StartTime.
        /// </summary>
        public int UpdateTest(int TestId,  string EndTime, string Status)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblTestsC set EndTime=@EndTime,Status=@Status Where TestId=" + @TestId, dbconn.con);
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
            dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblTestsC set StartTime=@StartTime, EndTime=@EndTime,Status=@Status Where TestId=" + @TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@EndTime", EndTime ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Works like the four-argument UpdateTest and also sets IsPerWordTime, written as 'True'
        /// or 'False' in the same way as in InsertTest1.
        /// </summary>
        public int UpdateTest1(int TestId, string StartTime, string EndTime, string Status, bool IsPerWordTime)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblTestsC set StartTime=@StartTime, EndTime=@EndTime,Status=@Status,IsPerWordTime='" + @IsPerWordTime + "' Where TestId=" + @TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@StartTime", StartTime ?? "");
            dbconn.com.Parameters.AddWithValue("@EndTime", EndTime ?? "");
            dbconn.com.Parameters.AddWithValue("@Status", Status ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns the test's words whose Result is 'No', with AdditionalInfo, in the table
        /// tblInCorrectWords of retds. Words never answered also appear here, because
        /// InsertTestWords stores 'No'.
        /// </summary>
        public DataSet SelectInCorrectWords(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Definition, tblWordsC.AdditionalInfo FROM tblTestWordsC INNER JOIN tblWordsC ON tblTestWordsC.WordId = tblWordsC.WordId WHERE (tblTestWordsC.TestId = " + TestId + ") AND Result='No'", dbconn.con);
            dbconn.da.Fill(retds, "tblInCorrectWords");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Sets IsArchived for one test. SelectArchiveTests lists only tests whose value is 'Yes'.
        /// </summary>
        public int UpdateTestArchiveStatus(int TestId, string IsArchived)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblTestsC set IsArchived=@IsArchived Where TestId=" + @TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@IsArchived", IsArchived ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        public DataSet SelectArchiveTests(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            // Style 113 formats a datetime as dd mon yyyy hh:mi:ss:mmm. STime and ETime are these
            // display strings, returned next to the raw StartTime and EndTime, with the newest
            // test first.
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT TestId, TestType, convert(varchar, StartTime, 113) as STime, convert(varchar, EndTime, 113) as ETime, StartTime,EndTime,IsPerWordTime FROM tblTestsC WHERE (IsArchived = 'Yes') AND (UserId = " + @UserId + ") ORDER BY StartTime DESC", dbconn.con);
            dbconn.da.Fill(retds, "tblArchiveTests");
            dbconn.closeConnection();
            return retds;
        }
        public double GetTotalTestWords(int TestId)
        {
            // Because of GROUP BY with HAVING, a test with no words returns no row, and this
            // preset 0.0 is returned. The count comes back as a double so that the division in
            // UpdateTestScore is not integer division: 7 / 10 gives 0.7 here, where two ints would
            // give 0.
            retdouble = 0.0;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT COUNT(WordId) AS TWords FROM tblTestWordsC GROUP BY TestId HAVING (TestId = " + @TestId + ")", dbconn.con);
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
        /// Counts the test's words with Result 'Yes'. Grouping by TestId and Result gives at most
        /// one row for this pair, and no row when no word is correct, which leaves 0.0.
        /// </summary>
        public double GetTotalCorrectWords(int TestId)
        {
            retdouble = 0.0;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT COUNT(WordId) AS TCorrectWords FROM tblTestWordsC GROUP BY TestId,Result HAVING (TestId = " + @TestId + ") AND Result='Yes'", dbconn.con);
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
        /// Same as GetTotalCorrectWords, but counts Result 'No'.
        /// </summary>
        public double GetTotalWrongWords(int TestId)
        {
            retdouble = 0.0;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT COUNT(WordId) AS TWrongWords FROM tblTestWordsC GROUP BY TestId,Result HAVING (TestId = " + @TestId + ") AND Result='No'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retdouble = double.Parse(dbconn.dr["TWrongWords"].ToString());
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retdouble;
        }
        public int UpdateTestScore(int TestId)
        {
            // The score is a percentage. With 7 of 10 words correct it is (7 / 10) * 100 = 70. A
            // test with no words, or with no correct words, gives 0.
            double totalWords = GetTotalTestWords(TestId);
            double dscore = totalWords == 0 ? 0 : (GetTotalCorrectWords(TestId) / totalWords) * 100;
            // The two counts above each opened and closed their own connection, so this connection
            // is opened only after both have finished.
            dbconn.ClearPools();
            dbconn.openConnection();
            // The score goes in as a parameter, and the Score column's type decides how it is
            // stored.
            dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblTestsC set Score=@Score Where TestId=" + @TestId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Score", dscore);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Deletes the test row and returns 1, or 0 if no test has that id. The statement itself
        /// deletes from tblTestsC only.
        /// </summary>
        public int DeleteTest(int TestId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblTestsC Where TestId=" + @TestId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Deletes every test row of the user and returns how many rows were removed.
        /// </summary>
        public int DeleteAllTest(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblTestsC Where UserId=" + @UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        public int GetTestScoreById(int TestId)
        {
            // Reset first, so a TestId with no row returns 0 and not the previous call's value.
            retint = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Score from tblTestsC where TestId=" + @TestId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                // Score is read as a decimal, and Convert.ToInt32 rounds to the nearest even
                // integer: 66.5 becomes 66 and 67.5 becomes 68. If no row matches, or the Score
                // is NULL, this returns 0.
                retint = dbconn.dr.IsDBNull(0) ? 0 : Convert.ToInt32( dbconn.dr.GetDecimal(0)); 
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        public int GetAverageTestScore(int UserId)
        {
            retint = 0;
            dbconn.ClearPools();
            dbconn.openConnection();
            // The CASE turns a NULL average into 0 when every Score for the user is NULL. A user
            // with no tests gets no row, and the method then returns 0.
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT CASE When AVG(Score) IS NULL then 0 else AVG(Score) END AS Score FROM  tblTestsC GROUP BY UserId HAVING (UserId = "+@UserId+")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                // Convert.ToDecimal accepts whatever numeric type AVG returns before the rounding.
                // An average of 72.5 becomes 72, and 73.5 becomes 74.
                retint = Convert.ToInt32(Convert.ToDecimal(dbconn.dr["Score"]));
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Lists the user's notes in NoteId order, in the table tblNotesC of retds.
        /// </summary>
        public DataSet SelectUserNotes(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT NoteId, Category, Title, NoteContent FROM tblNotesC WHERE (UserId = " + UserId + ") ORDER BY NoteId", dbconn.con);
            dbconn.da.Fill(retds, "tblNotesC");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Deletes one note by its id and returns the number of rows removed.
        /// </summary>
        public int DeleteUserNote(int NoteId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblNotesC Where NoteId=" + @NoteId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Deletes every note of the user and returns the number of rows removed.
        /// </summary>
        public int DeleteAllUserNotes(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblNotesC Where UserId=" + @UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Adds a note for the user. Category, Title and Content are parameters, and null is sent
        /// as an empty string. Returns the affected row count.
        /// </summary>
        public int InsertUserNote(int UserId, string Category, string Title, string Content)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblNotesC(UserId, Category, Title, NoteContent) values(" + @UserId + ",@Category,@Title,@Content)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
            dbconn.com.Parameters.AddWithValue("@Title", Title ?? "");
            dbconn.com.Parameters.AddWithValue("@Content", Content ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Reads one note into the table tblNotesDetailC of retds. An unknown NoteId adds no rows.
        /// </summary>
        public DataSet SelectNoteByNoteId(int NoteId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT Category, Title, NoteContent FROM tblNotesC WHERE (NoteId = " + NoteId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblNotesDetailC");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Returns the TestType of the test, or the preset empty string when no row matches.
        /// </summary>
        public string GetTestType(int TestId)
        {
            retstring = "";
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT TestType FROM tblTestsC Where TestId=" + @TestId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr["TestType"].ToString();
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retstring;
        }
        /// <summary>
        /// Adds a note tied to both a user and an exam. Only Title and Content are parameters.
        /// </summary>
        public int InsertExamNote(int UserId, int ExamId, string Title, string Content)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Insert into tblExamNotesC(UserId, ExamId, Title, Content) values(" + @UserId + "," + @ExamId + ",@Title,@Content)", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Title", Title ?? "");
            dbconn.com.Parameters.AddWithValue("@Content", Content ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        public DataSet SelectExamNoteByExamId(int ExamId)
        {
            // DataSet.Clear removes the rows from every table already in retds, so the result
            // holds only this exam's notes. Tables filled by earlier calls stay in the DataSet,
            // but they are empty.
            retds.Clear();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT Title, Content FROM tblExamNotesC WHERE (ExamId = " + ExamId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblExamNotesC");
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Deletes every note of the exam, whatever its UserId, and returns the number removed.
        /// </summary>
        public int DeleteExamNote(int ExamId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblExamNotesC Where ExamId=" + @ExamId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// For every test taken under shared test Uid, returns the test's columns joined with the
        /// columns of the user who took it. Fill without a table name puts them in a table named
        /// Table.
        /// </summary>
        public DataSet GetSummary(int Uid)
        {
            retds.Clear();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT tblUserC.*,tblTestsC.* from tblTestsC inner join tblUserC on tblTestsC.UserId=tblUserC.UserId where tblTestsC.sharedTest_UID=" + Uid, dbconn.con);
            dbconn.da.Fill(retds);
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Works like GetSummary, but keeps only the tests of UserID.
        /// </summary>
        public DataSet GetSummaryByUserID(int UId,int UserID)
        {
            retds.Clear();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT tblUserC.*,tblTestsC.* from tblTestsC inner join tblUserC on tblTestsC.UserId=tblUserC.UserId where tblTestsC.UserId=" + UserID+ " and tblTestsC.sharedTest_UId="+UId, dbconn.con);
            dbconn.da.Fill(retds);
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Lists a user's tests that belong to shared tests owned by SharedUserID, with each shared
        /// test's title and date, newest shared test first. DISTINCT drops the duplicate rows that
        /// arise when several tbl_sharedTestC rows share one sharedtest_UId.
        /// </summary>
        public DataSet GetSummaryByOnlyUserID(int UserID,int SharedUserID)
        {
            retds.Clear();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT distinct tblUserC.*,tblTestsC.*,tbl_sharedTestC.sharedTest_Title,tbl_sharedTestC.sharedTest_Date from tblTestsC inner join tblUserC on tblTestsC.UserId=tblUserC.UserId inner join tbl_sharedTestC on tbl_sharedTestC.sharedtest_UId = tblTestsC.sharedtest_uid where tblTestsC.UserId=" + UserID + " and tbl_sharedTestC.user_id = "+SharedUserID+" order by tbl_sharedTestC.sharedTest_Date desc", dbconn.con);
            dbconn.da.Fill(retds);
            dbconn.closeConnection();
            return retds;
        }
        /// <summary>
        /// Fills its own DataSet, not retds, so earlier calls don't change its result. The left
        /// outer join keeps words with no answer_Id or no matching answer, and their answer columns
        /// are NULL. Rows are sorted by word.
        /// </summary>
        public DataSet GetTestDetailSummary(int TestId)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT tblTestWordsC.*,tblWordsC.Word,tbl_AnswerC.* from tblTestWordsC inner join tblWordsC on tblTestWordsC.WordId=tblWordsC.WordId left outer join tbl_AnswerC on tblTestWordsC.answer_Id=tbl_AnswerC.answer_Id where tblTestWordsC.TestId=" + TestId + " order by tblWordsC.Word", dbconn.con);
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
        /// <summary>
        /// Returns the distinct WordIds of the user's tested words whose word or category name
        /// contains keyword. For keyword 'ing', both the word 'sing' and the category 'Endings'
        /// match. A null or empty keyword gives the pattern '%%', which matches every non-null
        /// value.
        /// </summary>
        public DataSet GetOverAll(int UserId,string keyword)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT distinct tblTestWordsC.WordId from tblTestWordsC inner join tblWordsC on tblTestWordsC.WordId=tblWordsC.WordId inner join tblcategory on tblWordsC.categoryid = tblcategory.categoryid where tblWordsC.UserId= " + UserId + "  and (tblWordsC.word like '%' + @keyword + '%' or tblcategory.category like '%' + @keyword + '%')", dbconn.con);
            // One parameter serves both LIKE patterns. It is added to the adapter's SelectCommand,
            // which Fill runs.
            dbconn.da.SelectCommand.Parameters.AddWithValue("@keyword", keyword ?? "");
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
        /// <summary>
        /// For each shared test with this password, lists each of its word ids with the title,
        /// shared test id, date and the average Score of all tests run under that shared test.
        /// </summary>
        public DataSet GetOverAllByPassword(string Password)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
          // The cast to numeric(36,2) rounds the average to two places, so 66.666 becomes 66.67.
          // DISTINCT removes the repeats made by joining every test row of the shared test.
          dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT distinct tblTestWordsC.WordId,tbl_sharedTestC.sharedTest_Title, tbl_sharedTestC.sharedTest_UId, tbl_sharedTestC.sharedTest_Date,(select cast(avg(score) as numeric(36,2)) from tblTestsC where sharedtest_uid = tbl_sharedTestC.sharedTest_UId) as avg from tblTestWordsC inner join tbl_sharedTestC on tblTestWordsC.WordId=tbl_sharedTestC.sharedTest_WordId inner join tblTestsC on tbl_sharedTestC.sharedTest_UId=tblTestsC.sharedTest_UId where tbl_sharedTestC.sharedTest_Password=@Password", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@Password", Password ?? "");
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
        public DataSet GetOverAllByPasswordWithUserId(string Password,int UserId)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            // Same as GetOverAllByPassword, but limited to shared tests this user has taken. The
            // average is still taken over every user's tests and is rounded to one place, so
            // 66.666 becomes 66.7.
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT distinct tblTestWordsC.WordId,tbl_sharedTestC.sharedTest_Title, tbl_sharedTestC.sharedTest_UId, tbl_sharedTestC.sharedTest_Date,(select cast(avg(score) as numeric(36,1)) from tblTestsC where sharedtest_uid = tbl_sharedTestC.sharedTest_UId) as avg from tblTestWordsC inner join tbl_sharedTestC on tblTestWordsC.WordId=tbl_sharedTestC.sharedTest_WordId inner join tblTestsC on tbl_sharedTestC.sharedTest_UId=tblTestsC.sharedTest_UId where tbl_sharedTestC.sharedTest_Password=@Password and tblTestsC.UserId="+UserId, dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@Password", Password ?? "");
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
        public DataSet GetOverAllUserWordCountByUserId(int WordId,int UserId)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            // Counts the test-word rows for the word, joined with the shared-test rows that list
            // this word and whose sharedTest_UserId equals UserId. The count comes back as one row
            // in one table, not as an int.
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT count(*) as TotalAttend from tblTestWordsC inner join tbl_sharedTestC on tblTestWordsC.WordId=tbl_sharedTestC.sharedTest_WordId where tblTestWordsC.WordId=" + WordId + " and tbl_sharedTestC.sharedTest_UserId=" + UserId , dbconn.con);
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
        public int GetWordCount(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            // Counts the distinct completed tests that included the word. COUNT without GROUP BY
            // always returns one row, so the Read below always sets retint.
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Count(distinct tw.testid) as WordCount from tblTestWordsC tw inner join tblTestsC t on t.testid = tw.testid where tw.WordId=" + WordId + " and t.Status = 'Complete'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retint = Convert.ToInt32(dbconn.dr["WordCount"]);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Counts the word's test-word rows in the user's tests. Unlike GetWordCount, this uses no
        /// DISTINCT and does not filter on Status.
        /// </summary>
        public int GetWordCountWithUserId(int WordId,int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Count(*) as WordCount from tblTestWordsC inner join tblTestsC on tblTestWordsC.TestId=tblTestsC.TestId where tblTestWordsC.WordId=" + WordId + "and tblTestsC.UserId="+UserId+"", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retint = Convert.ToInt32(dbconn.dr["WordCount"]);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Works like GetWordCount, but counts only tests where the word's Result is 'Yes'.
        /// </summary>
        public int GetWordCountCoorectAnswer(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Count(distinct tw.testid) as WordCount from tblTestWordsC tw inner join tblTestsC t on t.testid = tw.testid where tw.WordId=" + WordId + " and t.Status = 'Complete' and tw.Result='Yes'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retint = Convert.ToInt32(dbconn.dr["WordCount"]);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Counts 'Yes' results for the word in the user's tests of any status. WordId is written
        /// in quotes and converted by SQL Server.
        /// </summary>
        public int GetWordCountCoorectAnswerWithUseId(int WordId,int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Count(*) as WordCount from tblTestWordsC inner join tblTestsC on tblTestWordsC.TestId=tblTestsC.TestId where Result='Yes' and tblTestWordsC.WordId='" + WordId + "'and tblTestsC.userId="+UserId+"", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retint = Convert.ToInt32(dbconn.dr["WordCount"]);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Counts how often this answer was chosen in completed tests.
        /// </summary>
        public int GetAnswerCount(int AnswerId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT ISNULL(Count(*),0) as AnswerCount from tblTestWordsC  tw inner join tblTestsC t on t.testid = tw.testid where tw.answer_Id=" + AnswerId + " and t.Status = 'Complete'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retint = Convert.ToInt32(dbconn.dr["AnswerCount"]);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Counts the same choices of this answer, but only in the user's tests and in any status.
        /// </summary>
        public int GetAnswerCountWithUserId(int AnswerId,int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT ISNULL(Count(*),0) as AnswerCount from tblTestWordsC inner join tblTestsC on tblTestWordsC.TestId=tblTestsC.TestId where tblTestWordsC.answer_Id='" + AnswerId + "'and tblTestsC.userId="+UserId+"", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retint = Convert.ToInt32(dbconn.dr["AnswerCount"]);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return retint;
        }
        /// <summary>
        /// Returns every answer row for the word in a new DataSet.
        /// </summary>
        public DataSet SelectAnswerByWordId(int WordID)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT * FROM tbl_AnswerC WHERE WordId = '" + WordID + "'", dbconn.con);
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
        public DataSet GetUsercountandquestionsforTest(string password)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            // The command holds two statements, so Fill creates two tables. Tables[0] (Table) has
            // one row with the number of distinct users of the shared tests with this password.
            // Tables[1] (Table1) lists each distinct word with its text and shared test id, sorted
            // by word. Both statements use the single @password parameter.
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("select count(distinct  sharedTest_Userid) from tbl_sharedTestC where sharedtest_password = @password;select distinct stest.sharedtest_wordid,w.word,stest.sharedtest_uid from tbl_sharedTestC stest inner join tblWordsC w on stest.sharedtest_wordid = w.wordid where sharedtest_password = @password order by word;", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@password", password ?? "");
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
        /// <summary>
        /// Counts the 'Yes' results for the word across all tests run under the shared test.
        /// </summary>
        public int getCorrectanswercountbyTest(int sharedtest_id, int wordid)
        {
            int count = 0;
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("select count(*) from tblTestWordsC where testid in (select testid from tblTestsC where sharedtest_Uid = " + Convert.ToString(sharedtest_id) + ") and wordId = " + Convert.ToString(wordid) + " and Result = 'Yes'", dbconn.con);
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            // count(*) returns one row, so this check passes after a successful Fill.
            // Convert.ToInt16 throws OverflowException for a count above 32767.
            if(ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                count = Convert.ToInt16(ds.Tables[0].Rows[0][0]);
            }
            return count;
        }
        /// <summary>
        /// Returns one row for each answer of the word. Its valcount is the number of test-word
        /// rows in this shared test's tests that chose that answer, and an answer nobody picked
        /// gets 0.
        /// </summary>
        public DataSet getansweroptionCount(int wordId, int sharedtest_id)
        {
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter("select  (select count(*) from tblTestWordsC t where t.answer_Id = ans.answer_Id and testid in (select testid from tblTestsC where sharedtest_Uid = " + sharedtest_id + ")) as valcount from tbl_AnswerC ans where wordid = " + wordId + "", dbconn.con);
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
        public DataSet getuseranswerdetail(int wordId, string password)
        {
            // The first statement labels the word's answers with letters in answer_Id order. Row 1
            // gives CHAR(96 + 1) = CHAR(97) = 'a', so its text reads 'a)' and two spaces, then the
            // answer; row 2 starts with 'b)'. The second statement lists each user of a shared
            // test with this password, with the answer they chose for this word and its Result.
            string strqry = "select CHAR (CAST (96+ROW_NUMBER() OVER (Order BY answer_Id) AS VARCHAR)) + ') ' + ' ' + answer_text, answer_correct from tbl_AnswerC where wordid = " + wordId + "; " +
                                   "select distinct  sharedTest_Userid,tblUserC.username,tblUserC.forename + ' ' + tblUserC.surname as name, tbl_AnswerC.answer_text as 'answer given',tblTestWordsC.Result as Result from tbl_sharedTestC  inner join tblUserC on tbl_sharedTestC .sharedtest_userid = tblUserC.userid " +
                                   "inner join tblTestsC on tblTestsC.UserId = tblUserC.userid and tblTestsC.sharedTest_UId = tbl_sharedTestC.sharedTest_UId inner join tblTestWordsC on tblTestWordsC.testid = tblTestsC.testid and tblTestWordsC.wordid = " + wordId + " " +
                                   "inner join tbl_AnswerC on tbl_AnswerC.answer_id = tblTestWordsC.answer_id where sharedtest_password = @password";
          
            DataSet ds = new DataSet();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new System.Data.SqlClient.SqlDataAdapter(strqry, dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@password", password ?? "");
            // The two result sets become Tables[0] and Tables[1] of the new DataSet. The inner
            // join to tbl_AnswerC leaves out test words with no chosen answer.
            dbconn.da.Fill(ds);
            dbconn.closeConnection();
            return ds;
        }
    }
}
