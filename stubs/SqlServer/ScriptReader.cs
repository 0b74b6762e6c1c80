// Part of the stand-in for SMO and SQL Server: reads the tables and stored procedures that a
// database file's batches create.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Smo
{
    /// <summary>
    /// Splits a script into batches at lines holding only GO. A CREATE TABLE batch gives a table,
    /// a CREATE PROC or PROCEDURE batch a procedure; other batches give nothing, and the first of
    /// two objects with one name stands.
    /// </summary>
    internal class ScriptReader
    {
        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        const string Name = @"(?:\[[^\]]+\]|[\w#@$]+)";
        const string TwoPartName = "(" + Name + @"(?:\s*\.\s*" + Name + ")?)";
        static readonly Regex GoLine = new Regex(@"^[ \t]*GO[ \t]*\r?$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        static readonly Regex CreateObject = new Regex(@"\A(?:\s*--[^\n]*\n)*\s*CREATE\s+(TABLE|PROC|PROCEDURE)\s+" + TwoPartName, RegexOptions.IgnoreCase);
        static readonly Regex Declaration = new Regex(@"^(" + Name + @")\s+(?:AS\s+)?" + TwoPartName + @"\s*(?:\(([^)]*)\))?(.*)$", Options);
        static readonly Regex ProcedureAs = new Regex(@"(?<!EXECUTE\s+|@[\w@#$]+\s+)\bAS\b", RegexOptions.IgnoreCase);

        public readonly List<Table> Tables = new List<Table>();
        public readonly List<StoredProcedure> StoredProcedures = new List<StoredProcedure>();

        public ScriptReader(string script)
        {
            foreach (string batch in GoLine.Split(script))
            {
                string text = batch.Trim();
                Match create = CreateObject.Match(text);
                if (!create.Success) continue;
                string[] name = create.Groups[2].Value.Split('.').Select(Unquote).ToArray();
                // A name without a schema gets dbo here, whereas SQL Server uses the caller's
                // default schema.
                string schema = name.Length > 1 ? name[0] : "dbo";
                string objectName = name[name.Length - 1];
                // Comments are blanked out, keeping every position, before keywords are looked for.
                string code = Regex.Replace(text, @"--[^\n]*", m => new string(' ', m.Length));
                int end = create.Index + create.Length;
                if (create.Groups[1].Value.ToUpperInvariant() == "TABLE")
                {
                    // A repeated name is skipped whatever its schema, whereas SQL Server fails a
                    // CREATE whose name already exists in the same schema and allows it in
                    // another.
                    if (!Tables.Any(t => Same(t.Name, objectName)))
                        Tables.Add(ReadTable(schema, objectName, code, end));
                }
                else if (!StoredProcedures.Any(p => Same(p.Name, objectName)))
                {
                    StoredProcedures.Add(ReadProcedure(schema, objectName, text, code, end));
                }
            }
        }

        static Table ReadTable(string schema, string name, string code, int start)
        {
            var columns = new List<Column>();
            int open = code.IndexOf('(', start);
            var primaryKey = new List<string>();
            foreach (string part in SplitList(open < 0 ? string.Empty : Enclosed(code, open)))
            {
                if (Regex.IsMatch(part, @"^(CONSTRAINT\s+" + Name + @"\s+)?PRIMARY\s+KEY", Options))
                {
                    string list = Regex.Match(part, @"\(([^)]*)\)").Groups[1].Value;
                    primaryKey.AddRange(list.Split(',').Select(c => Unquote(Regex.Replace(c.Trim(), @"\s+(ASC|DESC)$", "", RegexOptions.IgnoreCase))));
                    continue;
                }
                Match column = Declaration.Match(part);
                if (!column.Success || Regex.IsMatch(part, @"^(CONSTRAINT|UNIQUE|FOREIGN|CHECK|INDEX)\b", Options)) continue;
                string rest = column.Groups[4].Value;
                bool identity = Regex.IsMatch(rest, @"\bIDENTITY\b", Options);
                bool inPrimaryKey = Regex.IsMatch(rest, @"\bPRIMARY\s+KEY\b", Options);
                columns.Add(new Column
                {
                    Name = Unquote(column.Groups[1].Value),
                    DataType = ReadType(column.Groups[2].Value, column.Groups[3].Value),
                    Nullable = !Regex.IsMatch(rest, @"\bNOT\s+NULL\b", Options) && !identity && !inPrimaryKey,
                    Identity = identity,
                    InPrimaryKey = inPrimaryKey
                });
            }
            foreach (Column column in columns.Where(c => primaryKey.Any(k => Same(k, c.Name))))
            {
                column.InPrimaryKey = true;
                column.Nullable = false;
            }
            return new Table(schema, name, columns);
        }

        static StoredProcedure ReadProcedure(string schema, string name, string text, string code, int start)
        {
            Match asKeyword = ProcedureAs.Match(code, start);
            int headerEnd = asKeyword.Success ? asKeyword.Index + asKeyword.Length : text.Length;
            string declarations = code.Substring(start, (asKeyword.Success ? asKeyword.Index : text.Length) - start);
            Match with = Regex.Match(declarations, @"\bWITH\b(.*)$", Options);
            bool isEncrypted = with.Success && Regex.IsMatch(with.Groups[1].Value, @"\bENCRYPTION\b", Options);
            if (with.Success) declarations = declarations.Substring(0, with.Index);
            declarations = declarations.Trim();
            if (declarations.StartsWith("(") && declarations.EndsWith(")"))
                declarations = declarations.Substring(1, declarations.Length - 2);
            var parameters = new List<StoredProcedureParameter>();
            foreach (string part in SplitList(declarations))
            {
                Match parameter = Declaration.Match(part);
                if (!parameter.Success) continue;
                parameters.Add(new StoredProcedureParameter
                {
                    Name = parameter.Groups[1].Value,
                    DataType = ReadType(parameter.Groups[2].Value, parameter.Groups[3].Value),
                    IsOutputParameter = Regex.IsMatch(parameter.Groups[4].Value, @"\bOUT(PUT)?\b", Options)
                });
            }
            return new StoredProcedure(schema, name, text, text.Substring(0, headerEnd), isEncrypted, parameters);
        }

        /// <summary>
        /// The type named, with (max) giving the ...Max type; a name SqlDataType lacks is a user
        /// defined type. The length is the first number in the brackets, -1 for max.
        /// </summary>
        static DataType ReadType(string typeName, string arguments)
        {
            string type = Unquote(typeName.Split('.').Last()).ToLowerInvariant();
            if (type == "rowversion") type = "timestamp";
            if (type == "sql_variant") type = "variant";
            string length = arguments.Split(',')[0].Trim();
            bool max = length.Equals("max", StringComparison.OrdinalIgnoreCase);
            SqlDataType sqlDataType;
            if (!Enum.TryParse(max ? type + "max" : type, true, out sqlDataType) || char.IsDigit(type[0]))
                sqlDataType = SqlDataType.UserDefinedDataType;
            int maximumLength;
            int.TryParse(length, out maximumLength);
            return new DataType(sqlDataType, max ? -1 : maximumLength);
        }

        /// <summary>
        /// The text inside the bracket that opens at the given position and its matching close.
        /// </summary>
        static string Enclosed(string code, int open)
        {
            int depth = 0;
            for (int i = open; i < code.Length; i++)
            {
                if (code[i] == '(') depth++;
                else if (code[i] == ')' && --depth == 0) return code.Substring(open + 1, i - open - 1);
            }
            return code.Substring(open + 1);
        }

        /// <summary>
        /// Splits at the commas that stand outside brackets and quotes.
        /// </summary>
        static IEnumerable<string> SplitList(string list)
        {
            int depth = 0, from = 0;
            bool quoted = false;
            for (int i = 0; i <= list.Length; i++)
            {
                if (i == list.Length || (list[i] == ',' && depth == 0 && !quoted))
                {
                    string part = list.Substring(from, i - from).Trim();
                    if (part.Length > 0) yield return part;
                    from = i + 1;
                }
                else if (list[i] == '\'') quoted = !quoted;
                else if (!quoted && list[i] == '(') depth++;
                else if (!quoted && list[i] == ')') depth--;
            }
        }

        static string Unquote(string name)
        {
            return name.Trim().TrimStart('[').TrimEnd(']');
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
