using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Properties;

internal sealed partial class HelpLinksControl
{
	/// <summary>
	/// Shows the use counts and the date of the first use.
	/// </summary>
	public void SetHelpInfo(int total, int session, DateTime? firstUse)
	{
		TitleLabel.Text = string.Format(CultureInfo.CurrentCulture, "Used {0} times, {1} in this session.", total, session)
			+ Environment.NewLine + "First use: " + (firstUse.HasValue ? firstUse.Value.ToShortDateString() : "none");
	}

	private void Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Process.Start((string)e.Link.LinkData);
	}

	private static LinkLabel NewLink(string name, string text, string address)
	{
		LinkLabel link = new LinkLabel();
		link.AutoSize = true;
		link.Name = name;
		link.Text = text;
		link.Links[0].LinkData = address;
		return link;
	}

	private void InitializeComponent()
	{
		this.ContentLayout = new TableLayoutPanel();
		this.TitleLabel = new Label();
		this._linksTableLayoutPanel = new TableLayoutPanel();
		this._firstLinkLabel = NewLink("_firstLinkLabel", "RapidDesign help", Resources.HelpAddress);
		this._secondLinkLabel = NewLink("_secondLinkLabel", "RapidDesign home page", Resources.HomeAddress);
		this.ContentLayout.SuspendLayout();
		this.SuspendLayout();
		this._firstLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
		this._secondLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.Link_LinkClicked);
		this.TitleLabel.AutoSize = true;
		this.TitleLabel.Margin = new Padding(3, 3, 3, 12);
		this.TitleLabel.Name = "TitleLabel";
		this._linksTableLayoutPanel.AutoSize = true;
		this._linksTableLayoutPanel.ColumnCount = 1;
		this._linksTableLayoutPanel.RowCount = 2;
		this._linksTableLayoutPanel.Name = "_linksTableLayoutPanel";
		this._linksTableLayoutPanel.Controls.Add(this._firstLinkLabel, 0, 0);
		this._linksTableLayoutPanel.Controls.Add(this._secondLinkLabel, 0, 1);
		this.ContentLayout.ColumnCount = 1;
		this.ContentLayout.RowCount = 2;
		this.ContentLayout.Dock = DockStyle.Fill;
		this.ContentLayout.Name = "ContentLayout";
		this.ContentLayout.Controls.Add(this.TitleLabel, 0, 0);
		this.ContentLayout.Controls.Add(this._linksTableLayoutPanel, 0, 1);
		this.Controls.Add(this.ContentLayout);
		this.Name = "HelpLinksControl";
		this.Size = new System.Drawing.Size(400, 200);
		this.ContentLayout.ResumeLayout(false);
		this.ContentLayout.PerformLayout();
		this.ResumeLayout(false);
	}
}
