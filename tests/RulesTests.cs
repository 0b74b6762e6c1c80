/*
 * Checks in-process how XmlComments reads and rewrites the --- doc block above CREATE, and how
 * Arguments parses switches. Each procedure comes from a one-procedure database written into a
 * fresh temp folder through the Smo classes.
 */
using System;
using System.IO;
using GarvaTo.Sql.XmlDocumentation;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules that DatabaseToXml rests on: its switches and the XML doc comments it reads.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// The environment variable is process-wide, so each call points every later Server at a
        /// new folder. The procedure is then read back through Databases, from the file as it was
        /// written.
        /// </summary>
        static StoredProcedure Procedure(string script)
        {
            string folder = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("SQL_STANDIN_DIR", folder);
            var server = new Server(new ServerConnection { ConnectionString = "Data Source=localhost" });
            var database = new Database(server, "Rules");
            database.Create();
            database.ExecuteNonQuery(script, ExecutionTypes.ContinueOnError);
            return server.Databases["Rules"].StoredProcedures[0];
        }

        /// <summary>
        /// The first -- line lies outside the doc block, the --- line after AS belongs to the body,
        /// and X names no parameter.
        /// </summary>
        const string Commented =
            "-- Not part of the doc comment.\r\n--- <summary>Adds\r\n--- a row.</summary>\r\n--- <param name=\"B\">Second.</param>\r\n--- <param name=\"X\">None such.</param>\r\n" +
            "CREATE PROC P @A int, @B int, @C int AS\r\n--- body line\r\nSELECT 1";

        [Fact]
        public void ParamsAreAddedInOrderAndUnknownOnesDropped()
        {
            // With true, the param tags follow the parameter order A, B, C: missing ones are added
            // empty and X is dropped. ToComments with false leaves all params out.
            var comments = new XmlComments(Procedure(Commented), true);
            Assert.Equal("/// <summary>Adds\r\n/// a row.</summary>\r\n/// <param name=\"A\" />\r\n/// <param name=\"B\">Second.</param>\r\n/// <param name=\"C\" />", comments.ToComments("/// ", true));
            Assert.Equal("/// <summary>Adds\r\n/// a row.</summary>", comments.ToComments("/// ", false));

            // With the extra false the block is kept as written, X included, and Summary's
            // InnerText comes without the --- prefixes.
            var kept = new XmlComments(Procedure(Commented), false, false);
            Assert.Equal("--- <summary>Adds\r\n--- a row.</summary>\r\n--- <param name=\"B\">Second.</param>\r\n--- <param name=\"X\">None such.</param>", kept.ToComments("--- ", true, false));
            Assert.Equal("Adds\na row.", kept.Summary.InnerText);
        }

        [Fact]
        public void MissingSummaryIsEmpty()
        {
            // Without a doc block the summary is empty, written as a self-closing tag, and no
            // params are added because P has none.
            var comments = new XmlComments(Procedure("CREATE PROCEDURE P AS SELECT 1"), true);
            Assert.Equal("", comments.Summary.InnerText);
            Assert.Equal("-- <summary />", comments.ToComments("-- ", true));
        }

        [Fact]
        public void RemoveSqlCommentsKeepsAllButTheDocBlock()
        {
            // Only the --- block above CREATE is removed; the -- line and the --- line in the body
            // stay.
            Assert.Equal("-- Not part of the doc comment.\r\nCREATE PROC P @A int, @B int, @C int AS\r\n--- body line\r\nSELECT 1", XmlComments.RemoveSqlComments(Commented));
        }

        [Fact]
        public void ArgumentsKeepFirstValueAndStripQuotes()
        {
            // Switches may start with /, - or --, take their value after : or = or as the next
            // argument, and lose their quotes. Names ignore case. -T is followed by another
            // switch, so it reads "true". /d:Other is ignored because d already has the value
            // Shop.
            var arguments = new Arguments(new[] { "/s:host,1433", "-T", "--d", "'Shop'", "/d:Other", "/a:", "/g=\"out.sql\"", "/f", "C:\\data\\Shop.sql" });
            Assert.Equal("host,1433", arguments["s"]);
            Assert.Equal("true", arguments["t"]);
            Assert.Equal("Shop", arguments["D"]);
            Assert.Equal("", arguments["a"]);
            Assert.Equal("out.sql", arguments["g"]);
            Assert.Equal("C:\\data\\Shop.sql", arguments["f"]);
            Assert.Null(arguments["c"]);
            // Six switches are counted: s, t, d, a, g and f.
            Assert.Equal(6, arguments.Count);
        }
    }
}
