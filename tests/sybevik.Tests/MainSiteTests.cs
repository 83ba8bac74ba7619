/*
 * Drives the main site's pages over HTTP and checks each rendered page against rows read directly
 * from database wordutipia. Pages are fetched through the shared site fixture, and values are cut
 * out of the HTML by Hook (span contents by id) and Cells (table cells by class). Both decode
 * HTML, so page text compares with raw database text, and Rows turns every query result into
 * string arrays for the same reason. Tests that add words or notes build their names with Unique,
 * so repeated runs and other tests in the "site" collection do not collide. Drill walks one client
 * through a word or definition drill, and two facts run it.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace sybevik.Tests
{
    /// <summary>The main site's pages (user 1's words, notes and tests in database wordutipia).</summary>
    [Collection("site")]
    public class MainSiteTests
    {
        readonly SiteFixture site;
        public MainSiteTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Takes the text of the first span whose id matches, non-greedy and across line breaks,
        /// then decodes it. A missing span gives an empty string, because an unmatched group's
        /// Value is empty. The id goes into the pattern unescaped, so ids must hold no regex
        /// metacharacters.
        /// </summary>
        static string Hook(string body, string id) =>
            WebUtility.HtmlDecode(Regex.Match(body, "id=\"" + id + "\">(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);

        /// <summary>
        /// Collects every td of the given class in page order. The order only matters where a test
        /// compares the list unsorted, as the notes page's userTitle cells are.
        /// </summary>
        static List<string> Cells(string body, string cls) =>
            Regex.Matches(body, "class=\"" + cls + "\">(.*?)</td>", RegexOptions.Singleline).Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();

        /// <summary>
        /// Renders every value with Convert.ToString, so a null reads as an empty string and
        /// numbers compare as their text.
        /// </summary>
        List<string[]> Rows(string sql, params (string, object)[] ps) =>
            site.Query("wordutipia", sql, ps).Select(r => r.Select(Convert.ToString).ToArray()).ToList();

        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, e.g. "quill" becomes "quill" plus eight
        /// hex digits. The "N" format has no hyphens, so the name goes into a query string
        /// unescaped.
        /// </summary>
        static string Unique(string stem) => stem + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Case-insensitive containment, used to predict what the site's filters return.
        /// </summary>
        static bool Has(string text, string part) => text.Contains(part, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Column 1 of a Word, IsFav row; "Yes" in any case counts as a favourite.
        /// </summary>
        static bool Fav(string[] word) => string.Equals(word[1], "Yes", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Ordinal sort, so two collections compare as multisets regardless of the order the page
        /// or query gives.
        /// </summary>
        static List<string> Sorted(IEnumerable<string> items) => items.OrderBy(s => s, StringComparer.Ordinal).ToList();

        [Fact]
        public async Task WordDrillShowsTheFirstOfUser1sShuffledWords()
        {
            // Span "x" holds the word the drill is currently showing.
            var x = Hook(await site.Get(site.NewSession(), "MainPanel/mainPanel"), "x");
            var shuffled = Rows("SELECT Word FROM tblRandomWords WHERE UserId = 1").Select(r => r[0]).ToList();
            // The page must show the shuffle table's first row, and that table must hold exactly
            // user 1's words, duplicates included, in some order.
            Assert.Equal(shuffled[0], x);
            Assert.Equal(Sorted(Rows("SELECT Word FROM tblWords WHERE UserId = 1").Select(r => r[0])), Sorted(shuffled));
        }

        [Fact]
        public async Task AddWordStoresIt()
        {
            var c = site.NewSession();
            // Seeing the shareOnline field proves the add form rendered before anything is
            // submitted.
            Assert.Contains("name=\"shareOnline\"", await site.Get(c, "AddNewWord/addNewWord"));
            var w = Unique("quill");
            // shareOnline=on is the checkbox's submitted value. The stored row must then read
            // IsShared "Yes", and a new word starts with IsFav "No".
            var body = await site.Get(c, "AddNewWord/addWord?word=" + w + "&phrase=a+quill+pen&hint=feather&def=a+pen+made+from+a+feather&shareOnline=on");
            Assert.Equal("Word added: " + w, Hook(body, "val"));
            // Single also proves the add stored exactly one row for the word.
            Assert.Equal(new[] { "a quill pen", "feather", "a pen made from a feather", "Yes", "No" },
                Rows("SELECT Phrase, Hint, Definition, IsShared, IsFav FROM tblWords WHERE UserId = 1 AND Word = @w", ("@w", w)).Single());
        }

        [Fact]
        public async Task AllWordsListsEveryWordAndShowsTheFirst()
        {
            var body = await site.Get(site.NewSession(), "ShowAllWords/showAllWords");
            // There is no user filter, and the rows are ordered by WordId: the list holds every
            // user's words, and the detail spans show the lowest WordId.
            var words = Rows("SELECT Word, Pronunciation, Phrase, Hint, Definition FROM tblWords ORDER BY WordId");
            Assert.Equal(Sorted(words.Select(r => r[0])), Sorted(Cells(body, "word")));
            // Each detail span id lines up with a queried column, in the order Word,
            // Pronunciation, Phrase, Hint, Definition.
            Assert.Equal(words[0], new[] { "word", "pro", "phrase", "hint", "def" }.Select(id => Hook(body, id)).ToArray());
        }

        [Fact]
        public async Task FavouritesListsTheFavouriteWords()
        {
            var body = await site.Get(site.NewSession(), "Favourites/favourites");
            var favs = Rows("SELECT Word FROM tblWords WHERE IsFav = 'Yes'").Select(r => r[0]).ToList();
            // Without this guard, an empty favourite list and an empty page would still pass.
            Assert.NotEmpty(favs);
            Assert.Equal(Sorted(favs), Sorted(Cells(body, "word")));
        }

        [Fact]
        public async Task WordFiltersNarrowTheListsCaseInsensitively()
        {
            var c = site.NewSession();
            var words = Rows("SELECT Word, IsFav FROM tblWords");
            // a filter that some but not all words match, and some but not all favourites, given in upper case
            var filter = words.SelectMany(r => Enumerable.Range(0, r[0].Length - 1).Select(i => r[0].Substring(i, 2))).First(f =>
                words.Any(r => !Has(r[0], f)) && words.Any(r => Has(r[0], f) && !Fav(r)) &&
                words.Any(r => Has(r[0], f) && Fav(r))).ToUpperInvariant();
            // The filter is the first two-letter piece that passes all three checks. With words
            // quill (favourite), quiet and lantern, "qu" passes at once: lantern lacks it, quiet
            // has it and is no favourite, quill has it and is one. The request therefore sends
            // "QU", and First throws if no piece qualifies.
            var all = await site.Get(c, "ShowAllWords/FilterWords?Filter=" + filter);
            Assert.Equal(Sorted(words.Where(r => Has(r[0], filter)).Select(r => r[0])), Sorted(Cells(all, "word")));
            var favs = await site.Get(c, "Favourites/FilterWords?Filter=" + filter);
            var expected = words.Where(r => Has(r[0], filter) && Fav(r)).Select(r => r[0]).ToList();
            Assert.Equal(Sorted(expected), Sorted(Cells(favs, "word")));
            // The detail span after filtering favourites must show one of the matching favourites.
            Assert.Contains(Hook(favs, "word"), expected);
        }

        [Fact]
        public async Task NotesListsUser1sNotesAndTitleSearchNarrowsThem()
        {
            var c = site.NewSession();
            var body = await site.Get(c, "Notes/notes");
            var titles = Rows("SELECT Title FROM tblNotes WHERE UserId = 1 ORDER BY NoteId").Select(r => r[0]).ToList();
            Assert.True(titles.Count > 1);
            // userTitle cells must follow user 1's NoteId order exactly, while the title cells
            // only need to hold the same titles.
            Assert.Equal(titles, Cells(body, "userTitle"));
            Assert.Equal(Sorted(titles), Sorted(Cells(body, "title")));
            var all = Rows("SELECT Title FROM tblNotes").Select(r => r[0]).ToList();
            // Takes the longest word of the first title, upper-cased. For "Irregular verbs" this
            // gives "IRREGULAR". OrderByDescending is stable, so ties keep the earlier word.
            var filter = titles[0].Split(' ').OrderByDescending(s => s.Length).First().ToUpperInvariant();
            var found = await site.Get(c, "Notes/search?focusedinput=" + Uri.EscapeDataString(filter));
            // Expected titles come from every user's notes, so the search is checked across all
            // notes. InRange demands the filter matches at least one note and narrows the list.
            var expected = all.Where(t => Has(t, filter)).ToList();
            Assert.InRange(expected.Count, 1, all.Count - 1);
            Assert.Equal(Sorted(expected), Sorted(Cells(found, "title")));
            // The search box's initial span echoes the text exactly as sent.
            Assert.Equal(filter, Hook(found, "initial"));
        }

        [Fact]
        public async Task CreatedNoteIsStoredAndListedOnTheNotesPage()
        {
            var c = site.NewSession();
            Assert.Contains("name=\"title\"", await site.Get(c, "CreateANote/createANote"));
            // The title holds a space, so it is escaped before going into the query string.
            var title = Unique("Irregular verbs ");
            await site.Get(c, "CreateANote/AddNewNote?title=" + Uri.EscapeDataString(title) + "&text=go+went+gone");
            // No category is sent, so the stored Category reads as an empty string.
            Assert.Equal(new[] { "", "go went gone" }, Rows("SELECT Category, NoteContent FROM tblNotes WHERE UserId = 1 AND Title = @t", ("@t", title)).Single());
            var notes = await site.Get(c, "Notes/notes");
            Assert.Contains(title, Cells(notes, "title"));
            Assert.Contains(title, Cells(notes, "userTitle"));
        }

        [Fact]
        public async Task ExamArchiveShowsArchivedTestsLastCompletedScoreAndAverage()
        {
            var body = await site.Get(site.NewSession(), "ExamArchive/examArchive");
            var tests = site.Query("wordutipia", "SELECT TestId, Status, Score FROM tblTests WHERE UserId = 1");
            // The last completed test is the one with the highest TestId; Last throws if there is
            // none.
            var last = tests.Where(r => (string)r[1] == "Complete").OrderBy(r => (int)r[0]).Last();
            // Only int scores count, so null scores are skipped. For scores 80, 90 and 75 the sum
            // is 245, and integer division by 3 gives 81, the truncated average the page must
            // show. At least two distinct scores keep the average from matching a single score by
            // chance.
            var scores = tests.Where(r => r[2] is int).Select(r => (int)r[2]).ToList();
            Assert.True(scores.Distinct().Count() > 1);
            Assert.Equal(Convert.ToString(last[2]), Hook(body, "lastResult"));
            Assert.Equal((scores.Sum() / scores.Count).ToString(), Hook(body, "overallRating"));
            // The archived list is compared as a set of test ids.
            Assert.Equal(Sorted(Rows("SELECT TestId FROM tblTests WHERE UserId = 1 AND IsArchived = 'Yes'").Select(r => r[0])), Sorted(Cells(body, "testId")));
        }

        [Fact]
        public async Task ExamArchiveShowsALastCompletedTestWithNoScoreAs0()
        {
            // Inserts a completed test with no Score, which takes the highest TestId and becomes
            // the last completed test. SCOPE_IDENTITY returns its id as int, and the finally block
            // deletes it even when the assertion fails, so other tests' figures stay as they were.
            var id = site.Query("wordutipia", "INSERT INTO tblTests (UserId, TestType, Status, IsArchived) VALUES (1, 'Word', 'Complete', 'No'); SELECT CAST(SCOPE_IDENTITY() AS int)")[0][0];
            try { Assert.Equal("0", Hook(await site.Get(site.NewSession(), "ExamArchive/examArchive"), "lastResult")); }
            finally { site.Query("wordutipia", "DELETE FROM tblTests WHERE TestId = @id", ("@id", id)); }
        }

        [Fact]
        public async Task DefinitionDrillShowsTheFirstOfUser1sShuffledDefinitions()
        {
            // In the definition drill, span "z" holds the entry being shown.
            var z = Hook(await site.Get(site.NewSession(), "ReverseTest/reverseTest"), "z");
            var shuffled = Rows("SELECT Definition FROM tblRandomDefinitions WHERE UserId = 1").Select(r => r[0]).ToList();
            Assert.Equal(shuffled[0], z);
            Assert.Equal(Sorted(Rows("SELECT Definition FROM tblWords WHERE UserId = 1").Select(r => r[0])), Sorted(shuffled));
        }

        [Fact]
        public async Task StaticPagesShowTheirHeadings()
        {
            var c = site.NewSession();
            Assert.Contains("<h1>Review</h1>", await site.Get(c, "Review/review"));
            Assert.Contains("<h1>Share</h1>", await site.Get(c, "Share/share"));
            Assert.Contains("<h1>Share with individuals</h1>", await site.Get(c, "ShareWithIndividuals/shareWithIndividuals"));
        }

        [Fact]
        public async Task AddingAnExistingWordAnswersItExistsAndUnsharedIsStoredNo()
        {
            var c = site.NewSession();
            await site.Get(c, "AddNewWord/addNewWord");
            var w = Unique("lantern");
            // The repeat sends the word upper-cased, so the "already exists" reply shows the check
            // ignores case. Omitting shareOnline stores IsShared "No", and Single proves the
            // repeat added no row.
            Assert.Equal("Word added: " + w, Hook(await site.Get(c, "AddNewWord/addWord?word=" + w + "&phrase=p&hint=h&def=d"), "val"));
            Assert.Equal("Word already exists", Hook(await site.Get(c, "AddNewWord/addWord?word=" + w.ToUpperInvariant() + "&phrase=p&hint=h&def=d"), "val"));
            Assert.Equal(new[] { "No" }, Rows("SELECT IsShared FROM tblWords WHERE UserId = 1 AND Word = @w", ("@w", w)).Single());
        }

        /// <summary>Walks a drill: previous at the first wraps to the last; hint, define and lookup
        /// use the shown word; a word added meanwhile appears when next past the last reshuffles.</summary>
        async Task Drill(string controller, string shown, string table, string column)
        {
            var c = site.NewSession();
            // There is no ORDER BY: the walk relies on the rows coming back in the order the
            // controller steps through them.
            var sql = "SELECT WordId, " + column + " FROM " + table + " WHERE UserId = 1";
            // The opening action is the controller name with its first letter lowered, e.g.
            // "MainPanel" gives "MainPanel/mainPanel". The shuffle is read only after this
            // request, so it matches the drill the page just started.
            await site.Get(c, controller + "/" + char.ToLower(controller[0]) + controller.Substring(1));
            var shuffled = Rows(sql);
            // shuffled[^1] is the last entry. Its WordId fetches the Word, Hint and Definition
            // that the hint, define and lookup steps must match.
            var last = Rows("SELECT Word, Hint, Definition FROM tblWords WHERE WordId = @id", ("@id", int.Parse(shuffled[^1][0]))).Single();
            var body = await site.Get(c, controller + "/btnPrevious_Click");
            Assert.Equal(shuffled[^1][1], Hook(body, shown));
            body = await site.Get(c, controller + "/btnHint_Click");
            // Hint fills span y with the last entry's Hint and leaves the shown entry unchanged.
            Assert.Equal(last[1], Hook(body, "y"));
            Assert.Equal(shuffled[^1][1], Hook(body, shown));
            body = await site.Get(c, controller + "/btnDefine_Click");
            // Define fills x, y and z with Word, Hint and Definition, in both drills.
            Assert.Equal(last, new[] { "x", "y", "z" }.Select(id => Hook(body, id)).ToArray());
            // The response is read directly so the redirect status and its Location can be
            // checked.
            var lookup = await c.GetAsync(controller + "/btnAdd_Click");
            Assert.Equal(HttpStatusCode.Redirect, lookup.StatusCode);
            Assert.EndsWith("/browse/" + last[0], lookup.Headers.Location.OriginalString);
            var w = Unique("ember");
            // The definition contains the unique word, so the new entry is distinguishable in the
            // definition drill too.
            await site.Get(c, "AddNewWord/addWord?word=" + w + "&phrase=p&hint=h&def=" + w + "+definition");
            // Previous left the drill on the last entry, so next goes past it. That must reshuffle
            // and take in the new word: the table gains one row, and the page shows its new first
            // row.
            var next = Hook(await site.Get(c, controller + "/btn_nextClick"), shown);
            var fresh = Rows(sql);
            Assert.Equal(shuffled.Count + 1, fresh.Count);
            Assert.Equal(fresh[0][1], next);
            // Previous from the new first entry wraps to the reshuffled last.
            Assert.Equal(fresh[^1][1], Hook(await site.Get(c, controller + "/btnPrevious_Click"), shown));
        }

        [Fact]
        public Task WordDrillWrapsHintsDefinesLooksUpAndReshuffles() => Drill("MainPanel", "x", "tblRandomWords", "Word");

        [Fact]
        public Task DefinitionDrillWrapsHintsDefinesLooksUpAndReshuffles() => Drill("ReverseTest", "z", "tblRandomDefinitions", "Definition");
    }
}
