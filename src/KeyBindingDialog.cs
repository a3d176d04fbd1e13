using System.Windows.Forms;
using System.Security.Permissions;

using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Properties;


/// <summary>
/// Dialog to customize keyboard shortcut
/// </summary>
internal sealed partial class KeyBindingDialog : Form
{
	#region Designer components

	/// <summary>
	/// Holds designer-created components so Dispose can release them; it stays null when the
	/// designer adds none, which Dispose checks for.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private TableLayoutPanel _mainTableLayoutPanel;
	private Label _keyLabel;
	private ComboBox _keyComboBox;
	private FlowLayoutPanel _buttonsFlowLayoutPanel;
	private Button _okButton;
	private Button _cancelButton;
	private ErrorProvider _errorProvider;

	#endregion

	#region Fields

	/// <summary>
	/// Keys of keyboard to remove
	/// </summary>
	private Keys[] RemoveKeys;

	/// <summary>
	/// Store selected key
	/// </summary>
	private Keys? _keyPressed = null;

	#endregion

	/// <summary>
	/// Create new instance of KeyBindingDialog dialog
	/// </summary>
	public KeyBindingDialog()
	{
		// Designer fields are null until this call, so it must come before any use of the
		// controls.
		InitializeComponent();
	}

	/// <summary>
	/// <see cref="System.Windows.Forms.Form.Dispose(bool)"/>
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Components are released only on explicit disposal; finalizer runs skip managed cleanup.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		// Base disposal runs last so the form's own child controls are released after the
		// container.
		base.Dispose(disposing);
	}
}
