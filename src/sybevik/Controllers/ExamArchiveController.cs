/*
 * Builds the exam archive page for the session user: archived tests from the Entity Framework
 * context go to ViewBag.testList, the last and average scores from TestBll go to ViewBag, and
 * TestBll's archive table is cached in session.
 */
using sybevik.Models.Wordutupia;
using BRADENO;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace sybevik.Controllers
{
    public class ExamArchiveController : Controller
    {
        wordutipiaEntities dbEntities = new wordutipiaEntities();
        DataSet ds = new DataSet();
        Test TestBll = new Test();
        public int i;
        public ActionResult examArchive()
        {
            // FillArchiveTests and GetTestResults both parse this session value, so it must be set
            // before either of them runs.
            Session["UserId"] = 1;
            FillArchiveTests();
            GetTestResults();
            return View();
        }

        protected void GetTestResults()
        {
            // The id returned by MaxCompletedTestId is fed straight into GetTestScoreById, so the
            // last result is the score of that test.
            ViewBag.lastResult = TestBll.GetTestScoreById(TestBll.MaxCompletedTestId(int.Parse(Session["UserId"].ToString()))).ToString();
            ViewBag.overallRating = TestBll.GetAverageTestScore(int.Parse(Session["UserId"].ToString())).ToString();
        }

        protected void FillArchiveTests()
        {
            int UserId = int.Parse(Session["UserId"].ToString());
            ds = TestBll.SelectArchiveTests(UserId);
            Session["ArchiveTests"] = ds.Tables["tblArchiveTests"];
            ViewBag.testList = (
                        from x in dbEntities.tblTests
                        where (x.TestId != null) && (x.IsArchived == "Yes") && (x.UserId == UserId)
                        select x).ToList();
        }
    }
}
