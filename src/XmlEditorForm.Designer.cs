using System.Windows.Forms;

internal sealed partial class XmlEditorForm
{
	private void InitializeComponent()
	{
	}
}
