// Stands in for SQL Server, which can't be had here: this ADO.NET provider hands on to SQLite (Mono.Data.Sqlite).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Rewrites, for SQLite, the T-SQL that the add-on sends and SQLite lacks; everything else passes unchanged
    /// (SQLite takes [bracket] and "double-quoted" names, 'text' literals with '' and @name parameters as they are):
    /// <list type="bullet">
    /// <item>SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n;</item>
    /// <item>table hints WITH(HOLDLOCK, ROWLOCK) are dropped (SQLite locks the whole database anyway);</item>
    /// <item>the schema prefix dbo. is dropped;</item>
    /// <item>sysobjects and syscolumns become queries of the database's tables and their columns (id, name);</item>
    /// <item>LIKE patterns with [x] become SQLite's escaped form: 'U[_]%' is 'U\_%' ESCAPE '\';</item>
    /// <item>UPDATE T SET [T].[col] = .. loses the table name before the column set;</item>
    /// <item>a column set twice in UPDATE's SET list is refused, as SQL Server refuses it;</item>
    /// <item>a statement that is one parenthesised query, (SELECT .. UNION SELECT ..) ORDER BY .., loses the parentheses.</item>
    /// </list>
    /// SET NOEXEC ON/OFF is kept by the connection (NoExecSwitch).
    /// </summary>
    internal static class SqlServerDialect
    {
        #region Variables
        private const string SysObjects = "(SELECT name AS id, name FROM sqlite_master WHERE type IN ('table', 'view'))";
        private const string SysColumns = "(SELECT o.name AS id, c.name AS name FROM sqlite_master AS o, pragma_table_info(o.name) AS c WHERE o.type IN ('table', 'view'))";
        private static readonly Regex theNoExec = new Regex(@"^\s*SET\s+NOEXEC\s+(ON|OFF)\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly string[] theReadingVerbs = { "SELECT", "EXPLAIN", "VALUES" };
        private static readonly string[] theClauseWords = { "WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "CROSS", "FULL", "ON", "GROUP", "ORDER", "HAVING", "UNION", "EXCEPT", "INTERSECT" };

        private enum Kind { Space, Comment, Text, Name, Word, Number, Symbol }

        private class Token
        {
            public Kind Kind;
            public string Text;
        }
        #endregion

        /// <summary>true for SET NOEXEC ON, false for SET NOEXEC OFF, null for any other statement.</summary>
        internal static bool? NoExecSwitch(string sql)
        {
            Match match = theNoExec.Match(sql ?? "");
            if (!match.Success) return null;
            return string.Equals(match.Groups[1].Value, "ON", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The statement(s) for SQLite; writes tells whether one of them changes the database.</summary>
        internal static string Adapt(string sql, out bool writes)
        {
            List<Token> tokens = Tokenize(sql ?? "");
            List<Token> code = tokens.Where(t => t.Kind != Kind.Space && t.Kind != Kind.Comment).ToList();
            writes = false;
            int start = 0;
            while (start < code.Count)
            {
                int end = start;
                for (int depth = 0; end < code.Count && !(depth == 0 && IsSymbol(code[end], ";")); end++)
                    depth += IsSymbol(code[end], "(") ? 1 : IsSymbol(code[end], ")") ? -1 : 0;
                if (end > start)
                {
                    AdaptStatement(code, start, end);
                    Token verb = code.Skip(start).Take(end - start).FirstOrDefault(t => t.Text.Length > 0 && !IsSymbol(t, "("));
                    if (verb != null && !theReadingVerbs.Any(v => IsWord(verb, v))) writes = true;
                }
                start = end + 1;
            }
            return string.Concat(tokens.Select(t => t.Text));
        }

        #region Adaptations
        private static void AdaptStatement(List<Token> code, int start, int end)
        {
            // (SELECT .. UNION SELECT ..) ORDER BY ..: SQLite does not begin a statement with a parenthesis.
            if (end - start > 2 && IsSymbol(code[start], "(") && IsWord(code[start + 1], "SELECT"))
            {
                int close = Closing(code, start + 1, end);
                if (close < end && (close + 1 == end || IsWord(code[close + 1], "ORDER")))
                {
                    code[start].Text = "";
                    code[close].Text = "";
                }
            }

            for (int i = start; i < end; i++)
            {
                Token token = code[i];
                Token next = i + 1 < end ? code[i + 1] : null;

                // dbo.OITL: SQLite has no schema dbo.
                if (IsIdentifier(token, "dbo") && next != null && IsSymbol(next, ".") && (i == start || !IsSymbol(code[i - 1], ".")))
                {
                    token.Text = "";
                    next.Text = "";
                }
                // UPDATE [T] WITH(HOLDLOCK, ROWLOCK) SET ..: table hints.
                else if (IsWord(token, "WITH") && next != null && IsSymbol(next, "("))
                {
                    int j = i + 2;
                    while (j < end && (code[j].Kind == Kind.Word || IsSymbol(code[j], ","))) j++;
                    if (j > i + 2 && j < end && IsSymbol(code[j], ")"))
                        for (int k = i; k <= j; k++) code[k].Text = "";
                }
                // SELECT [DISTINCT] TOP n .. : LIMIT n at the end of that query.
                else if (IsWord(token, "TOP") && i > start && (IsWord(code[i - 1], "SELECT")
                    || (i - 1 > start && (IsWord(code[i - 1], "DISTINCT") || IsWord(code[i - 1], "ALL")) && IsWord(code[i - 2], "SELECT"))))
                {
                    bool inParentheses = next != null && IsSymbol(next, "(");
                    int last = inParentheses ? i + 3 : i + 1;
                    if (last >= end || code[inParentheses ? i + 2 : i + 1].Kind != Kind.Number || (inParentheses && !IsSymbol(code[last], ")"))) continue;
                    string count = code[inParentheses ? i + 2 : i + 1].Text;
                    for (int k = i; k <= last; k++) code[k].Text = "";
                    code[Closing(code, last + 1, end) - 1].Text += " LIMIT " + count;
                }
                // LIKE 'U[_]%': SQLite's LIKE has no [..].
                else if (IsWord(token, "LIKE") && next != null && next.Kind == Kind.Text && next.Text.Length > 1 && !(i + 2 < end && IsWord(code[i + 2], "ESCAPE")))
                {
                    string pattern = LikePattern(next.Text.Substring(1, next.Text.Length - 2).Replace("''", "'"));
                    if (pattern != null) next.Text = "'" + pattern.Replace("'", "''") + "' ESCAPE '\\'";
                }
                // syscolumns, sysobjects: SQL Server's catalog.
                else if ((IsIdentifier(token, "syscolumns") || IsIdentifier(token, "sysobjects"))
                    && (i == start || !IsSymbol(code[i - 1], ".")) && (next == null || !IsSymbol(next, ".")))
                {
                    string name = IsIdentifier(token, "syscolumns") ? "syscolumns" : "sysobjects";
                    bool aliased = next != null && (next.Kind == Kind.Name || (next.Kind == Kind.Word && !theClauseWords.Any(w => IsWord(next, w))));
                    token.Text = (name == "syscolumns" ? SysColumns : SysObjects) + (aliased ? "" : " AS " + name);
                }
                // UPDATE [T] SET [T].[col] = ..: SQLite sets bare column names.
                else if (i == start && IsWord(token, "UPDATE"))
                {
                    UnqualifySetList(code, start, end);
                }
            }
        }

        /// <summary>The index of the parenthesis that closes the level of code[from], or end when the statement closes it.</summary>
        private static int Closing(List<Token> code, int from, int end)
        {
            int depth = 0;
            for (int i = from; i < end; i++)
            {
                if (IsSymbol(code[i], "(")) depth++;
                else if (IsSymbol(code[i], ")") && depth-- == 0) return i;
            }
            return end;
        }

        private static void UnqualifySetList(List<Token> code, int start, int end)
        {
            int depth = 0;
            bool inSet = false, itemStart = false;
            HashSet<string> columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = start; i < end; i++)
            {
                Token token = code[i];
                if (IsSymbol(token, "(")) depth++;
                else if (IsSymbol(token, ")")) depth--;
                if (depth != 0) continue;
                if (!inSet)
                {
                    inSet = itemStart = IsWord(token, "SET");
                    continue;
                }
                if (IsWord(token, "WHERE") || IsWord(token, "FROM")) return;
                bool qualified = itemStart && i + 3 < end && (token.Kind == Kind.Name || token.Kind == Kind.Word)
                    && IsSymbol(code[i + 1], ".") && IsSymbol(code[i + 3], "=");
                string column = (qualified ? code[i + 2] : token).Text.Trim('[', ']', '"');
                if (itemStart && !columns.Add(column)) throw new SqliteException("The column name '" + column + "' is specified more than once in the SET clause.");
                if (qualified)
                {
                    token.Text = "";
                    code[i + 1].Text = "";
                }
                itemStart = IsSymbol(token, ",");
            }
        }

        /// <summary>The T-SQL pattern in SQLite's form with escape \; null when it has no [x] or a [..] that SQLite can not take.</summary>
        private static string LikePattern(string pattern)
        {
            if (pattern.IndexOf('[') < 0) return null;
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '[')
                {
                    if (i + 2 >= pattern.Length || pattern[i + 2] != ']') return null;
                    c = pattern[i + 1];
                    i += 2;
                    if (c == '_' || c == '%' || c == '\\') result.Append('\\');
                    result.Append(c);
                }
                else if (c == '\\') result.Append("\\\\");
                else result.Append(c);
            }
            return result.ToString();
        }
        #endregion

        #region Tokens
        private static bool IsSymbol(Token token, string symbol)
        {
            return token.Kind == Kind.Symbol && token.Text == symbol;
        }

        private static bool IsWord(Token token, string word)
        {
            return token.Kind == Kind.Word && string.Equals(token.Text, word, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A name, bare or quoted ([x] or "x").</summary>
        private static bool IsIdentifier(Token token, string name)
        {
            if (token.Kind == Kind.Name) return token.Text.Length > 1 && string.Equals(token.Text.Substring(1, token.Text.Length - 2), name, StringComparison.OrdinalIgnoreCase);
            return IsWord(token, name);
        }

        private static List<Token> Tokenize(string sql)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                int begin = i;
                char c = sql[i];
                char d = i + 1 < sql.Length ? sql[i + 1] : '\0';
                Kind kind;
                if (char.IsWhiteSpace(c))
                {
                    kind = Kind.Space;
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                }
                else if (c == '-' && d == '-')
                {
                    kind = Kind.Comment;
                    i = sql.IndexOf('\n', i);
                    if (i < 0) i = sql.Length;
                }
                else if (c == '/' && d == '*')
                {
                    kind = Kind.Comment;
                    i = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = i < 0 ? sql.Length : i + 2;
                }
                else if (c == '\'' || c == '"' || c == '[')
                {
                    kind = c == '\'' ? Kind.Text : Kind.Name;
                    char close = c == '[' ? ']' : c;
                    for (i++; i < sql.Length; i++)
                    {
                        if (sql[i] != close) continue;
                        if (i + 1 < sql.Length && sql[i + 1] == close) i++;
                        else break;
                    }
                    i = Math.Min(i + 1, sql.Length);
                }
                else if (char.IsDigit(c))
                {
                    kind = Kind.Number;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '.')) i++;
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#' || c == '$')
                {
                    kind = Kind.Word;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                }
                else
                {
                    kind = Kind.Symbol;
                    i++;
                }
                tokens.Add(new Token { Kind = kind, Text = sql.Substring(begin, i - begin) });
            }
            return tokens;
        }
        #endregion
    }
}
