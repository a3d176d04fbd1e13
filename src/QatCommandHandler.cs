/*
 * Opens and closes the quick-access menu window inside Visual Studio. ShowQatMenu builds the panel
 * from the options page, registers it with the keyboard watcher, mouse hook, tool items and
 * modifier keys, and shows it owned by the IDE main window. CloseQatOnMouse closes the window,
 * selects the chosen toolbox item and may start a drag. The isOpening and isClosing flags keep
 * each path from re-entering, and the static form field is cleared on close.
 */
using System;
using EnvDTE80;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using EnvDTE;
using System.Linq;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using System.ServiceModel;
using System.Xml;
using BelnoVia.RapidDesign.Configuration;

internal sealed partial class QatCommandHandler
{

	private RapidDesignPackage package;

	/// <summary>
	/// Shared across instances; null before any menu opens and again after closing.
	/// </summary>
	private static MenuHost qatForm;

	private CommandID commandId;

	private OleMenuCommandService commandService;

	private bool isOpening;

	private IDataObject dataObject;

	private bool suppressKeyRepeat;

	private bool isClosing;

	private KeyboardWatcher keyboardWatcher;

	/// <summary>
	/// Maps options-page settings onto the chosen panel. For Mixed it builds both a circle and a
	/// grid through this same method and lets MixedQatPanel choose between them. Any other type
	/// throws ArgumentException.
	/// </summary>
	private MenuBase CreateQatPanel(QATType type, QuickAccessToolboxGeneralPage config, bool showStatusBar)
	{
		switch (type)
		{
			case QATType.Circle:
				{
					CircleQatPanel circle = new CircleQatPanel(this.package, qatForm);

					circle.SetCenterColor(config.CenterOrBackColor);
					circle.SetOuterColor(config.OuterOrItemColor);
					circle.SetSelectedColor(config.SelectedColor);
					circle.SetCircleDiameter(config.CircleQATSize);
					circle.SetMinDistance(config.CircleQATMinDistance);
					circle.SetShowStatusBar(showStatusBar);

					return circle;
				}
			case QATType.Grid:
				{
					RadialMenu grid = new RadialMenu(qatForm, this.package);

					grid.BackColor = config.CenterOrBackColor;
					grid.ItemColor = config.OuterOrItemColor;
					grid.HighlightColor = config.SelectedColor;
					grid.ItemSize = config.GridQATItemSize;
					grid.Gap = config.GridQATItemSpacing;
					grid.ShowCaption = showStatusBar;

					return grid;
				}
			case QATType.Mixed:
				{
					CircleQatPanel circle = ((CircleQatPanel)(this.CreateQatPanel(QATType.Circle, config, showStatusBar)));

					RadialMenu grid = ((RadialMenu)(this.CreateQatPanel(QATType.Grid, config, showStatusBar)));

					MixedQatPanel mixed = new MixedQatPanel(qatForm, circle, grid);

					mixed.SetMaxCircleItems(config.MixedQATMaxCircleItems);

					return mixed;
				}
			default:
				{
					throw new ArgumentException(StringDecoder.DecodeString(992488307));
				}
		}
	}

	/// <summary>
	/// Acts only on items tied to a project. It activates Solution Explorer, selects each top-level
	/// child of the solution whose name matches the project, and runs a DTE command on it. Any
	/// error is swallowed.
	/// </summary>
	private void ActivateProjectItem(System.Drawing.Design.IToolboxService toolboxService, string categoryName, ToolItem item)
	{
		if (!string.IsNullOrEmpty(item.ProjectName))
		{
			try
			{
				EnvDTE.Window window = this.package.GetDte().ToolWindows.SolutionExplorer.Parent;
				window.Activate();

				UIHierarchyItem solution = this.package.GetDte().ToolWindows.SolutionExplorer.UIHierarchyItems.Item(1);

				foreach (UIHierarchyItem child in solution.UIHierarchyItems)
				{
					if (child.Name == item.ProjectName)
					{
						child.Select(vsUISelectionType.vsUISelectionTypeSelect);

						this.package.GetDte().ExecuteCommand(StringDecoder.DecodeString(992487957), string.Empty);
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Once a menu has closed with a modifier still held, key-down presses are swallowed until the
	/// next key-up clears the flag.
	/// </summary>
	private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		if ((this.suppressKeyRepeat == true))
		{
			e.SuppressKeyPress = true;
		}
	}

	private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		this.suppressKeyRepeat = false;
	}

	private void CloseQatOnMouse(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (((this.isClosing == false)
					&& (qatForm != null)))
		{
			this.isClosing = true;
			this.dataObject = null;

			try
			{
				foreach (System.Windows.Forms.Keys key in qatForm.GetModifierKeys())
				{
					// Bit 0x8000 of GetAsyncKeyState means the key is currently down.
					if (Convert.ToBoolean(NativeMethods.GetAsyncKeyState((int)key) & 32768))
					{
						this.suppressKeyRepeat = true;
						break;
					}
				}

				qatForm.Close();
				this.isOpening = false;

				this.SelectToolboxItem();
			}

			catch
			{
			}

			finally
			{
				// Runs even when closing failed, so the next ShowQatMenu finds no open form. If
				// dataObject was set in the meantime, an OLE drag starts with it, and its errors
				// are ignored too.
				qatForm = null;

				if ((this.dataObject != null))
				{
					try
					{
						int effect;
						NativeMethods.DoDragDrop(dataObject, null, 1, out effect);
					}

					catch
					{
					}

					finally
					{
						dataObject = null;
					}
				}

				this.isClosing = false;
			}
		}
	}

	/// <summary>
	/// Enables the command only while the designer is ready.
	/// </summary>
	private void UpdateMenuCommandEnabled(object sender, EventArgs e)
	{
		OleMenuCommand command;

		lock (this.syncLock)
		{
			command = ((OleMenuCommand)(sender));
			command.Enabled = this.IsDesignerReady();
		}
	}

	private void ShowQatMenu(object sender, EventArgs e)
	{
		DesignerType designerType;
		ConfigQATTools config;
		XmlDocument licenseDoc;
		QuickAccessToolboxGeneralPage current;
		MenuBase panel;

		lock (this.syncLock)
		{
			// Ignores the command while a menu is opening or open. The flag is reset when no tool
			// config exists or an exception occurs, and CloseQatOnMouse clears it after closing
			// the form.
			if (this.isOpening == true)
			{
				return;
			}

			this.isOpening = true;

			try
			{
				designerType = this.package.GetDesignerMonitor().GetDesignerType();

				// All Windows Forms designer kinds share one tool configuration.
				if (((designerType == DesignerType.WindowsFormsComponent)
							|| ((designerType == DesignerType.WindowsFormsControl)
								|| (designerType == DesignerType.WindowsFormsForm))))
				{
					designerType = DesignerType.WindowsFroms;
				}

				config = ConfigQATTools.GetCurrent(this.package, designerType);

				if (config != null)
				{
					licenseDoc = this.package.GetLicenseInfo().LicenseXml;
					current = QuickAccessToolboxGeneralPage.GetCurrent(this.package);
					qatForm = new MenuHost();
					// The status bar is shown only when the license check fails.
					panel = this.CreateQatPanel(current.QATType, current, !ConfigLoader.IsLicenseValid(licenseDoc));

					qatForm.Register(panel);
					qatForm.Register(this.package.GetKeyboardWatcher());
					qatForm.Register(this.package.GetMouseHook());
					qatForm.Register(config.ToolboxItems);
					qatForm.Register(config.ModifierKeys);

					qatForm.Show(System.Windows.Forms.NativeWindow.FromHandle(this.package.GetDte().MainWindow.HWnd));
				}
				else
				{
					this.isOpening = false;
				}

			}
			catch (Exception)
			{
				this.isOpening = false;
			}
		}
	}
}
