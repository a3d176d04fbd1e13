using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Properties;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml;


/// <summary>
/// Dialog to select Update site
/// </summary>
internal sealed partial class XmlEditorForm : Form
{
    #region Designer components

    /// <summary>
    /// Owned by this form and released in Dispose; may be null when the designer created no
    /// components.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private TableLayoutPanel _mainTableLayoutPanel;
    private FlowLayoutPanel _buttonsFlowLayoutPanel;
    private Button _okButton;
    private Button _cancelButton;
    private Label _valueLabel;
    private MaskedTextBox _valueMaskedTextBox;
    private MenuStrip _menuStrip;
    private ToolStripMenuItem _menuItem;

    #endregion

    #region Fields

    /// <summary>
    /// Update site file document
    /// </summary>
    private XmlDocument _updateSiteXml;

    #endregion

    /// <summary>
    /// Create new instance of <see cref="XmlEditorForm"/>.
    /// </summary>
    public XmlEditorForm()
    {
        // Must run first, since every designer field stays null until this call builds the
        // controls.
        this.InitializeComponent();
    }

    /// <summary>
    /// Clean resources
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Managed components are released only on explicit disposal, never from a finalizer path.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        // Base disposal is always called, whether or not the container was created.
        base.Dispose(disposing);
    }
}
