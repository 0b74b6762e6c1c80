/*
 * Generates T-SQL stored procedure scripts for one table chosen from a SQL Server instance and
 * shows each script in its own tab. A connection string picked in the data connection dialog
 * builds an SMO Server. Choosing a database fills the table list, and choosing a table stores it
 * in the table field and calls RegenerateProcedures, which asks each Get...Procedure method for a
 * script. Those methods read the table field and the Drop, Alter, Enumerate Columns and XML
 * Comments check boxes, and share helpers that filter the table's columns by ParamListType and
 * join them into parameter, column, value and assignment lists. The All tab is the concatenation
 * of the other procedure tabs, and Copy puts the visible tab's text on the clipboard.
 */
using GarvaTo.Sql.XmlDocumentation;
using GarvaTo.Sql.ScriptsGenerator.Properties;
using Microsoft.Data.ConnectionUI;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GarvaTo.Sql.ScriptsGenerator.Controls
{
	public partial class GenerateActionScripts : UserControl
	{
		public GenerateActionScripts()
		{
			InitializeComponent();
			// InitializeComponent has already put the default connection string into the text box,
			// so it is read back and sent through the dbaConnectionString setter, which stores it
			// and rewrites the box with any password masked; a non-empty value then connects and
			// lists databases during construction.
			dbaConnectionString = DbaConnectionStringTextBox.Text;
			// If connection string generated.
			if (dbaConnectionString.Length > 0)
			{
				// Create server.
				CreateServer();
			}
		}

		/// <summary>
		/// Holds the unmasked connection string; the SMO connection and the connection dialog
		/// receive this value, while the text box only shows the masked copy.
		/// </summary>
		private string m_dbaConnectionString;

		/// <summary>
		/// Keyword placed before PROCEDURE in every generated script: ALTER when the Use ALTER box
		/// is checked, otherwise CREATE.
		/// </summary>
		public string CreateOrAlter
		{
			get { return AlterCheckBox.Checked ? "ALTER" : "CREATE"; }
		}

		string filterConnectionString(string text)
		{
			// Matches a Password or PWD key in any letter case, optional whitespace before the
			// equals sign, the value up to the next semicolon, and any run of semicolons after it,
			// as three groups.
			var rx = new Regex("(Password|PWD)\\s*=([^;]*)([;]*)", RegexOptions.IgnoreCase);
			// Keeps the key as written and the trailing semicolons but replaces the value, so
			// "Server=a;pwd = s1;" becomes "Server=a;pwd=<hidden>;"; whitespace before the equals
			// sign is dropped.
			return rx.Replace(text, "$1=<hidden>$3");
		}


		/// <summary>
		/// Every assignment must go through this property so the stored value and the masked
		/// display stay in step; reading the text box back would give the masked text, not the
		/// password.
		/// </summary>
		string dbaConnectionString
		{
			get { return m_dbaConnectionString; }
			set
			{
				m_dbaConnectionString = value;
				DbaConnectionStringTextBox.Text = filterConnectionString(value);

			}
		}

		/// <summary>
		/// SMO objects chained by selection: connection and server come from CreateServer, database
		/// from the databases list, and each later step dereferences the earlier one.
		/// </summary>
		ServerConnection connection;
		Server server;
		Database database;

		private void DbaConnectionButton_Click(object sender, EventArgs e)
		{
			// The dialog is limited to the SQL Server source and provider and opened on the
			// current unmasked string, so existing settings carry over for editing.
			var dcd = new DataConnectionDialog();
			dcd.DataSources.Add(DataSource.SqlDataSource);
			dcd.SetSelectedDataProvider(DataSource.SqlDataSource, DataProvider.SqlDataProvider);
			dcd.ConnectionString = dbaConnectionString;
			// Only an OK result replaces the connection; on cancel the current server, lists and
			// scripts stay as they are.
			if (DataConnectionDialog.Show(dcd) == DialogResult.OK)
			{
				dbaConnectionString = dcd.ConnectionString;
				// Create server.
				CreateServer();
			}
		}

		/// <summary>
		/// Builds new connection and server objects from the current unmasked string, then refills
		/// the database list from them.
		/// </summary>
		public void CreateServer()
		{
			connection = new ServerConnection();
			// No query runs here; the first server access is the Databases count read in
			// FillDatabases, inside its try block.
			connection.ConnectionString = dbaConnectionString;
			server = new Server(connection);
			// Fill databases list.
			FillDatabases();
		}

		public bool FillDatabases()
		{
			DatabasesListBox.Items.Clear();
			InfoLabel.Text = "";
			// A connection string that names a database lists only that one and skips enumerating
			// the server.
			if (!String.IsNullOrEmpty(connection.DatabaseName))
			{
				DatabasesListBox.Items.Add(connection.DatabaseName);
				return true;
			}
			// Get databases count.
			int count = 0;
			try
			{
				// Reading the count is the first call that reaches the server; if it throws, count
				// stays 0, the list stays empty and the time-stamped inner exception message goes
				// to InfoLabel.
				count = server.Databases.Count;
			}
			catch (Exception ex)
			{
				InfoLabel.Text = DateTime.Now.ToString("HH:mm:ss") + " Database: " + ex.InnerException.Message;
			}
			// Add each database name to the list.
			for (int i = 0; i < count; i++)
				DatabasesListBox.Items.Add(server.Databases[i].Name);
			// Returns true on every path, including a failed enumeration; errors show up only in
			// InfoLabel.
			return true;
		}

		/// <summary>
		/// The database is looked up by the selected list text, so the list holds names and not SMO
		/// objects; FillTables then rebuilds the table list from it.
		/// </summary>
		private void DatabasesListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Get selected database.
			database = server.Databases[DatabasesListBox.Text];
			FillTables();
		}

		public void FillTables()
		{
			TablesListBox.Items.Clear();
			InfoLabel.Text = "";
			// Get tables count.
			int count = 0;
			try
			{
				// Same pattern as FillDatabases: a failing count leaves the list empty and reports
				// the time and inner exception message.
				count = database.Tables.Count;
			}
			catch (Exception ex)
			{
				InfoLabel.Text = DateTime.Now.ToString("HH:mm:ss") + " Database: " + ex.InnerException.Message;
			}
			// Add each table name to the list.
			for (int i = 0; i < count; i++)
			{
				// Skip system tables.
				if (!database.Tables[i].IsSystemObject)
					TablesListBox.Items.Add(database.Tables[i].Name);
			}
		}

		/// <summary>
		/// The table every generator method reads; it stays null until a table is chosen, and
		/// RegenerateProcedures returns early while it is null.
		/// </summary>
		Table table;
		private void TablesListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Looked up by name in the current database, then all script tabs are rebuilt at once.
			table = database.Tables[TablesListBox.Text];
			RegenerateProcedures();
		}

		/// <summary>
		/// Wired to the Click event of the Generate DROP box, so the scripts are rebuilt whenever
		/// the user toggles it; the CheckedChanged handler paired with it does nothing.
		/// </summary>
		private void DropCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			RegenerateProcedures();
		}

		/// <summary>
		/// Wired to the Click event of the Use ALTER, Enumerate Columns and XML Comments boxes, so
		/// toggling any of the three rebuilds every script.
		/// </summary>
		private void AlterCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			RegenerateProcedures();
		}

		/// <summary>
		/// Rebuilds every generated tab from the table field and the current check boxes; the
		/// Permissions tab is not touched, since its text is bound to a setting.
		/// </summary>
		public void RegenerateProcedures()
		{
			// Guards the generators, which all dereference table without checking it.
			if (table == null)
				return;
			InsertTextBox.Text = GetInsertProcedure();
			UpdateTextBox.Text = GetUpdateProcedure();
			SelectTextBox.Text = GetSelectProcedure();
			SelectAllTextBox.Text = GetSelectAllProcedure();
			SelectPagedRecordsTextBox.Text = GetSelectPagedRecordsProcedure();
			DeleteTextBox.Text = GetDeleteProcedure();
			// The Table tab gets an HTML table of every column rather than SQL.
			TableTextBox.Text = GetParametersTableWithType(table, ParamListType.All);
			RefreshColumnsTextBox();
			// All is filled last because it concatenates the six procedure boxes in Insert,
			// Update, Select, SelectAll, SelectPaged, Delete order; each script ends with GO, so
			// the result runs as separate batches.
			AllTextBox.Clear();
			AllTextBox.AppendText(InsertTextBox.Text);
			AllTextBox.AppendText(UpdateTextBox.Text);
			AllTextBox.AppendText(SelectTextBox.Text);
			AllTextBox.AppendText(SelectAllTextBox.Text);
			AllTextBox.AppendText(SelectPagedRecordsTextBox.Text);
			AllTextBox.AppendText(DeleteTextBox.Text);
		}

		#region Procedures Generation

		/// <summary>
		/// Builds the insert procedure: parameters for every column, nullable datetime sentinels
		/// turned into NULL, a new GUID key when none is passed, an INSERT of the non-identity
		/// columns, and a SELECT returning the new row.
		/// </summary>
		public string GetInsertProcedure()
		{
			StringBuilder sb = new StringBuilder();
			string procedureName = GetProcedureName("InsertRecord");
			// With Generate DROP checked, the drop-if-exists block and its own GO come first, so
			// the CREATE starts a fresh batch.
			if (DropCheckBox.Checked) sb.Append(GetDropProcedure(procedureName));
			// Get identity column/
			Column identity = GetIdentity(table);

			// Write XML comments.
			if (XmlCommentsCheckBox.Checked)
			{
				// Three dashes keep these lines valid T-SQL comments while marking them as XML
				// documentation; the History entry is stamped with the date the script is
				// generated.
				sb.Append("--- <summary>\r\n");
				sb.Append("--- Insert new row into [" + table.Name + "] table.\r\n");
				sb.Append("--- </summary>\r\n");
				sb.Append(GetParameterXmlComments(table, ParamListType.All));
				sb.Append("--- <returns>New row.</returns>\r\n");
				sb.Append("--- <remarks>\r\n");
				sb.Append("--- History:\r\n");
				sb.Append("--- \t" + DateTime.Now.ToString("yyyy-MM-dd") + " - Created\r\n");
				sb.Append("--- </remarks>\r\n");
			}
			sb.Append(CreateOrAlter + " PROCEDURE [dbo].[" + procedureName + "]\r\n");
			// Every column, identity included, becomes a parameter, which is what lets the
			// identity parameter be assigned after the insert.
			sb.Append(GetParametersWithType(table, ParamListType.All));
			sb.Append("AS\r\n");
			sb.Append("\r\n");

			Column primaryKey = GetPrimaryKey(table);
			bool dateTimeDefaultSignIsWritten = false;
			// Only nullable datetime columns get a sentinel check, and the note line is written
			// once, before the first of them.
			for (var i = 0; i < table.Columns.Count; i++)
			{
				if (table.Columns[i].DataType.SqlDataType == SqlDataType.DateTime && table.Columns[i].Nullable)
				{
					if (!dateTimeDefaultSignIsWritten)
					{
						sb.Append("-- Set null value for DateTime from .NET code: .ColumnName = DateTime.MaxValue.\r\n");
						dateTimeDefaultSignIsWritten = true;
						// Because .NET DateTime.MaxValue is "9999-12-31 23:59:59.9999999" 
						// and MS SQL DateTime.MaxValue is "9999-12-31 23:59:59.997" there are few unsupported characters
						// that will cause Out of range error.
						// This is not accepted! SO.. safe trip would be to convert .NET DateTime
						// to MS SQL DateTime and throw away extended precision characters ".9999999".. and yes, 
						// I am going to format to ".997".
					}
					// For a column named Closed this writes IF @Closed = '...' SET @Closed = NULL;
					// the .997 fraction is literal text in the format string, not
					// DateTime.MaxValue's own milliseconds.
					sb.Append("IF @" + table.Columns[i].Name + " = '" + DateTime.MaxValue.ToString("yyyy-MM-dd HH:mm:ss.997") + "' SET @" + table.Columns[i].Name + " = NULL\r\n");
				}
			}
			sb.Append("\r\n");

			// A uniqueidentifier key that is not an identity gets a server-generated newid() when
			// the caller passes NULL; for other key types the caller must supply the value.
			if (primaryKey != null && primaryKey.DataType.SqlDataType == SqlDataType.UniqueIdentifier && !primaryKey.Identity)
			{
				sb.Append("IF @" + primaryKey.Name + " IS NULL\r\n");
				sb.Append("BEGIN\r\n");
				sb.Append("\tSET @" + primaryKey.Name + " = newid()\r\n");
				sb.Append("END\r\n");
				sb.Append("\r\n");
			}


			sb.Append("INSERT INTO [dbo].[" + table.Name + "] (\r\n");
			// Identity columns are left out of both the column list and the VALUES list; both come
			// from the same filter over table column order, so they line up position by position.
			sb.Append(GetColumnsList(table, ParamListType.ExcludeIdentity));
			sb.Append(") VALUES (\r\n");
			sb.Append(GetValuesList(table, ParamListType.ExcludeIdentity));
			sb.Append(")\r\n");

			// Set value for identity parameter.
			if (identity != null)
			{
				// SCOPE_IDENTITY returns the identity created in this scope, so inserts made by
				// triggers do not change it, and writing it into the parameter lets the WHERE
				// below find the row when the identity column is the primary key.
				sb.Append("SET @" + identity.Name + " = SCOPE_IDENTITY()\r\n");
			}

			sb.Append("\r\n");
			sb.Append("-- Return new record.\r\n");
			if (EnumerateColumnsCheckBox.Checked)
			{
				sb.Append("SELECT");
				sb.Append(GetColumnsList(table, ParamListType.All));
			}
			else
			{
				sb.Append("SELECT *\r\n");
			}
			sb.Append("FROM [dbo].[" + table.Name + "] WITH (NOLOCK)\r\n");
			// Only the first primary key column is used here; with no key the WHERE is left out.
			if (primaryKey != null)
				sb.Append("WHERE [" + primaryKey.Name + "] = @" + primaryKey.Name + "\r\n");
			sb.Append("GO\r\n");


			return sb.ToString();
		}

		/// <summary>
		/// Builds a parameterless procedure returning every row of the table, with the same DROP,
		/// XML comment and column enumeration options as the other generators.
		/// </summary>
		public string GetSelectAllProcedure()
		{
			StringBuilder sb = new StringBuilder();
			string procedureName = GetProcedureName("SelectRecords");
			if (DropCheckBox.Checked) sb.Append(GetDropProcedure(procedureName));
			// Write XML comments.
			if (XmlCommentsCheckBox.Checked)
			{
				sb.Append("--- <summary>\r\n");
				sb.Append("--- Select all rows from [" + table.Name + "] table.\r\n");
				sb.Append("--- </summary>\r\n");
				sb.Append(GetParameterXmlComments(table, ParamListType.All));
				sb.Append("--- <returns>All rows from [" + table.Name + "] table.</returns>\r\n");
				sb.Append("--- <remarks>\r\n");
				sb.Append("--- History:\r\n");
				sb.Append("--- \t" + DateTime.Now.ToString("yyyy-MM-dd") + " - Created\r\n");
				sb.Append("--- </remarks>\r\n");
			}
			sb.Append(CreateOrAlter + " PROCEDURE [dbo].[" + procedureName + "]\r\n");
			sb.Append("AS\r\n");
			sb.Append("\r\n");
			if (EnumerateColumnsCheckBox.Checked)
			{
				sb.Append("SELECT");
				sb.Append(GetColumnsList(table, ParamListType.All));
			}
			else
			{
				sb.Append("SELECT *\r\n");
			}
			sb.Append("FROM [dbo].[" + table.Name + "] WITH (NOLOCK)\r\n");
			sb.Append("GO\r\n");

			return sb.ToString();
		}

		/// <summary>
		/// Returns an empty string when the table has no primary key, so the SelectPaged tab and
		/// its part of All stay empty; paging is keyed on the first primary key column.
		/// </summary>
		public string GetSelectPagedRecordsProcedure()
		{
			StringBuilder sb = new StringBuilder();
			Column primary = GetPrimaryKey(table);
			Column identity = GetIdentity(table);
			if (primary != null)
			{
				string procedureName = GetProcedureName("SelectPagedRecords");
				if (DropCheckBox.Checked) sb.Append(GetDropProcedure(procedureName));
				// Write XML comments.
				if (XmlCommentsCheckBox.Checked)
				{
					sb.Append("--- <summary>\r\n");
					sb.Append("--- Select part of records from [" + table.Name + "] table.\r\n");
					sb.Append("--- </summary>\r\n");
					sb.Append(GetParameterXmlComments(table, ParamListType.PrimaryKey));
					if (table.Columns.Contains("RecordEnabled"))
					{
						sb.Append("--- <param name=\"RecordEnabled\" ref=\"dbo." + table.Name + ".RecordEnabled\" />\r\n");
					}
					sb.Append("--- <param name=\"Order\">Order records before paging. Values: ASC, DESC.</param>\r\n");
					sb.Append("--- <param name=\"maximumRows\">Number of rows per page.</param>\r\n");
					sb.Append("--- <param name=\"startRowIndex\">Index of first row in page.</param>\r\n");
					sb.Append("--- <param name=\"totalRowsCount\">Total number of records available.</param>\r\n");
					sb.Append("--- <returns>Page rows.</returns>\r\n");
					sb.Append("--- <remarks>\r\n");
					sb.Append("--- History:\r\n");
					sb.Append("--- \t" + DateTime.Now.ToString("yyyy-MM-dd") + " - Created\r\n");
					sb.Append("--- </remarks>\r\n");
				}
				sb.Append(CreateOrAlter + " PROCEDURE [dbo].[" + procedureName + "]\r\n");
				// The key parameter takes its type text from SqlObjectsToString.GetDataType,
				// appended straight after the name.
				sb.Append("\t@" + primary.Name + SqlObjectsToString.GetDataType(primary.DataType) + ",\r\n");
				// The @RecordEnabled Bit parameter and its doc line are added only when the table
				// has a column of that name.
				if (table.Columns.Contains("RecordEnabled"))
				{
					sb.Append("\t@RecordEnabled Bit,\r\n");
				}
				sb.Append("\t@Order Sysname,\r\n");
				sb.Append("\t@maximumRows Int,\r\n");
				sb.Append("\t@startRowIndex Int,\r\n");
				sb.Append("\t@totalRowsCount Int out\r\n");
				sb.Append("AS\r\n");
				sb.Append("\r\n");
				sb.Append("-- Set the page bounds.\r\n");
				sb.Append("DECLARE @pageLowerBound Int\r\n");
				sb.Append("DECLARE @pageUpperBound Int\r\n");
				sb.Append("SET @pageLowerBound = @startRowIndex\r\n");
				// Example: startRowIndex 20 and maximumRows 10 give bounds 20 and 30, and the page
				// filter below keeps IndexId 21 through 30, the 21st to 30th rows.
				sb.Append("SET @pageUpperBound = @startRowIndex + @maximumRows\r\n");
				sb.Append("\r\n");
				sb.Append("-- Declare empty parameter.\r\n");
				// The sentinel that stands for no key given takes the key's type: a zero GUID for
				// uniqueidentifier keys, otherwise the number 0.
				if (primary.DataType.SqlDataType == SqlDataType.UniqueIdentifier)
				{
					sb.Append("DECLARE @empty uniqueidentifier\r\n");
					sb.Append("SET @empty = '00000000-0000-0000-0000-000000000000'\r\n");
				}
				else
				{
					sb.Append("DECLARE @empty" + SqlObjectsToString.GetDataType(primary.DataType) + "\r\n");
					sb.Append("SET @empty = 0\r\n");
				}
				sb.Append("\r\n");
				sb.Append("-- Create a temp table to store the select results.\r\n");
				sb.Append("DECLARE\t@pageIndexTable TABLE (\r\n");
				// IndexId numbers rows from 1 in insertion order, which follows the ORDER BY, so
				// it serves as the row position used for paging.
				sb.Append("\tIndexId int IDENTITY (1, 1) NOT NULL,\r\n");
				sb.Append("\t" + primary.Name + SqlObjectsToString.GetDataType(primary.DataType) + "\r\n");
				sb.Append(")\r\n");
				sb.Append("\r\n");
				sb.Append("-- Select records into page index table.\r\n");
				// An empty key pages every row in the given order and any other key selects its own
				// row; an empty key with another order, or a NULL key, pages every row unordered.
				sb.Append("IF (@" + primary.Name + " = @empty) AND (@Order = 'ASC')\r\n");
				sb.Append("BEGIN\r\n");
				sb.Append("\tINSERT\r\n");
				sb.Append("\tINTO\t@pageIndexTable ([" + primary.Name + "])\r\n");
				sb.Append("\tSELECT\t[" + primary.Name + "]\r\n");
				sb.Append("\tFROM\t[dbo].[" + table.Name + "] WITH (NOLOCK)\r\n");
				sb.Append("\tORDER BY [" + primary.Name + "] ASC\r\n");
				sb.Append("END\r\n");
				sb.Append("ELSE IF (@" + primary.Name + " = @empty) AND (@Order = 'DESC')\r\n");
				sb.Append("BEGIN\r\n");
				sb.Append("\tINSERT\r\n");
				sb.Append("\tINTO\t@pageIndexTable ([" + primary.Name + "])\r\n");
				sb.Append("\tSELECT\t[" + primary.Name + "]\r\n");
				sb.Append("\tFROM\t[dbo].[" + table.Name + "] WITH (NOLOCK)\r\n");
				sb.Append("\tORDER BY [" + primary.Name + "] DESC\r\n");
				sb.Append("END\r\n");
				sb.Append("ELSE IF (@" + primary.Name + " <> @empty)\r\n");
				sb.Append("BEGIN\r\n");
				sb.Append("\tINSERT\r\n");
				sb.Append("\tINTO\t@pageIndexTable ([" + primary.Name + "])\r\n");
				sb.Append("\tSELECT\t[" + primary.Name + "]\r\n");
				sb.Append("\tFROM\t[dbo].[" + table.Name + "] WITH (NOLOCK)\r\n");
				sb.Append("\tWHERE\t[" + primary.Name + "] = @" + primary.Name + "\r\n");
				sb.Append("END\r\n");
				sb.Append("ELSE\r\n");
				sb.Append("BEGIN\r\n");
				sb.Append("\tINSERT\r\n");
				sb.Append("\tINTO\t@pageIndexTable ([" + primary.Name + "])\r\n");
				sb.Append("\tSELECT\t[" + primary.Name + "]\r\n");
				sb.Append("\tFROM\t[dbo].[" + table.Name + "] WITH (NOLOCK)\r\n");
				sb.Append("END\r\n");
				sb.Append("\r\n");
				sb.Append("-- Count number of selected records.\r\n");
				// Read right after the IF chain, @@ROWCOUNT is the number of keys inserted by
				// whichever branch ran, that is, the total before paging.
				sb.Append("SELECT @totalRowsCount = @@ROWCOUNT\r\n");
				sb.Append("\r\n");
				sb.Append("-- Select page.\r\n");
				sb.Append("SELECT\t[dbo].[" + table.Name + "].*\r\n");
				// Joins the page's keys back to the table to return full rows for the IndexId
				// values inside the bounds.
				sb.Append("FROM\t[dbo].[" + table.Name + "] (NOLOCK), @pageIndexTable p\r\n");
				sb.Append("WHERE\t[dbo].[" + table.Name + "].[" + primary.Name + "] = p.[" + primary.Name + "]\r\n");
				sb.Append("\tAND p.IndexId > @pageLowerBound\r\n");
				sb.Append("\tAND p.IndexId <= @pageUpperBound\r\n");
				sb.Append("\r\n");
				sb.Append("-- Return number of records.\r\n");
				// The total goes back both through the OUTPUT parameter and as the procedure's
				// return value.
				sb.Append("RETURN @totalRowsCount\r\n");
				sb.Append("GO\r\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Builds a procedure taking only the primary key columns and selecting the row whose key
		/// equals them.
		/// </summary>
		public string GetSelectProcedure()
		{
			StringBuilder sb = new StringBuilder();
			string procedureName = GetProcedureName("SelectRecord");
			if (DropCheckBox.Checked) sb.Append(GetDropProcedure(procedureName));
			// Write XML comments.
			if (XmlCommentsCheckBox.Checked)
			{
				sb.Append("--- <summary>\r\n");
				sb.Append("--- Select row from [" + table.Name + "] table by primary key value.\r\n");
				sb.Append("--- </summary>\r\n");
				sb.Append(GetParameterXmlComments(table, ParamListType.PrimaryKey));
				sb.Append("--- <returns>Row with specified primary key value.</returns>\r\n");
				sb.Append("--- <remarks>\r\n");
				sb.Append("--- History:\r\n");
				sb.Append("--- \t" + DateTime.Now.ToString("yyyy-MM-dd") + " - Created\r\n");
				sb.Append("--- </remarks>\r\n");

			}
			sb.Append(CreateOrAlter + " PROCEDURE [dbo].[" + procedureName + "]\r\n");
			sb.Append(GetParametersWithType(table, ParamListType.PrimaryKey));
			sb.Append("AS\r\n");
			sb.Append("\r\n");
			if (EnumerateColumnsCheckBox.Checked)
			{
				sb.Append("SELECT");
				sb.Append(GetColumnsList(table, ParamListType.All));
			}
			else
			{
				sb.Append("SELECT *\r\n");
			}
			sb.Append("FROM [dbo].[" + table.Name + "] WITH (NOLOCK)\r\n");
			sb.Append("WHERE\r\n");
			// Every primary key column appears, joined with AND, so a composite key is matched in
			// full.
			sb.Append(GetParametersToSet(table, ParamListType.PrimaryKey));
			sb.Append("GO\r\n");


			return sb.ToString();
		}

		/// <summary>
		/// Builds a procedure that deletes by all primary key columns and returns 0.
		/// </summary>
		public string GetDeleteProcedure()
		{
			StringBuilder sb = new StringBuilder();
			string procedureName = GetProcedureName("DeleteRecord");
			if (DropCheckBox.Checked) sb.Append(GetDropProcedure(procedureName));
			// Write XML comments.
			if (XmlCommentsCheckBox.Checked)
			{
				sb.Append("--- <summary>\r\n");
				sb.Append("--- Delete row from [" + table.Name + "] table by primary key value.\r\n");
				sb.Append("--- </summary>\r\n");
				sb.Append(GetParameterXmlComments(table, ParamListType.PrimaryKey));
				sb.Append("--- <returns>0</returns>\r\n");
				sb.Append("--- <remarks>\r\n");
				sb.Append("--- History:\r\n");
				sb.Append("--- \t" + DateTime.Now.ToString("yyyy-MM-dd") + " - Created\r\n");
				sb.Append("--- </remarks>\r\n");

			}
			sb.Append(CreateOrAlter + " PROCEDURE [dbo].[" + procedureName + "]\r\n");
			sb.Append(GetParametersWithType(table, ParamListType.PrimaryKey));
			sb.Append("AS\r\n");
			sb.Append("\r\n");
			sb.Append("DELETE [dbo].[" + table.Name + "]\r\n");
			sb.Append("WHERE\r\n");
			sb.Append(GetParametersToSet(table, ParamListType.PrimaryKey));
			sb.Append("\r\n");
			sb.Append("RETURN 0\r\n");
			sb.Append("GO\r\n");

			return sb.ToString();
		}

		/// <summary>
		/// Builds an update procedure that takes every column, applies the same datetime NULL
		/// sentinel as the insert, assigns every column outside the primary key and matches the row
		/// on the key columns.
		/// </summary>
		public string GetUpdateProcedure()
		{
			StringBuilder sb = new StringBuilder();
			string procedureName = GetProcedureName("UpdateRecord");
			if (DropCheckBox.Checked) sb.Append(GetDropProcedure(procedureName));
			// Write XML comments.
			if (XmlCommentsCheckBox.Checked)
			{
				sb.Append("--- <summary>\r\n");
				sb.Append("--- Update row of [" + table.Name + "] table by primary key value.\r\n");
				sb.Append("--- </summary>\r\n");
				sb.Append(GetParameterXmlComments(table, ParamListType.All));
				sb.Append("--- <returns>0</returns>\r\n");
				sb.Append("--- <remarks>\r\n");
				sb.Append("--- History:\r\n");
				sb.Append("--- \t" + DateTime.Now.ToString("yyyy-MM-dd") + " - Created\r\n");
				sb.Append("--- </remarks>\r\n");

			}
			sb.Append(CreateOrAlter + " PROCEDURE [dbo].[" + procedureName + "]\r\n");
			sb.Append(GetParametersWithType(table, ParamListType.All));
			sb.Append("AS\r\n");
			sb.Append("\r\n");

			bool dateTimeDefaultSignIsWritten = false;
			for (var i = 0; i < table.Columns.Count; i++)
			{
				if (table.Columns[i].DataType.SqlDataType == SqlDataType.DateTime && table.Columns[i].Nullable)
				{
					if (!dateTimeDefaultSignIsWritten)
					{
						sb.Append("-- Set null value for DateTime from .NET code: .ColumnName = DateTime.MaxValue.\r\n");
						dateTimeDefaultSignIsWritten = true;
						// Because .NET DateTime.MaxValue is "9999-12-31 23:59:59.9999999" 
						// and MS SQL DateTime.MaxValue is "9999-12-31 23:59:59.997" there are few unsupported characters
						// that will cause Out of range error.
						// This is not accepted! SO.. safe trip would be to convert .NET DateTime
						// to MS SQL DateTime and throw away extended precision characters ".9999999".. and yes, 
						// I am going to format to ".997".
					}
					sb.Append("IF @" + table.Columns[i].Name + " = '" + DateTime.MaxValue.ToString("yyyy-MM-dd HH:mm:ss.997") + "' SET @" + table.Columns[i].Name + " = NULL\r\n");
				}
			}
			sb.Append("\r\n");

			sb.Append("UPDATE [dbo].[" + table.Name + "] SET\r\n");
			// The SET list and the WHERE list split the columns by key membership, so each column
			// is either assigned or matched, never both.
			sb.Append(GetParametersToSet(table, ParamListType.ExcludePrimaryKey));
			sb.Append("WHERE\r\n");
			sb.Append(GetParametersToSet(table, ParamListType.PrimaryKey));
			sb.Append("\r\n");
			sb.Append("RETURN 0\r\n");
			sb.Append("GO\r\n");

			return sb.ToString();
		}

		/// <summary>
		/// The values are powers of two, but GetColumns compares the value exactly, so a
		/// combination such as All | PrimaryKey matches no case and yields an empty list, as None
		/// does.
		/// </summary>
		public enum ParamListType
		{
			None = 0,
			All = 1,
			ExcludePrimaryKey = 2,
			PrimaryKey = 4,
			Identity = 8,
			ExcludeIdentity = 16
		}


		/// <summary>
		/// Refills only the Columns tab, using the indent and prefix controls; a null table leaves
		/// the box unchanged.
		/// </summary>
		private void RefreshColumnsTextBox()
		{
			if (table != null) ColumnsTextBox.Text = GetColumns(table, (int)ColumnsTabIdentNumericUpDown.Value, ColumnsPrefixTextBox.Text);
		}

		public string GetColumnsList(Table table, ParamListType listType, string prefix)
		{
			List<Column> cols = GetColumns(table, listType);
			StringBuilder sb = new StringBuilder();
			int count = cols.Count;
			for (var i = 0; i < count; i++)
			{
				sb.Append(prefix);
				sb.Append("[" + cols[i].Name + "]");
				if (i < count - 1) sb.Append(",");
				sb.Append("\r\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// The tab-prefixed form used inside the generated SELECT and INSERT statements.
		/// </summary>
		public string GetColumnsList(Table table, ParamListType listType)
		{
			return GetColumnsList(table, listType, "\t");
		}

		/// <summary>
		/// Writes one self-closing param tag per column whose ref is schema.table.column, for
		/// example ref="dbo.Orders.Id".
		/// </summary>
		public string GetParameterXmlComments(Table table, ParamListType listType)
		{
			List<Column> cols = GetColumns(table, listType);
			StringBuilder sb = new StringBuilder();
			int count = cols.Count;
			for (var i = 0; i < count; i++)
			{
				sb.Append("--- <param name=\"");
				sb.Append(cols[i].Name);
				sb.Append("\" ref=\"");
				sb.Append(table.Schema);
				sb.Append(".");
				sb.Append(table.Name);
				sb.Append(".");
				sb.Append(cols[i].Name);
				sb.Append("\" />\r\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Parameter names in the same order and with the same comma rule as GetColumnsList, giving
		/// the VALUES list that matches the INSERT column list.
		/// </summary>
		public string GetValuesList(Table table, ParamListType listType)
		{
			List<Column> cols = GetColumns(table, listType);
			StringBuilder sb = new StringBuilder();
			int count = cols.Count;
			for (var i = 0; i < count; i++)
			{
				sb.Append("\t");
				sb.Append("@" + cols[i].Name);
				if (i < count - 1) sb.Append(",");
				sb.Append("\r\n");
			}
			return sb.ToString();
		}

		public string GetParametersToSet(Table table, ParamListType listType)
		{
			List<Column> cols = GetColumns(table, listType);
			StringBuilder sb = new StringBuilder();
			int count = cols.Count;
			for (var i = 0; i < count; i++)
			{
				sb.Append("\t");
				sb.Append(GetParameterToSet(cols[i]));
				// Key columns make a WHERE condition, so they are joined with AND; others with commas.
				if (i < count - 1) sb.Append(listType == ParamListType.PrimaryKey ? " AND" : ",");
				sb.Append("\r\n");
			}
			return sb.ToString();
		}

		public string GetParameterToSet(Column column)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("[" + column.Name + "]");
			sb.Append(" = @" + column.Name);
			return sb.ToString();
		}

		/// <summary>
		/// The default form for procedure headers: the last parameter has no comma, because AS
		/// follows directly.
		/// </summary>
		public string GetParametersWithType(Table table, ParamListType listType)
		{
			return GetParametersWithType(table, listType, false);
		}

		public string GetParametersWithType(Table table, ParamListType listType, bool appendAllCommas)
		{
			List<Column> cols = GetColumns(table, listType);
			StringBuilder sb = new StringBuilder();
			int count = cols.Count;
			for (var i = 0; i < count; i++)
			{
				sb.Append("\t");
				sb.Append(SqlObjectsToString.GetParameterWithType(cols[i]));
				// With appendAllCommas set, the last parameter also gets a comma, for callers that
				// append more parameters after the list.
				if (i < count - 1 || appendAllCommas) sb.Append(",");
				sb.Append("\r\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// Produces HTML, not SQL: a table with the ColumnListTable class wrapping one row per
		/// selected column.
		/// </summary>
		public string GetParametersTableWithType(Table table, ParamListType listType)
		{
			List<Column> cols = GetColumns(table, listType);
			StringBuilder sb = new StringBuilder();
			int count = cols.Count;
			sb.Append("<table class=\"ColumnListTable\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n");
			for (var i = 0; i < count; i++)
			{
				sb.Append("\t");
				sb.Append(GetParameterRowWithType(cols[i]));
				sb.Append("\r\n");
			}
			sb.Append("</table>\r\n");
			return sb.ToString();
		}

		/// <summary>
		/// The type cell shows the SMO SqlDataType enum name, with the maximum length in a span
		/// when SqlObjectsToString.HaveSize reports a sized type; the description cell is left
		/// empty.
		/// </summary>
		public string GetParameterRowWithType(Column column)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<tr>" +
				"<td class=\"ColumnName\">" + column.Name + "</td>" +
				"<td class=\"ColumnType\">" + column.DataType.SqlDataType);
			// Add length if does have size.
			if (SqlObjectsToString.HaveSize(column.DataType))
			{
				sb.Append("<span class=\"ColumnLength\">(" + column.DataType.MaximumLength.ToString() + ")</span>");
			}
			sb.Append("</td>" +
			"<td class=\"ColumnDescription\"></td>" +
			"</tr>");
			return sb.ToString();
		}

		/// <summary>
		/// Table Orders and action InsertRecord give Orders_InsertRecord; the schema is not part of
		/// the name, and every script uses dbo.
		/// </summary>
		public string GetProcedureName(string action)
		{
			return table.Name + "_" + action;
		}

		/// <summary>
		/// Drops only when sysobjects holds a procedure of that name in dbo; the trailing GO ends
		/// the batch because CREATE PROCEDURE must be the first statement of its batch.
		/// </summary>
		public string GetDropProcedure(string procedureName)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[dbo].[" + procedureName + "]') AND OBJECTPROPERTY(id, N'IsProcedure') = 1)\r\n");
			sb.Append("DROP PROCEDURE [dbo].[" + procedureName + "]\r\n");
			sb.Append("GO\r\n");
			return sb.ToString();
		}


		/// <summary>
		/// Filters the table's columns, in their SMO order, by one exact ParamListType value,
		/// reading InPrimaryKey and Identity on each column.
		/// </summary>
		public List<Column> GetColumns(Table table, ParamListType listType)
		{
			List<Column> list = new List<Column>();
			int count = table.Columns.Count;
			for (var i = 0; i < count; i++)
			{
				Column col = table.Columns[i];
				switch (listType)
				{
					case ParamListType.None:
						break;
					case ParamListType.All:
						list.Add(col);
						break;
					case ParamListType.ExcludePrimaryKey:
						if (!col.InPrimaryKey) list.Add(col);
						break;
					case ParamListType.Identity:
						if (col.Identity) list.Add(col);
						break;
					case ParamListType.ExcludeIdentity:
						if (!col.Identity) list.Add(col);
						break;
					case ParamListType.PrimaryKey:
						if (col.InPrimaryKey) list.Add(col);
						break;
				}
			}
			return list;
		}

		/// <summary>
		/// The first primary key column in table column order, or null when the table has none;
		/// callers that need the whole key use GetColumns with PrimaryKey instead.
		/// </summary>
		public Column GetPrimaryKey(Table table)
		{
			Column primary = null;
			var cols = GetColumns(table, ParamListType.PrimaryKey);
			if (cols.Count > 0)
				primary = cols[0];
			return primary;
		}

		/// <summary>
		/// The first identity column, or null; SQL Server allows at most one identity column per
		/// table, so the first is the only one.
		/// </summary>
		public Column GetIdentity(Table table)
		{
			Column identity = null;
			var cols = GetColumns(table, ParamListType.Identity);
			if (cols.Count > 0)
				identity = cols[0];
			return identity;
		}

		#endregion

		/// <summary>
		/// Controls.Find searches the Name property, not the field name; the SelectPaged tab works
		/// because its box, held in SelectPagedRecordsTextBox, is named SelectPagedTextBox, and
		/// indexing [0] throws if no control has the name.
		/// </summary>
		private void CopyButton_Click(object sender, EventArgs e)
		{
			// The text box is found by the selected tab's caption plus "TextBox", so each tab
			// caption must match its text box name.
			var tb = (TextBox)Controls.Find(ProceduresTabControl.SelectedTab.Text + "TextBox", true)[0];
			// Under Mono, SelectAll selects nothing once AppendText has ended the text with a line
			// break, and Select(0, TextLength) nothing once the text was replaced after a selection
			// unless the box is deselected first.
			tb.DeselectAll();
			tb.Select(0, tb.TextLength);
			// Copy places only the selected text on the clipboard, so the full selection has to be
			// made first.
			tb.Copy();
		}

		/// <summary>
		/// Empty Load handler; all startup work happens in the constructor.
		/// </summary>
		private void GenerateActionScripts_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Empty click handler, still wired to label1 in InitializeComponent.
		/// </summary>
		private void label1_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Empty; it is wired to CheckedChanged of the Use ALTER, Enumerate Columns and XML
		/// Comments boxes, while regeneration runs from the Click handler.
		/// </summary>
		private void AlterCheckBox_CheckedChanged_1(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Empty; regeneration for the DROP box runs from its Click handler.
		/// </summary>
		private void DropCheckBox_CheckedChanged_1(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Empty; switching tabs regenerates nothing, because each tab already holds its script.
		/// </summary>
		private void ProceduresTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Empty click handler, still wired to label2 in InitializeComponent.
		/// </summary>
		private void label2_Click(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// Changing the indent count rebuilds the Columns tab only; the procedure scripts do not
		/// use it.
		/// </summary>
		private void ColumnsTabIdentNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			RefreshColumnsTextBox();
		}

		/// <summary>
		/// Each keystroke in the prefix box rebuilds the Columns tab text.
		/// </summary>
		private void ColumnsPrefixTextBox_TextChanged(object sender, EventArgs e)
		{
			RefreshColumnsTextBox();
		}

		/// <summary>
		/// Empty; the box is read-only and written only by the dbaConnectionString setter.
		/// </summary>
		private void DbaConnectionStringTextBox_TextChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Empty click handler, still wired to label5 in InitializeComponent.
		/// </summary>
		private void label5_Click(object sender, EventArgs e)
		{

		}

		private string GetColumns(Table table, int ident, string prefix)
		{
			// Append(char, count) repeats the tab ident times, and 0 gives an empty string.
			string tabs = new StringBuilder().Append('\t', ident).ToString();
			string strcols = GetColumnsList(table, ParamListType.All, "");
			StringBuilder sb = new StringBuilder();
			StringReader reader = new StringReader(strcols);
			string line = string.Empty;
			while ((line = reader.ReadLine()) != null)
			{
				// AppendLine uses Environment.NewLine, while the procedure scripts write CRLF
				// explicitly.
				sb.AppendLine(tabs + prefix + line);
			}
			return sb.ToString();
		}


	}
}
