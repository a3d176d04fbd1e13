// The stand-in Visual Studio: a small WinForms program that does the host's part only. It sites and
// initializes the package, offers a Windows Forms designer document and an ASP.NET page document,
// a Toolbox, a Properties window and Tools > Options, and the services the package asks for.
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudio
{
	internal sealed class VisualStudioHost : IServiceProvider
	{
		private readonly DTE2 dte;
		private readonly IToolboxService toolboxService;
		private readonly IVsToolbox2 vsToolbox;

		public VisualStudioHost()
		{
			MainForm = new Form { Text = "Visual Studio (stand-in)", Size = new Size(1100, 700) };
			Toolbox = new Toolbox();
			DesignerEvents = new DesignerEvents();
			dte = ForwardingProxy.Create<DTE2>(new Dte(this), typeof(_DTE));
			toolboxService = ForwardingProxy.Create<IToolboxService>(Toolbox);
			vsToolbox = ForwardingProxy.Create<IVsToolbox2>(Toolbox, typeof(IVsToolbox3));

			PropertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
			Panel properties = new Panel { Dock = DockStyle.Right, Width = 280, Text = "Properties" };
			PropertiesWindow = properties;
			properties.Controls.Add(PropertyGrid);
			properties.Controls.Add(new Label { Text = "Properties", Dock = DockStyle.Top });
			Panel toolbox = new Panel { Dock = DockStyle.Left, Width = 200 };
			Toolbox.View.Dock = DockStyle.Fill;
			toolbox.Controls.Add(Toolbox.View);
			toolbox.Controls.Add(new Label { Text = "Toolbox", Dock = DockStyle.Top });

			Documents = new TabControl { Dock = DockStyle.Fill };
			WinFormsDocument = AddDocument("Form1.cs [Design]", CreateForm());
			AspNetDocument = AddDocument("Default.aspx [Design]", CreatePage());
			Documents.SelectedIndexChanged += delegate { ActivateDocument(); };

			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem tools = new ToolStripMenuItem("Tools");
			tools.DropDownItems.Add("Options...", null, delegate { new OptionsDialog(Package).ShowDialog(MainForm); });
			menu.Items.Add(tools);
			MainForm.Controls.Add(Documents);
			MainForm.Controls.Add(toolbox);
			MainForm.Controls.Add(properties);
			MainForm.Controls.Add(menu);
			MainForm.MainMenuStrip = menu;
			MainForm.Load += delegate { ActivateDocument(); };
		}

		public Form MainForm { get; private set; }

		public Toolbox Toolbox { get; private set; }

		public DesignerEvents DesignerEvents { get; private set; }

		public PropertyGrid PropertyGrid { get; private set; }

		public TabControl Documents { get; private set; }

		public Panel PropertiesWindow { get; private set; }

		public DesignerDocument WinFormsDocument { get; private set; }

		public DesignerDocument AspNetDocument { get; private set; }

		public Package Package { get; private set; }

		/// <summary>
		/// Loads the package from RapidDesign.dll, sites it with the host's services and so
		/// initializes it.
		/// </summary>
		public Package LoadPackage()
		{
			Type type = Assembly.Load("RapidDesign").GetTypes().First(t => typeof(Package).IsAssignableFrom(t) && !t.IsAbstract);
			Package = (Package)Activator.CreateInstance(type);
			Package.SetSite(this);
			return Package;
		}

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(SDTE) || serviceType == typeof(DTE) || serviceType == typeof(DTE2))
				return dte;
			if (serviceType == typeof(IToolboxService))
				return toolboxService;
			if (serviceType == typeof(SVsToolbox) || serviceType == typeof(IVsToolbox))
				return vsToolbox;
			if (serviceType == typeof(IDesignerEventService))
				return DesignerEvents;
			return null;
		}

		/// <summary>
		/// Makes the document of the selected tab the active designer, and its root the selection.
		/// </summary>
		public void ActivateDocument()
		{
			DesignerDocument document = Documents.SelectedTab == null ? null : (DesignerDocument)Documents.SelectedTab.Tag;
			DesignerEvents.Activate(document == null ? null : document.Host);
			PropertyGrid.SelectedObject = document == null ? null : document.RootComponent;
		}

		private DesignerDocument AddDocument(string name, DesignerDocument document)
		{
			TabPage page = new TabPage(name) { Tag = document };
			document.View.Dock = DockStyle.Fill;
			page.Controls.Add(document.View);
			Documents.TabPages.Add(page);
			DesignerEvents.Add(document.Host);
			return document;
		}

		/// <summary>
		/// A form with a few controls; a click on one selects it in the Properties window.
		/// </summary>
		private DesignerDocument CreateForm()
		{
			Form form = new Form { Text = "Form1", TopLevel = false, Location = new Point(10, 10), Size = new Size(400, 300), Visible = true };
			form.Controls.Add(new Button { Name = "button1", Text = "button1", Location = new Point(20, 20) });
			form.Controls.Add(new Label { Name = "label1", Text = "label1", Location = new Point(20, 60) });
			form.Controls.Add(new TextBox { Name = "textBox1", Location = new Point(20, 100) });
			foreach (Control control in form.Controls.Cast<Control>().Concat(new[] { form }))
			{
				Control selected = control;
				control.MouseDown += delegate { PropertyGrid.SelectedObject = selected; };
			}
			Panel view = new Panel { AutoScroll = true, BackColor = SystemColors.AppWorkspace };
			view.Controls.Add(form);
			return new DesignerDocument("Form1", form, view);
		}

		/// <summary>
		/// A page with a few web controls, shown as their list.
		/// </summary>
		private DesignerDocument CreatePage()
		{
			System.Web.UI.Page page = new System.Web.UI.Page { ID = "Default" };
			page.Controls.Add(new System.Web.UI.WebControls.Label { ID = "Label1", Text = "Label" });
			page.Controls.Add(new System.Web.UI.WebControls.Button { ID = "Button1", Text = "Button" });
			Panel view = new Panel { BackColor = Color.White };
			view.Controls.Add(new Label { Text = "Default.aspx: Label1, Button1", AutoSize = true, Location = new Point(10, 10) });
			return new DesignerDocument("Default", page, view);
		}
	}

	/// <summary>
	/// The DTE automation object (DTE2 and DTE), with the members the package calls.
	/// </summary>
	internal sealed class Dte
	{
		private readonly VisualStudioHost host;

		public Dte(VisualStudioHost host)
		{
			this.host = host;
		}

		public string Version
		{
			get { return "17.0"; }
		}

		public DTE Application
		{
			get { return (DTE)host.GetService(typeof(DTE)); }
		}

		public Window MainWindow
		{
			get { return ForwardingProxy.Create<Window>(new WindowStandIn(host.MainForm)); }
		}

		/// <summary>
		/// The tool windows by kind; the Properties window is the one served.
		/// </summary>
		public Windows Windows
		{
			get { return ForwardingProxy.Create<Windows>(this); }
		}

		public Window Item(object kind)
		{
			return (string)kind == EnvDTE.Constants.vsWindowKindProperties ? ForwardingProxy.Create<Window>(new WindowStandIn(host.PropertiesWindow)) : null;
		}

		/// <summary>
		/// The window of the active document.
		/// </summary>
		public Window ActiveWindow
		{
			get { return ForwardingProxy.Create<Window>(new WindowStandIn(host.Documents.SelectedTab ?? (Control)host.MainForm)); }
		}
	}

	/// <summary>
	/// A DTE window over one of the host's controls.
	/// </summary>
	internal sealed class WindowStandIn
	{
		private readonly Control control;

		public WindowStandIn(Control control)
		{
			this.control = control;
		}

		public IntPtr HWnd
		{
			get { return control.Handle; }
		}

		public string Caption
		{
			get { return control.Text; }
		}

		public void Activate()
		{
			control.Focus();
		}
	}
}
