using System.Windows.Forms;

internal sealed partial class KeyBindingDialog
{
	private void InitializeComponent()
	{
	}
}
