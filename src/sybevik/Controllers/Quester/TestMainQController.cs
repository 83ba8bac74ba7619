/*
 * Builds the same archive-and-scores page against the Quester context and the GARVODEX Test class:
 * testMainQ puts the last and average scores in ViewBag.lastTest and ViewBag.overallAvg, caches
 * the archive table in session, and lists archived tests in ViewBag.list.
 */
using sybevik.Models.Quester;
using GARVODEX;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers.Quester
{
    public class TestMainQController : Controller
    {
        QuesterEntities1 en = new QuesterEntities1();
        DataSet ds = new DataSet();
        Test TestBll = new Test();
        public int i;
        public ActionResult testMainQ()
        {
            // Both helpers parse Session["UserId"], so it is set before either of them is called.
            Session["UserId"] = 1;
            GetTestResults();
            FillArchiveTests();
            return View();
        }

        protected void GetTestResults()
        {
            ViewBag.lastTest = TestBll.GetTestScoreById(TestBll.MaxCompletedTestId(int.Parse(Session["UserId"].ToString()))).ToString();
            ViewBag.overallAvg = TestBll.GetAverageTestScore(int.Parse(Session["UserId"].ToString())).ToString();
        }

        protected void FillArchiveTests()
        {
            int UserId = int.Parse(Session["UserId"].ToString());
            ds = TestBll.SelectArchiveTests(UserId);
            Session["ArchiveTests"] = ds.Tables["tblArchiveTests"];
            // Any NullReferenceException from the query is caught and ignored, which leaves
            // ViewBag.list unset for the view.
            try
            {
                ViewBag.list = (
                        from x in en.tblTestsQs
                        where (x.TestId != null) && (x.IsArchived == "Yes") && (x.UserId == UserId)
                       select x).ToList();
            }
            catch (NullReferenceException ex1)
            {
            }
            
        }
    }
}
