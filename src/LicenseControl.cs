using System;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// Shows the stored licence document and whether it is valid, and lets the user enter another.
/// </summary>
internal sealed partial class LicenseControl : UserControl
{
	private XmlDocument xmlDocument;

	public event EventHandler XmlChanged;

	public LicenseControl()
	{
		this.InitializeComponent();
	}

	public XmlDocument GetXmlDocument()
	{
		return xmlDocument;
	}

	public void SetXmlDocument(XmlDocument document)
	{
		xmlDocument = document;
	}

	private void InitializeComponent()
	{
	}
}
