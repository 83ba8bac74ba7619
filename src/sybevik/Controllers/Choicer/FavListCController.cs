/*
 * Lists favourite words from the Choicer entities. favListC shows every word flagged as a
 * favourite, and search narrows that list to words containing the SearchWord text. Both pass the
 * list through ViewBag.allwords to the favListC view.
 */
using sybevik.Models.Choicer;
using BRADENO.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers.Choicer
{
    public class FavListCController : Controller
    {
        ChoicerEntities dbEntities = new ChoicerEntities();

        //
        // GET: /FavListC/
        public ActionResult favListC()
        {
            Session["UserId"] = 1;

            var words = dbEntities.tblWordsCs.Where(x => x.IsFav == "yes").ToList();
            ViewBag.allwords = words;

            return View();
        }

        public ActionResult search()
        {
            var word = Request["SearchWord"];

            // A word counts as a favourite only when IsFav is exactly "yes".
            List<tblWordsC> words = dbEntities.tblWordsCs.Where(x => x.Word.Contains(word) && x.IsFav =="yes").ToList();
            ViewBag.allwords = words;

            return View("favListC");
        }
    }
}
