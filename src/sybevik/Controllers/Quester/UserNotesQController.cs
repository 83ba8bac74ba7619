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
            ds = TestBll.SelectUserNotes(int.Parse(Session["UserId"].ToString()));
            Session["Notes"] = ds.Tables["tblNotes"];
            ViewBag.notes = en.tblNotesQs.ToList();
        }
        public ActionResult Search()
        {
            ds = TestBll.SelectUserNotes(int.Parse(Session["UserId"].ToString()));
            string keyword = Request["search"];
            Session["Notes"] = ds.Tables["tblNotes"];
            ViewBag.notes = (from x in en.tblNotesQs where x.Title.Contains(keyword) select x).ToList();
            return View("userNotesQ");
        }
    }
}
