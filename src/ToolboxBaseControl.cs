using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using EnvDTE;
using EnvDTE80;

using BelnoVia.RapidDesign.Common;


internal abstract partial class ToolboxBaseControl : UserControl
{
	#region Designer components

	private System.ComponentModel.IContainer components;
	protected ToolTip HelpToolTip;
	protected TableLayoutPanel MainLayout;
	protected TableLayoutPanel BodyLayout;
	protected ListView ItemList;
	protected Label TitleLabel;
	protected Label DescriptionLabel;
	protected TableLayoutPanel ButtonLayout;
	protected Button AddButton;
	protected Button RemoveButton;
	protected TableLayoutPanel FilterLayout;
	protected Label FilterLabel;
	protected Label SearchLabel;
	protected ComboBox CategoryCombo;
	protected Button MoveUpButton;
	protected Button MoveDownButton;
	protected TableLayoutPanel SelectionLayout;
	protected Label StatusLabel;
	protected ImageList SmallImages;
	protected TableLayoutPanel HiddenLayout;
	protected TableLayoutPanel ToolboxLayout;
	protected Label ProgressLabel;
	protected ProgressBar LoadProgress;
	protected BackgroundWorker LoadWorker;
	protected ListView QuickAccessList;
	private Button _defaultsButton;
	protected ImageList LargeImages;
	private TableLayoutPanel _orderLayout;
	private Button _orderUpButton;
	private Button _orderDownButton;
	private ColumnHeader _itemColumnHeader;
	private Panel _contentPanel;
	private TableLayoutPanel _listsLayout;
	private TableLayoutPanel _actionsLayout;
	protected LinkLabel HelpLink;

	#endregion

	/// <summary>
	/// Visual Studio automation object.
	/// </summary>
	protected DTE2 Dte;

	/// <summary>
	/// Toolbox service.
	/// </summary>
	protected IToolboxService ToolboxService;

	/// <summary>
	/// Visual Studio toolbox.
	/// </summary>
	protected IVsToolbox3 VsToolbox;

	/// <summary>
	/// Quick Access Toolbar (QAT) config.
	/// </summary>
	protected ConfigQATTools QatConfig;

	/// <summary>
	/// Starts false; set once the toolbox items are loaded.
	/// </summary>
	protected bool IsInitialized;

	/// <summary>
	/// Keys listed here cover the Shift and Control modifiers plus Tab, Escape and Space.
	/// </summary>
	protected static readonly Keys[] ReservedKeys = new Keys[]
	{
		//modifiers
		Keys.ShiftKey,
		Keys.ControlKey,
						
		//Special
		Keys.Tab,
		Keys.Escape,
		Keys.Space
	};

	/// <summary>
	/// List of group item from QAT.
	/// </summary>
	protected List<ListViewGroup> Groups = new List<ListViewGroup>();

	/// <summary>
	/// List of item from QAT.
	/// </summary>
	protected List<ListViewItem> Items = new List<ListViewItem>();

	/// <summary>
	/// Initialization of the form.
	/// </summary>
	public ToolboxBaseControl()
	{
		// Must precede the layout changes below, which reference controls this call creates.
		this.InitializeComponent();

		//Modify controls for natives one
		this.Controls.Remove(ToolboxLayout);
		// ToolboxLayout is taken off the control and placed in MainLayout's third row (row index
		// 2), replacing HiddenLayout there.
		MainLayout.Controls.Remove(HiddenLayout);
		// Row index 2 is the third row of MainLayout.
		MainLayout.Controls.Add(ToolboxLayout, 0, 2);

		//Get DTE2 object to manage all the VS features that are required
		Dte = (DTE2)Package.GetGlobalService(typeof(SDTE));
		// Services come from the global provider and the casts throw if the returned object lacks
		// the interface; a missing service leaves the field null.
		ToolboxService = (IToolboxService)Package.GetGlobalService(typeof(IToolboxService));
		// Derived controls call GetIDOfTab on this field, so it must be set before loading starts.
		VsToolbox = (IVsToolbox3)Package.GetGlobalService(typeof(SVsToolbox));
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
		// Base disposal is always called last.
		base.Dispose(disposing);
	}

	/// <summary>
	/// Methode to be implemented to take into acount the characteristics of the project kind.
	/// </summary>
	/// <param name="e">Event args of asynchronous call.</param>
	/// <param name="worker">Background worker.</param>
	protected abstract void LoadToolboxItems(DoWorkEventArgs e, BackgroundWorker worker);

	/// <summary>
	/// Set default Quick Access Toolbar (QAT) config.
	/// </summary>
	protected abstract void ApplyDefaultQat();
}
