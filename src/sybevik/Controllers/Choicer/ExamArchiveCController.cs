/*
 * Serves the exam archive page as a plain view, with no model or data.
 */
using sybevik.Models.Choicer;
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers.Choicer
{
    public class ExamArchiveCController : Controller
    {
        //
        // GET: /ExamArchiveC/
        public ActionResult examArchiveC()
        {
            return View();
        }
    }
}
