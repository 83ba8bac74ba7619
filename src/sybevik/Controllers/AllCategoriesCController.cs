/*
 * Serves the category list page and a search by category name, and both render the allCategoriesC
 * view with ViewBag.cag holding category rows from the Entity Framework context. The list action
 * also keeps the tblCategoryC table from Word.SelectCategories in session.
 */
using System.Web.Mvc;
using System.Data;
using System;
using sybevik.Models;
using BRADENO.DAL;
using sybevik.Models.Choicer;
using System.Linq;

namespace sybevik.Controllers
{
    public class AllCategoriesCController : Controller
    {
        DataSet ds = new DataSet();
        Word WordBll = new Word();

        ChoicerEntities en = new ChoicerEntities();

        public ActionResult allCategoriesC()
        {
            Session["UserId"] = 1;

            ds = WordBll.SelectCategories(int.Parse(Session["UserId"].ToString()));
            Session["Categories"] = ds.Tables["tblCategoryC"];

          

            // Rows with a null CategoryId are left out, here and in search.
            ViewBag.cag = en.tblCategoryCs.Where(x=>x.CategoryId != null).ToList();

            
            return View();
        }

        public ActionResult search()
        {
            string word = Request["SearchWord"];

            var q = en.tblCategoryCs.Where(x=>x.Category.Contains(word) && x.CategoryId !=null).ToList();

            ViewBag.cag = q;
            return View("allCategoriesC");
        }
    }
}
