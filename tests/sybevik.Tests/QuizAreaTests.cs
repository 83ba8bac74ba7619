/*
 * Exercises the quiz area backed by database Quester for user 1: the word and definition drills,
 * the tests page and the notes page. The Drills theory data runs each drill test once per drill,
 * supplying the opening page, the shuffle table and column, and the span that shows the entry. A
 * drill test opens its page on one client and then calls button actions on it, comparing the spans
 * that Show cuts from each reply with rows read by Drill and Values. Tests that insert rows for
 * user 2 check that the pages keep to user 1's data.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace sybevik.Tests
{
    /// <summary>Quiz area (database Quester, user 1): word drill, definition drill, tests and notes.</summary>
    [Collection("site")]
    public class QuizAreaTests
    {
        readonly SiteFixture site;
        public QuizAreaTests(SiteFixture s) { site = s; }

        /// <summary>The two drills: opening page, drill table and column, and the span that shows the entry.</summary>
        public static TheoryData<string, string, string, string> Drills = new()
        {
            { "MainPanelQ/mainPanelQ", "tblRandomWordsQ", "Word", "x" },
            { "ReverseTestQ/reverseTestQ", "tblRandomDefinitionsQ", "Definition", "z" },
        };

        /// <summary>
        /// Decoded text of the first span with the given id, or an empty string when there is none.
        /// </summary>
        static string Span(string body, string id) =>
            WebUtility.HtmlDecode(Regex.Match(body, "<span id=\"" + id + "\">(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);

        /// <summary>
        /// First isolates the ul with the given id, then collects each li inside it, decoded. A
        /// missing list yields no items, because its group is empty.
        /// </summary>
        static List<string> Items(string body, string list) =>
            Regex.Matches(Regex.Match(body, "<ul id=\"" + list + "\">(.*?)</ul>", RegexOptions.Singleline).Groups[1].Value, "<li>(.*?)</li>", RegexOptions.Singleline)
                .Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();

        /// <summary>
        /// Reads several spans from one reply in the order of ids, so an array holds values shown
        /// together, such as a word and its hint.
        /// </summary>
        async Task<string[]> Show(HttpClient c, string path, params string[] ids)
        {
            var body = await site.Get(c, path);
            return ids.Select(id => Span(body, id)).ToArray();
        }

        /// <summary>The drill's rows in the order the controller reads them (its own query).</summary>
        List<object[]> Drill(string table, string column) =>
            site.Query("Quester", "SELECT WordId, " + column + " FROM dbo." + table + " WHERE (UserId = 1)");

        /// <summary>Word, Hint, Phrase, Definition, AdditionalInfo of one word.</summary>
        string[] Values(object wordId) =>
            site.Query("Quester", "SELECT Word, Hint, Phrase, Definition, AdditionalInfo FROM tblwordsQ WHERE WordId=@id", ("@id", wordId))[0].Select(Convert.ToString).ToArray();

        [Theory, MemberData(nameof(Drills))]
        public async Task DrillOpensOnTheFirstDrillEntry(string page, string table, string column, string span)
        {
            var body = await site.Get(site.NewSession(), page);
            // The opening page shows the drill table's first entry.
            Assert.Equal(Drill(table, column)[0][1].ToString(), Span(body, span));
        }

        [Fact]
        public async Task TestsPageListsUser1sArchivedTests()
        {
            // An archived test for user 2 is added, so the list must leave it out.
            site.Query("Quester", "INSERT INTO tblTestsQ (UserId, TestType, Status, IsArchived, Score) VALUES (2, 'Word', 'Complete', 'Yes', 90)");
            var items = Items(await site.Get(site.NewSession(), "TestMainQ/testMainQ"), "list");
            var ids = site.Query("Quester", "SELECT TestId FROM tblTestsQ WHERE UserId=1 AND IsArchived='Yes'").Select(r => r[0].ToString()).ToList();
            Assert.NotEmpty(ids);
            // Each list item starts with its test id followed by a space.
            Assert.Equal(ids.Order(), items.Select(i => i.Split(' ')[0]).Order());
        }

        [Fact]
        public async Task NotesPageListsUser1sNotes()
        {
            // Apostrophes are doubled to fit inside the SQL string literals.
            site.Query("Quester", "INSERT INTO tblNotesQ (UserId, Category, Title, NoteContent) VALUES (2, '', 'Another user''s note', 'not user 1''s')");
            var items = Items(await site.Get(site.NewSession(), "UserNotesQ/userNotesQ"), "notes");
            var titles = site.Query("Quester", "SELECT Title FROM tblNotesQ WHERE UserId=1").Select(r => r[0].ToString()).ToList();
            Assert.NotEmpty(titles);
            // Each note item shows its title in bold, and only those titles are compared.
            Assert.Equal(titles.Order(), items.Select(i => Regex.Match(i, "<b>(.*?)</b>").Groups[1].Value).Order());
        }

        [Theory, MemberData(nameof(Drills))]
        public async Task NextWalksTheDrillAndPastTheLastEntryReloadsIt(string page, string table, string column, string span)
        {
            var c = site.NewSession();
            await site.Get(c, page);
            var controller = page.Split('/')[0];
            var drill = Drill(table, column);
            // Starting on entry 0, each next click shows the following entry. With four entries,
            // three clicks reach the last.
            for (var i = 1; i < drill.Count; i++)
                Assert.Equal(drill[i][1].ToString(), (await Show(c, controller + "/btnNext_Click", span))[0]);
            // One more click goes past the last entry and reloads the drill. The table is read
            // again after it, and the page must show the reloaded first entry and then its second,
            // so at least two entries are needed.
            var reloaded = (await Show(c, controller + "/btnNext_Click", span))[0];
            drill = Drill(table, column);
            Assert.Equal(drill[0][1].ToString(), reloaded);
            Assert.Equal(drill[1][1].ToString(), (await Show(c, controller + "/btnNext_Click", span))[0]);
        }

        [Theory, MemberData(nameof(Drills))]
        public async Task PreviousAtTheFirstEntryWrapsToTheLastAndShowsIt(string page, string table, string column, string span)
        {
            var c = site.NewSession();
            await site.Get(c, page);
            var controller = page.Split('/')[0];
            var drill = Drill(table, column);
            var last = drill[^1][1].ToString();
            // Previous on the first entry wraps to the last.
            Assert.Equal(new[] { last }, await Show(c, controller + "/btnPrevious_Click", span));
            // Hint keeps the entry and fills y with the shown word's Hint, which is Values index
            // 1.
            Assert.Equal(new[] { last, Values(drill[^1][0])[1] }, await Show(c, controller + "/btnHint_Click", span, "y"));
            // Previous from the last entry goes to the second-to-last, and next returns to the
            // last.
            Assert.Equal(new[] { drill[^2][1].ToString() }, await Show(c, controller + "/btnPrevious_Click", span));
            Assert.Equal(new[] { last }, await Show(c, controller + "/btnNext_Click", span));
        }

        [Fact]
        public async Task WordDrillButtonsShowTheShownWordsValues()
        {
            var c = site.NewSession();
            await site.Get(c, "MainPanelQ/mainPanelQ");
            // Values are ordered Word, Hint, Phrase, Definition, AdditionalInfo, so w[1] is the
            // hint, w[2] the phrase, w[3] the definition and w[4] the additional info.
            var w = Values(Drill("tblRandomWordsQ", "Word")[0][0]);
            // The word drill keeps the word in x. Hint goes to y, phrase to z, define fills y and
            // z, and additional info has its own span.
            Assert.Equal(new[] { w[0], w[1] }, await Show(c, "MainPanelQ/btnHint_Click", "x", "y"));
            Assert.Equal(new[] { w[0], w[2] }, await Show(c, "MainPanelQ/btnPhrase_Click", "x", "z"));
            Assert.Equal(new[] { w[0], w[1], w[3] }, await Show(c, "MainPanelQ/btnDefine_Click", "x", "y", "z"));
            Assert.Equal(new[] { w[4] }, await Show(c, "MainPanelQ/btnAdditionalInfo_Click1", "additional"));
        }

        [Fact]
        public async Task DefinitionDrillButtonsShowTheShownWordsValuesAndKeepTheDefinition()
        {
            var c = site.NewSession();
            await site.Get(c, "ReverseTestQ/reverseTestQ");
            var first = Drill("tblRandomDefinitionsQ", "Definition")[0];
            var (d, w) = (first[1].ToString(), Values(first[0]));
            // The first definition entry is that word's own Definition.
            Assert.Equal(w[3], d);
            // In the definition drill, z keeps the definition while phrase and word both land in
            // x. Additional info also fills x, and define moves the definition to z with the hint
            // in y.
            Assert.Equal(new[] { d, w[1] }, await Show(c, "ReverseTestQ/btnHint_Click", "z", "y"));
            Assert.Equal(new[] { d, w[2] }, await Show(c, "ReverseTestQ/btnPhrase_Click", "z", "x"));
            Assert.Equal(new[] { w[0] }, await Show(c, "ReverseTestQ/btnWord_Click", "x"));
            Assert.Equal(new[] { d, w[0], w[4] }, await Show(c, "ReverseTestQ/btnAdditionalInfo_Click", "z", "x", "additional"));
            Assert.Equal(new[] { w[1], w[3] }, await Show(c, "ReverseTestQ/btnDefine_Click", "y", "z"));
        }

        [Theory, MemberData(nameof(Drills))]
        public async Task SynonymRedirectsToTheDictionaryWithTheShownWord(string page, string table, string column, string span)
        {
            var c = site.NewSession();
            await site.Get(c, page);
            var word = Values(Drill(table, column)[0][0])[0];
            // The response is read directly so the Found status and its Location can be checked.
            var response = await c.GetAsync(page.Split('/')[0] + "/btnSynonym_Click");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            // The Location is the dictionary's browse address with the first entry's word
            // appended.
            Assert.Equal(new Uri("http://dictionary.reference.com/browse/" + word), response.Headers.Location);
        }

        [Theory, MemberData(nameof(Drills))]
        public async Task FavouriteAndSkipStoreTheShownWordsFlagsCountsAndScore(string page, string table, string column, string span)
        {
            var c = site.NewSession();
            await site.Get(c, page);
            var id = Drill(table, column)[0][0];
            // Known starting values make the result exact: 2 appearances at a score of 100 means
            // both were right.
            site.Query("Quester", "UPDATE tblwordsQ SET IsFav='No', IsSkip='No', Appearance=2, TWrongAppearance=0, Score=100 WHERE WordId=@id", ("@id", id));
            await site.Get(c, page.Split('/')[0] + "/btnAddFav_Click");
            // Skip adds one appearance and one wrong appearance, taking 2 to 3 and 0 to 1, while
            // favourite only sets IsFav.
            await site.Get(c, page.Split('/')[0] + "/btnAddSkip_Click");
            // 2 of 3 appearances right: 66.67 stored in the int Score as 66.
            Assert.Equal(new object[] { "Yes", "Yes", 3, 1, 66 },
                site.Query("Quester", "SELECT IsFav, IsSkip, Appearance, TWrongAppearance, Score FROM tblwordsQ WHERE WordId=@id", ("@id", id))[0]);
        }

        [Fact]
        public async Task TestsPageShowsALastCompletedTestWithNoScoreAs0()
        {
            // Inserts a completed test with no Score as the newest row for user 1, then deletes it
            // in finally, whatever the outcome.
            var id = site.Query("Quester", "INSERT INTO tblTestsQ (UserId, TestType, Status, IsArchived) VALUES (1, 'Word', 'Complete', 'No'); SELECT CAST(SCOPE_IDENTITY() AS int)")[0][0];
            try { Assert.Equal("0", Span(await site.Get(site.NewSession(), "TestMainQ/testMainQ"), "lastTest")); }
            finally { site.Query("Quester", "DELETE FROM tblTestsQ WHERE TestId=@id", ("@id", id)); }
        }

        [Fact]
        public async Task TestsPageShowsTheLastCompletedScoreAndTheTruncatedAverage()
        {
            var body = await site.Get(site.NewSession(), "TestMainQ/testMainQ");
            // The last completed test is the one with the highest TestId.
            var last = site.Query("Quester", "SELECT Score FROM tblTestsQ WHERE UserId=1 AND Status='Complete' ORDER BY TestId DESC")[0][0];
            // Null scores are left out. For 70, 85 and 90 the sum is 245, and integer division by
            // 3 gives 81, the truncated average.
            var scores = site.Query("Quester", "SELECT Score FROM tblTestsQ WHERE UserId=1 AND Score IS NOT NULL").Select(r => Convert.ToInt32(r[0])).ToList();
            Assert.Equal(last.ToString(), Span(body, "lastTest"));
            Assert.Equal((scores.Sum() / scores.Count).ToString(), Span(body, "overallAvg"));
        }

        [Fact]
        public async Task NotesSearchNarrowsTheListToMatchingTitles()
        {
            // A 32-digit hex token makes the title match only the notes added here.
            var token = Guid.NewGuid().ToString("N");
            site.Query("Quester", "INSERT INTO tblNotesQ (UserId, Category, Title, NoteContent) VALUES (1, 'quiz', @t, 'found by search')", ("@t", "Quiz note " + token));
            // User 2 gets a note with the same title, so the search must also keep to user 1.
            site.Query("Quester", "INSERT INTO tblNotesQ (UserId, Category, Title, NoteContent) VALUES (2, 'quiz', @t, 'another user''s')", ("@t", "Quiz note " + token));
            var c = site.NewSession();
            // More than one note before the search shows that the search narrows the list.
            Assert.True(Items(await site.Get(c, "UserNotesQ/userNotesQ"), "notes").Count > 1);
            // Only user 1's note remains, rendered as bold title, category in parentheses, a colon
            // and the content.
            Assert.Equal(new[] { "<b>Quiz note " + token + "</b> (quiz): found by search" }, Items(await site.Get(c, "UserNotesQ/Search?search=" + token), "notes"));
        }
    }
}
