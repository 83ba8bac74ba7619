/*
 * Runs start.sh from the repository root with a fresh temporary data directory, and blocks until
 * the script prints the site's address. After that it keeps echoing the script's output. Test
 * classes in the "site" collection share the fixture. They fetch pages through separate cookie
 * sessions with Get, which requires status 200, and read rows with Query. Dispose stops the script
 * and then deletes the data directory.
 */
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using Xunit;

namespace sybevik.Tests
{
    /// <summary>Starts the site as start.sh does, on a fresh database, once for all tests.</summary>
    public class SiteFixture : IDisposable
    {
        public const string BaseUrl = "http://127.0.0.1:8080/";
        readonly Process start;
        /// <summary>
        /// Passed to start.sh as SYBEVIK_DATA; Dispose removes it with all its contents.
        /// </summary>
        readonly string data = Directory.CreateTempSubdirectory("sybevik-data").FullName;

        public SiteFixture()
        {
            var repo = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "start.sh"))) repo = Path.GetDirectoryName(repo);
            // Standard output is redirected so the constructor can wait for the ready line.
            var info = new ProcessStartInfo("bash", Path.Combine(repo, "start.sh")) { RedirectStandardOutput = true };
            info.Environment["SYBEVIK_DATA"] = data;
            start = Process.Start(info);
            // Only our own start.sh's word counts: another site may hold the port until it stops.
            for (string line; (line = start.StandardOutput.ReadLine()) != "site: " + BaseUrl; Console.WriteLine(line))
                if (line == null) throw new Exception("start.sh ended before the site was up");
            // Keeps draining the pipe in the background so the script never stalls on a full
            // output buffer.
            Task.Run(() => { for (string line; (line = start.StandardOutput.ReadLine()) != null;) Console.WriteLine(line); });
        }

        /// <summary>A client with its own cookie session that does not follow redirects.</summary>
        public HttpClient NewSession() =>
            new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
            { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromSeconds(120) };

        public async Task<string> Get(HttpClient client, string path)
        {
            var response = await client.GetAsync(path);
            var body = await response.Content.ReadAsStringAsync();
            // The message carries path, status and body; a redirect also fails here, since
            // sessions don't follow redirects.
            Assert.True(response.StatusCode == HttpStatusCode.OK, path + ": " + response.StatusCode + "\n" + body);
            return body;
        }

        /// <summary>Rows of a query run through the SQL Server stand-in.</summary>
        public List<object[]> Query(string database, string sql, params (string name, object value)[] ps)
        {
            // With pooling off, each call opens and closes its own connection.
            using var con = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=" + database + ";User ID=sybevik;Password=sybevik;Pooling=false");
            con.Open();
            using var com = new SqlCommand(sql, con);
            // Each pair binds a named parameter, e.g. ("@id", 5) for a query using @id.
            foreach (var (name, value) in ps) com.Parameters.AddWithValue(name, value);
            using var reader = com.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                // Fills one value per column in column order, with DBNull for SQL NULL.
                reader.GetValues(row);
                rows.Add(row);
            }
            return rows;
        }

        public void Dispose()
        {
            // Sends SIGTERM to the script, then waits for it to end before the directory is
            // deleted.
            Process.Start("kill", "-TERM " + start.Id).WaitForExit();
            start.WaitForExit();
            Directory.Delete(data, true);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    [Collection("site")]
    public class HomeTests
    {
        readonly SiteFixture site;
        public HomeTests(SiteFixture site) { this.site = site; }

        [Fact]
        public async Task HomePageShowsTheMenu()
        {
            var body = await site.Get(site.NewSession(), "/");
            // Each link must appear as an exact href attribute.
            foreach (var page in new[] { "/MainPanel/mainPanel", "/Notes/notes", "/AllCategoriesC/allCategoriesC", "/MainPanelQ/mainPanelQ", "/UserNotesQ/userNotesQ" })
                Assert.Contains("href=\"" + page + "\"", body);
        }
    }
}
