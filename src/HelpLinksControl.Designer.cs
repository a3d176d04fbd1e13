using System;
using System.Windows.Forms;

internal sealed partial class HelpLinksControl
{
	/// <summary>
	/// Shows the use counts and the date of the first use.
	/// </summary>
	public void SetHelpInfo(int total, int session, DateTime? firstUse)
	{
	}

	private void InitializeComponent()
	{
	}
}
