// Part of the stand-in Visual Studio: Tools > Options, listing the pages named by the package's
// ProvideOptionPage attributes; OK applies the pages that were shown, Cancel cancels them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace VisualStudio
{
	internal sealed class OptionsDialog : Form
	{
		private readonly Package package;
		private readonly TreeView pages = new TreeView { Dock = DockStyle.Left, Width = 200 };
		private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill };
		private readonly List<DialogPage> shown = new List<DialogPage>();

		public OptionsDialog(Package package)
		{
			this.package = package;
			Text = "Options";
			Size = new System.Drawing.Size(900, 560);
			foreach (ProvideOptionPageAttribute attribute in package.GetType().GetCustomAttributes(typeof(ProvideOptionPageAttribute), true))
			{
				TreeNode category = pages.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == attribute.CategoryName)
					?? pages.Nodes.Add(attribute.CategoryName);
				category.Nodes.Add(attribute.PageName).Tag = attribute.PageType;
			}
			pages.ExpandAll();
			pages.AfterSelect += delegate { if (pages.SelectedNode.Tag != null) ShowPage((Type)pages.SelectedNode.Tag); };

			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(pagePanel);
			Controls.Add(pages);
			Controls.Add(buttons);
			FormClosed += delegate { ApplyPages(DialogResult == DialogResult.OK); };
		}

		/// <summary>
		/// The names of the listed pages, as "Category\Page".
		/// </summary>
		public IEnumerable<string> PageNames
		{
			get { return pages.Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>().Select(p => c.Text + "\\" + p.Text)); }
		}

		/// <summary>
		/// Shows the page's window in the dialog.
		/// </summary>
		public Control ShowPage(Type pageType)
		{
			DialogPage page = package.GetDialogPage(pageType);
			if (!shown.Contains(page))
				shown.Add(page);
			Control window = (Control)page.GetPageWindow();
			pagePanel.Controls.Clear();
			window.Dock = DockStyle.Fill;
			pagePanel.Controls.Add(window);
			return window;
		}

		/// <summary>
		/// Applies (OK) or cancels every page that was shown.
		/// </summary>
		public void ApplyPages(bool apply)
		{
			foreach (DialogPage page in shown)
				page.ApplyPage(apply ? DialogPage.ApplyKind.Apply : DialogPage.ApplyKind.Cancel);
			shown.Clear();
			pagePanel.Controls.Clear();
		}
	}
}
