/*
 * Stores a note for the session user: createANote seeds Session["UserId"] and shows the form, and
 * AddNewNote passes the posted title and text to TestBll.InsertUserNote before re-rendering that
 * form.
 */
using BRADENO;
using System.Data;
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers
{
    public class CreateANoteController : Controller
    {
        DataSet ds = new DataSet();
        Test TestBll = new Test();
        public ActionResult createANote()
        {
            Session["UserId"] = 1;
            return View();
        }

        public ActionResult AddNewNote()
        {
            string Title = Request["title"];
            string Comment = Request["text"];
            TestBll.InsertUserNote(int.Parse(Session["UserId"].ToString()), Title, Comment);
            return View("createANote");
        }
    }
}
