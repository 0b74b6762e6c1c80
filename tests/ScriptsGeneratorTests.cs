/*
 * Builds MainForm in a window and drives the Generate Action Scripts tab through its named
 * controls: connecting through the data connection dialog, listing databases and tables, and
 * checking the procedure scripts generated for a chosen table. Each test gets a new form, disposed
 * afterwards, and a fresh folder holding the Archive and Shop database files.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GarvaTo.Sql.ScriptsGenerator;
using GarvaTo.Sql.ScriptsGenerator.Controls;
using Microsoft.Data.ConnectionUI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the Generate Action Scripts tab as MainForm builds it, under Xvfb, against the
    /// stand-in's folder in a temp folder.
    /// </summary>
    public class ScriptsGeneratorTests : IDisposable
    {
        /// <summary>
        /// Each table has a different key: an identity primary key, a guid primary key declared as
        /// a constraint, no key at all, and a two-column key.
        /// </summary>
        const string Shop =
            "CREATE TABLE [dbo].[Orders] (\r\n\t[OrderId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,\r\n\t[Placed] datetime NULL,\r\n\t[RecordEnabled] bit NOT NULL,\r\n\t[Note] nvarchar(50) NULL\r\n)\r\nGO\r\n" +
            "CREATE TABLE Tokens (TokenGuid uniqueidentifier NOT NULL, Value varchar(20), CONSTRAINT PK_Tokens PRIMARY KEY (TokenGuid))\r\nGO\r\n" +
            "CREATE TABLE LogLines (Line nvarchar(max) NOT NULL)\r\nGO\r\n" +
            "CREATE TABLE Lines (Code varchar(8) NOT NULL, LineNo int NOT NULL, PRIMARY KEY (Code, LineNo))\r\nGO\r\n";

        readonly MainForm form;
        readonly GenerateActionScripts control;

        public ScriptsGeneratorTests()
        {
            string folder = Path.Combine(Path.GetTempPath(), "gen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The variable is set before the form is built, so the form lists this folder's
            // databases.
            Environment.SetEnvironmentVariable("SQL_STANDIN_DIR", folder);
            File.WriteAllText(Path.Combine(folder, "Archive.sql"), "CREATE TABLE Old (Id int)");
            File.WriteAllText(Path.Combine(folder, "Shop.sql"), Shop);
            form = new MainForm();
            form.Show();
            // The tab control is reached through MainForm's static TabControls.
            control = MainForm.TabControls.GenerateActionScripts;
        }

        public void Dispose()
        {
            form.Dispose();
        }

        T Find<T>(string name) where T : Control
        {
            // Find searches all nested controls, and Single fails the test if a name is missing or
            // repeated.
            return (T)control.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Each script box is named after its script with TextBox appended.
        /// </summary>
        string Text(string name) { return Find<TextBox>(name + "TextBox").Text; }

        /// <summary>
        /// Opens the connection dialog with Properties..., sets its string and clicks the button.
        /// </summary>
        void Connect(string connectionString, string button)
        {
            // The timer starts before the click and is disposed right after it, so the dialog is
            // found and answered while PerformClick is still running. It stops itself before
            // clicking the button so that it acts only once.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<DataConnectionDialog>().FirstOrDefault();
                if (dialog == null || !dialog.Visible) return;
                timer.Stop();
                dialog.ConnectionString = connectionString;
                Descendants(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
            Find<Button>("ConnectionPropertiesButton").PerformClick();
            timer.Dispose();
        }

        /// <summary>
        /// Controls holds only direct children, so this walks the whole tree depth-first, each
        /// parent before its children, to reach buttons nested in the dialog's panels.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child)) yield return grandChild;
            }
        }

        void Pick(string listBox, string item)
        {
            var list = Find<ListBox>(listBox);
            // Setting SelectedIndex raises the list's selection change as a user's pick would. An
            // item that is not listed gives -1, which clears the selection.
            list.SelectedIndex = list.Items.IndexOf(item);
        }

        static void Click(CheckBox checkBox)
        {
            // CheckBox has no PerformClick, so OnClick is invoked through reflection, which
            // toggles the box as a user's click does.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(checkBox, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void StartsWithActionScriptsTabAndMaskedString()
        {
            // Only one tab page is shown, and the box starts with the default string. After OK,
            // the password is shown masked.
            var tabs = (TabControl)form.Controls.Find("MainTabControl", false).Single();
            Assert.Equal("Generate Action Scripts", tabs.TabPages.Cast<TabPage>().Single().Text);
            Assert.Equal("Data Source=localhost;Integrated Security=True", Text("DbaConnectionString"));
            Assert.Equal(new[] { "Archive", "Shop" }, Find<ListBox>("DatabasesListBox").Items.Cast<string>());
            Connect("Data Source=(local);User ID=sa;Password=secret", "OK");
            Assert.Equal("Data Source=(local);User ID=sa;Password=<hidden>", Text("DbaConnectionString"));
        }

        [Fact]
        public void ConnectListsDatabasesOrShowsError()
        {
            // Cancel keeps the previous string and both databases. An unreachable server empties
            // the list and shows an error. Initial Catalog limits the list to that one database.
            var databases = Find<ListBox>("DatabasesListBox");
            Connect("Data Source=far.example", "Cancel");
            Assert.Equal("Data Source=localhost;Integrated Security=True", Text("DbaConnectionString"));
            Assert.Equal(2, databases.Items.Count);

            Connect("Data Source=far.example", "OK");
            Assert.Empty(databases.Items);
            Assert.Contains("The server was not found", Find<Label>("InfoLabel").Text);

            Connect("Data Source=.;Initial Catalog=Shop", "OK");
            Assert.Equal(new[] { "Shop" }, databases.Items.Cast<string>());
            Pick("DatabasesListBox", "Shop");
            Assert.Equal(new[] { "Orders", "Tokens", "LogLines", "Lines" }, Find<ListBox>("TablesListBox").Items.Cast<string>());
        }

        [Fact]
        public void PickingDatabaseListsItsTables()
        {
            Pick("DatabasesListBox", "Archive");
            Assert.Equal(new[] { "Old" }, Find<ListBox>("TablesListBox").Items.Cast<string>());
            Pick("DatabasesListBox", "Shop");
            Assert.Equal(new[] { "Orders", "Tokens", "LogLines", "Lines" }, Find<ListBox>("TablesListBox").Items.Cast<string>());
        }

        [Fact]
        public void PickingTableGeneratesProcedures()
        {
            Pick("DatabasesListBox", "Shop");
            Pick("TablesListBox", "Orders");
            string insert = Text("Insert");
            // The insert script starts with an IF EXISTS guard. The identity column becomes an OUT
            // parameter, is left out of the INSERT list, and is set from SCOPE_IDENTITY. The
            // nullable datetime treats the given sentinel value as NULL.
            Assert.StartsWith("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[dbo].[Orders_InsertRecord]')", insert);
            Assert.Contains("GO\r\n--- <summary>\r\n--- Insert new row into [Orders] table.", insert);
            Assert.Contains("CREATE PROCEDURE [dbo].[Orders_InsertRecord]\r\n\t@OrderId Int OUT,\r\n\t@Placed DateTime,\r\n", insert);
            Assert.Contains("IF @Placed = '9999-12-31 23:59:59.997' SET @Placed = NULL\r\n", insert);
            Assert.Contains("INSERT INTO [dbo].[Orders] (\r\n\t[Placed],\r\n\t[RecordEnabled],\r\n\t[Note]\r\n) VALUES (", insert);
            Assert.Contains("SET @OrderId = SCOPE_IDENTITY()\r\n", insert);
            Assert.Contains("SELECT *\r\nFROM [dbo].[Orders] WITH (NOLOCK)\r\nWHERE [OrderId] = @OrderId\r\n", insert);
            Assert.Contains("UPDATE [dbo].[Orders] SET\r\n\t[Placed] = @Placed,\r\n\t[RecordEnabled] = @RecordEnabled,\r\n\t[Note] = @Note\r\nWHERE\r\n\t[OrderId] = @OrderId\r\n", Text("Update"));
            Assert.Contains("CREATE PROCEDURE [dbo].[Orders_SelectRecord]\r\n\t@OrderId Int OUT\r\n", Text("Select"));
            Assert.Contains("CREATE PROCEDURE [dbo].[Orders_SelectRecords]\r\nAS", Text("SelectAll"));
            Assert.Contains("\t@OrderId Int,\r\n\t@RecordEnabled Bit,\r\n\t@Order Sysname,", Text("SelectPaged"));
            Assert.Contains("--- <param name=\"RecordEnabled\" ref=\"dbo.Orders.RecordEnabled\" />", Text("SelectPaged"));
            Assert.Contains("DELETE [dbo].[Orders]\r\nWHERE\r\n\t[OrderId] = @OrderId\r\n", Text("Delete"));
            // All must be the six scripts joined in this order.
            Assert.Equal(insert + Text("Update") + Text("Select") + Text("SelectAll") + Text("SelectPaged") + Text("Delete"), Text("All"));
            Assert.Contains("<td class=\"ColumnName\">Note</td><td class=\"ColumnType\">NVarChar<span class=\"ColumnLength\">(50)</span></td>", Text("Table"));
            Assert.StartsWith("---------------------------------------------------------------\r\n-- Grant Permission To All Stored Procedures", Text("Permissions").Replace("\n", "\r\n").Replace("\r\r", "\r"));

            // The Columns script indents each column by the given number of tabs and puts the
            // prefix in front of it.
            Find<NumericUpDown>("ColumnsTabIdentNumericUpDown").Value = 2;
            Find<TextBox>("ColumnsPrefixTextBox").Text = "o.";
            Assert.StartsWith("\t\to.[OrderId],", Text("Columns"));

            // Each click flips one option: dropping the guard, switching to ALTER, listing the
            // columns instead of *, and leaving out the --- comments.
            Click(Find<CheckBox>("DropCheckBox"));
            Assert.StartsWith("--- <summary>", Text("Insert"));
            Click(Find<CheckBox>("AlterCheckBox"));
            Assert.Contains("ALTER PROCEDURE [dbo].[Orders_DeleteRecord]", Text("Delete"));
            Click(Find<CheckBox>("EnumerateColumnsCheckBox"));
            Assert.Contains("SELECT\t[OrderId],\r\n\t[Placed],", Text("SelectAll"));
            Click(Find<CheckBox>("XmlCommentsCheckBox"));
            Assert.DoesNotContain("--- ", Text("All"));
        }

        [Fact]
        public void EachKindOfKeyTakesItsBranch()
        {
            Pick("DatabasesListBox", "Shop");
            Pick("TablesListBox", "Tokens");
            // A guid key is filled from newid() when null instead of coming from SCOPE_IDENTITY.
            // The paged script declares @empty with the key's type and, since Tokens has no
            // RecordEnabled column, takes no such parameter.
            Assert.Contains("IF @TokenGuid IS NULL\r\nBEGIN\r\n\tSET @TokenGuid = newid()\r\nEND\r\n", Text("Insert"));
            Assert.DoesNotContain("SCOPE_IDENTITY", Text("Insert"));
            Assert.Contains("DECLARE @empty uniqueidentifier\r\n", Text("SelectPaged"));
            Assert.DoesNotContain("@RecordEnabled", Text("SelectPaged"));

            Pick("TablesListBox", "LogLines");
            // Without a key there is no paged script. Insert ends with a select of the whole
            // table, nvarchar(max) is written as max, and Update's WHERE stays empty.
            Assert.Equal("", Text("SelectPaged"));
            Assert.EndsWith("FROM [dbo].[LogLines] WITH (NOLOCK)\r\nGO\r\n", Text("Insert"));
            Assert.Contains("\t@Line NVarChar(max)\r\n", Text("Insert"));
            Assert.Contains("WHERE\r\n\r\nRETURN 0", Text("Update"));

            Pick("TablesListBox", "Lines");
            // The two key columns are joined with AND. The paged script takes its @empty type, its
            // temp table column and its conditions from the first key column, Code.
            Assert.Contains("WHERE\r\n\t[Code] = @Code AND\r\n\t[LineNo] = @LineNo\r\nGO", Text("Select"));
            string paged = Text("SelectPaged");
            Assert.Contains("\t@Code VarChar(8),\r\n", paged);
            Assert.Contains("DECLARE @empty VarChar(8)\r\n", paged);
            Assert.Contains("\tIndexId int IDENTITY (1, 1) NOT NULL,\r\n\tCode VarChar(8)\r\n", paged);
            Assert.Contains("IF (@Code = @empty) AND (@Order = 'ASC')\r\n", paged);
            Assert.Contains("ELSE IF (@Code = @empty) AND (@Order = 'DESC')\r\n", paged);
        }

        [Fact]
        public void CopyPutsCurrentTabTextOnClipboard()
        {
            Pick("DatabasesListBox", "Shop");
            var tabs = Find<TabControl>("ProceduresTabControl");
            // A second table replaces every box's text after Copy has selected it once.
            foreach (string table in new[] { "Orders", "Tokens" })
            {
                Pick("TablesListBox", table);
                foreach (TabPage page in tabs.TabPages)
                {
                    tabs.SelectedTab = page;
                    // Clearing first means a Copy that puts nothing on the clipboard fails the
                    // test instead of matching a stale text.
                    Clipboard.Clear();
                    Find<Button>("CopyButton").PerformClick();
                    // Each page's script is expected in its last text box, which Copy puts on the
                    // clipboard.
                    var box = page.Controls.OfType<TextBox>().Last();
                    Assert.Equal(box.Text, Clipboard.GetText());
                }
            }
        }
    }
}
