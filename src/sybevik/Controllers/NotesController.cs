/*
 * Lists the session user's notes and filters notes by title from a search box. FillNotes loads the
 * user's notes through BRADENO.Test into Session, then queries the same table through the entity
 * context for the view. The search action matches titles that contain the posted text.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using sybevik.Models.Wordutupia;
using System.Data;


namespace sybevik.Controllers
{
    public class NotesController : Controller
    {
        wordutipiaEntities dbEntities = new wordutipiaEntities();
        DataSet ds = new DataSet();
        BRADENO.Test TestBll = new BRADENO.Test();
        public int i;
        

        public ActionResult notes()
        {
            //session var cluster doveva  prendere il valore dallpage di login adesso perche non ce l`ho uso dati fake
            Session["UserId"] = 1;
            FillNotes();
            return View();
        }

        public ActionResult search()
        {
            string filter = Request["focusedinput"];
            ViewBag.allNotes = dbEntities.tblNotes.Where(x => x.Title.Contains(filter)).ToList();
            // Echoes the search text so the input shows it again, where FillNotes puts a fixed
            // placeholder instead.
            ViewBag.initial = filter;
            return View("notes");

        }

        protected void FillNotes()
        {
            int UserId = int.Parse(Session["UserId"].ToString());
            ds = TestBll.SelectUserNotes(UserId);
            Session["Notes"] = ds.Tables["tblNotes"];

            ViewBag.allNotes = dbEntities.tblNotes.Where(x => x.NoteId != null && x.UserId == UserId).ToList();
            ViewBag.initial = "Default input";

        }
    }

}
