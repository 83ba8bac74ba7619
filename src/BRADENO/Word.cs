/*
 * Manages word entries in tblWords. It provides shared and per-user lists with optional LIKE
 * filtering, favourite and skip flags, and answer counters from which a percentage score is
 * derived. Random practice orders are built by deleting a user's rows in tblRandomWords or
 * tblRandomDefinitions and reinserting them in NEWID order; the matching Select method then reads
 * them back. Every method uses one private DBConnection and leaves its result in retds, retint or
 * retstring. Nothing here clears retds, so each Fill adds rows to the named table of the same
 * DataSet.
 */
namespace BRADENO
{
    using System;
    using System.Data;

    public class Word
    {
        /// <summary>
        /// All methods share this instance, and each call replaces the com, dr or da left by the
        /// previous one.
        /// </summary>
        private DBConnection dbconn = new DBConnection();
        /// <summary>
        /// Accumulates across calls. Calling SelectAllWords twice on one instance returns a
        /// tblWords table holding both result sets, so duplicate WordIds appear.
        /// </summary>
        public DataSet retds = new DataSet();
        public int retint;
        /// <summary>
        /// Null on a new instance. The single-column lookups return it unchanged when no row
        /// matches, so a miss returns null or the previous call's value.
        /// </summary>
        public string retstring;

        /// <summary>
        /// Lists every word marked IsShared='Yes', from all users, ordered by WordId. The rows go
        /// into the tblWords table of retds.
        /// </summary>
        public DataSet SelectAllWords()
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition,Appearance,TWrongAppearance,Score FROM dbo.tblWords where IsShared='Yes' ORDER BY WordId", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }
        /// <summary>
        /// FilterClause is bound as the LIKE pattern exactly as given, so the caller supplies any
        /// wildcards. 'ab%' matches words starting with ab, while 'ab' matches only that exact
        /// word. Null becomes an empty pattern, which matches only empty words.
        /// </summary>
        public DataSet SelectAllWords(String FilterClause)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition,Appearance,TWrongAppearance,Score FROM dbo.tblWords WHERE IsShared='Yes' AND Word Like @FilterClause ORDER BY WordId", this.dbconn.con);
            this.dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }


        /// <summary>
        /// Lists all words owned by UserId, shared or not, ordered by WordId.
        /// </summary>
        public DataSet SelectAllWords(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition,Appearance,TWrongAppearance,Score FROM dbo.tblWords WHERE (UserId = " + UserId + ") ORDER BY WordId", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }
        /// <summary>
        /// The owner's words narrowed by the caller's LIKE pattern, with the same wildcard rules as
        /// the shared-word overload.
        /// </summary>
        public DataSet SelectAllWords(int UserId, String FilterClause)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition,Appearance,TWrongAppearance,Score FROM dbo.tblWords WHERE (UserId = " + UserId + ") AND Word Like @FilterClause ORDER BY WordId", this.dbconn.con);
            this.dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }

        /// <summary>
        /// Returns the editable fields of one word, including IsShared. Its columns differ from the
        /// list queries, so after a list call on the same instance Fill adds the missing columns to
        /// the existing tblWords table, and both sets of rows share it.
        /// </summary>
        public DataSet SelectWordsbyWordId(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint, Definition,IsShared FROM dbo.tblWords WHERE (WordId = " + WordId + ")", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }

        /// <summary>
        /// Returns the Word text of one entry. A NULL Word gives an empty string, because
        /// DBNull.ToString returns "".
        /// </summary>
        public string SelectWordbyWordId(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Word FROM dbo.tblWords WHERE (WordId = " + WordId + ")", this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                this.retstring = this.dbconn.dr["Word"].ToString();
            }
            this.dbconn.closeConnection();
            this.dbconn.dr.Close();
            return this.retstring;
        }
        /// <summary>
        /// Returns the string "Yes" when this user already owns this exact word, otherwise "No".
        /// Both branches set retstring, so no earlier value leaks through.
        /// </summary>
        public String IsWordExists(int UserId, string Word)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Word FROM dbo.tblWords WHERE (Word = @Word) AND (UserId = " + UserId + ")", this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@Word", Word ?? "");
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                this.retstring = "Yes";
            }
            else
            {
                this.retstring = "No";
            }
            this.dbconn.closeConnection();
            this.dbconn.dr.Close();
            return this.retstring;
        }
        /// <summary>
        /// Same single-value lookup as SelectWordbyWordId, reading the Phrase column.
        /// </summary>
        public string SelectPhrasebyWordId(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Phrase FROM dbo.tblWords WHERE (WordId = " + WordId + ")", this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                this.retstring = this.dbconn.dr["Phrase"].ToString();
            }
            this.dbconn.closeConnection();
            this.dbconn.dr.Close();
            return this.retstring;
        }

        /// <summary>
        /// Same single-value lookup, reading the Hint column. A miss returns the previous
        /// retstring.
        /// </summary>
        public string SelectHintbyWordId(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Hint FROM dbo.tblWords WHERE (WordId = " + WordId + ")", this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                this.retstring = this.dbconn.dr["Hint"].ToString();
            }
            this.dbconn.closeConnection();
            this.dbconn.dr.Close();
            return this.retstring;
        }

        /// <summary>
        /// The owner's favourites. Only rows whose IsFav text is exactly 'Yes' appear; InsertWord
        /// starts every word at 'No'.
        /// </summary>
        public DataSet SelectFavWords(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM dbo.tblWords WHERE (UserId = " + UserId + ") AND IsFav='Yes' ORDER BY WordId", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }
        /// <summary>
        /// Favourites narrowed by a caller-supplied LIKE pattern that includes its own wildcards.
        /// </summary>
        public DataSet SelectFavWords(int UserId,String FilterClause)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM dbo.tblWords WHERE (UserId = " + UserId + ") AND IsFav='Yes' AND Word Like @FilterClause ORDER BY WordId", this.dbconn.con);
            this.dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }

        /// <summary>
        /// The owner's words whose IsSkip is 'Yes', ordered by WordId.
        /// </summary>
        public DataSet SelectSkipWords(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM dbo.tblWords WHERE (UserId = " + UserId + ") AND IsSkip='Yes' ORDER BY WordId", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }
        /// <summary>
        /// Skipped words narrowed by a caller-supplied LIKE pattern.
        /// </summary>
        public DataSet SelectSkipWords(int UserId,String FilterClause)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word, Phrase, Hint,Score FROM dbo.tblWords WHERE (UserId = " + UserId + ") AND IsSkip='Yes' AND Word Like @FilterClause ORDER BY WordId", this.dbconn.con);
            this.dbconn.da.SelectCommand.Parameters.AddWithValue("@FilterClause", FilterClause ?? "");
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }

        /// <summary>
        /// Overwrites the text fields and IsShared of one word, returning the rows affected (0 for
        /// an unknown id). Null inputs are stored as empty strings, and an empty IsShared drops the
        /// word from the shared lists, which look for 'Yes'.
        /// </summary>
        public int UpdateWord(int WordId, string Word, string Phrase, string Hint, string Definition, string isShared)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblWords set Word=@Word,Phrase=@Phrase,Hint=@Hint,Definition=@Definition, IsShared=@IsShared Where WordId=" + WordId, this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@Word", Word ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Phrase", Phrase ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Hint", Hint ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Definition", Definition ?? "");
            this.dbconn.com.Parameters.AddWithValue("@IsShared", isShared ?? "");
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Stores whatever IsFav text is passed. SelectFavWords picks up only 'Yes', and
        /// DeleteAllFavWords later resets every flag to 'No'.
        /// </summary>
        public int UpdateFavStatus(int WordId, string IsFav)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblWords set IsFav=@IsFav Where WordId=" + WordId, this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@IsFav", IsFav ?? "");
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Stores whatever IsSkip text is passed. SelectSkipWords picks up only 'Yes'.
        /// </summary>
        public int UpdateSkipStatus(int WordId, string IsSkip)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblWords set IsSkip=@IsSkip Where WordId=" + WordId, this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@IsSkip", IsSkip ?? "");
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Adds a word with IsTestWord, IsFav and IsSkip set to 'No', both counters at 0, and Score
        /// NULL until UpdateWordScore runs. It returns 1 when the row is inserted.
        /// </summary>
        public int InsertWord(int UserId, string Word, string Phrase, string Hint, string Definition, string isShared)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            string cmdText = "Insert into tblWords (UserId, Word, Phrase, Hint, Definition, IsTestWord, IsFav, IsSkip, Appearance,TWrongAppearance,Score,IsShared) Values(" + UserId + ",@Word,@Phrase,@Hint,@Definition,'No','No','No',0,0,NULL,@IsShared)";
            this.dbconn.com = new System.Data.SqlClient.SqlCommand(cmdText, this.dbconn.con);
            this.dbconn.com.Parameters.AddWithValue("@Word", Word ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Phrase", Phrase ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Hint", Hint ?? "");
            this.dbconn.com.Parameters.AddWithValue("@Definition", Definition ?? "");
            this.dbconn.com.Parameters.AddWithValue("@IsShared", isShared ?? "");
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Removes the word, then any tblTestWords rows for it. Only the tblWords count is
        /// returned, so 0 means the word was absent even if test rows were deleted.
        /// </summary>
        public int DeleteWord(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblWords Where WordId=" + WordId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblTestWords Where WordId=" + WordId, this.dbconn.con);
            this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Returns the number of the user's words removed, or 0 when the user has none.
        /// </summary>
        public int DeleteAllWords(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblWords Where UserId=" + UserId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Removes no rows. It sets IsFav to 'No' on all of the user's words and returns how many
        /// rows were updated.
        /// </summary>
        public int DeleteAllFavWords(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblWords Set IsFav='No' Where UserId=" + UserId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Removes no rows. It sets IsSkip to 'No' on all of the user's words and returns how many
        /// were updated.
        /// </summary>
        public int DeleteAllSkipWords(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblWords set IsSkip='No' Where UserId=" + UserId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Rebuilds the user's shuffled list. Old tblRandomWords rows are deleted, then all of the
        /// user's words are copied in. It returns the rows inserted, such as 25 for a user with 25
        /// words, not the deleted count.
        /// </summary>
        public int GenerateRandomWords(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblRandomWords Where UserId=" + UserId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            // TOP (100) PERCENT keeps every row, and NEWID() only shuffles the insert order.
            // SelectRandomWords reads back without ORDER BY, so the order it returns is whatever
            // the server produces.
            string cmdText = "Insert into tblRandomWords (UserId, WordId, Word) SELECT TOP (100) PERCENT UserId, WordId, Word FROM dbo.tblWords WHERE (UserId = " + UserId + ") ORDER BY NEWID()";
            this.dbconn.com = new System.Data.SqlClient.SqlCommand(cmdText, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Reads the list built by GenerateRandomWords. Without a new generation first, it returns
        /// the previous shuffle, or nothing.
        /// </summary>
        public DataSet SelectRandomWords(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Word FROM dbo.tblRandomWords WHERE (UserId = " + UserId + ")", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "tblRandomWords");
            this.dbconn.closeConnection();
            return this.retds;
        }

        /// <summary>
        /// Returns the WordIds of all users' words whose Score lies in the inclusive range. With 50
        /// and 100, both ends are included and 49.9 is not. NULL scores are excluded, and minScore
        /// above maxScore returns nothing.
        /// </summary>
        public DataSet SelectWordsbyScore(int minScore, int maxScore)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId FROM dbo.tblWords WHERE (Score BETWEEN " + minScore + " AND " + maxScore + ")", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "tblWords");
            this.dbconn.closeConnection();
            return this.retds;
        }

        /// <summary>
        /// Increments Appearance, then recomputes Score through UpdateWordScore on a freshly opened
        /// connection. The returned count comes from the score update.
        /// </summary>
        public int UpdateWordOccurence(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            // The subquery reads the same row's current Appearance, so a NULL Appearance stays
            // NULL.
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblWords set Appearance=(Select Appearance+1 from tblwords Where WordId=" + WordId + ") Where WordId=" + WordId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            this.retint = this.UpdateWordScore(WordId);
            return this.retint;
        }

        /// <summary>
        /// Adds one to TWrongAppearance and rescores, but leaves Appearance unchanged. Because the
        /// score divides by Appearance, calling only this method lowers the score and can make it
        /// negative: with Appearance 2 and 3 wrong, the score is -50.
        /// </summary>
        public int UpdateWordWrongOccurence(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblWords set TWrongAppearance=(Select TWrongAppearance+1 from tblwords Where WordId=" + WordId + ") Where WordId=" + WordId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            this.retint = this.UpdateWordScore(WordId);
            return this.retint;
        }

        /// <summary>
        /// Score is (Appearance - TWrongAppearance) / Appearance * 100, computed in float so the
        /// result keeps fractions. The CASE scores zero appearances as 0 instead of dividing by
        /// zero. For example, 8 appearances with 2 wrong gives 6/8*100 = 75.
        /// </summary>
        public int UpdateWordScore(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Update tblwords set Score=(select CASE WHEN Appearance=0 THEN 0 ELSE (Cast(Appearance as float)-Cast(TWrongAppearance as float))/Cast(Appearance as float)*100 END AS SCORE from tblwords Where WordId=" + WordId + ") Where WordId=" + WordId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }
        /// <summary>
        /// Same single-value lookup, reading the Definition column. A NULL definition returns an
        /// empty string.
        /// </summary>
        public string SelectDefinitionbyWordId(int WordId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("SELECT Definition FROM dbo.tblWords WHERE (WordId = " + WordId + ")", this.dbconn.con);
            this.dbconn.dr = this.dbconn.com.ExecuteReader();
            if (this.dbconn.dr.Read())
            {
                this.retstring = this.dbconn.dr["Definition"].ToString();
            }
            this.dbconn.closeConnection();
            this.dbconn.dr.Close();
            return this.retstring;
        }
        /// <summary>
        /// Same rebuild as GenerateRandomWords, but it copies Definition into tblRandomDefinitions,
        /// giving a shuffle separate from the word list.
        /// </summary>
        public int GenerateRandomDefinitions(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.com = new System.Data.SqlClient.SqlCommand("Delete from tblRandomDefinitions Where UserId=" + UserId, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            string cmdText = "Insert into tblRandomDefinitions (UserId, WordId, Definition) SELECT TOP (100) PERCENT UserId, WordId, Definition FROM dbo.tblWords WHERE (UserId = " + UserId + ") ORDER BY NEWID()";
            this.dbconn.com = new System.Data.SqlClient.SqlCommand(cmdText, this.dbconn.con);
            this.retint = this.dbconn.com.ExecuteNonQuery();
            this.dbconn.closeConnection();
            return this.retint;
        }

        /// <summary>
        /// Reads the list built by GenerateRandomDefinitions into the tblRandomDefinitions table of
        /// retds, without ORDER BY.
        /// </summary>
        public DataSet SelectRandomDefinitions(int UserId)
        {
            this.dbconn.ClearPools();
            this.dbconn.openConnection();
            this.dbconn.da = new System.Data.SqlClient.SqlDataAdapter("SELECT WordId, Definition FROM dbo.tblRandomDefinitions WHERE (UserId = " + UserId + ")", this.dbconn.con);
            this.dbconn.da.Fill(this.retds, "tblRandomDefinitions");
            this.dbconn.closeConnection();
            return this.retds;
        }
    }
}
