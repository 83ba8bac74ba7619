/*
 * Returns the view for sharing with individuals, with no model or data.
 */
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers
{
    public class ShareWithIndividualsController : Controller
    {
        // GET: /ShareWithIndividuals/

        public ActionResult shareWithIndividuals()
        {
            return View();
        }
    }
}
