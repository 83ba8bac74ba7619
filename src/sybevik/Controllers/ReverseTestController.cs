/*
 * Runs a reverse vocabulary quiz: it shows a definition, steps through a random set of
 * definitions, and on request shows a hint, reveals the word, or sends the user to an online
 * dictionary. reverseTest sets the user id and calls LoadForm, which builds the set and keeps its
 * table in session. The other actions read Session["RandomDefinitions"], "rowindex" and "WordId",
 * so they depend on LoadForm having run first. The current position and definition are kept in
 * session rather than in the fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADENO;

namespace sybevik.Controllers
{
    public class ReverseTestController : Controller
    {
        private Word WordBll = new Word();

        private DataSet ds = new DataSet();
        private DataTable dt = new DataTable();
        public int rowindex;
        public string URL = "";

        public ActionResult reverseTest()
        {
            Session["UserId"] = 1;
            LoadForm();
            return View();
        }

        public void LoadForm()
        {
            WordBll.GenerateRandomDefinitions(int.Parse(Session["UserId"].ToString()));
            ds = WordBll.SelectRandomDefinitions(int.Parse(Session["UserId"].ToString()));
            Session["RandomDefinitions"] = ds.Tables["tblRandomDefinitions"];


            // With an empty table nothing is set, so later actions use whatever rowindex and
            // WordId the session already holds.
            if (ds.Tables["tblRandomDefinitions"].Rows.Count > 0)
            {
                Session["rowindex"] = 0;
                rowindex = int.Parse(Session["rowindex"].ToString());
                Session["WordId"] =   ds.Tables["tblRandomDefinitions"].Rows[rowindex]["WordId"].ToString();
                ViewBag.z =  ds.Tables["tblRandomDefinitions"].Rows[rowindex]["Definition"].ToString();
                // The definition is copied to session so that btnHint_Click can show it again on a
                // later request.
                Session["ViewBag.z"] = ViewBag.z;
            }
        }

        public ActionResult btn_nextClick()
        {
            dt = (DataTable)Session["RandomDefinitions"];
          
            Session["rowindex"] = int.Parse(Session["rowindex"].ToString()) + 1;
            rowindex = int.Parse(Session["rowindex"].ToString());

            // Stepping past the last row starts over with a new set: with 5 rows, index 5 calls
            // LoadForm and resets to row 0.
            if (rowindex == dt.Rows.Count)
            {
               LoadForm();
            }
            else if (rowindex <= dt.Rows.Count - 1)
            {
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.z = dt.Rows[rowindex]["Definition"].ToString();
                Session["ViewBag.z"] = ViewBag.z;

            }
            return View("reverseTest");
        }

        public ActionResult btnPrevious_Click()
        {
            dt = (DataTable)Session["RandomDefinitions"];

            Session["rowindex"] = int.Parse(Session["rowindex"].ToString()) - 1;
            rowindex = int.Parse(Session["rowindex"].ToString());

            // Stepping back from row 0 gives -1, which wraps to the last row: with 5 rows, index
            // 4.
            if (rowindex >= 0)
            {
            
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.z = dt.Rows[rowindex]["Definition"].ToString();
                Session["ViewBag.z"] = ViewBag.z;
            }
            else
            {
                rowindex = dt.Rows.Count - 1;
                // Stored as a string, which the int.Parse calls still read correctly.
                Session["rowindex"] = rowindex.ToString();
                Session["WordId"] = dt.Rows[rowindex]["WordId"].ToString();
                ViewBag.z = dt.Rows[rowindex]["Definition"].ToString();
                Session["ViewBag.z"] = ViewBag.z;
            }
            return View("reverseTest");
        }


        public ActionResult btnHint_Click()
        {

            int wordid = int.Parse(Session["WordId"].ToString());

            ViewBag.y = WordBll.SelectHintbyWordId(wordid);

            Session["ViewBag.y"] = ViewBag.y;

            // Restores the definition from session so the view shows it next to the hint.
            ViewBag.z = Session["ViewBag.z"];

            return View("reverseTest");

        }

        public ActionResult btnDefine_Click()
        {

            int wordid = int.Parse(Session["WordId"].ToString());

            string word;
            string Hint;
            string Defi;

            word = WordBll.SelectWordbyWordId(wordid).ToString();
            Hint = WordBll.SelectHintbyWordId(wordid);
            Defi = WordBll.SelectDefinitionbyWordId(wordid);


            ViewBag.x = word;
            ViewBag.y = Hint;
           ViewBag.z = Defi;

            Session["Viewbag.z"] = ViewBag.z;

            return View("reverseTest");
        }

        public ActionResult btnAdd_Click()
        {
            int wordid = int.Parse(Session["WordId"].ToString());
            string word = WordBll.SelectWordbyWordId(wordid);
            // The word is appended to the dictionary browse address as it is.
            return Redirect("http://dictionary.reference.com/browse/"+word);
        }



    }
}
