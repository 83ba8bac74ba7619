/*
 * Gives the rest of the program its data access for a vocabulary quiz store held in SQL Server:
 * words, their answers, categories, subcategories, favourite and skip flags, shuffled practice
 * lists and per-word accuracy scores. Each public method follows the same path: prepare the shared
 * DBConnection, open it, build one adapter or command, run it, close the connection, and return a
 * DataSet, a string or a row count. Query results go into the instance-level DataSets or the
 * retstring and retint fields, so values left by one call can still be there during the next call
 * on the same Word object. Scores are kept in step with counters by chaining UpdateWordOccurence
 * or UpdateWordWrongOccurence into UpdateWordScore.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace BRADENO.DAL
{
    /// <summary>
    /// One instance owns one DBConnection and the result fields below, so calls on the same
    /// instance share that state and run one after another through it.
    /// </summary>
    public class Word
    {
        /// <summary>
        /// Holds the adapter (da), command (com) and reader (dr) that every method overwrites, plus
        /// the connection (con) they run against.
        /// </summary>
        DBConnection dbconn = new DBConnection();
        /// <summary>
        /// Shared result set for most query methods; DataAdapter.Fill adds rows to the named table
        /// in it, so rows from earlier calls stay unless the set is cleared, as getWordID does.
        /// </summary>
        public DataSet retds = new DataSet();
        /// <summary>
        /// Separate result set used only by SelectSubCategories, which clears it before each fill,
        /// so subcategory rows never mix with the word and category rows in retds.
        /// </summary>
        public DataSet retds1 = new DataSet();
        public DataTable retdt = new DataTable();
        /// <summary>
        /// Scalar string result; the single-value lookups only assign it when a row is read, so on
        /// no match it keeps the value from an earlier call, or null on first use.
        /// </summary>
        public string retstring;
        /// <summary>
        /// Last row count or new id, returned by the insert, update and delete methods.
        /// </summary>
        public int retint;

        /// <summary>
        /// Lists every shared word from all users, joined to its category, with each distinct word
        /// text shown once through the default view.
        /// </summary>
        public DataSet SelectAllWords()
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            // ROW_NUMBER partitions by Word, so two rows for "apple" get rn 1 and 2; the ordering
            // inside each partition is the same Word value, so the query does not fix which
            // duplicate gets rn 1.
            dbconn.da = new SqlDataAdapter(@"SELECT ROW_NUMBER() OVER(PARTITION BY tblWordsC.Word ORDER BY tblWordsC.Word) AS rn,
            tblWordsC.Word,tblWordsC.WordId, tblWordsC.Phrase, tblWordsC.Hint, tblWordsC.Definition, 
            tblWordsC.AdditionalInfo, tblWordsC.Appearance, tblWordsC.TWrongAppearance, tblWordsC.Score, 
            tblCategoryC.CategoryId, tblCategoryC.Category FROM 
            tblWordsC INNER JOIN tblCategoryC ON 
            tblWordsC.CategoryId = tblCategoryC.CategoryId Where
            IsShared='Yes' ORDER BY tblWordsC.WordId", dbconn.con);
            // The rows land in the table named tblWordsC, which after a first fill on a fresh
            // instance is Tables[0], the table the filter below is set on.
            dbconn.da.Fill(retds, "tblWordsC");
            string filter = "rn = 1";
            // Only the DefaultView is filtered; the table itself still holds every duplicate, so
            // callers must read through the view to see one row per word.
            retds.Tables[0].DefaultView.RowFilter = filter;
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Shared words whose text matches the LIKE pattern as given; the caller supplies any
        /// wildcards, e.g. "ab%" for words starting with "ab".
        /// </summary>
        public DataSet SelectAllWords(string FilterClause)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Phrase, tblWordsC.Hint, tblWordsC.Definition, tblWordsC.AdditionalInfo, tblWordsC.Appearance, tblWordsC.TWrongAppearance, tblWordsC.Score, tblCategoryC.CategoryId, tblCategoryC.Category FROM tblWordsC INNER JOIN tblCategoryC ON tblWordsC.CategoryId = tblCategoryC.CategoryId WHERE IsShared='Yes' AND Word Like @FilterClause ORDER BY WordId", dbconn.con);
            // A null pattern becomes an empty string, which LIKE matches only against empty Word
            // values, so null returns no rows rather than all of them.
            dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Same shared-word query as the pattern overload, but the LIKE pattern is tested against
        /// the category name instead of the word text.
        /// </summary>
        public DataSet SelectAllWordsByCat(string FilterClause)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Phrase, tblWordsC.Hint, tblWordsC.Definition, tblWordsC.AdditionalInfo, tblWordsC.Appearance, tblWordsC.TWrongAppearance, tblWordsC.Score, tblCategoryC.CategoryId, tblCategoryC.Category FROM tblWordsC INNER JOIN tblCategoryC ON tblWordsC.CategoryId = tblCategoryC.CategoryId WHERE IsShared='Yes' AND tblCategoryC.Category Like @FilterClause ORDER BY WordId", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// All words owned by one user, in insertion order by WordId; the inner join drops any word
        /// whose CategoryId has no matching category row.
        /// </summary>
        public DataSet SelectAllWords(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Phrase, " +
            "tblWordsC.Hint, tblWordsC.Definition, tblWordsC.AdditionalInfo, tblWordsC.Appearance, " +
            "tblWordsC.TWrongAppearance, tblWordsC.Score, tblCategoryC.Category FROM tblWordsC INNER JOIN " +
            "tblCategoryC ON tblWordsC.CategoryId = tblCategoryC.CategoryId WHERE " +
            "(tblWordsC.UserId = " + UserId + ") ORDER BY WordId", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Same rows as SelectAllWords(int) but sorted by category name, so a caller can group
        /// words under their category headings.
        /// </summary>
        public DataSet SelectAllWordsWithCategory(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Phrase, " +
            "tblWordsC.Hint, tblWordsC.Definition, tblWordsC.AdditionalInfo, tblWordsC.Appearance, " +
            "tblWordsC.TWrongAppearance, tblWordsC.Score, tblCategoryC.Category FROM tblWordsC INNER JOIN " +
            "tblCategoryC ON tblWordsC.CategoryId = tblCategoryC.CategoryId WHERE " +
            "(tblWordsC.UserId = " + UserId + ") ORDER BY tblCategoryC.Category", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Finds a user's words containing the given text anywhere, because the query wraps the
        /// parameter in '%' on both sides; "act" matches "react" and "action".
        /// </summary>
        public DataSet getWordID(int UserId, string Word)
        {
            // Only this lookup clears retds first, so its result holds just the rows of this
            // search, not those of earlier calls.
            retds.Clear();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Phrase, " +
            "tblWordsC.Hint, tblWordsC.Definition, tblWordsC.AdditionalInfo, tblWordsC.Appearance, " +
            "tblWordsC.TWrongAppearance, tblWordsC.Score, tblCategoryC.Category FROM tblWordsC INNER JOIN " +
            "tblCategoryC ON tblWordsC.CategoryId = tblCategoryC.CategoryId WHERE " +
            "(tblWordsC.UserId = " + UserId + ") AND tblWordsC.Word Like '%' + @Word + '%' ORDER BY tblCategoryC.Category", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@Word", Word ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Like getWordID but the caller supplies the whole LIKE pattern, and results are sorted by
        /// category name.
        /// </summary>
        public DataSet SelectAllWordsWithCategoryFilterClause(int UserId, string FilterClause)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Phrase, " +
            "tblWordsC.Hint, tblWordsC.Definition, tblWordsC.AdditionalInfo, tblWordsC.Appearance, " +
            "tblWordsC.TWrongAppearance, tblWordsC.Score, tblCategoryC.Category FROM tblWordsC INNER JOIN " +
            "tblCategoryC ON tblWordsC.CategoryId = tblCategoryC.CategoryId WHERE " +
            "(tblWordsC.UserId = " + UserId + ") AND tblWordsC.Word Like @FilterClause ORDER BY tblCategoryC.Category", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Matches the pattern against the category name for one user; unlike its neighbours this
        /// query has no ORDER BY, so row order is left to the server.
        /// </summary>
        public DataSet SelectAllWordsWithCategoryFilterClauseByCAtegory(int UserId, string FilterClause)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Phrase, " +
            "tblWordsC.Hint, tblWordsC.Definition, tblWordsC.AdditionalInfo, tblWordsC.Appearance, " +
            "tblWordsC.TWrongAppearance, tblWordsC.Score, tblCategoryC.Category FROM tblWordsC INNER JOIN " +
            "tblCategoryC ON tblWordsC.CategoryId = tblCategoryC.CategoryId WHERE " +
            "(tblWordsC.UserId = " + UserId + ") AND tblCategoryC.Category Like @FilterClause", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// User's words whose text matches the caller's LIKE pattern, sorted by WordId rather than
        /// by category.
        /// </summary>
        public DataSet SelectAllWords(int UserId, string FilterClause)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT tblWordsC.WordId, tblWordsC.Word, tblWordsC.Phrase, " +
            "tblWordsC.Hint, tblWordsC.Definition, tblWordsC.AdditionalInfo, tblWordsC.Appearance, " +
            "tblWordsC.TWrongAppearance, tblWordsC.Score, tblCategoryC.Category FROM tblWordsC INNER JOIN " +
            "tblCategoryC ON tblWordsC.CategoryId = tblCategoryC.CategoryId WHERE " +
            "(tblWordsC.UserId = " + UserId + ") AND tblWordsC.Word Like @FilterClause ORDER BY tblWordsC.WordId", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Reads tblWordsC alone, without the category join, so the result carries no Category
        /// column and includes words whatever their category row.
        /// </summary>
        public DataSet SelectAllWordsbyCategory(int UserId, int CategoryId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition, AdditionalInfo, " +
            "Appearance, TWrongAppearance, Score FROM tblWordsC WHERE (CategoryId = " + CategoryId + ") AND " +
            "(tblWordsC.UserId = "+ UserId +") ORDER BY WordId", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Same as the two-argument overload with an extra LIKE test on the word text; the pattern
        /// is passed unchanged.
        /// </summary>
        public DataSet SelectAllWordsbyCategory(int UserId, int CategoryId, string FilterClause)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition, AdditionalInfo, " +
            "Appearance, TWrongAppearance, Score FROM tblWordsC WHERE (CategoryId = " + CategoryId + ") AND " +
            "(tblWordsC.UserId = "+ UserId +") AND tblWordsC.Word Like @FilterClause ORDER BY WordId", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Returns the editable columns for one word, including CategoryId, SubCategoryId and
        /// IsShared, which are the inputs UpdateWord takes.
        /// </summary>
        public DataSet SelectWordsbyWordId(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition, AdditionalInfo, CategoryId, SubCategoryId,IsShared FROM "
            + "tblWordsC WHERE (WordId = " + WordId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }


        /// <summary>
        /// Returns the word text for an id, or the previous retstring when no row has that id.
        /// </summary>
        public string SelectWordbyWordId(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT Word FROM tblWordsC WHERE (WordId = " + WordId + ")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            // WordId is expected to be unique, so only the first row is read.
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr["Word"].ToString();
            }
            dbconn.closeConnection();
            dbconn.dr.Close();
            return retstring;
        }

        /// <summary>
        /// Reports whether the user already owns a word with exactly this text, as the strings
        /// "Yes" or "No"; the match follows the column's collation for case.
        /// </summary>
        public string IsWordExists(int UserId, string Word)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT Word FROM tblWordsC WHERE (Word = @Word) AND " +
                "(UserId = " + UserId + ")", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Word", Word ?? "");
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = "Yes";
            }
            else
            {
                retstring = "No";
            }
            dbconn.closeConnection();
            dbconn.dr.Close();
            return retstring;
        }

        /// <summary>
        /// Returns the Phrase column for an id; on no match retstring keeps its earlier value.
        /// </summary>
        public string SelectPhrasebyWordId(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT Phrase FROM tblWordsC WHERE (WordId = " + WordId + ")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr["Phrase"].ToString();
            }
            dbconn.closeConnection();
            dbconn.dr.Close();
            return retstring;
        }

        /// <summary>
        /// Reads the text of an answer marked correct for the word; if several are marked correct,
        /// only the first row the reader returns is used.
        /// </summary>
        public string SelectCorrectAnswerbyWordId(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT answer_Text FROM tbl_AnswerC WHERE (WordId = " + WordId +
                " and answer_Correct=1)", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr["answer_Text"].ToString();
            }
            dbconn.closeConnection();
            dbconn.dr.Close();
            return retstring;
        }

        /// <summary>
        /// Returns every column of one word, so the result's shape follows the table definition.
        /// </summary>
        public DataSet SelectWordByWordID(int WordID)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT * FROM tblWordsC WHERE (WordId = " + WordID + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }
        
        /// <summary>
        /// Returns the score, word text and category name for one word; ISNULL turns the NULL score
        /// a new word gets from InsertWord into 0.
        /// </summary>
        public DataSet SelectWordByWordIDNew(int WordID)
        {
            dbconn.ClearPools();
            dbconn.openConnection();            
            dbconn.da = new SqlDataAdapter("SELECT ISNULL(w.score,0) as score,w.Word as Word,c.Category " +
                " FROM tblWordsC w inner join tblCategoryC c on w.categoryid = c.categoryid " +
                "WHERE (WordId =" +  WordID + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Returns the Hint column for an id, with the same no-match behaviour as the other
        /// single-column lookups.
        /// </summary>
        public string SelectHintbyWordId(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT Hint FROM tblWordsC WHERE (WordId = " + WordId + ")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr["Hint"].ToString();
            }
            dbconn.closeConnection();
            dbconn.dr.Close();
            return retstring;
        }      

        /// <summary>
        /// A user's words whose IsFav flag is the string 'Yes', as set by UpdateFavStatus.
        /// </summary>
        public DataSet SelectFavWords(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM tblWordsC WHERE (UserId = " +
                UserId + ") AND IsFav='Yes' ORDER BY WordId", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Favourite words narrowed by a caller-supplied LIKE pattern on the word text.
        /// </summary>
        public DataSet SelectFavWords(int UserId, string FilterClause)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM tblWordsC WHERE (UserId = " +
                UserId + ") AND IsFav='Yes' AND Word Like @FilterClause ORDER BY WordId", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// A user's words whose IsSkip flag is 'Yes', as set by UpdateSkipStatus.
        /// </summary>
        public DataSet SelectSkipWords(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM tblWordsC WHERE (UserId = " +
                UserId + ") AND IsSkip='Yes' ORDER BY WordId", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Skipped words narrowed by a caller-supplied LIKE pattern on the word text.
        /// </summary>
        public DataSet SelectSkipWords(int UserId, string FilterClause)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM tblWordsC WHERE (UserId = " +
                UserId + ") AND IsSkip='Yes' AND Word Like @FilterClause ORDER BY WordId", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Overwrites every editable column of one word and returns the number of rows changed, 0
        /// when the id does not exist.
        /// </summary>
        public int UpdateWord(int WordId, string Word, string Phrase, string Hint, 
            string Definition, string AdditionalInfo, int Category, int SubCategory,string isShared)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC set Word=@Word,Phrase=@Phrase," +
                "Hint=@Hint,Definition=@Definition,AdditionalInfo=@AdditionalInfo," +
                "CategoryId=" + Category + ", SubCategoryId=" + SubCategory + ", IsShared=@IsShared" +
                " Where WordId=" + WordId, dbconn.con);
            // Null text arguments are stored as empty strings, so these columns receive "" rather
            // than NULL.
            dbconn.com.Parameters.AddWithValue("@Word", Word ?? "");
            dbconn.com.Parameters.AddWithValue("@Phrase", Phrase ?? "");
            dbconn.com.Parameters.AddWithValue("@Hint", Hint ?? "");
            dbconn.com.Parameters.AddWithValue("@Definition", Definition ?? "");
            dbconn.com.Parameters.AddWithValue("@AdditionalInfo", AdditionalInfo ?? "");
            dbconn.com.Parameters.AddWithValue("@IsShared", isShared ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Marks one word as shared, which makes it visible to the shared-word queries such as
        /// SelectAllWords() regardless of owner.
        /// </summary>
        public int UpdateIsShared(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC set IsShared='Yes' Where WordId=" + WordId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Sets the favourite flag to whatever string is passed; the select methods only treat the
        /// exact value 'Yes' as a favourite.
        /// </summary>
        public int UpdateFavStatus(int WordId, string IsFav)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC set IsFav=@IsFav Where WordId=" + WordId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@IsFav", IsFav ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Sets the skip flag to the given string; only 'Yes' counts in SelectSkipWords.
        /// </summary>
        public int UpdateSkipStatus(int WordId, string IsSkip)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC set IsSkip=@IsSkip Where WordId=" + WordId, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@IsSkip", IsSkip ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

         /// <summary>
         /// Adds a word with all three flags 'No', both counters 0 and a NULL Score, and returns
         /// the new WordId.
         /// </summary>
         public int InsertWord(int UserId, string Word, string Phrase, string Hint, string Definition,string AdditionalInfo, int Category, int SubCategory,string isShared)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            string strq = "Insert into tblWordsC (UserId, Word, Phrase, Hint, Definition, IsTestWord, IsFav, IsSkip, Appearance,TWrongAppearance,Score, AdditionalInfo, CategoryId, SubCategoryId,IsShared) Values(" + UserId + ",@Word,@Phrase,@Hint,@Definition,'No','No','No',0,0,NULL,@AdditionalInfo, " + Category + ", " + SubCategory + ",@IsShared);SELECT SCOPE_IDENTITY()";
            dbconn.com = new SqlCommand(strq, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Word", Word ?? "");
            dbconn.com.Parameters.AddWithValue("@Phrase", Phrase ?? "");
            dbconn.com.Parameters.AddWithValue("@Hint", Hint ?? "");
            dbconn.com.Parameters.AddWithValue("@Definition", Definition ?? "");
            dbconn.com.Parameters.AddWithValue("@AdditionalInfo", AdditionalInfo ?? "");
            dbconn.com.Parameters.AddWithValue("@IsShared", isShared ?? "");
            // SCOPE_IDENTITY in the same batch returns the identity value made by this insert; it
            // comes back as a decimal, hence the conversion to int.
            retint = Convert.ToInt32(dbconn.com.ExecuteScalar());
            dbconn.closeConnection();
            return retint;
        }


        /// <summary>
        /// Stores one answer choice for a word; bool.ToString gives "True" or "False", which is
        /// written as a quoted literal for answer_Correct.
        /// </summary>
        public int InsertAnswer(string Answer, bool Correct, int WordID)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            string strq = "Insert into tbl_AnswerC (answer_Text, answer_Correct, WordId) Values(@Answer"
                + ",'" + Correct + "'," + WordID + ") ";
            dbconn.com = new SqlCommand(strq, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Answer", Answer ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Uses a fresh local DataSet, so the answers returned are not mixed with rows held in
        /// retds.
        /// </summary>
        public DataSet GetAnswerByWordId(int WordId)
        {
            DataSet ds = new DataSet();
            ds.Clear();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT * from tbl_AnswerC WHERE (WordId = " + WordId + ")", dbconn.con);
            dbconn.da.Fill(ds, "tbl_AnswerC");
            dbconn.closeConnection();
            return ds;
        }

        /// <summary>
        /// Same as GetAnswerByWordId but keeps only rows with answer_Correct = 1.
        /// </summary>
        public DataSet GetCorrectAnswerByWordId(int WordId)
        {
            DataSet ds = new DataSet();
            ds.Clear();
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT * from tbl_AnswerC WHERE (WordId = " + WordId + ") and answer_Correct=1", dbconn.con);
            dbconn.da.Fill(ds, "tbl_AnswerC");
            dbconn.closeConnection();
            return ds;
        }

        /// <summary>
        /// Removes every answer choice of a word and returns how many were deleted, for example
        /// before fresh answers are inserted.
        /// </summary>
        public int DeleteAnswerByWordId(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tbl_AnswerC Where WordId=" + WordId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Deletes the word and then its rows in tblTestWords; the count returned is from the
        /// tblWordsC delete only.
        /// </summary>
        public int DeleteWord(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblWordsC Where WordId=" + WordId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.com = new SqlCommand("Delete from tblTestWords Where WordId=" + WordId, dbconn.con);
            dbconn.com.ExecuteNonQuery();

            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Answers go first because their subquery finds WordIds through tblWordsC, which must
        /// still hold the user's words; the returned count is the number of words deleted.
        /// </summary>
        public int DeleteAllWords(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tbl_AnswerC Where WordId in(select WordId from tblWordsC Where " +
                "UserId=" + UserId + ")", dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.com = new SqlCommand("Delete from tblWordsC Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Clears the favourite flag on every word of the user without deleting any word.
        /// </summary>
        public int DeleteAllFavWords(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC Set IsFav='No' Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Clears the skip flag on every word of the user without deleting any word.
        /// </summary>
        public int DeleteAllSkipWords(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC set IsSkip='No' Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Rebuilds the user's shuffled word list: old rows are removed, then all the user's words
        /// are copied in ORDER BY NEWID(), a new random key per row.
        /// </summary>
        public int GenerateRandomWords(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblRandomWordsC Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();

            string strq = "Insert into tblRandomWordsC (UserId, WordId, Word) " +
                "SELECT TOP (100) PERCENT UserId, WordId, Word FROM tblWordsC WHERE (UserId = " + UserId + ") " +
                "ORDER BY NEWID()";
            dbconn.com = new SqlCommand(strq, dbconn.con);
            // retint is overwritten here, so the result is the number of words copied, not the
            // number removed.
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Reads the list made by GenerateRandomWords; the query has no ORDER BY.
        /// </summary>
        public DataSet SelectRandomWords(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Word FROM tblRandomWordsC WHERE (UserId = " + UserId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblRandomWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Word ids whose Score lies in the inclusive range, across all users; words with a NULL
        /// Score never match.
        /// </summary>
        public DataSet SelectWordsbyScore(int minScore, int maxScore)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId FROM tblWordsC WHERE (Score BETWEEN " + minScore + " AND " + maxScore + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblWordsC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Adds one to the word's appearance count and then recomputes its score; the returned
        /// value is the row count from UpdateWordScore.
        /// </summary>
        public int UpdateWordOccurence(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC set Appearance=(Select Appearance+1 from " +
                "tblWordsC Where WordId=" + WordId + ") Where WordId=" + WordId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            retint = UpdateWordScore(WordId);
            return retint;
        }

        /// <summary>
        /// Adds one to the wrong-answer count and recomputes the score in the same way.
        /// </summary>
        public int UpdateWordWrongOccurence(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC set TWrongAppearance=(Select TWrongAppearance+1 from " +
                "tblWordsC Where WordId=" + WordId + ") Where WordId=" + WordId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            retint = UpdateWordScore(WordId);
            return retint;
        }

        /// <summary>
        /// Score is the percentage of appearances that were not wrong: with Appearance 10 and
        /// TWrongAppearance 3 it is (10 - 3) / 10 * 100 = 70; the CASE returns 0 when Appearance is
        /// 0, which also avoids dividing by zero.
        /// </summary>
        public int UpdateWordScore(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Update tblWordsC set Score=(select CASE WHEN Appearance=0 THEN 0 ELSE " +
                "(Cast(Appearance as float)-Cast(TWrongAppearance as float))/Cast(Appearance as float)*100 END AS SCORE from tblWordsC Where WordId=" +
                +WordId + ") Where WordId=" + WordId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Returns the Definition column for an id, keeping the earlier retstring on no match.
        /// </summary>
        public string SelectDefinitionbyWordId(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT Definition FROM tblWordsC WHERE (WordId = " + WordId + ")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr["Definition"].ToString();
            }
            dbconn.closeConnection();
            dbconn.dr.Close();
            return retstring;
        }
        /// <summary>
        /// Returns the AdditionalInfo column for an id, keeping the earlier retstring on no match.
        /// </summary>
        public string SelectAdditionalInfobyWordId(int WordId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT AdditionalInfo FROM tblWordsC WHERE (WordId = " + WordId + ")", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = dbconn.dr["AdditionalInfo"].ToString();
            }
            dbconn.closeConnection();
            dbconn.dr.Close();
            return retstring;
        }

        /// <summary>
        /// Builds a shuffled list in tblRandomDefinitions; its Definition column is filled from
        /// each word's Phrase, not from the Definition column.
        /// </summary>
        public int GenerateRandomDefinitions(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblRandomDefinitions Where UserId=" + UserId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();

            string strq = "Insert into tblRandomDefinitions (UserId, WordId, Definition) " +
                "SELECT TOP (100) PERCENT UserId, WordId, Phrase FROM tblWordsC WHERE (UserId = " + UserId + ") " +
                "ORDER BY NEWID()";
            dbconn.com = new SqlCommand(strq, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Reads the list made by GenerateRandomDefinitions for the user.
        /// </summary>
        public DataSet SelectRandomDefinitions(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT WordId, Definition FROM tblRandomDefinitions WHERE (UserId = " + UserId + ")", dbconn.con);
            dbconn.da.Fill(retds, "tblRandomDefinitions");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// A user's categories sorted by name, with CategoryId breaking ties between equal names.
        /// </summary>
        public DataSet SelectCategories(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT CategoryId, Category FROM tblCategoryC WHERE (UserId = " + UserId + ") ORDER BY Category,CategoryId", dbconn.con);
            dbconn.da.Fill(retds, "tblCategoryC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Categories whose name contains the given text, since the parameter is wrapped in '%' on
        /// both sides.
        /// </summary>
        public DataSet SelectCategoriesWithText(int UserId, string CategoryName)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT CategoryId, Category FROM tblCategoryC WHERE (UserId = " + UserId + " and Category like '%' + @CategoryName + '%') ORDER BY Category,CategoryId", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@CategoryName", CategoryName ?? "");
            dbconn.da.Fill(retds, "tblCategoryC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Categories whose name equals the given text exactly, under the column's collation.
        /// </summary>
        public DataSet SelectCategoriesByName(int UserId, string Category)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.da = new SqlDataAdapter("SELECT CategoryId, Category FROM tblCategoryC WHERE (UserId = " + UserId + ") and (Category = @Category) ", dbconn.con);
            dbconn.da.SelectCommand.Parameters.AddWithValue("@Category", Category ?? "");
            dbconn.da.Fill(retds, "tblCategoryC");
            dbconn.closeConnection();
            return retds;
        }

        /// <summary>
        /// Reports "Yes" or "No" for whether the user already has a category with this name.
        /// </summary>
        public string IsCategoryExists(int UserId, string Category)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT Category FROM tblCategoryC WHERE (Category = @Category) AND " +
                "(UserId = " + UserId + ")", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                retstring = "Yes";
            }
            else
            {
                retstring = "No";
            }
            dbconn.closeConnection();
            dbconn.dr.Close();
            return retstring;
        }

        /// <summary>
        /// Adds a category and returns the row count, not the new id; MaxCategoryId or
        /// SelectCategoryIdbyCategory can read the id afterwards.
        /// </summary>
        public int InsertCategory(int UserId, string Category)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            string strq = "Insert into tblCategoryC (UserId, Category) Values(" + UserId + ",@Category)";
            dbconn.com = new SqlCommand(strq, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Renames a category only when it belongs to the given user, so a mismatched user gives a
        /// count of 0.
        /// </summary>
        public int UpdateCategory(int UserId, int CategoryId, string Category)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            string strq = "Update tblCategoryC set Category=@Category where CategoryId=" + CategoryId 
                + " AND UserId=" + UserId;
            dbconn.com = new SqlCommand(strq, dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            return retint;
        }

        /// <summary>
        /// Removes the category, then answers of its words, then the words; answers must go before
        /// words because their subquery looks words up by CategoryId, and the returned count is the
        /// number of words deleted.
        /// </summary>
        public int DeleteCategory(int CategoryId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("Delete from tblCategoryC Where CategoryId=" + CategoryId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.com = new SqlCommand("Delete from tbl_AnswerC Where WordId in (select WordId from tblWordsC where CategoryId=" + CategoryId + ")", dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.com = new SqlCommand("Delete from tblWordsC Where CategoryId=" + CategoryId, dbconn.con);
            retint = dbconn.com.ExecuteNonQuery();
            dbconn.closeConnection();
            
            return retint;
        }

        /// <summary>
        /// Clears retds1 before filling, so each call returns only the subcategories of this
        /// category, ordered by id.
        /// </summary>
        public DataSet SelectSubCategories(int CategoryId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            retds1.Clear();
            dbconn.da = new SqlDataAdapter("SELECT SubCategoryId, SubCategory FROM tblSubCategoryC Where CategoryId=" 
                + CategoryId +" ORDER BY SubCategoryId", dbconn.con);
            dbconn.da.Fill(retds1,"tblSubCategoryC");
            dbconn.closeConnection();
            return retds1;
        }

        /// <summary>
        /// MAX over no rows still yields one row holding NULL, which maps to 0; a user whose
        /// largest CategoryId is 42 gets 42.
        /// </summary>
        public int MaxCategoryId(int UserId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT MAX(CategoryId) AS MaxId FROM tblCategoryC Where UserId=" + UserId, dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            if (dbconn.dr.Read())
            {
                if (dbconn.dr["MaxId"] is DBNull)
                {
                    retint = 0;
                }
                else
                {
                    retint = int.Parse(dbconn.dr["MaxId"].ToString());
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
        /// Returns the id of the first category with this exact name for the user, or 0 when none
        /// matches.
        /// </summary>
        public int SelectCategoryIdbyCategory(int UserId, string Category)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT CategoryId FROM tblCategoryC WHERE (UserId = " + UserId +
                ") AND Category=@Category", dbconn.con);
            dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
            dbconn.dr = dbconn.com.ExecuteReader();
            int val = 0;
            if (dbconn.dr.Read())
            {
                // GetInt32 reads the column as a 32-bit integer and throws if it holds another
                // type.
                val = dbconn.dr.GetInt32(0);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return val;
        }

        /// <summary>
        /// Returns the category name for an id owned by the user, or an empty string when no row
        /// matches; the id is sent as a quoted literal and converted by SQL Server for the
        /// comparison.
        /// </summary>
        public string SelectCategorybyId(int UserId, int CategoryId)
        {
            dbconn.ClearPools();
            dbconn.openConnection();
            dbconn.com = new SqlCommand("SELECT Category FROM tblCategoryC WHERE (UserId = " + UserId +
                ") AND CategoryId='" + CategoryId + "'", dbconn.con);
            dbconn.dr = dbconn.com.ExecuteReader();
            string val = "";
            if (dbconn.dr.Read())
            {
                val = dbconn.dr.GetString(0);
            }
            dbconn.dr.Close();
            dbconn.closeConnection();
            return val;
        }

    }
}
