/*
 * Returns the default Index view for the home page; the data context field is created with each
 * controller instance.
 */
using sybevik.Models.Wordutupia;
using System;
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers
{
    public class HomeController : Controller
    {
        wordutipiaEntities db = new wordutipiaEntities();
        public ActionResult Index()
        { 
            return View();
        }
    }
}
