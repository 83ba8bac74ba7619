/*
 * Shows the session user's notes and filters them by title: both actions cache TestBll's notes
 * table in session and put Quester notes in ViewBag.notes, and Search keeps only titles that
 * contain the posted search term while reusing the userNotesQ view.
 */
using sybevik.Models.Quester;
using GARVODEX;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers.Quester
{
    public class UserNotesQController : Controller
    {
        QuesterEntities1 en = new QuesterEntities1();
        DataSet ds = new DataSet();
        Test TestBll = new Test();
        public int i;
        public ActionResult userNotesQ()
        {
            Session["UserId"] = 1;
            FillNotes();
            return View();
        }

        protected void FillNotes()
        {
            int UserId = int.Parse(Session["UserId"].ToString());
            ds = TestBll.SelectUserNotes(UserId);
            Session["Notes"] = ds.Tables["tblNotes"];
            ViewBag.notes = en.tblNotesQs.Where(x => x.UserId == UserId).ToList();
        }
        public ActionResult Search()
        {
            // Search relies on the Session["UserId"] value set by userNotesQ; if it is absent,
            // ToString throws on null.
            int UserId = int.Parse(Session["UserId"].ToString());
            ds = TestBll.SelectUserNotes(UserId);
            string keyword = Request["search"];
            Session["Notes"] = ds.Tables["tblNotes"];
            ViewBag.notes = (from x in en.tblNotesQs where x.Title.Contains(keyword) && x.UserId == UserId select x).ToList();
            return View("userNotesQ");
        }
    }
}
