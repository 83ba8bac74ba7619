/*
 * Checks the question area of database wordutipia: category listing and search, adding a question
 * with four answers under an optional category, editing it, and the favourite-question list. Add
 * opens the add page and requires "Ready" before submitting Form's query string, then returns the
 * decoded success span. Every outcome, whether inserted, refused or failed, is read from that
 * span. Items turns list entries into id and text pairs, so page lists compare with rows fetched
 * through Words and Answers. Unique names keep each test's questions and categories apart from
 * seeded data and from other runs.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace sybevik.Tests
{
    /// <summary>The question area: categories, adding and editing questions, favourite questions.</summary>
    [Collection("site")]
    public class QuestionAreaTests
    {
        readonly SiteFixture site;
        public QuestionAreaTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Prefix plus the first 10 hex digits of a new GUID; the "N" format has no hyphens.
        /// </summary>
        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        /// <summary>
        /// Decoded text of the success span, or an empty string when the page has none.
        /// </summary>
        static string Success(string body) => WebUtility.HtmlDecode(Regex.Match(body, "<span id=\"success\">(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);

        /// <summary>
        /// Matches each li of the class with a numeric data-id and takes its text up to the first
        /// '&lt;', dropping whitespace before an inner link or the closing tag. For example, li
        /// class="category" data-id="7" holding "Verbs " then a link gives (7, "Verbs"). An item
        /// whose text contains '&lt;' is not matched.
        /// </summary>
        static List<(int id, string text)> Items(string body, string cls) =>
            Regex.Matches(body, "<li class=\"" + cls + "\" data-id=\"(\\d+)\">([^<]*?)\\s*(<a |</li>)")
                .Select(m => (int.Parse(m.Groups[1].Value), WebUtility.HtmlDecode(m.Groups[2].Value))).ToList();

        /// <summary>
        /// Builds folder, existing (the question text) and correctOption, then one field per answer
        /// named by its index in "ABCD". Answers {"w", "x"} add &amp;ansA=w&amp;ansB=x; a fifth
        /// answer would index past "ABCD" and throw.
        /// </summary>
        static string Form(string folder, string question, string correct, string[] answers) =>
            "folder=" + Uri.EscapeDataString(folder) + "&existing=" + Uri.EscapeDataString(question) + "&correctOption=" + correct
            + string.Concat(answers.Select((a, i) => "&ans" + "ABCD"[i] + "=" + Uri.EscapeDataString(a)));

        /// <summary>Opens the add page (it sets the session's user) and submits its form.</summary>
        async Task<string> Add(HttpClient c, string folder, string question, string correct, string[] answers)
        {
            // "Ready" confirms the add page opened before the form is sent.
            Assert.Equal("Ready", Success(await site.Get(c, "/AddNewQuestionC/addNewQuestionC")));
            return Success(await site.Get(c, "/AddNewQuestionC/AddNewWord?" + Form(folder, question, correct, answers)));
        }

        /// <summary>
        /// Answers come back sorted by text, not in insertion order. The tests use Unique("a")
        /// through Unique("d") or w to z, so the given order is also the sorted order.
        /// </summary>
        List<object[]> Answers(int wordId) =>
            site.Query("wordutipia", "SELECT answer_Text, answer_Correct FROM tbl_AnswerC WHERE WordId = @w ORDER BY answer_Text", ("@w", wordId));

        /// <summary>
        /// Looks the question up by text alone, across all categories.
        /// </summary>
        List<object[]> Words(string question) =>
            site.Query("wordutipia", "SELECT WordId, CategoryId FROM tblWordsC WHERE Word = @q", ("@q", question));

        [Fact]
        public async Task CategoriesPageListsEveryCategoryAndSearchNarrowsIt()
        {
            var c = site.NewSession();
            var stored = site.Query("wordutipia", "SELECT CategoryId, Category FROM tblCategoryC")
                .Select(r => (id: Convert.ToInt32(r[0]), text: (string)r[1])).ToList();
            Assert.True(stored.Count > 1);
            // Page items and stored categories are compared as whole sets, both ordered by id.
            Assert.Equal(stored.OrderBy(x => x.id), Items(await site.Get(c, "/AllCategoriesC/allCategoriesC"), "category").OrderBy(x => x.id));

            // The search term is the last category's full name. It must miss at least one stored
            // category, so the page has to narrow the list.
            var word = stored.Last().text;
            var expected = stored.Where(x => x.text.Contains(word, StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.id).ToList();
            Assert.True(expected.Count < stored.Count);
            Assert.Equal(expected, Items(await site.Get(c, "/AllCategoriesC/search?SearchWord=" + Uri.EscapeDataString(word)), "category").OrderBy(x => x.id));
        }

        [Fact]
        public async Task AddQuestionWithoutCategoryFilesItUnderCategoryOne()
        {
            var question = Unique("q");
            var answers = new[] { Unique("a"), Unique("b"), Unique("c"), Unique("d") };
            // An empty folder means no category is given.
            Assert.Equal("Question Inserted Successfully", await Add(site.NewSession(), "", question, "A", answers));

            var word = Assert.Single(Words(question));
            // A question filed without a category gets CategoryId 1.
            Assert.Equal(1, Convert.ToInt32(word[1]));
            // Pairs each answer with whether it sits at index 0, which matches correct option "A".
            Assert.Equal(answers.Select((a, i) => (a, i == 0)), Answers(Convert.ToInt32(word[0])).Select(r => ((string)r[0], Convert.ToBoolean(r[1]))));
        }

        [Fact]
        public async Task AddQuestionWithNewCategoryStoresBothAndRefusesRepeats()
        {
            var c = site.NewSession();
            var (category, question) = (Unique("cat"), Unique("q"));
            var answers = new[] { Unique("a"), Unique("b"), Unique("c"), Unique("d") };
            // Correct option "C" marks the answer at index 2.
            Assert.Equal("Question Inserted Successfully", await Add(c, category, question, "C", answers));

            // Single proves the new category was stored exactly once.
            var categoryId = Convert.ToInt32(Assert.Single(site.Query("wordutipia", "SELECT CategoryId FROM tblCategoryC WHERE Category = @c", ("@c", category)))[0]);
            var word = Assert.Single(Words(question));
            Assert.Equal(categoryId, Convert.ToInt32(word[1]));
            var stored = Answers(Convert.ToInt32(word[0]));
            Assert.Equal(answers, stored.Select(r => (string)r[0]));
            // Exactly one stored answer is marked correct, and it is the third.
            Assert.Equal(answers[2], (string)Assert.Single(stored, r => Convert.ToBoolean(r[1]))[0]);

            // The same category again is refused before the question is looked at.
            var other = Unique("q");
            Assert.Equal("Sorry! Category already exists", await Add(c, category, other, "A", answers));
            // The refused add stored no question.
            Assert.Empty(Words(other));
            // The same question again, without a category or with a new one, is refused too, and
            // the new category is not stored.
            Assert.Equal("Sorry! Question already exists", await Add(c, "", question, "A", answers));
            var unused = Unique("cat");
            // A repeated question is refused even when it comes with a category that has never
            // been stored.
            Assert.Equal("Sorry! Question already exists", await Add(c, unused, question, "A", answers));
            Assert.Single(Words(question));
            // The unused category is absent, so the question check runs before any category is
            // inserted.
            Assert.Empty(site.Query("wordutipia", "SELECT CategoryId FROM tblCategoryC WHERE Category = @c", ("@c", unused)));
        }

        [Fact]
        public async Task EditQuestionChangesItsTextAndLeavesExactlyItsFourNewAnswers()
        {
            var c = site.NewSession();
            var question = Unique("q");
            Assert.Equal("Question Inserted Successfully", await Add(c, "", question, "A", new[] { "w", "x", "y", "z" }));
            var wordId = Convert.ToInt32(Assert.Single(Words(question))[0]);
            // Counts WordId 1's answers before the edit; the final check proves the edit touched
            // only its own question's answers.
            var firstAnswers = Answers(1).Count;

            var page = await site.Get(c, "/EditC/EditC?WordId=" + wordId);
            Assert.Equal("Ready", Success(page));
            // The hidden WordId field carries the question's id into the edit form.
            Assert.Contains("<input type=\"hidden\" name=\"WordId\" value=\"" + wordId + "\" />", page);

            var edited = Unique("e");
            var answers = new[] { Unique("a"), Unique("b"), Unique("c"), Unique("d") };
            // The edit submits the same form fields, prefixed by WordId; correct option "D" marks
            // index 3.
            Assert.Equal("Question Updated Successfully", Success(await site.Get(c, "/EditC/AddNewWord?WordId=" + wordId + "&" + Form("", edited, "D", answers))));

            // The old text is gone and the same WordId now holds the edited text, so the edit
            // updates in place.
            Assert.Empty(Words(question));
            Assert.Equal(wordId, Convert.ToInt32(Assert.Single(Words(edited))[0]));
            // Exactly the four new answers remain, with only the fourth marked correct.
            Assert.Equal(answers.Select((a, i) => (a, i == 3)), Answers(wordId).Select(r => ((string)r[0], Convert.ToBoolean(r[1]))));
            Assert.Equal(firstAnswers, Answers(1).Count);
        }

        [Fact]
        public async Task EditKeepingTheTextUnderANewCategoryAnswersItExistsAndStoresNoCategory()
        {
            var c = site.NewSession();
            var question = Unique("q");
            Assert.Equal("Question Inserted Successfully", await Add(c, "", question, "A", new[] { "w", "x", "y", "z" }));
            var wordId = Convert.ToInt32(Assert.Single(Words(question))[0]);
            var category = Unique("cat");
            // Resubmitting the question's own text, this time with a new category, is answered as
            // an existing question.
            Assert.Equal("Sorry! Question already exists", Success(await site.Get(c, "/EditC/AddNewWord?WordId=" + wordId + "&" + Form(category, question, "B", new[] { "a", "b", "c", "d" }))));
            Assert.Empty(site.Query("wordutipia", "SELECT CategoryId FROM tblCategoryC WHERE Category = @c", ("@c", category)));
            // The category stays unstored and the original answers stay unchanged.
            Assert.Equal(new[] { "w", "x", "y", "z" }, Answers(wordId).Select(r => (string)r[0]));
        }

        [Fact]
        public async Task EditWithoutAWordIdAnswersItCouldNotBeUpdated()
        {
            var c = site.NewSession();
            // Opening the edit page without a WordId leaves nothing to update.
            await site.Get(c, "/EditC/EditC");
            var body = await site.Get(c, "/EditC/AddNewWord?" + Form("", Unique("q"), "A", new[] { "a", "b", "c", "d" }));
            Assert.Equal("Sorry! Question could not be updated", Success(body));
            // The failure must come back as the message, with no exception text on the page.
            Assert.DoesNotContain("Exception", body);
        }

        [Fact]
        public async Task FavouriteListShowsQuestionsStoredWithYesAndSearchNarrowsIt()
        {
            var c = site.NewSession();
            // Keeps rows whose IsFav is "yes" in any case; a null IsFav fails the "as string"
            // check and is dropped.
            var favs = site.Query("wordutipia", "SELECT WordId, Word, IsFav FROM tblWordsC")
                .Where(r => string.Equals(r[2] as string, "yes", StringComparison.OrdinalIgnoreCase))
                .Select(r => (id: Convert.ToInt32(r[0]), text: (string)r[1], fav: (string)r[2])).ToList();
            // At least one favourite must be stored exactly as "Yes".
            Assert.Contains(favs, f => f.fav == "Yes");

            var body = await site.Get(c, "/FavListC/favListC");
            Assert.Equal(favs.Select(f => (f.id, f.text)).OrderBy(x => x.id), Items(body, "question").OrderBy(x => x.id));
            // Every favourite links to its own edit page.
            foreach (var f in favs) Assert.Contains("href=\"/EditC/EditC?WordId=" + f.id + "\"", body);

            // Searches by the last favourite's full text; it must miss at least one favourite, so
            // the search has to narrow.
            var word = favs.Last().text;
            var expected = favs.Where(f => f.text.Contains(word, StringComparison.OrdinalIgnoreCase)).Select(f => (f.id, f.text)).OrderBy(x => x.id).ToList();
            Assert.True(expected.Count < favs.Count);
            Assert.Equal(expected, Items(await site.Get(c, "/FavListC/search?SearchWord=" + Uri.EscapeDataString(word)), "question").OrderBy(x => x.id));
        }

        [Fact]
        public async Task ExamArchiveCPageShowsItsHeading()
        {
            Assert.Contains("<h1>Question exam archive</h1>", await site.Get(site.NewSession(), "/ExamArchiveC/examArchiveC"));
        }
    }
}
