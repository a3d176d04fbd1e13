using System.ComponentModel;
using System.Windows.Forms;


/// <summary>
/// Display help to user.
/// </summary>
internal sealed partial class HelpLinksControl : UserControl
{
    #region Designer components

    /// <summary>
    /// Released in Dispose only when the designer created it; otherwise it stays null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    protected Label TitleLabel;
    protected TableLayoutPanel ContentLayout;
    private TableLayoutPanel _linksTableLayoutPanel;
    private LinkLabel _firstLinkLabel;
    private LinkLabel _secondLinkLabel;

    #endregion

    /// <summary>
    /// Create new instance of<see cref="HelpLinksControl"/>.
    /// </summary>
    public HelpLinksControl()
    {
        // Builds the title and link labels; none of the designer fields are usable before this
        // call.
        this.InitializeComponent();
    }

    /// <summary>
    /// Clean resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Managed components are released only when disposing explicitly.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        // Always called so the base control releases its own handle and children.
        base.Dispose(disposing);
    }
}
