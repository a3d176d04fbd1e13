// Part of the stand-in Visual Studio: the Toolbox window. It serves IToolboxService and
// IVsToolbox2/3 (through ForwardingProxy) with only the members the package calls.
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;

namespace VisualStudio
{
	/// <summary>
	/// Holds a fixed set of tabs, each with a name, an id and toolbox items for its control types,
	/// and shows them as a tree of tab nodes with item nodes. Tabs are looked up by name or by id,
	/// and the selected item is kept in a field and mirrored in the tree. GetData records the
	/// selected item and wraps a native data object whose cookie is the 1-based count of items
	/// recorded, which GetDroppedItem maps back to an item.
	/// </summary>
	internal sealed class Toolbox
	{
		private sealed class Tab
		{
			public string Name;
			public string Id;
			public List<ToolboxItem> Items = new List<ToolboxItem>();
		}

		private readonly List<Tab> tabs = new List<Tab>();
		private readonly TreeView view = new TreeView();
		private ToolboxItem selectedItem;
		private readonly List<ToolboxItem> handedOut = new List<ToolboxItem>();

		public Toolbox()
		{
			view.HideSelection = false;
			AddTab("Common Controls", ToolboxIDMap.CategoryGuid_AllWinFormsControls + ".Common",
				typeof(Button), typeof(Label), typeof(TextBox), typeof(CheckBox), typeof(ComboBox), typeof(ListBox));
			AddTab("Containers", ToolboxIDMap.CategoryGuid_AllWinFormsControls + ".Containers",
				typeof(Panel), typeof(GroupBox), typeof(TabControl));
			AddTab("Components", ToolboxIDMap.CategoryGuid_DataComponents,
				typeof(Timer), typeof(System.ComponentModel.BackgroundWorker));
			AddTab("Standard", ToolboxIDMap.CategoryGuid_AspNetFormsControls + ".Standard",
				typeof(System.Web.UI.WebControls.Button), typeof(System.Web.UI.WebControls.Label), typeof(System.Web.UI.WebControls.TextBox));
			AddTab("Validation", ToolboxIDMap.CategoryGuid_AspNetValidationControls,
				typeof(System.Web.UI.WebControls.RequiredFieldValidator));
			AddTab("Login", ToolboxIDMap.CategoryGuid_AspNetLogin, typeof(System.Web.UI.WebControls.Login));
			AddTab("General", null);
		}

		private void AddTab(string name, string id, params Type[] types)
		{
			Tab tab = new Tab { Name = name, Id = id };
			tab.Items.AddRange(types.Select(t => new ToolboxItem(t)));
			tabs.Add(tab);
			TreeNode node = view.Nodes.Add(name);
			foreach (ToolboxItem item in tab.Items)
				node.Nodes.Add(item.DisplayName).Tag = item;
		}

		public Control View
		{
			get { return view; }
		}

		// IToolboxService

		public CategoryNameCollection CategoryNames
		{
			get { return new CategoryNameCollection(tabs.Select(t => t.Name).ToArray()); }
		}

		public string SelectedCategory { get; set; }

		public ToolboxItemCollection GetToolboxItems(string category)
		{
			Tab tab = tabs.FirstOrDefault(t => t.Name == category);
			return new ToolboxItemCollection(tab == null ? new ToolboxItem[0] : tab.Items.ToArray());
		}

		public ToolboxItem GetSelectedToolboxItem()
		{
			return selectedItem;
		}

		/// <summary>
		/// Selects the item in the window; null clears the selection.
		/// </summary>
		public void SetSelectedToolboxItem(ToolboxItem item)
		{
			selectedItem = item;
			view.SelectedNode = view.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
				.FirstOrDefault(n => n.Tag == item);
		}

		// IVsToolbox3

		public int GetIDOfTab(string name, out string id)
		{
			Tab tab = tabs.FirstOrDefault(t => t.Name == name);
			id = tab == null ? null : tab.Id;
			return 0;
		}

		public int GetTabOfID(string id, out string name)
		{
			Tab tab = tabs.FirstOrDefault(t => t.Id == id);
			name = tab == null ? null : tab.Name;
			return 0;
		}

		// IVsToolbox2

		/// <summary>
		/// The data object of the selected item, or none: an ole32 data object whose cookie names
		/// the item.
		/// </summary>
		public int GetData(out Microsoft.VisualStudio.OLE.Interop.IDataObject data)
		{
			data = null;
			if (selectedItem != null)
			{
				handedOut.Add(selectedItem);
				data = (Microsoft.VisualStudio.OLE.Interop.IDataObject)Marshal.GetObjectForIUnknown(StandInCreateDataObject(handedOut.Count));
			}
			return 0;
		}

		/// <summary>
		/// The item whose data object was dropped last through DoDragDrop, or null.
		/// </summary>
		public ToolboxItem GetDroppedItem()
		{
			int cookie = StandInLastDrop();
			return cookie == 0 ? null : handedOut[cookie - 1];
		}

		[DllImport("ole32.dll")]
		private static extern IntPtr StandInCreateDataObject(int cookie);

		[DllImport("ole32.dll")]
		private static extern int StandInLastDrop();
	}
}
