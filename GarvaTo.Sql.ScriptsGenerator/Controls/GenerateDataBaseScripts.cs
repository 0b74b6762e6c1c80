using System.Windows.Forms;

namespace GarvaTo.Sql.ScriptsGenerator.Controls
{
	/// <summary>
	/// Built by MainForm_Load, which does not add its page to the tab control.
	/// </summary>
	public class GenerateDataBaseScripts : UserControl
	{
	}
}
