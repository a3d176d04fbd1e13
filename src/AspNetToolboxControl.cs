using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Properties;


/// <summary>
/// Control for customize QAT config.
/// </summary>
/// <remarks>
/// This class will be used for ASP.NET designers.
/// </remarks>
internal sealed class AspNetToolboxControl : ToolboxBaseControl
{
	/// <summary>
	/// Designer components.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Initialization of the form.
	/// </summary>
	public AspNetToolboxControl()
        : base()
	{
		// Base constructor has already run, so StatusLabel exists when set below.
		InitializeComponent();

		// Sets the status text from resources after both initializations.
		StatusLabel.Text = Resources.ConnectQATConfigTitle;
	}

	/// <summary>
	/// Set default Quick Access Toolbar (QAT) config.
	/// </summary>
	protected override void ApplyDefaultQat()
	{
		// Works on a clone so edits never change the shared ASP.NET default config.
		QatConfig = (ConfigQATTools)ConfigQATTools.DefaultQATConfigAspNet.Clone();

		// Selects the first category before refreshing, so the refresh lists that category's
		// items.
		CategoryCombo.SelectedIndex = 0;
		RefreshCategoryItems();
	}

	/// <summary>
	/// Methode to be implemented to take into acount the characteristics of the project kind.
	/// </summary>
	/// <param name="e">Event args of asynchronous call.</param>
	/// <param name="worker">Background worker.</param>
	protected override void LoadToolboxItems(DoWorkEventArgs e, BackgroundWorker worker)
	{
		// Count is read once; division below throws when there are no categories, but the loop
		// body never runs then.
		int categoryNameCount = ToolboxService.CategoryNames.Count;	//number of treated category 
		int index = 0;													//current treatment indice

		// Every category advances progress, eligible or not, so the bar reaches 100 at the end.
		foreach (string categoryName in ToolboxService.CategoryNames)
		{
			ToolboxItemCollection toolboxItemCol = ToolboxService.GetToolboxItems(categoryName);

			if (IsEligibleCategoryForAspNet(categoryName))
			{
				//Get tab id to put it in the item.
				string id;
				// Identifier is fetched again here after the eligibility check, so each eligible
				// tab queries it twice.
				VsToolbox.GetIDOfTab(categoryName, out id);

				//Create group list view and add it to existing one.
				ListViewGroup groupListView = new ListViewGroup(categoryName);
				// Groups and Items are filled on the worker thread; the UI lists are not touched
				// here.
				this.Groups.Add(groupListView);

				foreach (System.Drawing.Design.ToolboxItem toolboxItem in toolboxItemCol)
				{
					//Create item list view and add it to existing one.
					ToolboxEntry itemTag = new ToolboxEntry();
					itemTag.TabName = categoryName;
					itemTag.TabId = id;
					itemTag.ToolboxItem = toolboxItem;

					ListViewItem itemListView = new ListViewItem();
					itemListView.Text = toolboxItem.DisplayName;
					itemListView.Tag = itemTag;
					itemListView.Group = groupListView;

					Items.Add(itemListView);
				}

			}

			index++;

			//Report pregression.
			int progressPercentage = index * 100 / categoryNameCount;

			// Example: with 3 categories, reports 33, 66 and 100 after each one.
			worker.ReportProgress(progressPercentage);
		}
	}

	/// <summary>
	/// Check if category is eligible to put in the QAT for ASP.NET
	/// </summary>
	/// <param name="categoryName">Category name to check.</param>
	/// <returns><b>True</b> if it's elgible, otherwise <b>False</b></returns>
	private bool IsEligibleCategoryForAspNet(string categoryName)
	{
		string id;
		VsToolbox.GetIDOfTab(categoryName, out id);

		DesignerType type = DesignerResolver.ResolveDesignerType(categoryName, id);

		// Unknown categories are included, so tabs with an unlisted identifier still appear for
		// ASP.NET.
		return type == DesignerType.AspNet
			|| type == DesignerType.Unknown;
	}

	/// <summary>
	/// Clean resources.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer initialization.
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = "AspNetToolboxControl";
		this.ResumeLayout(false);
	}
}
