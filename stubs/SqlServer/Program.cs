// Stand-in for Microsoft SQL Server, for this site's jobs only (not a general SQL Server).
// It speaks SQL Server's wire protocol (TDS 7.4, no encryption, no MARS) on 127.0.0.1 and runs each
// statement on SQLite: one file <data>/<database name, lowercased>.db per database, created on the
// first login to it by running <schema>/<name>.sql (GO-separated batches).
//   dotnet SqlServer.dll --schema <dir> --data <dir> [--port 1433]
// Requests: SQL batches, sp_executesql RPCs (parameters nvarchar, int, bigint, bit, float, datetime,
// datetime2, date, decimal), transactions begun/committed/rolled back through the transaction manager.
// T-SQL it covers, as the site's data classes (src/BRADENO, src/GARVODEX) and Entity Framework 6's
// queries (Where/Contains/FirstOrDefault/ToList on one table) send it:
//   SELECT / INSERT (VALUES or SELECT) / UPDATE / DELETE with joins, subqueries, GROUP BY/HAVING,
//   CASE, CAST(x AS float|bit|int) (also as a subquery column), ROW_NUMBER() OVER (PARTITION BY ..),
//   LIKE @p ESCAPE N'~'; N'..' literals, [brackets], dbo. and [dbo]. prefixes, @parameters in any
//   case, SELECT TOP (n) (also inside a subquery), TOP (100) PERCENT .. ORDER BY NEWID(),
//   ..; SELECT SCOPE_IDENTITY() (numeric(38,0)), convert(varchar, date, 113), ISNULL;
//   schema scripts: CREATE TABLE with int, bigint, float, bit, datetime, nvarchar(n|max),
//   IDENTITY(1,1), PRIMARY KEY, NULL/NOT NULL, and multi-row INSERT .. VALUES.
// Not covered: anything else, e.g. Entity Framework's own INSERT/UPDATE (SaveChanges), @@ROWCOUNT,
// '+' on strings, system views and functions. A statement that fails comes back as an error.
// SQL Server behaviour kept: text columns compare case-insensitively (=, LIKE, ORDER BY), AVG of
// ints is an int, a float stored in an int column is truncated, 'True'/'False' stored in a bit
// column are 1/0, and result columns carry the declared type of the table column.
using System.Net;
using System.Net.Sockets;

string schema = null, data = null;
int port = 1433;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--schema") schema = args[i + 1];
    else if (args[i] == "--data") data = args[i + 1];
    else if (args[i] == "--port") port = int.Parse(args[i + 1]);
}
if (schema == null || data == null)
{
    Console.Error.WriteLine("usage: SqlServer --schema <dir> --data <dir> [--port 1433]");
    return 2;
}
Directory.CreateDirectory(data);
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client, schema, data).Run()) { IsBackground = true }.Start();
}
