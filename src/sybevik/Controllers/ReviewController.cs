/*
 * Returns the review view with no model or data.
 */
using System.Web;
using System.Web.Mvc;
using BRADENO;

namespace sybevik.Controllers
{
    public class ReviewController : Controller
    {
        public ActionResult review()
        {
            return View();
        }
    }
}
