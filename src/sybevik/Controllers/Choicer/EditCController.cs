/*
 * Handles the form that edits an existing multiple-choice question. EditC stores a fixed user id
 * of 1 in the session and shows a "Ready" status. AddNewWord reads the posted fields and may first
 * create a new category. It then rewrites the question row given by the WordId query value,
 * deletes that question's answers and inserts four new ones, A to D. Only the answer named by
 * correctOption is marked correct. Each outcome, including failure, is reported through
 * ViewBag.Success on the EditC view.
 */
using sybevik.Models.Choicer;
using BRADENO.DAL;
using System;
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.OleDb;

namespace sybevik.Controllers.Choicer
{
    public class EditCController : Controller
    {
        DataSet ds = new DataSet();
        DataSet ds1 = new DataSet();
        /// <summary>
        /// Every data operation in this controller goes through this object, which is created with
        /// each controller instance.
        /// </summary>
        Word WordBll = new Word();
        public int i;
        //
        // GET: /EditC/
        public ActionResult EditC()
        {
            // AddNewWord's category branch parses this session value back, so that branch relies
            // on this action having run earlier in the same session.
            Session["UserId"] = 1;
            ViewBag.Success = "Ready";
            return View();
        }

        public ViewResult AddNewWord()
        {

            try
            {
                

                String shared = "Yes";
                // If the folder or existing field is missing, Trim throws, and the catch turns
                // that into the failure message.
                String cat = Request["folder"].Trim().Replace("'", "''");
                String question = Request["existing"].Trim().Replace("'", "''");

                var correctoption = "";
                bool iscorrect = false;
                var answertext = "";

                // A non-empty folder asks for a new category; an empty one keeps the question in
                // category id 1.
                if (cat != "")
                {

                    var catid = 0;
                    // Only the exact string "No" counts as absent; any other reply is treated as
                    // an existing category.
                    String Catcheck = WordBll.IsCategoryExists(int.Parse(Session["UserId"].ToString()), cat);
                    if (Catcheck == "No")
                    {
                        // The duplicate-question check is done only on this new-category path.
                        String check = WordBll.IsWordExists(int.Parse(Session["UserId"].ToString()), question);
                        if (check == "No")
                        {
                            var flag1 = WordBll.InsertCategory(int.Parse(Session["UserId"].ToString()), cat);
                            // The category just inserted is taken to be the user's highest
                            // category id.
                            catid = WordBll.MaxCategoryId(int.Parse(Session["UserId"].ToString()));

                            // UpdateWord's return value is discarded; flag is then set to the
                            // WordId, which links the new answers to the question.
                            var flag = WordBll.UpdateWord(int.Parse(Request.QueryString["WordId"].ToString()), question, "", "", "", "", catid, 0, shared);
                            flag = int.Parse(Request.QueryString["WordId"].ToString());

                            // Answers are replaced as a whole. If a later insert fails, the
                            // answers already inserted remain, and the catch still reports
                            // failure.
                            WordBll.DeleteAnswerByWordId(int.Parse(Request.QueryString["WordId"].ToString()));

                            correctoption = Request["correctOption"];
                            iscorrect = false;
                            // Single quotes in answer text become double-quote characters, so
                            // "don't" is stored as don"t.
                            answertext = Request["ansA"].Replace("'", "\"");

                            // The match is exact and case-sensitive, so "a" or a missing
                            // correctOption marks no answer correct.
                            if (correctoption == "A")
                            {
                                iscorrect = true;
                            }

                            WordBll.InsertAnswer(answertext, iscorrect, flag);

                            iscorrect = false;
                            answertext = Request["ansB"].Replace("'", "\"");
                            if (correctoption == "B")
                            {
                                iscorrect = true;
                            }
                            WordBll.InsertAnswer(answertext, iscorrect, flag);

                            iscorrect = false;
                            answertext = Request["ansC"].Replace("'", "\"");
                            if (correctoption == "C")
                            {
                                iscorrect = true;
                            }
                            WordBll.InsertAnswer(answertext, iscorrect, flag);

                            iscorrect = false;
                            answertext = Request["ansD"].Replace("'", "\"");
                            if (correctoption == "D")
                            {
                                iscorrect = true;
                            }
                            WordBll.InsertAnswer(answertext, iscorrect, flag);

                            iscorrect = false;

                            ViewBag.Success = "Question Updated Successfully";
                        }
                        else
                        {
                            ViewBag.Success = "Sorry! Question already exists";
                        }
                    }
                    else
                    {
                        ViewBag.Success = "Sorry! Category already exists";
                    }
                }
                else
                {
                    // This path passes category 1 and does not check for a duplicate question.
                    var flag = WordBll.UpdateWord(int.Parse(Request.QueryString["WordId"].ToString()), question, "", "", "", "", 1, 0, shared);
                    flag = int.Parse(Request.QueryString["WordId"].ToString());

                    WordBll.DeleteAnswerByWordId(int.Parse(Request.QueryString["WordId"].ToString()));

                    correctoption = Request["correctOption"];
                    iscorrect = false;
                    answertext = Request["ansA"].Replace("'", "\"");

                    if (correctoption == "A")
                    {
                        iscorrect = true;
                    }

                    WordBll.InsertAnswer(answertext, iscorrect, flag);

                    iscorrect = false;
                    answertext = Request["ansB"].Replace("'", "\"");
                    if (correctoption == "B")
                    {
                        iscorrect = true;
                    }
                    WordBll.InsertAnswer(answertext, iscorrect, flag);

                    iscorrect = false;
                    answertext = Request["ansC"].Replace("'", "\"");
                    if (correctoption == "C")
                    {
                        iscorrect = true;
                    }
                    WordBll.InsertAnswer(answertext, iscorrect, flag);

                    iscorrect = false;
                    answertext = Request["ansD"].Replace("'", "\"");
                    if (correctoption == "D")
                    {
                        iscorrect = true;
                    }
                    WordBll.InsertAnswer(answertext, iscorrect, flag);

                    iscorrect = false;

                    ViewBag.Success = "Question Updated Successfully";
                }
            }
            catch (Exception)
            {
                ViewBag.Success = "Sorry! Question could not be updated";
            }

            // The EditC view is rendered here, not a view named after this action.
            return View("EditC");
        }
    }
}
