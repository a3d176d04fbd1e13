using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

internal sealed partial class XmlEditorForm
{
	private const string ValueText = "Licence document (XML):";

	public void SetXmlDocument(XmlDocument document)
	{
		_updateSiteXml = document;
		_valueMaskedTextBox.Text = document == null ? string.Empty : document.OuterXml;
	}

	/// <summary>
	/// The entered document, once the dialog closed with OK.
	/// </summary>
	public XmlDocument GetXmlDocument()
	{
		return _updateSiteXml;
	}

	/// <summary>
	/// Text that is not XML is refused: the error shows and the dialog stays open.
	/// </summary>
	private void OkButton_Click(object sender, EventArgs e)
	{
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		try
		{
			document.LoadXml(_valueMaskedTextBox.Text);
		}
		catch (XmlException error)
		{
			_valueLabel.Text = ValueText + " " + error.Message;
			_valueLabel.ForeColor = Color.Red;
			return;
		}
		_updateSiteXml = document;
		DialogResult = DialogResult.OK;
	}

	/// <summary>
	/// Pastes a document of several lines into the one-line box.
	/// </summary>
	private void PasteMenuItem_Click(object sender, EventArgs e)
	{
		_valueMaskedTextBox.Text = Clipboard.GetText().Replace("\r", " ").Replace("\n", " ");
	}

	private void InitializeComponent()
	{
		this._mainTableLayoutPanel = new TableLayoutPanel();
		this._valueLabel = new Label();
		this._valueMaskedTextBox = new MaskedTextBox();
		this._buttonsFlowLayoutPanel = new FlowLayoutPanel();
		this._okButton = new Button();
		this._cancelButton = new Button();
		this._menuStrip = new MenuStrip();
		this._menuItem = new ToolStripMenuItem();
		this._mainTableLayoutPanel.SuspendLayout();
		this._buttonsFlowLayoutPanel.SuspendLayout();
		this._menuStrip.SuspendLayout();
		this.SuspendLayout();
		this._menuItem.Name = "_menuItem";
		this._menuItem.Text = "Paste";
		this._menuItem.Click += new EventHandler(this.PasteMenuItem_Click);
		this._menuStrip.Items.Add(this._menuItem);
		this._menuStrip.Name = "_menuStrip";
		this._valueLabel.AutoSize = true;
		this._valueLabel.Dock = DockStyle.Fill;
		this._valueLabel.Name = "_valueLabel";
		this._valueLabel.Text = ValueText;
		this._valueMaskedTextBox.Dock = DockStyle.Fill;
		this._valueMaskedTextBox.Name = "_valueMaskedTextBox";
		this._okButton.Name = "_okButton";
		this._okButton.Text = "OK";
		this._okButton.Click += new EventHandler(this.OkButton_Click);
		this._cancelButton.DialogResult = DialogResult.Cancel;
		this._cancelButton.Name = "_cancelButton";
		this._cancelButton.Text = "Cancel";
		this._buttonsFlowLayoutPanel.AutoSize = true;
		this._buttonsFlowLayoutPanel.Dock = DockStyle.Fill;
		this._buttonsFlowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
		this._buttonsFlowLayoutPanel.Name = "_buttonsFlowLayoutPanel";
		this._buttonsFlowLayoutPanel.Controls.Add(this._cancelButton);
		this._buttonsFlowLayoutPanel.Controls.Add(this._okButton);
		this._mainTableLayoutPanel.ColumnCount = 1;
		this._mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this._mainTableLayoutPanel.RowCount = 3;
		this._mainTableLayoutPanel.RowStyles.Add(new RowStyle());
		this._mainTableLayoutPanel.RowStyles.Add(new RowStyle());
		this._mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this._mainTableLayoutPanel.Dock = DockStyle.Fill;
		this._mainTableLayoutPanel.Name = "_mainTableLayoutPanel";
		this._mainTableLayoutPanel.Controls.Add(this._valueLabel, 0, 0);
		this._mainTableLayoutPanel.Controls.Add(this._valueMaskedTextBox, 0, 1);
		this._mainTableLayoutPanel.Controls.Add(this._buttonsFlowLayoutPanel, 0, 2);
		this.AcceptButton = this._okButton;
		this.CancelButton = this._cancelButton;
		this.ClientSize = new Size(520, 120);
		this.Controls.Add(this._mainTableLayoutPanel);
		this.Controls.Add(this._menuStrip);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MainMenuStrip = this._menuStrip;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "XmlEditorForm";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Licence";
		this._mainTableLayoutPanel.ResumeLayout(false);
		this._mainTableLayoutPanel.PerformLayout();
		this._buttonsFlowLayoutPanel.ResumeLayout(false);
		this._menuStrip.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
