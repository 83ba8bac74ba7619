/*
 * Serves a word list page: the index action sets a session user id, loads all words through the
 * word business object into session and through the entity context into ViewBag, then shows the
 * first word's details; the filter action narrows the list by a request substring and reuses that
 * view.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADENO;
using sybevik.Models.Wordutupia;

namespace sybevik.Controllers
{
    public class ShowAllWordsController : Controller
    {
        DataSet ds = new DataSet();
        DataSet ds1 = new DataSet();
        Word WordBll = new Word();
        Test TestBll = new Test();
        public int i;
        public string URL = "";
        public int TestId;
        DateTime temp;
        string SDate;
        wordutipiaEntities dbEntities = new wordutipiaEntities();
        // GET: ShowAllWords
        public ActionResult showAllWords()
        {
            Session["UserId"] = 1;
            FillWords();
            return View();
        }
        protected void FillWords()
        {
            tblWord fet = new tblWord();
           
            ds = WordBll.SelectAllWords();
            Session["Words"] = ds.Tables["tblWords"];
            ViewBag.allWords = dbEntities.tblWords.Where(x => x.WordId != null).ToList();
            // The first row fills the ViewBag detail fields; with no rows they stay unset.
            fet = dbEntities.tblWords.FirstOrDefault();
            if (fet != null)
            {
                ViewBag.word = fet.Word;
                ViewBag.pro = fet.Pronunciation;
                ViewBag.phrase = fet.Phrase;
                ViewBag.hint = fet.Hint;
                ViewBag.def = fet.Definition;
            }
            

        }
        public ActionResult FilterWords()
        {
            tblWord fet = new tblWord();
            string filter = Request["Filter"];
           
            ViewBag.allWords = dbEntities.tblWords.Where(x => x.Word.Contains(filter)).ToList();
            // A second query with the same filter picks the first match; no match leaves details
            // unset.
            fet = dbEntities.tblWords.Where(x => x.Word.Contains(filter)).FirstOrDefault();
            if (fet != null)
            {
                ViewBag.word = fet.Word;
                ViewBag.pro = fet.Pronunciation;
                ViewBag.phrase = fet.Phrase;
                ViewBag.hint = fet.Hint;
                ViewBag.def = fet.Definition;
            }
            // The view is named explicitly because this action's name differs from it.
            return View("showAllWords");
        }
    }
}
