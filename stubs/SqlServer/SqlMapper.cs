// Stands in for SQL Server's T-SQL parser: splits a batch and rewrites the few T-SQL forms the program sends into SQLite SQL.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    static class SqlMapper
    {
        const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        static readonly Regex Go = new Regex(@"^[ \t]*GO[ \t]*\r?$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        static readonly Regex FmtOnly = new Regex(@"SET\s+FMTONLY\s+ON\s+(.*?)\s+SET\s+FMTONLY\s+OFF", I);
        /// <summary>
        /// The collation columns are always NULL in this stub, unlike SQL Server, which reports
        /// them for character columns.
        /// </summary>
        static readonly Regex Collations = new Regex(@"exec\s+\S*\.\.sp_tablecollations_\d+\s+N'([^']*)'", I);
        static readonly Regex InsertBulk = new Regex(@"^insert\s+bulk\s+(.+?)\s*\(", I);
        static readonly Regex Dml = new Regex(@"^(insert|update|delete)\b", I);
        static readonly Regex CreateIfMissing = new Regex(@"^IF\s+OBJECT_ID\s*\(\s*'[^']*'\s*\)\s+IS\s+NULL\s+CREATE\s+TABLE\s+", I);
        static readonly Regex ObjectId = new Regex(@"OBJECT_ID\s*\(\s*'([^']*)'\s*\)", I);
        static readonly Regex Top = new Regex(@"^SELECT\s+TOP\s*\(?\s*(\d+)\s*\)?\s+(.*)$", I);
        static readonly Regex NoLock = new Regex(@"\s*WITH\s*\(\s*NOLOCK\s*\)", I);
        static readonly Regex Identity = new Regex(@"\s+\[?int\]?\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)(\s+NOT\s+NULL)?", I);
        static readonly Regex PkConstraint = new Regex(@",\s*CONSTRAINT\s+\S+\s+PRIMARY\s+KEY(\s+(NON)?CLUSTERED)?\s*\([^)]*\)", I);
        static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(", I);
        static readonly Regex TranCount = new Regex(@"@@trancount", I);
        static readonly Regex OutputInserted = new Regex(@"^(UPDATE\s.*?)\s+OUTPUT\s+INSERTED\.(\w+)(.*)$", I);

        // The batch as SQLite statements.
        public static List<string> Map(string batch)
        {
            batch = Go.Replace(batch, ";");
            batch = FmtOnly.Replace(batch, m => ";" + m.Groups[1].Value + " LIMIT 0;");
            batch = Collations.Replace(batch, m => ";SELECT cid + 1 AS colid, name, NULL AS tds_collation, NULL AS collation_name FROM pragma_table_info('"
                + TableName(m.Groups[1].Value) + "');");
            var list = new List<string>();
            foreach (string s in Split(batch))
                list.Add(Rewrite(s));
            return list;
        }

        // The destination table of an `insert bulk T (...)` statement, or null.
        public static string BulkTarget(string sql)
        {
            Match m = InsertBulk.Match(sql);
            return m.Success ? TableName(m.Groups[1].Value) : null;
        }

        // Whether the statement's DONE carries a row count (insert, update, delete).
        public static bool CountsRows(string sql)
        {
            return Dml.IsMatch(sql);
        }

        static string Rewrite(string s)
        {
            if (InsertBulk.IsMatch(s)) return s;
            s = CreateIfMissing.Replace(s, "CREATE TABLE IF NOT EXISTS ");
            s = ObjectId.Replace(s, m => "(SELECT rowid FROM sqlite_master WHERE type='table' AND name='" + TableName(m.Groups[1].Value) + "' COLLATE NOCASE)");
            s = Top.Replace(s, m => "SELECT " + m.Groups[2].Value + " LIMIT " + m.Groups[1].Value);
            s = NoLock.Replace(s, "");
            if (Identity.IsMatch(s))
                s = PkConstraint.Replace(Identity.Replace(s, " INTEGER PRIMARY KEY AUTOINCREMENT"), "");
            s = IsNull.Replace(s, "IFNULL(");
            s = OutputInserted.Replace(s, "$1$3 RETURNING $2");
            // @@trancount always reads 0 in this stub, unlike SQL Server, which counts the open
            // transactions.
            return TranCount.Replace(s, "0");
        }

        // `[dbo].[T]`, `.[T]`, `T` -> `T`
        static string TableName(string name)
        {
            name = name.Trim();
            int dot = name.LastIndexOf('.');
            return name.Substring(dot + 1).Trim('[', ']', '"');
        }

        // Splits at `;` outside quotes, drops comments and the N of N'...'.
        static IEnumerable<string> Split(string text)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                char next = i + 1 < text.Length ? text[i + 1] : '\0';
                if (c == '\'' || c == '"' || c == '[')
                {
                    char end = c == '[' ? ']' : c;
                    int j = i + 1;
                    for (; j < text.Length; j++)
                    {
                        if (text[j] != end) continue;
                        if (j + 1 < text.Length && text[j + 1] == end) j++;
                        else break;
                    }
                    sb.Append(text, i, System.Math.Min(j + 1, text.Length) - i);
                    i = j;
                }
                else if (c == '-' && next == '-')
                {
                    while (i < text.Length && text[i] != '\n') i++;
                    sb.Append('\n');
                }
                else if ((c == 'N' || c == 'n') && next == '\'' && (sb.Length == 0 || !char.IsLetterOrDigit(sb[sb.Length - 1]) && sb[sb.Length - 1] != '_'))
                    continue;
                else if (c == ';')
                {
                    if (sb.ToString().Trim().Length > 0) yield return sb.ToString().Trim();
                    sb.Clear();
                }
                else
                    sb.Append(c);
            }
            if (sb.ToString().Trim().Length > 0) yield return sb.ToString().Trim();
        }
    }
}
