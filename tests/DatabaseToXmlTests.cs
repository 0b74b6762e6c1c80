/*
 * Runs DatabaseToXml.exe under mono in a fresh temp folder for each test, then checks what it
 * prints and the files it writes. The areas covered are the help text, the argument checks, the
 * import of a script into TempDatabase, the C# code file with doc comments, and the
 * drop-then-create scripts. xUnit builds a new instance for each test, so every test gets its own
 * folder, and the database files go to that folder's db subfolder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs DatabaseToXml.exe as a user would, against the stand-in's folder in a temp folder.
    /// </summary>
    public class DatabaseToXmlTests
    {
        /// <summary>
        /// One table and two procedures, each batch ended by GO. The first procedure has a --- doc
        /// block whose Gone param matches no parameter, plus a --- line inside its body. The second
        /// uses the short CREATE PROC form without brackets and a (nolock) hint. The tests check
        /// how each of these survives.
        /// </summary>
        public const string Script =
            "CREATE TABLE [dbo].[Category] (\r\n\t[RecordId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,\r\n\t[Title] nvarchar(200) NULL\r\n)\r\nGO\r\n" +
            "--- <summary>\r\n--- Insert a category.\r\n--- </summary>\r\n--- <param name=\"Title\">Its title.</param>\r\n--- <param name=\"Gone\">No such parameter.</param>\r\n" +
            "CREATE PROCEDURE [dbo].[Category_Insert] (\r\n\t@RecordId int OUTPUT,\r\n\t@Title nvarchar(200)\r\n)\r\nAS\r\n--- ----- body\r\nINSERT INTO Category (Title) SELECT @Title FROM Category WITH (NOLOCK)\r\nGO\r\n" +
            "CREATE PROC Other_List @Name sysname AS select * from Category (nolock)\r\nGO\r\n";

        readonly string folder = Path.Combine(Path.GetTempPath(), "dtx-" + Guid.NewGuid().ToString("N"));

        public DatabaseToXmlTests()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "script.sql"), Script);
        }

        string Path_(string name) { return Path.Combine(folder, name); }

        /// <summary>
        /// The program ends its own lines with the system's line break and the comments' with CR LF.
        /// </summary>
        static string Read(string path) { return File.ReadAllText(path).Replace("\r\n", "\n"); }

        /// <summary>
        /// Standard input is closed at once so the program has nothing to read. Output is read to
        /// the end before WaitForExit, so a full pipe cannot stall the child.
        /// </summary>
        string Run(params string[] args)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DatabaseToXml.exe") + "\" " + string.Join(" ", args));
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.WorkingDirectory = folder;
            // Database files are written to db under the test folder, which lets
            // ChecksStopBeforeAnythingIsDone see whether any were made.
            start.EnvironmentVariables["SQL_STANDIN_DIR"] = Path_("db");
            // Mono's IOMAP setting lets the program resolve paths without regard to case or
            // backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void HelpShowsHeaderAndSwitches()
        {
            // With no arguments and with /? the same help is printed, and no connection is
            // attempted.
            foreach (string output in new[] { Run(), Run("/?") })
            {
                Assert.StartsWith("Database To XML 1.0.0.0", output);
                Assert.Contains("stored procedures of a SQL Server database", output);
                Assert.Contains("/gd:folder", output);
                Assert.DoesNotContain("Connecting", output);
            }
        }

        [Fact]
        public void ChecksStopBeforeAnythingIsDone()
        {
            // Each check must stop the program before it connects: a missing database name, a bad
            // /r regex, an unknown database, or an unreachable server.
            string output = Run("/c:code.cs");
            Assert.Contains("Please specify database name!", output);
            Assert.DoesNotContain("Connecting", output);
            output = Run("/d:Shop", "/r:\"(\"", "/c:code.cs");
            Assert.Contains("Pattern Error:", output);
            Assert.DoesNotContain("Connecting", output);
            Assert.Contains("Database 'Missing' not found.", Run("/d:Missing", "/c:code.cs"));
            output = Run("/s:far.example", "/f:script.sql", "/c:code.cs");
            Assert.Contains("Failed to connect to server far.example.", output);
            // None of the failed runs may leave a code file or any database file behind.
            Assert.False(File.Exists(Path_("code.cs")));
            Assert.False(Directory.Exists(Path_("db")) && Directory.GetFiles(Path_("db")).Length > 0);
        }

        [Fact]
        public void ImportReplacesTempDatabase()
        {
            // The first run leaves TempDatabase in place, so the second must drop it before
            // importing. The file then holds the script once, followed by the GO that
            // ExecuteNonQuery appends.
            Run("/f:script.sql", "/c:first.cs");
            string output = Run("/f:script.sql", "/c:code.cs");
            Assert.Contains("Drop 'TempDatabase' Database.", output);
            Assert.Contains("Import SQL Script: script.sql", output);
            Assert.Equal(Script + "\r\nGO\r\n", File.ReadAllText(Path.Combine(Path_("db"), "TempDatabase.sql")));
            Assert.Contains("Export: Category_Insert", output);
            // Reading the existing TempDatabase must give the same code file as importing the
            // script did.
            Run("/d:TempDatabase", "/c:again.cs");
            Assert.Equal(Read(Path_("code.cs")), Read(Path_("again.cs")));
        }

        [Fact]
        public void CodeFileCompilesWithDocComments()
        {
            // /r:^Category keeps only procedures whose names match, so Other_List is left out.
            Run("/f:script.sql", "/c:code.cs", "/r:^Category");
            string code = Read(Path_("code.cs"));
            Assert.StartsWith("using GarvaTo.Sql.XmlDocumentation.SqlDataTypes;", code);
            // RecordId has no doc line, so it gets an empty param tag in its parameter position,
            // and the unknown Gone tag is dropped from the code.
            Assert.Contains("\t\t/// <param name=\"RecordId\" />\n\t\t/// <param name=\"Title\">Its title.</param>", code);
            Assert.DoesNotContain("Gone", code);
            Assert.DoesNotContain("Other_List", code);
            Assert.Contains("public int Category_Insert(\n\t\t\tInt RecordId,\n\t\t\tNVarChar Title\n\t\t){", code);

            // Compiling with mcs and -doc checks that the file is valid C#, and that the doc
            // comments reach the XML file under the method's full signature.
            var mcs = Process.Start(new ProcessStartInfo("mcs", "-target:library -doc:code.xml -out:code.dll code.cs") { WorkingDirectory = folder, UseShellExecute = false });
            mcs.WaitForExit();
            Assert.Equal(0, mcs.ExitCode);
            string xml = Read(Path_("code.xml"));
            Assert.Contains("M:Database.Procedures.Category_Insert(GarvaTo.Sql.XmlDocumentation.SqlDataTypes.Int,GarvaTo.Sql.XmlDocumentation.SqlDataTypes.NVarChar)", xml);
            Assert.Contains("Insert a category.", xml);
        }

        [Fact]
        public void ScriptsWriteDropsThenCreates()
        {
            // /g writes every procedure into one script; /gd writes one file per procedure into
            // procs, which the test creates first.
            Directory.CreateDirectory(Path_("procs"));
            Run("/f:script.sql", "/g:all.sql", "/gd:procs");
            string all = Read(Path_("all.sql"));
            // drop > 0 means text precedes the first DROP, and create > drop means the drops come
            // before the recreated procedures.
            int drop = all.IndexOf("DROP PROCEDURE [dbo].[Other_List]\nGO");
            // In a script the missing RecordId param is added in order, but the unknown Gone param
            // is kept, unlike in the code file.
            int create = all.IndexOf("--- <summary>\n--- Insert a category.\n--- </summary>\n--- <param name=\"RecordId\" />\n--- <param name=\"Title\">Its title.</param>\n--- <param name=\"Gone\">No such parameter.</param>\nCREATE PROCEDURE [dbo].[Category_Insert]");
            Assert.True(drop > 0 && create > drop);
            Assert.Contains("AS\n--- ----- body\n", all);
            Assert.Contains("--- <summary />\n--- <param name=\"Name\" />\nCREATE PROC Other_List", all);
            Assert.Contains("(nolock)\nGO", all);
            string single = Read(Path.Combine(Path_("procs"), "Other_List.sql"));
            // A single-procedure file starts with the IF EXISTS guard before its text.
            Assert.StartsWith("IF EXISTS", single);
            Assert.Contains("CREATE PROC Other_List", single);

            // This run reads the TempDatabase left by the first run. With an empty /a value the
            // built-in header is added, filled in from /aa. With /ru, /fn and /fv the expected
            // text has the short form expanded, the name bracketed, sysname as NVarChar(128) and
            // (nolock) as (READUNCOMMITTED).
            Run("/d:TempDatabase", "/g:fixed.sql", "/r:Other", "/a:", "/aa:Smith", "/ru", "/fn", "/fv");
            string fixedScript = Read(Path_("fixed.sql"));
            Assert.Contains("-- Procedure: dbo.Other_List", fixedScript);
            Assert.Contains("-- Author:    Smith", fixedScript);
            Assert.Contains("CREATE PROCEDURE [dbo].[Other_List] @Name NVarChar(128) AS select * from Category (READUNCOMMITTED)", fixedScript);
            Assert.DoesNotContain("Category_Insert", fixedScript);

            // With /a naming a file, the header comes from that file: $ProcedureFile becomes
            // schema.name.PRC and $ab becomes the /ab value.
            File.WriteAllText(Path_("mine.txt"), "-- Mine: $ProcedureFile $ab");
            Run("/d:TempDatabase", "/g:mine.sql", "/r:Other", "/a:mine.txt", "/ab:x");
            Assert.Contains("-- Mine: dbo.Other_List.PRC x\nCREATE PROC", Read(Path_("mine.sql")));
        }
    }
}
