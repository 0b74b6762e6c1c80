using System;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using GarvaTo.Sql.XmlDocumentation;

namespace DatabaseToXml
{
    class Program
    {
        static ServerConnection connection;
        static Server server;
        static Database database;
        static Regex filterPattern;

        static void Main(string[] args)
        {
            var arguments = new Arguments(args);
            WriteAppHeader();
            InitArguments(arguments);
#if DEBUG
            Console.ReadLine();
#endif
        }

        static void WriteAppHeader()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var titleAttribute = (AssemblyTitleAttribute)assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0];
            var descriptionAttribute = (AssemblyDescriptionAttribute)assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0];
            var version = assembly.GetName().Version.ToString();
            Console.WriteLine(titleAttribute.Title + " " + version);
            Console.WriteLine(descriptionAttribute.Description);
        }

        static void WriteAppHelp()
        {
            Console.Write(GetTextResource("Help.txt"));
        }

        static string GetTextResource(string name) {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using (TextReader reader = new StreamReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".Resources." + name)))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Connect to the database. 
        /// Create new database if file name is specified.
        /// </summary>
        static void InitArguments(Arguments arguments)
        {
            bool isValid = true;

            if (arguments.Count == 0 ||  arguments.ContainsKey("?")) {
                WriteAppHelp();
                return;
            }

            Console.WriteLine("");

            if (string.IsNullOrEmpty(arguments["d"]) && string.IsNullOrEmpty(arguments["f"]))
            {
                Console.WriteLine("Please specify database name!");
                isValid = false;
            }

            if (!string.IsNullOrEmpty(arguments["r"]))
            {
                try
                {
                    filterPattern = new Regex(arguments["r"]);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Pattern Error:");
                    Console.WriteLine(ex.Message);
                    isValid = false;
                }
            }

            if (isValid)
            {
                var success = InitConnection(arguments);
                if (success)
                {
                    if (!string.IsNullOrEmpty(arguments["c"]))
                    {
                        WriteCode(arguments);
                    }

                    if (!string.IsNullOrEmpty(arguments["g"]))
                    {
                        GenerateSqlScript(arguments, true, FileMode.Create);
                        GenerateSqlScript(arguments, false, FileMode.Append);
                    }
                }
            }
        }

        static bool InitConnection(Arguments arguments)
        {
            connection = new ServerConnection();
            var csb = new SqlConnectionStringBuilder();
            csb.DataSource = "localhost"; // Default data source.
            if (arguments.ContainsKey("t"))
            {
                csb.IntegratedSecurity = true;
            }
            if (arguments.ContainsKey("u")) csb.UserID = arguments["u"];
            if (arguments.ContainsKey("p")) csb.Password = arguments["p"];
            if (arguments.ContainsKey("s")) csb.DataSource = arguments["s"];
            var displayCsb = new SqlConnectionStringBuilder(csb.ConnectionString);
            if (!string.IsNullOrEmpty(displayCsb.Password)) displayCsb.Password = "********";
            Console.WriteLine("Connection String: " + displayCsb.ConnectionString);
            connection.ConnectionString = csb.ConnectionString;
            server = new Server(connection);
            server.SetDefaultInitFields(typeof(StoredProcedure), true);
            Console.Write("Connecting...");

            try
            {
                server.ConnectionContext.Connect(); // Connect to the server.
                Console.Write(" Success!\r\n");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.Message + ex.GetBaseException().Message);
            }

            if (server.ConnectionContext.IsOpen) // If connected successfully.
            {
                var databaseName = arguments["d"];
                if (!string.IsNullOrEmpty(arguments["f"]))
                {
                    databaseName = "TempDatabase";
                    var fileString = arguments["f"];
                    // If database already exists.
                    if (server.Databases.Contains(databaseName))
                    {
                        Console.WriteLine("Drop '" + databaseName + "' Database.");
                        database = server.Databases[databaseName];
                        // Drop it (delete it).
                        try
                        {
                            database.Drop();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            return false;
                        }
                    }
                    database = new Database(server, databaseName);
                    Console.WriteLine("Create '" + databaseName + "' Database.");
                    // Create database.
                    database.Create();
                    var fi = new FileInfo(fileString);
                    if (fi.Exists)
                    {
                        // Import SQL script.
                        Console.WriteLine("Import SQL Script: " + fileString);
                        string script = File.ReadAllText(fi.FullName);
                        try
                        {
                            database.ExecuteNonQuery(script, ExecutionTypes.ContinueOnError);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.InnerException.Message);
                            return false;
                        }
                    }
                }
                else
                {
                    // Connect to the database.
                    database = server.Databases[databaseName];
                    if (database == null)
                    {
                        Console.WriteLine("Database '" + databaseName + "' not found.");
                        return false;
                    }
                }
            }
            return server.ConnectionContext.IsOpen;
        }


        static bool WriteCode(Arguments arguments)
        {
            var fileString = arguments["c"]; // Use output file name.
            if (!string.IsNullOrEmpty(fileString))
            {
                var fi = new FileInfo(fileString);
                Console.WriteLine("Write to File:" + fi.FullName);
                if (fi.Exists) fi.Delete();
                var sw = new StreamWriter(fi.FullName, false);
                sw.WriteLine("using GarvaTo.Sql.XmlDocumentation.SqlDataTypes;");
                sw.Write(GetTextResource("SqlDataType.txt"));
                sw.WriteLine();
                sw.WriteLine("namespace Database");
                sw.WriteLine("{");
                sw.WriteLine("\t///<summary></summary>");
                sw.WriteLine("\tpublic class Procedures");
                sw.WriteLine("\t{");
                var storedProcedures = database.StoredProcedures; // Get procedures.
                var count = storedProcedures.Count;
                for (int i = 0; i < count; i++)
                {
                    if (!storedProcedures[i].IsSystemObject && !storedProcedures[i].IsEncrypted)
                    {
                        var procedure = storedProcedures[i];
                        bool isValid = true;
                        if (filterPattern != null)
                        {
                            isValid = filterPattern.IsMatch(procedure.Name);
                        }
                        if (isValid)
                        {
                            Console.WriteLine("Export: " + procedure.Name);
                            var comments = new XmlComments(procedure, true);
                            sw.WriteLine(comments.ToComments("\t\t/// ", true));
                            sw.WriteLine("\t\tpublic int " + procedure.Name + "(");
                            for (int p = 0; p < procedure.Parameters.Count; p++)
                            {
                                sw.Write("\t\t\t" + procedure.Parameters[p].DataType.SqlDataType.ToString() + " " + procedure.Parameters[p].Name.Replace("@", ""));
                                if (p < procedure.Parameters.Count - 1) sw.Write(",");
                                sw.WriteLine();
                            }
                            sw.WriteLine("\t\t){");
                            sw.WriteLine("\t\t\treturn 0;");
                            sw.WriteLine("\t\t}");
                            sw.WriteLine();
                        }
                    }
                }
                sw.WriteLine("\t}"); // Close method class
                sw.WriteLine("}"); // Close Namespace
                sw.Flush();
                sw.Close();
            }
            return true;
        }

        /// <summary>
        /// Generate SQL Script.
        /// </summary>
        static bool GenerateSqlScript(Arguments arguments, bool scriptDrops, FileMode fileMode)
        {
            var fileString = arguments["g"]; // Use output file name.
            var fi = new FileInfo(fileString);
            var scriptingFiles = arguments["gd"];
            DirectoryInfo folder = null;
            var scriptNames = false;
            if (!string.IsNullOrEmpty(scriptingFiles))
            {
                folder = new DirectoryInfo(scriptingFiles);
                scriptNames = folder.Exists && !string.IsNullOrEmpty(scriptingFiles);
            }

            var scriptingOptions = new ScriptingOptions();
            scriptingOptions.IncludeIfNotExists = scriptDrops;
            scriptingOptions.ScriptDrops = scriptDrops; // Create or drop procedure?
            scriptingOptions.AppendToFile = true; // Append each line to a file.
            scriptingOptions.Permissions = true; // Script permissions?

            var fs = new FileStream(fi.FullName, fileMode);
            TextWriter tw = new StreamWriter(fs);

            FileStream fs2 = null;
            TextWriter tw2 = null;

            string scriptType = scriptDrops ? "Procedure Drops" : "Stored Procedures";
            Console.WriteLine();
            Console.WriteLine("Generate " + scriptType + ".");
            Console.WriteLine("Scripting To:");
            Console.WriteLine(fi.FullName);
            Console.WriteLine();
            var storedProcedures = database.StoredProcedures; // Get procedures.
            var count = storedProcedures.Count;
            for (int i = 0; i < count; i++)
            {
                if (!storedProcedures[i].IsSystemObject && !storedProcedures[i].IsEncrypted)
                {
                    var procedure = storedProcedures[i];
                    bool isValid = true;
                    if (filterPattern != null)
                    {
                        isValid = filterPattern.IsMatch(procedure.Name);
                    }
                    if (isValid)
                    {
                        if (scriptNames)
                        {
                            var fileString2 = folder.FullName + "\\" + procedure.Name + ".sql";
                            fs2 = new FileStream(fileString2, fileMode);
                            tw2 = new StreamWriter(fs2);
                        }
                        Console.WriteLine("    " + procedure.Name);
                        var sblist = procedure.Script(scriptingOptions);
                        foreach (string scriptText in sblist)
                        {
                            
                            var reProc = new Regex(@"\s*CREATE\s+PROC", RegexOptions.IgnoreCase);
                            if (reProc.IsMatch(scriptText))
                            {
                                var xmlComments = new XmlComments(procedure, true, false);
                                var head = string.Empty;
                                // Replace body.
                                if (arguments.ContainsKey("a"))
                                {
                                    head = OldTemplate(procedure, xmlComments, arguments);
                                }
                                else
                                {
                                    head = xmlComments.ToComments("--- ", true, false);
                                }
                                var body = XmlComments.RemoveSqlComments(scriptText);
                                if (arguments.ContainsKey("ru"))
                                {
                                    var re = new Regex(@"NOLOCK", RegexOptions.IgnoreCase);
                                    body = re.Replace(body, "READUNCOMMITTED");
                                }
                                // Fix procedure name.
                                if (arguments.ContainsKey("fn"))
                                {
                                    var re = new Regex(@"CREATE\s+(PROC|PROCEDURE)\s+([^\s\(]+)", RegexOptions.Multiline);
                                    body = re.Replace(body, "CREATE PROCEDURE [dbo].[" + procedure.Name +"]");
                                }
                                // Fix types.
                                if (arguments.ContainsKey("fv"))
                                {
                                    var pairs = new string[]{
                                        "sysname"  , "NVarChar(128)"  ,
                                        "BigInt"   , "BigInt"         ,
                                        "UniqueIdentifier"   , "UniqueIdentifier"         ,
                                        "NVarChar" , "NVarChar"       ,
                                        "NText"    , "NText"          ,
                                        "SmallInt" , "SmallInt"       ,
                                        "DateTime" , "DateTime"       ,
                                        "TimeStamp", "TimeStamp"      ,
                                        @"([\s])Int([\s,])", @"$1Int$2"   ,
                                        @"([\s])Bit([\s,])", @"$1Bit$2"   ,
                                    };
                                    var pc = pairs.Length / 2;
                                    for (var p = 0; p < pc; p++)
                                    {
                                        var re2 = new Regex(pairs[p * 2], RegexOptions.IgnoreCase);
                                        body = re2.Replace(body, pairs[p * 2 + 1]);
                                    }
                                }
                                if (head.Length > 0)
                                {
                                    tw.WriteLine(head);
                                    if (scriptNames) tw2.WriteLine(head);
                                }
                                tw.WriteLine(body);
                                if (scriptNames) tw2.WriteLine(body);
                            }
                            else
                            {
                                tw.WriteLine(scriptText);
                                if (scriptNames) tw2.WriteLine(scriptText);
                            }
                            tw.WriteLine("GO");
                            if (scriptNames) tw2.WriteLine("GO");
                        }
                        if (scriptNames)
                        {
                            tw2.Flush();
                            tw2.Close();
                        }
                    }
                }
            }
            tw.Flush();
            tw.Close();
            return true;
        }

        public static string OldTemplate(StoredProcedure procedure, XmlComments xmlComments, Arguments arguments)
        {
            var summary = xmlComments.Summary.InnerText.Replace("\r", "").Replace("\n", "");
            var header = GetTextResource("HeaderTemplate.txt");
            if (!string.IsNullOrEmpty(arguments["a"]))
            {
                header = File.ReadAllText(arguments["a"]);
            }
            for (var c = 'a'; c <= 'z'; c++)
            {
                header = header.Replace("$a" + c, arguments["a" + c]);
            }
            header = header.Replace("$ProcedureName", procedure.Schema + "." + procedure.Name);
            header = header.Replace("$ProcedureFile", procedure.Schema + "." + procedure.Name + ".PRC");
            header = header.Replace("$HistoryRecord", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Modified");
            header = header.Replace("$DocSummary", summary);
            return header;
        }

    }
}
