/*
 * Builds the main window's tabs when the form loads: each of four tool controls is created, docked
 * to fill, and placed on a new captioned TabPage. The controls and pages are kept in static fields
 * of two nested structs, so they are reached through the MainForm type rather than a form
 * instance. The designer part must run first, because it creates MainTabControl and hooks the Load
 * handler.
 */
using System;
using System.Windows.Forms;
using GarvaTo.Sql.ScriptsGenerator.Controls;

namespace GarvaTo.Sql.ScriptsGenerator
{
	public partial class MainForm : Form
	{
		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Controls are here.
		/// </summary>
		public struct TabControls
		{
			/// <summary>
			/// Static, so every MainForm shares one set, and a later Load overwrites it.
			/// </summary>
			public static GenerateDataBaseScripts GenerateDataBaseScripts;
			public static GenerateActionScripts GenerateActionScripts;
			public static ProcedureHeaders ProcedureHeaders;
			public static XmlCommentsExtractTest XmlCommentsExtractTest;
		}
		public struct TabPages
		{
			public static TabPage GenerateDataBaseScripts;
			public static TabPage GenerateActionScripts;
			public static TabPage ProcedureHeaders;
			public static TabPage XmlCommentsExtractTest;
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			MainForm.TabControls.GenerateActionScripts = new GenerateActionScripts();
			// Fill makes the control resize with its page, which follows the anchored tab control.
			MainForm.TabControls.GenerateActionScripts.Dock = DockStyle.Fill;
			MainForm.TabPages.GenerateActionScripts = new TabPage("Generate Action Scripts");
			MainForm.TabPages.GenerateActionScripts.Controls.Add(MainForm.TabControls.GenerateActionScripts);
			this.MainTabControl.TabPages.Add(MainForm.TabPages.GenerateActionScripts);

			MainForm.TabControls.GenerateDataBaseScripts = new GenerateDataBaseScripts();
			MainForm.TabControls.GenerateDataBaseScripts.Dock = DockStyle.Fill;
			MainForm.TabPages.GenerateDataBaseScripts = new TabPage("Generate Database Scripts");
			MainForm.TabPages.GenerateDataBaseScripts.Controls.Add(MainForm.TabControls.GenerateDataBaseScripts);

			MainForm.TabControls.ProcedureHeaders = new ProcedureHeaders();
			MainForm.TabControls.ProcedureHeaders.Dock = DockStyle.Fill;
			MainForm.TabPages.ProcedureHeaders = new TabPage("Procedure Headers");
			MainForm.TabPages.ProcedureHeaders.Controls.Add(MainForm.TabControls.ProcedureHeaders);

			MainForm.TabControls.XmlCommentsExtractTest = new XmlCommentsExtractTest();
			MainForm.TabControls.XmlCommentsExtractTest.Dock = DockStyle.Fill;
			MainForm.TabPages.XmlCommentsExtractTest = new TabPage("XML Comments Extract Test");
			MainForm.TabPages.XmlCommentsExtractTest.Controls.Add(MainForm.TabControls.XmlCommentsExtractTest);
		}
	}
}
