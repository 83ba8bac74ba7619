/*
 * Translates T-SQL into SQLite and runs it. Split tokenizes a batch, cuts it at top-level
 * semicolons and rewrites each statement in Translate, which also records column type hints.
 * Execute binds the parameters, reads all rows and takes each column's SQL Server type from
 * TypeOf. Connections come from Open, which adds the avg and convert functions that the rewritten
 * text relies on.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Acc = (long N, long I, double D, bool Real);

// T-SQL to SQLite: splits a batch into statements, rewrites the T-SQL forms listed in Program.cs,
// runs each statement and gives back its rows with a SQL Server type for every column.
static class Sql
{
    public record Stmt(string Text, string Verb, Dictionary<string, string> Hints);
    public record Result(string[] Names, string[] Types, List<object[]> Rows, int Count);

    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static SqliteConnection Open(string path)
    {
        var c = new SqliteConnection("Data Source=" + path + ";Pooling=False");
        c.Open();
        // AVG keeps the argument's type, as in SQL Server: over integers it is an integer, truncated.
        c.CreateAggregate("avg", (N: 0L, I: 0L, D: 0.0, Real: false),
            (Acc a, object v) => v is long l ? (a.N + 1, a.I + l, a.D, a.Real) : v is double d ? (a.N + 1, a.I, a.D + d, true) : a,
            a => a.N == 0 ? null : a.Real ? (object)((a.I + a.D) / a.N) : a.I / a.N, true);
        // The type argument is ignored and only style 113 is applied; other styles give the plain
        // text, unlike SQL Server, which converts to the named type in that style.
        c.CreateFunction("convert", (string type, object v) => Convert(v, 0));
        c.CreateFunction("convert", (string type, object v, object style) => Convert(v, style));
        return c;
    }

    // convert(varchar, date, 113) gives "dd mon yyyy hh:mi:ss:mmm"; other values become text.
    static object Convert(object v, object style) =>
        v is null or DBNull ? null :
        v is string s && System.Convert.ToInt64(style, Inv) == 113 && DateTime.TryParse(s, Inv, DateTimeStyles.None, out var d)
            ? d.ToString("dd MMM yyyy HH:mm:ss:fff", Inv) : System.Convert.ToString(v, Inv);

    // Runs a schema script: batches separated by GO lines; then makes every int/bigint/bit column
    // take values as SQL Server converts them (a float is truncated, 'True'/'False' become 1/0).
    public static void RunScript(SqliteConnection c, string script)
    {
        foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            foreach (var st in Split(batch)) Execute(c, st, null);
        var tables = new List<string>();
        using (var r = Command(c, "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'").ExecuteReader())
            while (r.Read()) tables.Add(r.GetString(0));
        foreach (var t in tables)
        {
            var sets = new List<string>();
            var whens = new List<string>();
            using (var r = Command(c, "SELECT name, lower(type) FROM pragma_table_info('" + t + "')").ExecuteReader())
                while (r.Read())
                {
                    string col = "[" + r.GetString(0) + "]", type = r.GetString(1);
                    if (type == "int" || type == "bigint")
                    {
                        sets.Add(col + " = CASE WHEN typeof(" + col + ") = 'real' THEN CAST(" + col + " AS INTEGER) ELSE " + col + " END");
                        whens.Add("typeof(NEW." + col + ") = 'real'");
                    }
                    else if (type == "bit")
                    {
                        sets.Add(col + " = CASE lower(" + col + ") WHEN 'true' THEN 1 WHEN 'false' THEN 0 ELSE " + col + " END");
                        whens.Add("typeof(NEW." + col + ") = 'text'");
                    }
                }
            if (sets.Count == 0) continue;
            foreach (var ev in new[] { "INSERT", "UPDATE" })
                Command(c, "CREATE TRIGGER [" + t + "_" + ev + "] AFTER " + ev + " ON [" + t + "] WHEN " + string.Join(" OR ", whens) +
                    " BEGIN UPDATE [" + t + "] SET " + string.Join(", ", sets) + " WHERE rowid = NEW.rowid; END").ExecuteNonQuery();
        }
    }

    static SqliteCommand Command(SqliteConnection c, string text)
    {
        var cmd = c.CreateCommand();
        cmd.CommandText = text;
        return cmd;
    }

    public static Result Execute(SqliteConnection c, Stmt st, List<(string Name, object Value)> ps)
    {
        using var cmd = Command(c, st.Text);
        foreach (var (name, value) in ps ?? new())
            if (!cmd.Parameters.Contains(name)) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
        using var r = cmd.ExecuteReader();
        if (r.FieldCount == 0) return new Result(null, null, null, r.RecordsAffected);
        int n = r.FieldCount;
        var names = new string[n];
        var decl = new string[n];
        for (int i = 0; i < n; i++)
        {
            names[i] = r.GetName(i).Contains('(') ? "" : r.GetName(i);
            decl[i] = st.Hints.GetValueOrDefault(st.Hints.GetValueOrDefault("#") == n.ToString() ? "#" + i : "")
                ?? st.Hints.GetValueOrDefault(names[i].ToLowerInvariant()) ?? r.GetDataTypeName(i);
        }
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[n];
            r.GetValues(row);
            rows.Add(row);
        }
        var types = new string[n];
        for (int i = 0; i < n; i++) types[i] = TypeOf(decl[i], rows, i);
        return new Result(names, types, rows, rows.Count);
    }

    // The column's SQL Server type: from the declared type of the table column (or the CAST, or
    // SCOPE_IDENTITY), else from the values SQLite gives back.
    static string TypeOf(string decl, List<object[]> rows, int i)
    {
        var d = decl.ToLowerInvariant();
        if (d.Contains('(')) d = d[..d.IndexOf('(')].Trim();
        var values = rows.Select(r => r[i]).Where(v => v is not DBNull);
        switch (d)
        {
            case "int": case "integer": case "smallint": case "tinyint":
                return values.Any(v => v is long l && (l > int.MaxValue || l < int.MinValue)) ? "bigint" : "int";
            case "bigint": return "bigint";
            case "float": case "real": case "double": return "float";
            case "bit": return "bit";
            case "datetime": case "datetime2": case "date": case "smalldatetime": return "datetime";
            case "numeric": case "decimal": return "numeric";
            case "nvarchar": case "varchar": case "nchar": case "char": case "ntext": case "text": return "nvarchar";
        }
        var first = values.FirstOrDefault();
        return first is long ? TypeOf("int", rows, i) : first is double ? "float" : "nvarchar";
    }

    public static List<Stmt> Split(string tsql)
    {
        var list = new List<Stmt>();
        var cur = new List<string>();
        int depth = 0;
        foreach (var t in Tokenize(tsql))
        {
            if (t == "(") depth++;
            else if (t == ")") depth--;
            // Only semicolons end a statement here; T-SQL statements separated by whitespace alone
            // stay one statement, where SQL Server would run them as separate statements.
            if (t == ";" && depth == 0)
            {
                if (cur.Count > 0) list.Add(Translate(cur));
                cur = new List<string>();
            }
            else cur.Add(t);
        }
        if (cur.Count > 0) list.Add(Translate(cur));
        return list;
    }

    static List<string> Tokenize(string s)
    {
        var tokens = new List<string>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            char next = i + 1 < s.Length ? s[i + 1] : '\0';
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && next == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
            if (c == '/' && next == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; continue; }
            if ((c == 'N' || c == 'n') && next == '\'') { i++; c = '\''; } // N'..' is '..' in SQLite
            int start = i;
            if (c == '\'')
            {
                for (i++; i < s.Length; i++)
                    if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') i++; else { i++; break; } }
            }
            else if (c == '[' || c == '"')
            {
                int e = s.IndexOf(c == '[' ? ']' : '"', i + 1);
                i = e < 0 ? s.Length : e + 1;
            }
            else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$')
            {
                bool number = char.IsDigit(c);
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || "_@#$".Contains(s[i]) || number && s[i] == '.')) i++;
            }
            else if ("<>!|".Contains(c) && "=>|".Contains(next)) i += 2;
            else i++;
            tokens.Add(s[start..i]);
        }
        return tokens;
    }

    static bool Is(List<string> t, int i, string word) => i < t.Count && string.Equals(t[i], word, StringComparison.OrdinalIgnoreCase);

    static readonly string[] TextTypes = { "NVARCHAR", "VARCHAR", "NCHAR", "CHAR", "NTEXT", "TEXT" };

    static Stmt Translate(List<string> t)
    {
        var o = new List<string>();
        var limits = new Dictionary<int, string>(); // TOP (n) of the SELECT at this depth: LIMIT n at its end
        bool create = Is(t, 0, "CREATE") && Is(t, 1, "TABLE"), identity = false;
        int depth = 0;
        for (int i = 0; i < t.Count; i++)
        {
            string s = t[i], u = s.ToUpperInvariant();
            if ((u == "DBO" || u == "[DBO]") && Is(t, i + 1, ".")) { i++; continue; }
            if (u == "TOP")
            {
                string n = Is(t, i + 1, "(") ? t[(i += 3) - 1] : t[++i];
                if (Is(t, i + 1, "PERCENT")) i++; // TOP (100) PERCENT: all rows
                else limits[depth] = n;
                continue;
            }
            if (s == "(") depth++;
            if (s == ")")
            {
                if (limits.Remove(depth, out var n)) o.AddRange(new[] { "LIMIT", n });
                depth--;
            }
            if (s == "," && depth == 1) identity = false;
            // SCOPE_IDENTITY becomes last_insert_rowid, which covers the whole connection and
            // gives 0 rather than NULL when nothing was inserted; NEWID becomes random, an integer
            // rather than a uniqueidentifier.
            if (s.StartsWith('@') && !s.StartsWith("@@")) s = s.ToLowerInvariant(); // names are case-insensitive
            else if (u == "ISNULL" && Is(t, i + 1, "(")) s = "IFNULL";
            else if (u == "SCOPE_IDENTITY") s = "last_insert_rowid";
            else if (u == "NEWID") s = "random";
            else if (u == "CONVERT" && Is(t, i + 1, "("))
            {
                o.AddRange(new[] { s, "(", "'" + t[i + 2] + "'" }); // convert(varchar, ..): the type as a string
                i += Is(t, i + 3, "(") ? 5 : 2;
                depth++;
                continue;
            }
            else if (create && u == "IDENTITY")
            {
                // The seed and increment are skipped, so every identity counts up from 1 by 1,
                // whatever it declares.
                o[^1] = "INTEGER";
                o.AddRange(new[] { "PRIMARY", "KEY", "AUTOINCREMENT" });
                i += 5;
                identity = true;
                continue;
            }
            else if (create && identity && u == "PRIMARY") { i++; continue; }
            else if (create && TextTypes.Contains(u) && o[^1] != "(" && o[^1] != ",")
            {
                o.Add(s);
                // SQLite does not enforce the kept length, so a longer string is stored whole
                // where SQL Server by default raises a truncation error.
                if (Is(t, i + 1, "(")) { if (!Is(t, i + 2, "MAX")) o.AddRange(t.GetRange(i + 1, 3)); i += 3; }
                // NOCASE folds only ASCII letters, unlike SQL Server's case-insensitive collation.
                o.AddRange(new[] { "COLLATE", "NOCASE" }); // text compares case-insensitively
                continue;
            }
            o.Add(s);
        }
        if (limits.Remove(0, out var m)) o.AddRange(new[] { "LIMIT", m });
        return new Stmt(string.Join(" ", o), o[0].ToUpperInvariant(), Hints(o));
    }

    // Types SQLite cannot tell: "#i" for item i of the outer SELECT list (numeric for SCOPE_IDENTITY(),
    // the type a CAST names), "#" for the item count, and the alias of any CAST (read from a subquery).
    static Dictionary<string, string> Hints(List<string> o)
    {
        var hints = new Dictionary<string, string>();
        for (int k = 0; k < o.Count; k++)
            if (Cast(o, k, out int end) is string type && Is(o, end, "AS") && end + 1 < o.Count)
                hints[o[end + 1].Trim('[', ']', '"').ToLowerInvariant()] = type;
        if (!Is(o, 0, "SELECT")) return hints;
        for (int j = 1, d = 0, first = 1, item = 0; ; j++)
        {
            if (j == o.Count || d == 0 && (o[j] == "," || Is(o, j, "FROM") || Is(o, j, "LIMIT")))
            {
                if (Is(o, first, "last_insert_rowid")) hints["#" + item] = "numeric";
                else if (Cast(o, first, out _) is string type) hints["#" + item] = type;
                item++;
                if (j == o.Count || o[j] != ",") { hints["#"] = item.ToString(); return hints; }
                first = j + 1;
            }
            else if (o[j] == "(") d++;
            else if (o[j] == ")") d--;
        }
    }

    // For CAST ( .. AS type ) at k: the type, and the index just after its closing parenthesis.
    static string Cast(List<string> o, int k, out int end)
    {
        string type = null;
        end = k + 2;
        if (!Is(o, k, "CAST") || !Is(o, k + 1, "(")) return null;
        for (int depth = 1; end < o.Count && depth > 0; end++)
        {
            if (o[end] == "(") depth++;
            else if (o[end] == ")") depth--;
            else if (depth == 1 && Is(o, end, "AS")) type = o[end + 1];
        }
        return type;
    }
}
