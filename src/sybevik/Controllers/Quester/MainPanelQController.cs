/*
 * Runs a word-quiz page over a per-user word set, keeping the set, the cursor, the current word's
 * id and its text in Session so that later actions can continue from earlier ones. mainPanelQ
 * calls LoadForm, which must run first because most other actions read Session["WordId"] or
 * Session["RandomWords"]. Next and Previous move the cursor, wrapping forward by loading a new set
 * and backward to the last row. Most other actions look up or update the current word through
 * WordBll and render the same view again.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using GARVODEX;


namespace sybevik.Controllers.Quester
{
    public class MainPanelQController : Controller
    {
        /// <summary>
        /// Holds the cursor for one action only; the value that carries between actions is
        /// Session["rowindex"].
        /// </summary>
        public int rowindex;
        DataSet ds = new DataSet();
        DataTable dt = new DataTable();
        Word WordBll = new Word();
        public string URL = "";
        public ActionResult mainPanelQ()
        {
            // Set before LoadForm because LoadForm parses it.
            Session["UserId"] = 1;
            LoadForm();
            return View();
        }

        /// <summary>
        /// Has WordBll generate a set, reads it back and stores the table. Only a non-empty set
        /// resets the cursor to 0; an empty one leaves WordId and the text as they were.
        /// </summary>
        protected void LoadForm()
        {
            WordBll.GenerateRandomWords(int.Parse(Session["UserId"].ToString()));
            ds = WordBll.SelectRandomWords(int.Parse(Session["UserId"].ToString()));
            Session["RandomWords"] = ds.Tables["tblRandomWordsQ"];
            if (ds.Tables["tblRandomWordsQ"].Rows.Count > 0)
            {
                Session["rowindex"] = 0;
                rowindex = int.Parse(Session["rowindex"].ToString());
                Session["WordId"] = ds.Tables["tblRandomWordsQ"].Rows[rowindex]["WordId"].ToString();
                ViewBag.x = ds.Tables["tblRandomWordsQ"].Rows[rowindex]["Word"].ToString();
                // ViewBag does not survive to the next request, so later actions restore the text
                // from here.
                Session["ViewBag.x"] = ViewBag.x;
            }

        }

        /// <summary>
        /// With 5 rows, index 4 becomes 5, which equals the count, so LoadForm replaces the set and
        /// starts again at 0.
        /// </summary>
        public ActionResult btnNext_Click()
        {
            dt = (DataTable)Session["RandomWords"];
            Session["rowindex"] = int.Parse(Session["rowindex"].ToString()) + 1;
            rowindex = int.Parse(Session["rowindex"].ToString());

            if (rowindex == dt.Rows.Count)
            {
                LoadForm();
            }
            else
            {

                if (rowindex <= dt.Rows.Count - 1)
                {
                    Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                    ViewBag.x = dt.Rows[rowindex]["Word"].ToString();
                    Session["ViewBag.x"] = ViewBag.x;
                }
            }
            return View("MainPanelQ");
        }
        /// <summary>
        /// From index 0 the cursor drops to -1 and wraps to the last row, which is 4 when there are
        /// 5 rows.
        /// </summary>
        public ActionResult btnPrevious_Click()
        {
            dt = (DataTable)Session["RandomWords"];
            Session["rowindex"] = int.Parse(Session["rowindex"].ToString()) - 1;
            rowindex = int.Parse(Session["rowindex"].ToString());

            if (rowindex >= 0)
            {
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.x = dt.Rows[rowindex]["Word"].ToString();
                Session["ViewBag.x"] = ViewBag.x;
            }
            else
            {
                rowindex = dt.Rows.Count - 1;
                // Stored as a string here, but every read goes through ToString and int.Parse, so
                // it still works.
                Session["rowindex"] = rowindex.ToString();
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.x = dt.Rows[rowindex]["Word"].ToString();
                Session["ViewBag.x"] = ViewBag.x;
            }

            return View("MainPanelQ");
        }
        public ActionResult btnReturn_Click()
        {
            return RedirectToAction("Index", "Home");
        }

        public ActionResult btnSynonym_Click()
        {
            int wordId = int.Parse(Session["WordId"].ToString());
            string word = WordBll.SelectWordbyWordId(wordId);
            // Looks up the word's text by id and redirects to an external dictionary page.
            return Redirect("http://dictionary.reference.com/browse/" + word);

        }
        public ActionResult btnPhrase_Click()
        {
            ViewBag.x = Session["ViewBag.x"];
            int wordId = int.Parse(Session["WordId"].ToString());
            ViewBag.z = WordBll.SelectPhrasebyWordId(wordId);
            return View("MainPanelQ");
        }
        public ActionResult btnHint_Click()
        {
            ViewBag.x = Session["ViewBag.x"];
            int wordId = int.Parse(Session["WordId"].ToString());
            ViewBag.y = WordBll.SelectHintbyWordId(wordId);
            Session["ViewBag.y"] = ViewBag.y;
            return View("MainPanelQ");
        }
        public ActionResult btnAddFav_Click()
        {
            int wordId = int.Parse(Session["WordId"].ToString());
            WordBll.UpdateFavStatus(wordId, "Yes");
            ViewBag.x = Session["ViewBag.x"];
            return View("MainPanelQ");
        }
        /// <summary>
        /// Marks the word as skipped, then updates its occurrence, wrong-occurrence and score
        /// values in that order.
        /// </summary>
        public ActionResult btnAddSkip_Click()
        {
            int wordId = int.Parse(Session["WordId"].ToString());
            WordBll.UpdateSkipStatus(wordId, "Yes");
            WordBll.UpdateWordOccurence(wordId);
            WordBll.UpdateWordWrongOccurence(wordId);
            WordBll.UpdateWordScore(wordId);
            return View("MainPanelQ");
        }
        public ActionResult btnAdditionalInfo_Click1()
        {
            int wordId = int.Parse(Session["WordId"].ToString());
            ViewBag.additional = WordBll.SelectAdditionalInfobyWordId(wordId);
            return View("MainPanelQ");
        }

        /// <summary>
        /// Fills in both hint and definition, so the view shows them together.
        /// </summary>
        public ActionResult btnDefine_Click()
        {
            ViewBag.x = Session["ViewBag.x"];
            int wordId = int.Parse(Session["WordId"].ToString());
            ViewBag.y = WordBll.SelectHintbyWordId(wordId);
            ViewBag.z = WordBll.SelectDefinitionbyWordId(wordId);
            return View("MainPanelQ");
        }

    }
}
