/*
 * Returns the share view with no model or data.
 */
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers
{
    public class ShareController : Controller
    {
        // GET: /Share/

        public ActionResult share()
        {
            return View();
        }
    }
}
