/*
 * Serves the favourite-words page. The favourites action stores 1 as the session user id and calls
 * FillWords, which caches the full words table from WordBll in session and fills the ViewBag from
 * dbEntities: all words whose IsFav equals "Yes" go into allWords, and the fields of the first
 * matching row go into separate entries. FilterWords runs the same two queries narrowed by a
 * substring filter and renders the same view. Each action queries the database twice, once for the
 * list and once for the single shown word.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using sybevik.Models.Wordutupia;
using System.Data;
using BRADENO;

namespace sybevik.Controllers
{
    public class FavouritesController : Controller
    {

        #region variables
        System.Data.DataSet ds = new System.Data.DataSet();
        System.Data.DataSet ds1 = new System.Data.DataSet();
        Word WordBll = new Word();
        Test TestBll = new Test();
        public int i;
        public int TestId;
        public string URL = "";
        private System.DateTime temp;
        private string SDate;
        wordutipiaEntities dbEntities = new wordutipiaEntities();
        #endregion variables
        public ActionResult favourites()
        {
            Session["UserId"] = 1;
            FillWords();
            return View();
        }

       

        protected void FillWords()
        {
            tblWord wrd = new sybevik.Models.Wordutupia.tblWord();
            ds = WordBll.SelectAllWords();
            // The words table is kept in session under "Words"; nothing in this controller reads
            // it back.
            Session["Words"] = ds.Tables["tblWords"];
            ViewBag.allWords = dbEntities.tblWords.Where(x => x.IsFav.Equals("Yes")).ToList();
            wrd = dbEntities.tblWords.Where(x => x.IsFav.Equals("Yes")).FirstOrDefault();
            // When no word has IsFav "Yes", the single-word ViewBag entries stay unset and the
            // view gets only an empty list.
            if (wrd != null)
            {
                ViewBag.word = wrd.Word;
                ViewBag.pro = wrd.Pronunciation;
                ViewBag.phrase = wrd.Phrase;
                ViewBag.hint = wrd.Hint;
                ViewBag.def = wrd.Definition;
            }
        }


        public ActionResult FilterWords()
        {
            tblWord wrd = new sybevik.Models.Wordutupia.tblWord();
            // Filter is read from the request by name, so it may come from the query string or a
            // form; Contains does a substring match, e.g. "ar" matches "tarry".
            String filter = Request["Filter"];
            ViewBag.allWords = dbEntities.tblWords.Where(x => x.Word.Contains(filter) && x.IsFav.Equals("Yes")).ToList();
            wrd = dbEntities.tblWords.Where(x => x.Word.Contains(filter) && x.IsFav.Equals("Yes")).FirstOrDefault();
            if (wrd != null)
            {
                ViewBag.word = wrd.Word;
                ViewBag.pro = wrd.Pronunciation;
                ViewBag.phrase = wrd.Phrase;
                ViewBag.hint = wrd.Hint;
                ViewBag.def = wrd.Definition;
            }
            // Reuses the favourites view without running FillWords, so the session values are not
            // refreshed here.
            return View("favourites");
        }
    }
}
