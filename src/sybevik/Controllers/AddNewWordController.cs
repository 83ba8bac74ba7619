/*
 * Adds a vocabulary word for the session user: addNewWord seeds Session["UserId"] and shows the
 * form, and addWord reads the posted fields, inserts the word only when WordBll.IsWordExists
 * answers "No", then re-renders addNewWord with a status message in ViewBag.val.
 */
using BRADENO;
using System;
using System.Data;
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers
{
    public class AddNewWordController : Controller
    {
        DataSet ds = new DataSet();
        Word WordBll = new Word();
        public ActionResult addNewWord()
        {
            Session["UserId"] = 1;
            ViewBag.val = "";
            return View();
        }
        public ViewResult addWord()
        {
            string Share = "";
            string onlineStatus = "";
            try
            {
                // An unchecked checkbox posts nothing, so ToString on the null value throws, and
                // the catch leaves the status empty, which gives Share "No".
                onlineStatus = Request["shareOnline"].ToString();
            }
            catch (NullReferenceException) { onlineStatus = "";  }
            if (onlineStatus == "on")
            { Share = "Yes"; }
            else { Share = "No"; }
            // Single quotes are doubled first, so it's is checked as it''s, the same text
            // InsertWord later receives.
            string status = WordBll.IsWordExists(int.Parse(Session["UserId"].ToString()), Request["word"].Trim().Replace("'", "''"));
            if (status == "No")
            {
                WordBll.InsertWord(int.Parse(Session["UserId"].ToString()), Request["word"].Trim().Replace("'", "''"), Request["phrase"].Trim().Replace("'", "''"), Request["hint"].Trim().Replace("'", "''"), Request["def"].Trim().Replace("'", "''"), Share);
                ViewBag.val = "Word added: " + Request["word"];
            }
            else
            {
                ViewBag.val = "Word already exists";
            }
            return View("addNewWord");
        }
    }
}
