// Stand-in for Microsoft.Data.ConnectionUI, the data connection dialog: a form that edits the
// connection string's properties in a PropertyGrid, with OK and Cancel.
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Microsoft.Data.ConnectionUI
{
    public class DataProvider
    {
        public static readonly DataProvider SqlDataProvider = new DataProvider();
    }

    public class DataSource
    {
        public static readonly DataSource SqlDataSource = new DataSource();
    }

    public class DataConnectionDialog : Form
    {
        readonly SqlConnectionStringBuilder m_builder = new SqlConnectionStringBuilder();
        readonly PropertyGrid m_grid = new PropertyGrid();
        readonly Collection<DataSource> m_dataSources = new Collection<DataSource>();

        public DataConnectionDialog()
        {
            Text = "Connection Properties";
            ClientSize = new System.Drawing.Size(420, 460);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            m_grid.Dock = DockStyle.Fill;
            m_grid.SelectedObject = m_builder;
            Controls.Add(m_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Collection<DataSource> DataSources
        {
            get { return m_dataSources; }
        }

        /// <summary>
        /// Both arguments are ignored, and the grid edits a SqlConnectionStringBuilder whatever
        /// DataSources holds, whereas the library's dialog uses them to select its data source and
        /// provider.
        /// </summary>
        public void SetSelectedDataProvider(DataSource source, DataProvider provider)
        {
            // SQL Server is the only source and provider there is.
        }

        public string ConnectionString
        {
            get { return m_builder.ConnectionString; }
            set
            {
                m_builder.ConnectionString = value;
                m_grid.Refresh();
            }
        }

        public static DialogResult Show(DataConnectionDialog dialog)
        {
            return dialog.ShowDialog();
        }
    }
}
