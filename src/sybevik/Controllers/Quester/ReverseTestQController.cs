/*
 * Runs a one-at-a-time quiz that shows a word's definition so the user can work back to the word.
 * LoadForm asks the Word object to generate and then select a random set of definitions for the
 * session user. It stores the table, the current row index, the current WordId and the shown
 * definition in Session. The next and previous actions move the index through that stored table.
 * The hint, phrase, word, define and extra-info actions look up details for the Session WordId and
 * re-render the same view, restoring the definition from Session so it stays on screen.
 */
using System.Web.Mvc;
using System.Data;
using System.Web.SessionState;

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

using GARVODEX;
using System.Data.SqlClient;


namespace sybevik.Controllers.Quester
{
    public class ReverseTestQController : Controller
    {
        /// <summary>
        /// These are working copies for a single request, because each request gets a new
        /// controller; anything that must last between requests is kept in Session.
        /// </summary>
        System.Data.DataSet ds = new DataSet();
        System.Data.DataTable dt = new DataTable();
        Word WordBll = new Word();
        public int rowindex;
        public String URL = "";

        public ActionResult reverseTestQ()
        {
            // Sets the session user to 1 before loading, so LoadForm's user lookups read this
            // value.
            Session["UserId"] = 1;
            LoadForm();

            return View();
        }


        protected void LoadForm()
        {
            // Builds a fresh random set for the user, then reads it back as a DataSet that holds
            // tblRandomDefinitions.
            WordBll.GenerateRandomDefinitions(Int32.Parse(Session["UserId"].ToString()));
            ds = WordBll.SelectRandomDefinitions(Int32.Parse(Session["UserId"].ToString()));

            Session["RandomDefinitions"] = ds.Tables["tblRandomDefinitions"];

            // With an empty table nothing below runs, so WordId, rowindex and the shown definition
            // keep whatever values Session already had.
            if (ds.Tables["tblRandomDefinitions"].Rows.Count > 0)
            {
                Session["rowindex"] = 0;
                rowindex = Int32.Parse(Session["rowindex"].ToString());
                Session["WordId"] = ds.Tables["tblRandomDefinitions"].Rows[rowindex]["WordId"].ToString();
                ViewBag.z = ds.Tables["tblRandomDefinitions"].Rows[rowindex]["Definition"].ToString();
                // The definition is copied to Session because ViewBag lasts only one request; the
                // lookup actions restore it from here.
                Session["ViewBag.z"] = ViewBag.z;
            }
        }

        public ActionResult btnNext_Click(object sender, EventArgs e)
        {
            dt = (DataTable)Session["RandomDefinitions"];
            Session["rowindex"] = (Int32.Parse(Session["rowindex"].ToString()) + 1);
            rowindex = Int32.Parse(Session["rowindex"].ToString());

            // Stepping past the last row starts a new round: with 5 rows, index 4 becomes 5, which
            // equals the count, so LoadForm builds a new set and resets the index to 0.
            if (rowindex == dt.Rows.Count)
            {
                LoadForm();
            }

            else if (rowindex <= (dt.Rows.Count - 1))
                {
                    Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                    ViewBag.z= dt.Rows[rowindex]["Definition"].ToString();
                    Session["ViewBag.z"] = ViewBag.z;
                }

                return View("reverseTestQ");
            }


        public ActionResult btnPrevious_Click(object sender, EventArgs e)
        {
            dt = (DataTable)Session["RandomDefinitions"];
            Session["rowindex"] = (Int32.Parse(Session["rowindex"].ToString()) - 1);
            rowindex = Int32.Parse(Session["rowindex"].ToString());

            // Stepping back from the first row wraps to the last: with 5 rows, 0 becomes -1 and
            // then 4. With an empty table the wrap gives -1, so the block below is skipped.
            if (rowindex < 0)
            {
                rowindex = dt.Rows.Count - 1;
                Session["rowindex"] = rowindex;
            }
            if (rowindex >= 0)
            {
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.z = dt.Rows[rowindex]["Definition"].ToString();
                Session["ViewBag.z"] = ViewBag.z;
            }

            return View("reverseTestQ");
        }


       
        
        public ActionResult btnReturn_Click()
        {
            return RedirectToAction("Index", "Home");
        }


        public ActionResult btnDefine_Click()
        {
            ViewBag.x = Session["ViewBag.x"];

            // This throws when no row has been loaded yet, because the Session value is then null.
            int WordId = Int32.Parse(Session["WordId"].ToString());

            ViewBag.y = WordBll.SelectHintbyWordId(WordId);

            ViewBag.z = WordBll.SelectDefinitionbyWordId(WordId);

            return View("ReverseTestQ");
        }


        public ActionResult btnSynonym_Click()
        {
            int WordId = Int32.Parse(Session["WordId"].ToString());
            String GivenWord = WordBll.SelectWordbyWordId(WordId);
            
            // Sends the browser to an external dictionary site, with the looked-up word added to
            // the path.
            return Redirect("http://dictionary.reference.com/browse/" + GivenWord);
        }


        public ActionResult btnPhrase_Click()
        {
            ViewBag.z = Session["ViewBag.z"];

            int WordId = Int32.Parse(Session["WordId"].ToString());
            ViewBag.x = WordBll.SelectPhrasebyWordId(WordId);

            return View("ReverseTestQ");
        }


        public ActionResult btnHint_Click()
        {
            ViewBag.z = Session["ViewBag.z"];

            int WordId = Int32.Parse(Session["WordId"].ToString());
            ViewBag.y = WordBll.SelectHintbyWordId(WordId);
            // The hint is also kept in Session under its own key.
            Session["ViewBag.y"] = ViewBag.y;

            return View("ReverseTestQ");
        }



        public ActionResult btnWord_Click()
        {
            int WordId = Int32.Parse(Session["WordId"].ToString());
            ViewBag.x = WordBll.SelectWordbyWordId(WordId);

            return View("ReverseTestQ");
        }


        public ActionResult btnAddFav_Click()
        {
            int WordId = Int32.Parse(Session["WordId"].ToString());
            // Marks the current word as a favourite, then redisplays the stored definition.
            WordBll.UpdateFavStatus(WordId, "Yes");
            ViewBag.z = Session["ViewBag.z"];

            return View("ReverseTestQ");
        }

        public ActionResult btnAddSkip_Click()
        {
            int WordId = Int32.Parse(Session["WordId"].ToString());

            // Skipping sets the skip flag, then updates the occurrence, wrong-occurrence and score
            // figures for the word, in that order.
            WordBll.UpdateSkipStatus(WordId, "Yes");
            WordBll.UpdateWordOccurence(WordId);
            WordBll.UpdateWordWrongOccurence(WordId);
            WordBll.UpdateWordScore(WordId);

            return View("ReverseTestQ");
        }


        protected void btnUserPanel_Click(object sender, ImageClickEventArgs e)
        {
            // These handlers redirect through Response instead of returning an ActionResult.
            Response.Redirect("Default.aspx");

        }

        protected void btnEdit_Click(object sender, ImageClickEventArgs e)
        {
            Int32 WordId = Int32.Parse(Session["WordId"].ToString());

            // BackURL tells the edit page where to return, and the WordId travels in the query
            // string along with OpMode=Edit.
            Session["BackURL"] = "ReverseTest.aspx";
            Response.Redirect("AddNewWord.aspx?OpMode=Edit" + "&WordId=" + WordId);
        }

       
        public ActionResult btnAdditionalInfo_Click()
        {
            int WordId = Int32.Parse(Session["WordId"].ToString());

            // Shows the additional info alongside the word itself and the stored definition.
            ViewBag.additional =WordBll.SelectAdditionalInfobyWordId(WordId);
            
            ViewBag.x = WordBll.SelectWordbyWordId(WordId);

            ViewBag.z = Session["ViewBag.z"];

            return View("ReverseTestQ");
        }


    }
}
