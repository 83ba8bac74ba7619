/*
 * Reads and writes a vocabulary store in SQL Server: words with hints, definitions and answer
 * counters, per-user categories and subcategories, favourite and skip flags, and shuffled per-user
 * lists of words and definitions. Every method follows the same sequence on the one shared
 * DBConnection: clear pools, open, run one or two statements through its da, com or dr members,
 * close, and return a DataSet, a row count or a string. Query results go into the instance fields
 * retds and retds1, and scalar results into retstring and retint, so one Word instance carries
 * state from call to call. Answer counters feed the score: UpdateWordOccurence and
 * UpdateWordWrongOccurence each raise a counter and then call UpdateWordScore. GenerateRandomWords
 * and GenerateRandomDefinitions build the rows that SelectRandomWords and SelectRandomDefinitions
 * later read.
 */
using System.Linq;
using System.Web.Http;
using System.Data.SqlClient;
using System.Data;
        
namespace GARVODEX
{
 public class Word
 {
    /// <summary>
    /// Created once per Word instance. Each method replaces its connection, adapter, command and
    /// reader members, so two calls on the same instance must not run at the same time.
    /// </summary>
    DBConnection dbconn = new DBConnection();
    /// <summary>
    /// Holds the result of the string lookups. When a reader finds no row it is left unchanged, so
    /// looking up a missing WordId returns the previous call's value, or null on a new instance.
    /// </summary>
    public string retstring;
    /// <summary>
    /// Holds the last row count or id produced; each method overwrites it before returning it.
    /// </summary>
    public int retint;  
    /// <summary>
    /// Shared target for every DataSet query except SelectSubCategories. Fill adds rows to a table
    /// of the same name that an earlier call already created, so a second query on the same
    /// instance returns the rows of both queries together.
    /// </summary>
    public DataSet retds = new DataSet();
    /// <summary>
    /// Used only by SelectSubCategories, which clears it before each fill.
    /// </summary>
    public DataSet retds1 = new DataSet();
    public DataTable retdt = new DataTable();
    /// <summary>
    /// Returns the shared words of all users (IsShared = 'Yes') with their category id and name,
    /// ordered by WordId. The inner join drops any word whose CategoryId has no category row.
    /// </summary>
    public DataSet SelectAllWords()
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT dbo.tblwordsQ.WordId, dbo.tblwordsQ.Word, dbo.tblwordsQ.Phrase, dbo.tblwordsQ.Hint, dbo.tblwordsQ.Definition, dbo.tblwordsQ.AdditionalInfo, dbo.tblwordsQ.Appearance, dbo.tblwordsQ.TWrongAppearance, dbo.tblwordsQ.Score, dbo.tblCategoryQ.CategoryId, dbo.tblCategoryQ.Category FROM dbo.tblwordsQ INNER JOIN dbo.tblCategoryQ ON dbo.tblwordsQ.CategoryId = dbo.tblCategoryQ.CategoryId Where IsShared='Yes' ORDER BY dbo.tblwordsQ.WordId", dbconn.con);
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// FilterClause is used as the LIKE pattern exactly as given, with no wildcards added: "ab%"
    /// matches words starting with "ab", "ab" matches only the word "ab", and a null filter becomes
    /// "" and matches only empty words.
    /// </summary>
    public DataSet SelectAllWords(string FilterClause)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT dbo.tblwordsQ.WordId, dbo.tblwordsQ.Word, dbo.tblwordsQ.Phrase, dbo.tblwordsQ.Hint, dbo.tblwordsQ.Definition, dbo.tblwordsQ.AdditionalInfo, dbo.tblwordsQ.Appearance, dbo.tblwordsQ.TWrongAppearance, dbo.tblwordsQ.Score, dbo.tblCategoryQ.CategoryId, dbo.tblCategoryQ.Category FROM dbo.tblwordsQ INNER JOIN dbo.tblCategoryQ ON dbo.tblwordsQ.CategoryId = dbo.tblCategoryQ.CategoryId WHERE IsShared='Yes' AND Word Like @FilterClause ORDER BY WordId", dbconn.con);
        dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Returns every word owned by UserId, shared or not, with its category name. Unlike the shared
    /// overloads, it returns no CategoryId column.
    /// </summary>
    public DataSet SelectAllWords(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT dbo.tblwordsQ.WordId, dbo.tblwordsQ.Word, dbo.tblwordsQ.Phrase, dbo.tblwordsQ.Hint, dbo.tblwordsQ.Definition, dbo.tblwordsQ.AdditionalInfo, dbo.tblwordsQ.Appearance, dbo.tblwordsQ.TWrongAppearance, dbo.tblwordsQ.Score, dbo.tblCategoryQ.Category FROM dbo.tblwordsQ INNER JOIN dbo.tblCategoryQ ON dbo.tblwordsQ.CategoryId = dbo.tblCategoryQ.CategoryId WHERE (tblwordsQ.UserId = " + UserId + ") ORDER BY WordId", dbconn.con);
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Returns the same rows as SelectAllWords(int), narrowed by the LIKE pattern FilterClause,
    /// which the caller supplies with its own wildcards.
    /// </summary>
    public DataSet SelectAllWords(int UserId, string FilterClause)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT dbo.tblwordsQ.WordId, dbo.tblwordsQ.Word, dbo.tblwordsQ.Phrase, dbo.tblwordsQ.Hint, dbo.tblwordsQ.Definition, dbo.tblwordsQ.AdditionalInfo, dbo.tblwordsQ.Appearance, dbo.tblwordsQ.TWrongAppearance, dbo.tblwordsQ.Score, dbo.tblCategoryQ.Category FROM dbo.tblwordsQ INNER JOIN dbo.tblCategoryQ ON dbo.tblwordsQ.CategoryId = dbo.tblCategoryQ.CategoryId WHERE (tblwordsQ.UserId = " + UserId + ") AND tblwordsQ.Word Like @FilterClause ORDER BY tblwordsQ.WordId", dbconn.con);
        dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Reads tblwordsQ alone, so no category name is returned. A word must match both the category
    /// and the owner.
    /// </summary>
    public DataSet SelectAllWordsbyCategory(int UserId,int CategoryId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition, AdditionalInfo, Appearance, TWrongAppearance, Score FROM dbo.tblwordsQ WHERE (CategoryId = " + CategoryId + ") AND (tblwordsQ.UserId = " + UserId + ") ORDER BY WordId", dbconn.con);
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Adds the caller's LIKE pattern to the SelectAllWordsbyCategory filter; a null pattern
    /// becomes an empty one.
    /// </summary>
    public DataSet SelectAllWordsbyCategory(int UserId, int CategoryId,string FilterClause)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition, AdditionalInfo, Appearance, TWrongAppearance, Score FROM dbo.tblwordsQ WHERE (CategoryId = " + CategoryId + ") AND (tblwordsQ.UserId = " + UserId + ") AND tblwordsQ.Word Like @FilterClause ORDER BY WordId", dbconn.con);
        dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Returns the editable fields of one word, including SubCategoryId and IsShared, but none of
    /// the counters or the score. The table is empty when the id does not exist.
    /// </summary>
    public DataSet SelectWordsbyWordId(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition, AdditionalInfo, CategoryId, SubCategoryId,IsShared FROM dbo.tblwordsQ WHERE (WordId = " + WordId + ")", dbconn.con);
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Reads Word from the first matching row; see retstring for what comes back when no row
    /// matches.
    /// </summary>
    public string SelectWordbyWordId(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT Word FROM dbo.tblwordsQ WHERE (WordId = " + WordId + ")", dbconn.con);
        dbconn.dr = dbconn.com.ExecuteReader();
        if (dbconn.dr.Read())
        {
            retstring = dbconn.dr["Word"].ToString();
        }
        dbconn.closeConnection();
        dbconn.dr.Close();
        return retstring;
    }
    /// <summary>
    /// Answers "Yes" if the user already owns a word equal to Word, else "No"; words owned by other
    /// users do not count.
    /// </summary>
    public string IsWordExists(int UserId,string Word)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT Word FROM dbo.tblwordsQ WHERE (Word = @Word) AND (UserId = "+UserId+")", dbconn.con);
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
    /// Same lookup pattern as SelectWordbyWordId, for the Phrase column.
    /// </summary>
    public string SelectPhrasebyWordId(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT Phrase FROM dbo.tblwordsQ WHERE (WordId = " + WordId + ")", dbconn.con);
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
    /// Same lookup pattern, for the Hint column.
    /// </summary>
    public string SelectHintbyWordId(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT Hint FROM dbo.tblwordsQ WHERE (WordId = " + WordId + ")", dbconn.con);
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
    /// Favourites are the user's words whose IsFav column is exactly 'Yes', as set by
    /// UpdateFavStatus.
    /// </summary>
    public DataSet SelectFavWords(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM dbo.tblwordsQ WHERE (UserId = " + UserId + ") AND IsFav='Yes' ORDER BY WordId", dbconn.con);
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Returns the user's favourites narrowed by a LIKE pattern the caller supplies.
    /// </summary>
    public DataSet SelectFavWords(int UserId,string FilterClause)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM dbo.tblwordsQ WHERE (UserId = " + UserId + ") AND IsFav='Yes' AND Word Like @FilterClause ORDER BY WordId", dbconn.con);
        dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Skipped words are those whose IsSkip column is exactly 'Yes', as set by UpdateSkipStatus.
    /// </summary>
    public DataSet SelectSkipWords(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM dbo.tblwordsQ WHERE (UserId = " + UserId + ") AND IsSkip='Yes' ORDER BY WordId", dbconn.con);
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Returns the user's skipped words narrowed by a LIKE pattern the caller supplies.
    /// </summary>
    public DataSet SelectSkipWords(int UserId,string FilterClause)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM dbo.tblwordsQ WHERE (UserId = " + UserId + ") AND IsSkip='Yes' AND Word Like @FilterClause ORDER BY WordId", dbconn.con);
        dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }

    /// <summary>
    /// Rewrites the text fields, category, subcategory and sharing flag of one word, and leaves the
    /// counters, score and favourite and skip flags as they are. Returns 1 when the WordId exists
    /// and 0 otherwise. Null strings are stored as empty strings.
    /// </summary>
    public int UpdateWord(int WordId,string Word,string Phrase,string Hint,string Definition,string AdditionalInfo,int Category,int SubCategory, string isShared)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Update tblwordsQ set Word=@Word,Phrase=@Phrase,Hint=@Hint,Definition=@Definition,AdditionalInfo=@AdditionalInfo,CategoryId=" + Category + ", SubCategoryId=" + SubCategory + ", IsShared=@isShared Where WordId=" + WordId + "", dbconn.con);
        dbconn.com.Parameters.AddWithValue("@Word", Word ?? "");
        dbconn.com.Parameters.AddWithValue("@Phrase", Phrase ?? "");
        dbconn.com.Parameters.AddWithValue("@Hint", Hint ?? "");
        dbconn.com.Parameters.AddWithValue("@Definition", Definition ?? "");
        dbconn.com.Parameters.AddWithValue("@AdditionalInfo", AdditionalInfo ?? "");
        dbconn.com.Parameters.AddWithValue("@isShared", isShared ?? "");
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Stores IsFav as given. Because the favourite queries match only 'Yes', any other value,
    /// including "" from null, takes the word off the favourites list.
    /// </summary>
    public int UpdateFavStatus(int WordId, string IsFav)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Update tblwordsQ set IsFav=@IsFav Where WordId=" + WordId + "", dbconn.con);
        dbconn.com.Parameters.AddWithValue("@IsFav", IsFav ?? "");
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Stores IsSkip as given; only 'Yes' puts the word on the skip list.
    /// </summary>
    public int UpdateSkipStatus(int WordId, string IsSkip)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Update tblwordsQ set IsSkip=@IsSkip Where WordId=" + WordId + "", dbconn.con);
        dbconn.com.Parameters.AddWithValue("@IsSkip", IsSkip ?? "");
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Adds a word with IsTestWord, IsFav and IsSkip set to 'No', both counters at 0 and Score
    /// NULL. The score stays NULL until UpdateWordScore runs for the word, so SelectWordsbyScore
    /// does not find a new word. Returns the number of rows inserted, 1 on success.
    /// </summary>
    public int InsertWord(int UserId,string Word, string Phrase, string Hint, string Definition, string AdditionalInfo, int Category, int SubCategory,string isShared)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        string sql = "Insert into tblwordsQ (UserId, Word, Phrase, Hint, Definition, IsTestWord, IsFav, IsSkip, Appearance,TWrongAppearance,Score, AdditionalInfo, CategoryId, SubCategoryId,IsShared) Values(" + UserId + ",@Word,@Phrase,@Hint,@Definition,'No','No','No',0,0,NULL,@AdditionalInfo, " + Category + ", " + SubCategory + ",@isShared)";
        dbconn.com = new SqlCommand(sql, dbconn.con);
        dbconn.com.Parameters.AddWithValue("@Word", Word ?? "");
        dbconn.com.Parameters.AddWithValue("@Phrase", Phrase ?? "");
        dbconn.com.Parameters.AddWithValue("@Hint", Hint ?? "");
        dbconn.com.Parameters.AddWithValue("@Definition", Definition ?? "");
        dbconn.com.Parameters.AddWithValue("@AdditionalInfo", AdditionalInfo ?? "");
        dbconn.com.Parameters.AddWithValue("@isShared", isShared ?? "");
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// The two deletes are separate statements on one open connection; if the second fails, the
    /// word row is already gone.
    /// </summary>
    public int DeleteWord(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        // The test-word rows are removed after the word itself. The returned count is from the
        // first delete: the words removed.
        dbconn.com = new SqlCommand("Delete from tblwordsQ Where WordId=" + WordId + "",dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.com = new SqlCommand("Delete from tblTestWordsQ Where WordId=" + WordId + "", dbconn.con);
        dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Deletes every word the user owns and returns how many were deleted. Unlike DeleteWord, it
    /// issues no delete against tblTestWordsQ.
    /// </summary>
    public int DeleteAllWords(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Delete from tblwordsQ Where UserId=" + UserId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Clears favourites by setting IsFav to 'No' on all of the user's words rather than deleting
    /// rows. The count covers every word updated, not only former favourites: a user with 10 words,
    /// 2 of them favourites, gets 10.
    /// </summary>
    public int DeleteAllFavWords(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Update tblwordsQ Set IsFav='No' Where UserId=" + UserId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Clears the skip list the same way, setting IsSkip to 'No' on all of the user's words, so the
    /// count is the user's total number of words.
    /// </summary>
    public int DeleteAllSkipWords(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Update tblwordsQ set IsSkip='No' Where UserId=" + UserId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Replaces the user's shuffled word list. The old rows are deleted first so a rebuild does not
    /// add to the previous list, then all of the user's words are inserted in NEWID() order. The
    /// insert overwrites retint, so the result is the size of the new list, e.g. 25 for a user with
    /// 25 words.
    /// </summary>
    public int GenerateRandomWords(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Delete from tblRandomWordsQ Where UserId=" + UserId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        string sql = "Insert into tblRandomWordsQ (UserId, WordId, Word) SELECT TOP (100) PERCENT UserId, WordId, Word FROM dbo.tblwordsQ WHERE (UserId = " + UserId + ") ORDER BY NEWID()";
        dbconn.com = new SqlCommand(sql, dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Reads the list built by GenerateRandomWords, which is empty until that method has run for
    /// the user. The query has no ORDER BY.
    /// </summary>
    public DataSet SelectRandomWords(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Word FROM dbo.tblRandomWordsQ WHERE (UserId = " + UserId + ")", dbconn.con);
        dbconn.da.Fill(retds, "tblRandomWordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Returns the WordIds of all users' words whose Score lies in the inclusive range: 50 and 100
    /// select scores from 50 through 100. A NULL score never matches, and a minScore above maxScore
    /// returns no rows.
    /// </summary>
    public DataSet SelectWordsbyScore(int minScore,int maxScore)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId FROM dbo.tblwordsQ WHERE (Score BETWEEN " + minScore + " AND " + maxScore + ")", dbconn.con);
        dbconn.da.Fill(retds, "tblwordsQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Adds one to Appearance, then recomputes the score. UpdateWordScore opens its own connection
    /// after this one is closed, and its row count replaces the increment's as the return value.
    /// </summary>
    public int UpdateWordOccurence(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Update tblwordsQ set Appearance=(Select Appearance+1 from tblwordsQ Where WordId=" + WordId + ") Where WordId=" + WordId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        retint = UpdateWordScore(WordId);
        return retint;
    }
    /// <summary>
    /// Adds one to TWrongAppearance and recomputes the score in the same way. Appearance is not
    /// raised here.
    /// </summary>
    public int UpdateWordWrongOccurence(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Update tblwordsQ set TWrongAppearance=(Select TWrongAppearance+1 from tblwordsQ Where WordId=" + WordId + ") Where WordId=" + WordId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        retint = UpdateWordScore(WordId);
        return retint;
    }
    /// <summary>
    /// Score is the percentage of appearances not marked wrong: Appearance 4 and TWrongAppearance 1
    /// give (4 - 1) / 4 * 100 = 75. The CASE returns 0 when Appearance is 0, which avoids division
    /// by zero. The casts to float keep 3 / 4 from truncating to 0 as integer division would.
    /// </summary>
    public int UpdateWordScore(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Update tblwordsQ set Score=(select CASE WHEN Appearance=0 THEN 0 ELSE (Cast(Appearance as float)-Cast(TWrongAppearance as float))/Cast(Appearance as float)*100 END AS SCORE from tblwordsQ Where WordId=" + WordId + ") Where WordId=" + WordId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Same lookup pattern, for the Definition column.
    /// </summary>
    public string SelectDefinitionbyWordId(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT Definition FROM dbo.tblwordsQ WHERE (WordId = " + WordId + ")", dbconn.con);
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
    /// Same lookup pattern, for the AdditionalInfo column.
    /// </summary>
    public string SelectAdditionalInfobyWordId(int WordId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT AdditionalInfo FROM dbo.tblwordsQ WHERE (WordId = " + WordId + ")", dbconn.con);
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
    /// Rebuilds the user's shuffled definition list in the same way as GenerateRandomWords and
    /// returns the number of rows inserted.
    /// </summary>
    public int GenerateRandomDefinitions(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Delete from tblRandomDefinitionsQ Where UserId=" + UserId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        string sql = "Insert into tblRandomDefinitionsQ (UserId, WordId, Definition) SELECT TOP (100) PERCENT UserId, WordId, Definition FROM dbo.tblwordsQ WHERE (UserId = " + UserId + ") ORDER BY NEWID()";
        dbconn.com = new SqlCommand(sql, dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Fills a DataSet table named tblRandomDefinitions, not tblRandomDefinitionsQ, so callers must
    /// look it up by that name. The table is empty until GenerateRandomDefinitions has run.
    /// </summary>
    public DataSet SelectRandomDefinitions(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT WordId, Definition FROM dbo.tblRandomDefinitionsQ WHERE (UserId = " + UserId + ")", dbconn.con);
        dbconn.da.Fill(retds, "tblRandomDefinitions");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Returns the user's categories, ordered by CategoryId, in the shared retds.
    /// </summary>
    public DataSet SelectCategories(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.da = new SqlDataAdapter("SELECT CategoryId, Category FROM dbo.tblCategoryQ WHERE (UserId = " + UserId + ") ORDER BY CategoryId", dbconn.con);
        dbconn.da.Fill(retds, "tblCategoryQ");
        dbconn.closeConnection();
        return retds;
    }
    /// <summary>
    /// Answers "Yes" if the user already has a category with exactly this name, else "No".
    /// </summary>
    public string IsCategoryExists(int UserId,string Category)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT Category FROM dbo.tblCategoryQ WHERE (Category = @Category) AND (UserId = " + UserId + ")", dbconn.con);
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
    /// Inserts without checking for a duplicate name; IsCategoryExists is the separate check.
    /// Returns 1 on success.
    /// </summary>
    public int InsertCategory(int UserId,string Category)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        string sql = "Insert into tblCategoryQ (UserId, Category) Values(" + UserId + ",@Category)";
        dbconn.com = new SqlCommand(sql, dbconn.con);
        dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Because it matches on both CategoryId and UserId, a category belonging to another user is
    /// left alone and the call returns 0.
    /// </summary>
    public int UpdateCategory(int UserId, int CategoryId, string Category)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        string sql = "Update tblCategoryQ set Category=@Category where CategoryId=" + CategoryId + " AND UserId="+UserId +"";
        dbconn.com = new SqlCommand(sql, dbconn.con);
        dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
        retint = dbconn.com.ExecuteNonQuery();
        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Deletes the category and then every word filed under it, for any user. The return value is
    /// the word delete's count, which overwrites the category's: a category with 5 words gives 5,
    /// and an empty category gives 0 even though it was removed.
    /// </summary>
    public int DeleteCategory(int CategoryId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("Delete from tblCategoryQ Where CategoryId=" + CategoryId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();
        
        dbconn.com = new SqlCommand("Delete from tblwordsQ Where CategoryId=" + CategoryId + "", dbconn.con);
        retint = dbconn.com.ExecuteNonQuery();

        dbconn.closeConnection();
        return retint;
    }
    /// <summary>
    /// Uses retds1 instead of retds and clears it first, so the result holds only this category's
    /// subcategories, ordered by SubCategoryId.
    /// </summary>
    public DataSet SelectSubCategories(int CategoryId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        retds1.Clear();
        dbconn.da = new SqlDataAdapter("SELECT SubCategoryId, SubCategory FROM dbo.tblSubCategoryQ Where CategoryId=" + CategoryId + " ORDER BY SubCategoryId", dbconn.con);
        dbconn.da.Fill(retds1, "tblSubCategoryQ");
        dbconn.closeConnection();
        return retds1;
    }
    
    /// <summary>
    /// MAX returns one row even when the user has no categories, with a NULL value that maps to 0.
    /// The else branch covers a reader that returns no row at all.
    /// </summary>
    public int MaxCategoryId(int UserId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT MAX(CategoryId) AS MaxId FROM dbo.tblCategoryQ Where UserId=" + UserId,dbconn.con);
        dbconn.dr = dbconn.com.ExecuteReader();
        if (dbconn.dr.Read())
        {
            if (dbconn.dr["MaxId"] is System.DBNull)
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
    /// Returns the id of the user's category with this exact name, or 0 if there is none. With
    /// duplicate names, the first row read wins.
    /// </summary>
    public int SelectCategoryIdbyCategory(int UserId,string Category)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT CategoryId FROM dbo.tblCategoryQ WHERE (UserId = " + UserId + ") AND Category=@Category",dbconn.con);
        dbconn.com.Parameters.AddWithValue("@Category", Category ?? "");
        dbconn.dr = dbconn.com.ExecuteReader();
        int _result=0;
        if (dbconn.dr.Read())
        {
            _result=dbconn.dr.GetInt32(0);
        }
        dbconn.dr.Close();
        dbconn.closeConnection();
        return _result;
    }
    /// <summary>
    /// The id is sent as a quoted literal such as '5', which SQL Server converts for the
    /// comparison. Returns "" when no category matches.
    /// </summary>
    public string SelectCategorybyId(int UserId,int CategoryId)
    {
        dbconn.ClearPools();
        dbconn.openConnection();
        dbconn.com = new SqlCommand("SELECT Category FROM dbo.tblCategoryQ WHERE (UserId = " + UserId + ") AND CategoryId='" + CategoryId + "'",dbconn.con);
        dbconn.dr = dbconn.com.ExecuteReader();
        string _result="";
        if (dbconn.dr.Read())
        {
            _result = dbconn.dr.GetString(0);
        }
        dbconn.dr.Close();
        dbconn.closeConnection();
        return _result;
    }
}
}
