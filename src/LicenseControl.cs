/*
 * A user control that holds one licence XmlDocument and shows its outer XML read-only, with a
 * status line from ConfigLoader.IsLicenseValid. A modal XmlEditorForm replaces the document.
 * SetXmlDocument is the single path that sets the field and both displays.
 */
using System;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// Shows the stored licence document and whether it is valid, and lets the user enter another.
/// </summary>
internal sealed class LicenseControl : UserControl
{
	private XmlDocument xmlDocument;
	private readonly Label statusLabel = new Label();
	private readonly TextBox documentBox = new TextBox();
	private readonly Button enterButton = new Button();

	/// <summary>
	/// Raised when the user entered a document.
	/// </summary>
	public event EventHandler XmlChanged;

	public LicenseControl()
	{
		statusLabel.Name = "statusLabel";
		statusLabel.Dock = DockStyle.Top;
		documentBox.Name = "documentBox";
		documentBox.Dock = DockStyle.Fill;
		documentBox.Multiline = true;
		documentBox.ReadOnly = true;
		documentBox.ScrollBars = ScrollBars.Vertical;
		enterButton.Name = "enterButton";
		enterButton.Text = "Enter licence...";
		enterButton.Dock = DockStyle.Bottom;
		enterButton.Click += new EventHandler(EnterButton_Click);
		// Docked controls are laid out in reverse order of adding, so the fill box, added first,
		// takes the space the label and button leave.
		Controls.Add(documentBox);
		Controls.Add(statusLabel);
		Controls.Add(enterButton);
		Size = new System.Drawing.Size(400, 240);
		// Starts empty, so the label shows its no-licence text.
		SetXmlDocument(null);
	}

	public XmlDocument GetXmlDocument()
	{
		return xmlDocument;
	}

	public void SetXmlDocument(XmlDocument document)
	{
		xmlDocument = document;
		documentBox.Text = document == null ? string.Empty : document.OuterXml;
		statusLabel.Text = document == null ? "No licence is entered."
			: ConfigLoader.IsLicenseValid(document) ? "The licence is valid." : "The licence is not valid.";
	}

	private void EnterButton_Click(object sender, EventArgs e)
	{
		using (XmlEditorForm editor = new XmlEditorForm())
		{
			editor.SetXmlDocument(xmlDocument);
			if (editor.ShowDialog(this) == DialogResult.OK)
			{
				SetXmlDocument(editor.GetXmlDocument());
				// On Cancel, nothing changes and no event is raised.
				if (XmlChanged != null)
				{
					XmlChanged(this, EventArgs.Empty);
				}
			}
		}
	}
}
