/*
 * Steps the user through a table of random words one at a time, and looks up hints and definitions
 * for the word on screen. LoadForm asks the BRADENO.Word layer to generate and select words for
 * the session user. It stores the table, the row index, the current WordId and the display text in
 * Session. Next and previous move that index and handle either end, while hint, define and add
 * read the current WordId back from Session. Fields and ViewBag start fresh on each request, so
 * every action depends on Session for the word shown before.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using sybevik.Models.Wordutupia;

namespace sybevik.Controllers
{
    public class MainPanelController : Controller
    {
        BRADENO.Word WordBll = new BRADENO.Word();
        DataSet ds = new DataSet();
        DataTable dt = new DataTable();
        public int rowindex;
        public string URL = "";


        public ActionResult mainPanel()
        {
            //session var cluster doveva  prendere il valore dallpage di login adesso perche non ce l`ho uso dati fake
            Session["UserId"] = 1;
            // LoadForm must run before any button action, because those actions read RandomWords,
            // rowindex and WordId from Session.
            LoadForm();
            return View();

        }

        /// <summary>
        /// Regenerates the word set, resets the position to row 0 and publishes that row's word; on
        /// an empty table WordId and the display text keep their previous session values.
        /// </summary>
        public void LoadForm()
        {
            WordBll.GenerateRandomWords(Int32.Parse(Session["UserId"].ToString()));
            ds = WordBll.SelectRandomWords(Int32.Parse(Session["UserId"].ToString()));
            Session["RandomWords"] = ds.Tables["tblRandomWords"];
            
            rowindex = 0;

            Session["rowindex"] = rowindex;
            rowindex = Int32.Parse(Session["rowindex"].ToString());


            if (ds.Tables["tblRandomWords"].Rows.Count > 0)
            {
                Session["WordId"] = ds.Tables["tblRandomWords"].Rows[rowindex]["WordId"].ToString();

                ViewBag.x = ds.Tables["tblRandomWords"].Rows[rowindex]["Word"].ToString();
                Session["ViewBag.x"] = ViewBag.x;
            }
        }

        public ActionResult btn_nextClick()
        {

            dt = (DataTable)Session["RandomWords"];
            Session["rowindex"] = Int32.Parse(Session["rowindex"].ToString()) + 1;
            rowindex = Int32.Parse(Session["rowindex"].ToString());

            // Moving past the last row, e.g. to index 5 on a 5-row table, fetches a fresh word set
            // starting at row 0 rather than reusing the old table.
            if (rowindex == dt.Rows.Count)
            {
                LoadForm();
            }
            else if (rowindex <= dt.Rows.Count - 1)
            {
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.x = dt.Rows[rowindex]["Word"].ToString();
                Session["ViewBag.x"] = ViewBag.x;

            }
            return View("mainPanel");
        }

        public ActionResult btnPrevious_Click()
        {

            dt = (DataTable)Session["RandomWords"];
            Session["rowindex"] = (Int32.Parse(Session["rowindex"].ToString()) - 1);
            rowindex = Int32.Parse(Session["rowindex"].ToString());

            if (rowindex >= 0)
            {
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.x = dt.Rows[rowindex]["Word"].ToString();
                Session["ViewBag.x"] = ViewBag.x;

            }
            else
            {

                // Stepping back from row 0 gives -1, which wraps to the last row, e.g. row 4 of a
                // 5-row table.
                rowindex = (dt.Rows.Count - 1);
                Session["rowindex"] = rowindex.ToString();
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.x = dt.Rows[rowindex]["Word"].ToString();
                Session["ViewBag.x"] = ViewBag.x;
            }
            return View("mainPanel");


        }

        public ActionResult btnHint_Click()
        {
            // ViewBag is not kept between requests, so the word text saved in Session is copied
            // back before rendering.
            ViewBag.x = Session["ViewBag.x"];
            int WordId = Int32.Parse(Session["WordId"].ToString());
            ViewBag.y = WordBll.SelectHintbyWordId(WordId);
            Session["ViewBag.y"] = ViewBag.y;
            return View("MainPanel");
        }

        public ActionResult btnDefine_Click()
        {
            ViewBag.x = Session["ViewBag.x"];
            int WordId = Int32.Parse(Session["WordId"].ToString());
            ViewBag.y = WordBll.SelectHintbyWordId(WordId);
            ViewBag.z = WordBll.SelectDefinitionbyWordId(WordId);
            return View("MainPanel");
        }

        public ActionResult btnAdd_Click()
        {
            int WordId = Int32.Parse(Session["WordId"].ToString());
            string Word = WordBll.SelectWordbyWordId(WordId);
            return Redirect("http://dictionary.reference.com/browse/" + Word);
        }

    }
}
