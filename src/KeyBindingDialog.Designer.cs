using System;
using System.Linq;
using System.Windows.Forms;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;

internal sealed partial class KeyBindingDialog
{
	/// <summary>
	/// Keys that cannot be chosen: the reserved ones and those other groups use.
	/// </summary>
	public void SetRemoveKeys(Keys[] keys)
	{
		RemoveKeys = keys;
		_keyComboBox.Items.Clear();
		foreach (Keys key in Enum.GetValues(typeof(Keys)).Cast<Keys>().Distinct())
		{
			if (key != Keys.None && key < Keys.KeyCode && !RemoveKeys.Contains(key))
			{
				_keyComboBox.Items.Add(new ToolItemSet { Name = Localizer.GetKeyName(key), Key = key });
			}
		}
	}

	/// <summary>
	/// The chosen key, once the dialog closed with OK.
	/// </summary>
	public Keys? GetKeyPressed()
	{
		return _keyPressed;
	}

	/// <summary>
	/// An empty choice is refused with its error and the dialog stays open.
	/// </summary>
	private void OkButton_Click(object sender, EventArgs e)
	{
		ToolItemSet chosen = _keyComboBox.SelectedItem as ToolItemSet;
		if (chosen == null)
		{
			_errorProvider.SetError(_keyComboBox, RDResource.Err_SelectKey);
			return;
		}
		_errorProvider.SetError(_keyComboBox, string.Empty);
		_keyPressed = chosen.Key;
		DialogResult = DialogResult.OK;
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this._mainTableLayoutPanel = new TableLayoutPanel();
		this._keyLabel = new Label();
		this._keyComboBox = new ComboBox();
		this._buttonsFlowLayoutPanel = new FlowLayoutPanel();
		this._okButton = new Button();
		this._cancelButton = new Button();
		this._errorProvider = new ErrorProvider(this.components);
		this._mainTableLayoutPanel.SuspendLayout();
		this._buttonsFlowLayoutPanel.SuspendLayout();
		this.SuspendLayout();
		this._mainTableLayoutPanel.ColumnCount = 2;
		this._mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
		this._mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this._mainTableLayoutPanel.RowCount = 2;
		this._mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this._mainTableLayoutPanel.RowStyles.Add(new RowStyle());
		this._mainTableLayoutPanel.Controls.Add(this._keyLabel, 0, 0);
		this._mainTableLayoutPanel.Controls.Add(this._keyComboBox, 1, 0);
		this._mainTableLayoutPanel.Controls.Add(this._buttonsFlowLayoutPanel, 0, 1);
		this._mainTableLayoutPanel.SetColumnSpan(this._buttonsFlowLayoutPanel, 2);
		this._mainTableLayoutPanel.Dock = DockStyle.Fill;
		this._mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
		this._keyLabel.Anchor = AnchorStyles.Left;
		this._keyLabel.AutoSize = true;
		this._keyLabel.Name = "_keyLabel";
		this._keyLabel.Text = "Group key:";
		this._keyComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this._keyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this._keyComboBox.DisplayMember = "Name";
		this._keyComboBox.Margin = new Padding(3, 3, 20, 3);
		this._keyComboBox.Name = "_keyComboBox";
		this._buttonsFlowLayoutPanel.AutoSize = true;
		this._buttonsFlowLayoutPanel.Dock = DockStyle.Fill;
		this._buttonsFlowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
		this._buttonsFlowLayoutPanel.Controls.Add(this._cancelButton);
		this._buttonsFlowLayoutPanel.Controls.Add(this._okButton);
		this._buttonsFlowLayoutPanel.Name = "_buttonsFlowLayoutPanel";
		this._okButton.Name = "_okButton";
		this._okButton.Text = "OK";
		this._okButton.Click += new EventHandler(this.OkButton_Click);
		this._cancelButton.DialogResult = DialogResult.Cancel;
		this._cancelButton.Name = "_cancelButton";
		this._cancelButton.Text = "Cancel";
		this.AcceptButton = this._okButton;
		this.CancelButton = this._cancelButton;
		this.ClientSize = new System.Drawing.Size(300, 90);
		this.Controls.Add(this._mainTableLayoutPanel);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "KeyBindingDialog";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Add a group";
		this._mainTableLayoutPanel.ResumeLayout(false);
		this._mainTableLayoutPanel.PerformLayout();
		this._buttonsFlowLayoutPanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
