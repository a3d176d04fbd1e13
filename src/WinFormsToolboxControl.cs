using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Properties;


/// <summary>
/// Control for customize QAT config.
/// </summary>
/// <remarks>
/// This class will be used for Visual Studio with WinForms loaded
/// </remarks>
internal sealed class WinFormsToolboxControl : ToolboxBaseControl
{
	/// <summary>
	/// Designer components.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Initialization of the form.
	/// </summary>
	public WinFormsToolboxControl()
		:base()
	{
		// Base constructor already built the shared layout; this call only sets the name and
		// scaling.
		InitializeComponent();

		// StatusLabel exists from the base initialization, so it can be set here.
		StatusLabel.Text = Resources.ConnectQATConfigTitle;
	}

	/// <summary>
	/// Clean resources.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Managed components are released only on explicit disposal.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		// Base disposal always runs so shared controls and the worker are released.
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer initialization.
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.Name = "WinFormsToolboxControl";
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Set default Quick Access Toolbar (QAT) config.
	/// </summary>
	protected override void ApplyDefaultQat()
	{
		// A clone keeps the shared Windows Forms default config unchanged by edits.
		QatConfig = (ConfigQATTools)ConfigQATTools.DefaultQATConfigWinForms.Clone();
	}

	/// <summary>
	/// Methode to be implemented to take into acount the characteristics of the project kind.
	/// </summary>
	/// <param name="e">Event args of asynchronous call.</param>
	/// <param name="worker">Background worker.</param>
	protected override void LoadToolboxItems(DoWorkEventArgs e, BackgroundWorker worker)
	{
		// Read once; if it were zero the loop would not run, so the division never sees zero.
		int categoryNameCount = ToolboxService.CategoryNames.Count;	//number of treated category 
		int index = 0;													//current treatment indice

		// Each category advances the percentage whether or not it is eligible.
		foreach (string categoryName in ToolboxService.CategoryNames)
		{
			ToolboxItemCollection toolboxItemCol = ToolboxService.GetToolboxItems(categoryName);

			if (IsEligibleCategoryForWinForms(categoryName))
			{
				//Get tab id to put it in the item.
				string id;
				// Identifier is stored on each entry so the item can later be tied to its tab.
				VsToolbox.GetIDOfTab(categoryName, out id);

				//Create group list view and add it to existing one.
				ListViewGroup groupListView = new ListViewGroup(categoryName);
				// Group and item lists are only built here; binding them to list views happens
				// elsewhere.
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

			// Example: with 4 categories, reports 25, 50, 75 and 100.
			worker.ReportProgress(progressPercentage);
		}
	}

	/// <summary>
	/// Check if category is eligible to put in the QAT for Wins Forms
	/// </summary>
	/// <param name="categoryName">Category name to check.</param>
	/// <returns><b>True</b> if it's elgible, otherwise <b>False</b></returns>
	private bool IsEligibleCategoryForWinForms(string categoryName)
	{
		string id;
		VsToolbox.GetIDOfTab(categoryName, out id);

		DesignerType type = DesignerResolver.ResolveDesignerType(categoryName, id);

		// Unknown categories count as eligible, so unlisted tabs are offered for Windows Forms
		// too.
		return type == DesignerType.WindowsFroms 
			|| type == DesignerType.Unknown;
	}

	/// <summary>
	/// Check if a Toolbox Item is eligible to put in the QAT for Wins Forms
	/// </summary>
	/// <param name="toolboxItem">Toolbox Item to check.</param>
	/// <returns><b>True</b> if it's elgible, otherwise <b>False</b></returns>
	/// <remarks>
	/// This process is too long to be used. See with <see cref="DesignerResolver.ResolveDesignerType(string, string)"/> instead.
	/// </remarks>
	private bool IsEligibleCategoryForWinForms(System.Drawing.Design.ToolboxItem toolboxItem)
	{
		// Cast throws if any filter entry is not a ToolboxItemFilterAttribute.
		IEnumerable<ToolboxItemFilterAttribute> toolboxFilter = toolboxItem.Filter.Cast<ToolboxItemFilterAttribute>();

		// One supported filter is enough; an item with no filters is not eligible.
		return toolboxFilter.Any(IsToolboxItemFilterSupported);
	}

	/// <summary>
	/// Check if filter is supported.
	/// </summary>
	/// <param name="toolboxItemsFilter">Filter for toolbox items.</param>
	/// <returns></returns>
	private static bool IsToolboxItemFilterSupported(ToolboxItemFilterAttribute toolboxItemsFilter)
	{
		// Match is a case-sensitive substring test, and Prevent or Custom filters never qualify.
		return (toolboxItemsFilter.FilterType == ToolboxItemFilterType.Allow ||
				toolboxItemsFilter.FilterType == ToolboxItemFilterType.Require) &&
			toolboxItemsFilter.FilterString.Contains("System.Windows.Forms.Design");
	}
}
