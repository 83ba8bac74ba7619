/*
 * Handles a form that adds a multiple-choice question with four answers, optionally under a new
 * category. The GET action sets the session user id that each Word call in AddNewWord parses back
 * to an int, so posting without it throws and lands in the catch. AddNewWord checks the category
 * and the question text for duplicates, inserts the category if one was given, inserts the
 * question, then inserts answers A to D and marks the one matching correctOption. Each outcome is
 * reported through ViewBag.Success on the same view.
 */
using System.Web;
using System.Web.Mvc;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using BRADENO.DAL;
using System;

namespace sybevik.Controllers.Choicer
{
    public class AddNewQuestionCController : Controller
    {

        DataSet ds = new DataSet();
        DataSet ds1 = new DataSet();
        Word WordBll = new Word();

        public int i;
        public ActionResult addNewQuestionC()
        {
            Session["UserId"] = 1;
            ViewBag.Success = "Ready";
            return View();
        }


        public ViewResult AddNewWord()
        {
            try
            {
                string spk = "Yes";

                // Each single quote in both fields is doubled, so it's becomes it''s. A missing
                // field makes Trim throw, and the catch turns that into the failure message.
                string Category = Request["folder"].Trim().Replace("'", "''");
                string Existing = Request["existing"].Trim().Replace("'", "''");

                string correctOption = "";
                bool isCorrect = false;



                // A non-empty folder means a new category. Nothing is written unless both the
                // category and the question are absent.
                if (Category != "")
                {
                    int maxCategoryId;
                    //Category do not exists. so add it and then insert.
                    string checkCategory = WordBll.IsCategoryExists(int.Parse(Session["UserId"].ToString()), Category);

                    if (checkCategory == "No")
                    {
                        string checkWord = WordBll.IsWordExists(int.Parse(Session["UserId"].ToString()), Existing);
                        if (checkWord == "No")
                        {
                            //insert into DB
                            i = WordBll.InsertCategory(int.Parse(Session["UserId"].ToString()), Category);
                            // This is called after InsertCategory, and its result is passed as the
                            // new question's category argument. The value InsertCategory put in i
                            // is overwritten by the next line.
                            maxCategoryId = WordBll.MaxCategoryId(int.Parse(Session["UserId"].ToString()));

                            i = WordBll.InsertWord(int.Parse(Session["UserId"].ToString()), Existing, "", "", "", "", maxCategoryId, 0, spk);

                            // Only an exact A, B, C or D marks an answer correct; any other value,
                            // including null, stores all four as incorrect.
                            correctOption = Request["correctOption"];  // options taken from the radio buttons A, B, C, D
                            isCorrect = false;

                            //Inserting correct options to DB
                            string ans1 = Request["ansA"].Replace("'", "\"");
                            if (correctOption == "A") { isCorrect = true; }
                            // i, the value InsertWord returned, is passed with every answer.
                            WordBll.InsertAnswer(ans1, isCorrect, i);

                            // The flag is reset before each answer so at most one of the four is
                            // stored as correct. Each answer text has its single quotes replaced
                            // by double quotes, so don't becomes don"t.
                            isCorrect = false;
                            ans1 = Request["ansB"].Replace("'", "\"");
                            if (correctOption == "B") { isCorrect = true; }
                            WordBll.InsertAnswer(ans1, isCorrect, i);

                            isCorrect = false;
                            ans1 = Request["ansC"].Replace("'", "\"");
                            if (correctOption == "C") { isCorrect = true; }
                            WordBll.InsertAnswer(ans1, isCorrect, i);

                            isCorrect = false;
                            ans1 = Request["ansD"].Replace("'", "\"");
                            if (correctOption == "D") { isCorrect = true; }
                            WordBll.InsertAnswer(ans1, isCorrect, i);
                            isCorrect = false;

                            ViewBag.Success = "Question Inserted Successfully";
                        }
                        else
                        {
                            ViewBag.Success = "Sorry! Question already exists";
                        }

                    }
                    else
                    {
                        //exists
                        ViewBag.Success = "Sorry! Category already exists";
                    }

                }
                else
                {
                    //No Category Selected

                    string checkWord = WordBll.IsWordExists(int.Parse(Session["UserId"].ToString()), Existing);

                    if (checkWord == "No")
                    {
                        // Without a folder, the question goes under category id 1 and no category
                        // is inserted.
                        i = WordBll.InsertWord(int.Parse(Session["UserId"].ToString()), Existing, "", "", "", "", 1, 0, spk);

                        correctOption = Request["correctOption"];  // options taken from the radio buttons A, B, C, D
                        isCorrect = false;

                        //Inserting correct options to DB
                        string ans1 = Request["ansA"].Replace("'", "\"");
                        if (correctOption == "A") { isCorrect = true; }
                        WordBll.InsertAnswer(ans1, isCorrect, i);

                        isCorrect = false;
                        ans1 = Request["ansB"].Replace("'", "\"");
                        if (correctOption == "B") { isCorrect = true; }
                        WordBll.InsertAnswer(ans1, isCorrect, i);

                        isCorrect = false;
                        ans1 = Request["ansC"].Replace("'", "\"");
                        if (correctOption == "C") { isCorrect = true; }
                        WordBll.InsertAnswer(ans1, isCorrect, i);

                        isCorrect = false;
                        ans1 = Request["ansD"].Replace("'", "\"");
                        if (correctOption == "D") { isCorrect = true; }
                        WordBll.InsertAnswer(ans1, isCorrect, i);
                        isCorrect = false;

                        ViewBag.Success = "Question Inserted Successfully";
                    }
                    else
                    {
                        ViewBag.Success = "Sorry! Question already exists";
                    }

                }


            }
            catch (Exception)
            {
                // Any exception above, such as a missing form field or session value, ends here;
                // rows inserted earlier in the same request are left in place.
                ViewBag.Success = "Sorry! Question could not be inserted";
            }

            // Every outcome re-renders the form view, with ViewBag.Success carrying the result.
            return View("addNewQuestionC");
        }
    }
}
