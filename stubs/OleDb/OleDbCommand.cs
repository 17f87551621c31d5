// Stand-in for System.Data.OleDb.OleDbCommand: runs the command on SQLite (Mono.Data.Sqlite) after
// turning the Access (Jet) SQL constructs that the project's queries use into SQLite's, and binds the
// parameters by position, as OleDb does ("?" and "@name" alike).
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private OleDbConnection connection;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            this.connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters { get { return parameters; } }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Cancel and Prepare do nothing here, whereas OleDbCommand asks the provider to stop or
        /// prepare the command.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Build())
                return cmd.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (OleDbDataReader r = ExecuteReader())
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand cmd = Build();
            return new OleDbDataReader(cmd, cmd.ExecuteReader(behavior));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        private SqliteCommand Build()
        {
            if (connection == null)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            // Runs on the connection's SQLite connection without the Transaction set on this
            // command, whereas OleDbCommand runs inside it and throws if the connection has a
            // pending transaction the command lacks.
            SqliteCommand cmd = connection.Live().CreateCommand();
            cmd.CommandText = Translate(CommandText);
            foreach (OleDbParameter p in parameters)
            {
                SqliteParameter sp = cmd.CreateParameter();
                // Only byte[] values get an explicit type; the parameter's own DbType is not
                // passed on, unlike OleDb, which binds by it.
                sp.Value = p.Value ?? DBNull.Value;
                if (p.Value is byte[])
                    sp.DbType = DbType.Binary;
                cmd.Parameters.Add(sp);
            }
            return cmd;
        }

        // Access SQL -> SQLite. Literals in quotes and [bracketed] names pass as they are.
        internal static string Translate(string sql)
        {
            // Every command passes through here, unlike OleDbCommand, which hands the text to the
            // provider as written; for example, SELECT TOP 5 a & b FROM t WHERE x = @p comes out
            // as SELECT a || b FROM t WHERE x = ? with TOP 5 dropped and LIMIT 5 appended.
            StringBuilder sb = new StringBuilder();
            string top = null;
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    int j = SkipQuoted(sql, i);
                    sb.Append(sql, i, j - i);
                    i = j;
                }
                else if (c == '!' && i > 0 && sql[i - 1] == ']')
                {
                    sb.Append('.');
                    i++;
                }
                else if (c == '&')
                {
                    sb.Append("||");
                    i++;
                }
                else if (c == '@')
                {
                    int j = i + 1;
                    while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_'))
                        j++;
                    sb.Append('?');
                    i = j;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int j = i;
                    while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_'))
                        j++;
                    string word = sql.Substring(i, j - i);
                    bool qualified = PrevChar(sql, i) == '.';
                    int k = SkipSpaces(sql, j);
                    bool call = k < n && sql[k] == '(';
                    string lower = word.ToLowerInvariant();
                    if (qualified)
                    {
                        sb.Append(Reserved(lower) ? "[" + word + "]" : word);
                        i = j;
                    }
                    else if (lower == "now")
                    {
                        sb.Append("datetime('now','localtime')");
                        i = j;
                    }
                    else if (lower == "true" || lower == "false")
                    {
                        sb.Append(lower == "true" ? "1" : "0");
                        i = j;
                    }
                    else if (lower == "top" && top == null && k < n && char.IsDigit(sql[k]))
                    {
                        int e = k;
                        while (e < n && char.IsDigit(sql[e]))
                            e++;
                        top = sql.Substring(k, e - k);
                        i = e;
                    }
                    else if (lower == "delete" && k < n && sql[k] == '*')
                    {
                        sb.Append(word);
                        i = k + 1;
                    }
                    else if ((lower == "right" || lower == "isnull") && call)
                    {
                        // For example, Right(s, 3) becomes substr(s, -( 3)), taking the last three
                        // characters.
                        int close = SkipQuoted(sql, k);
                        List<string> args = SplitArgs(sql.Substring(k + 1, close - k - 2));
                        if (lower == "right" && args.Count == 2)
                            sb.Append("substr(" + Translate(args[0]) + ", -(" + Translate(args[1]) + "))");
                        else if (lower == "isnull" && args.Count == 1)
                            sb.Append("((" + Translate(args[0]) + ") IS NULL)");
                        else
                            sb.Append(word + "(" + Translate(sql.Substring(k + 1, close - k - 2)) + ")");
                        i = close;
                    }
                    else
                    {
                        sb.Append(Reserved(lower) ? "[" + word + "]" : word);
                        i = j;
                    }
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            string result = sb.ToString();
            if (top != null)
                result = result.TrimEnd(' ', '\t', '\r', '\n', ';') + " LIMIT " + top;
            return result;
        }

        // Column names of the project's tables that are keywords in SQLite but not in its Access queries.
        private static bool Reserved(string lower)
        {
            return lower == "default" || lower == "index" || lower == "unique";
        }

        private static char PrevChar(string sql, int i)
        {
            while (--i >= 0)
                if (!char.IsWhiteSpace(sql[i]))
                    return sql[i];
            return '\0';
        }

        private static int SkipSpaces(string sql, int i)
        {
            while (i < sql.Length && char.IsWhiteSpace(sql[i]))
                i++;
            return i;
        }

        // From an opening quote, bracket or parenthesis to just past its closing one.
        private static int SkipQuoted(string sql, int i)
        {
            char open = sql[i];
            char close = open == '[' ? ']' : open == '(' ? ')' : open;
            int depth = 0;
            for (int j = i + 1; j < sql.Length; j++)
            {
                char c = sql[j];
                if (open == '(' && (c == '\'' || c == '"' || c == '['))
                    j = SkipQuoted(sql, j) - 1;
                else if (open == '(' && c == '(')
                    depth++;
                else if (c == close)
                {
                    if ((open == '\'' || open == '"') && j + 1 < sql.Length && sql[j + 1] == close)
                        j++;
                    else if (depth-- == 0)
                        return j + 1;
                }
            }
            return sql.Length;
        }

        private static List<string> SplitArgs(string args)
        {
            List<string> list = new List<string>();
            int start = 0;
            for (int j = 0; j < args.Length; j++)
            {
                char c = args[j];
                if (c == '\'' || c == '"' || c == '[' || c == '(')
                    j = SkipQuoted(args, j) - 1;
                else if (c == ',')
                {
                    list.Add(args.Substring(start, j - start));
                    start = j + 1;
                }
            }
            list.Add(args.Substring(start));
            return list;
        }
    }
}
