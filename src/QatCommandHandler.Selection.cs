/*
 * Opens a quick-access toolbox popup from a middle mouse click over an active designer, then
 * selects the chosen entry in the Visual Studio toolbox. The constructor wires global mouse hooks,
 * a menu command (ID 257 in CommandSet) whose handler is ShowQatMenu, and a keyboard watcher. A
 * middle click inside the designer invokes that command. SelectToolboxItem records a use, passes
 * the trial gate in ConfigLoader.EnsureLicensed, then resolves the item's tab and selects it.
 * State such as qatForm, isOpening and dataObject is shared with the rest of this partial class.
 */
using System;
using EnvDTE80;

using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using BelnoVia.RapidDesign.Configuration;

internal sealed partial class QatCommandHandler
{
	private object syncLock = new object();

	public QatCommandHandler(RapidDesignPackage package, OleMenuCommandService commandService)
	{
		this.package = package;
		this.commandService = commandService;
		package.GetMouseHook().AddButtonPressedHandler(new EventHandler<MouseEventArgs>(OnMiddleButtonClick));
		package.GetMouseHook().AddButtonReleasedHandler(new EventHandler<MouseEventArgs>(CloseQatOnMouse));
		commandId = new CommandID(CommandSet.CommandSetGuid, 257);
		OleMenuCommand menuCommand = new OleMenuCommand(new EventHandler(ShowQatMenu), commandId);
		menuCommand.BeforeQueryStatus += new EventHandler(UpdateMenuCommandEnabled);
		// The command is added only when none with this ID is registered yet; otherwise the
		// existing one stays and only a trace line is written.
		MenuCommand existing = commandService.FindCommand(menuCommand.CommandID);
		if (existing == null)
		{
			commandService.AddCommand(menuCommand);
		}
		else
		{
			Trace.WriteLine(StringDecoder.DecodeString(992488282));
		}
		keyboardWatcher = new KeyboardWatcher();
		keyboardWatcher.Start();
		keyboardWatcher.AddKeyUpHandler(new EventHandler<KeyEventArgs>(OnKeyUp));
		keyboardWatcher.AddKeyDownHandler(new EventHandler<KeyEventArgs>(OnKeyDown));
	}

	private bool IsDesignerReady()
	{
		DesignerType designerType = package.GetDesignerMonitor().GetDesignerType();
		// Ready only with an active designer, no popup shown and none being opened, so repeated
		// middle clicks during that time are ignored.
		bool ready = designerType != DesignerType.None && qatForm == null && !isOpening;
		Trace.WriteLineIf(!ready, string.Format(StringDecoder.DecodeString(992488326),
			designerType.ToString(),
			qatForm == null ? StringDecoder.DecodeString(992487938) : StringDecoder.DecodeString(992488435),
			isOpening.ToString()));
		return ready;
	}

	private void OnMiddleButtonClick(object sender, MouseEventArgs e)
	{
		if (e.Button != MouseButtons.Middle || !IsDesignerReady())
		{
			return;
		}

		bool isInside = false;
		// Either the monitor's own hit test decides, or the click is compared with the stored
		// bounds, inclusive on every edge: with Left 100 and Right 500, X = 500 counts as inside.
		// If neither applies, the click is treated as outside.
		if (package.GetDesignerMonitor().UsesDesignerHitTest())
		{
			isInside = package.GetDesignerMonitor().IsCursorOverDesigner();
		}
		else if (package.GetDesignerMonitor().HasDesignerBounds())
		{
			NativeMethods.WindowBounds bounds = package.GetDesignerMonitor().GetDesignerBounds();
			isInside = bounds.Left <= e.X && e.X <= bounds.Right && bounds.Top <= e.Y && e.Y <= bounds.Bottom;
		}

		if (isInside)
		{
			// Going through the command service runs the command's status update and ShowQatMenu,
			// as a menu pick would.
			commandService.GlobalInvoke(commandId);
			return;
		}

		if (package.GetDesignerMonitor().UsesDesignerHitTest())
		{
			Trace.WriteLine(StringDecoder.DecodeString(992487998));
			return;
		}

		// Outside the bounds, the bounds and the active designer type are traced for diagnosis.
		NativeMethods.WindowBounds designerBounds = package.GetDesignerMonitor().GetDesignerBounds();
		string designerText = package.GetDesignerEventService().ActiveDesigner == null
			? StringDecoder.DecodeString(992487938)
			: package.GetDesignerMonitor().GetDesignerType(package.GetDesignerEventService().ActiveDesigner).ToString();
		Trace.WriteLine(StringDecoder.DecodeString(992488088) + designerBounds.Top.ToString()
			+ StringDecoder.DecodeString(992487684) + designerBounds.Bottom.ToString()
			+ StringDecoder.DecodeString(992487702) + designerBounds.Left.ToString()
			+ StringDecoder.DecodeString(992487718) + designerBounds.Right.ToString()
			+ StringDecoder.DecodeString(992487735) + designerText);
	}

	private void SelectToolboxItem()
	{
		package.GetUsageCounter().AddUsage();
		if (!ConfigLoader.EnsureLicensed(package))
		{
			return;
		}
		try
		{
			DesignerType designerType = package.GetDesignerMonitor().GetDesignerType();
			if (designerType == DesignerType.None)
			{
				return;
			}

			ToolItem item = qatForm.GetSelectedItem();
			IToolboxService toolbox = (IToolboxService)package.GetPackageService(typeof(IToolboxService));
			// An empty selection clears the toolbox selection instead.
			if (item == null)
			{
				toolbox.SetSelectedToolboxItem(null);
				return;
			}

			string tabName = item.TabName;
			// When the item has a tab ID, the tab's current name is looked up by that ID and
			// replaces the stored name.
			if (!string.IsNullOrEmpty(item.TabUID))
			{
				IVsToolbox3 vsToolbox = (IVsToolbox3)package.GetPackageService(typeof(SVsToolbox));
				vsToolbox.GetTabOfID(item.TabUID, out tabName);
			}

			// A missing category is filled by ActivateProjectItem, but only when automatic toolbox
			// population is enabled.
			if (!toolbox.CategoryNames.Cast<string>().Contains(tabName))
			{
				QuickAccessToolboxGeneralPage config = QuickAccessToolboxGeneralPage.GetCurrent(package);
				if (config.AutoToolboxPopulate)
				{
					ActivateProjectItem(toolbox, tabName, item);
				}
			}

			// Items match by display name, and only the first match is used.
			foreach (ToolboxItem toolboxItem in toolbox.GetToolboxItems(tabName))
			{
				if (toolboxItem.DisplayName != item.Name)
				{
					continue;
				}

				toolbox.SelectedCategory = tabName;
				try
				{
					toolbox.SetSelectedToolboxItem(toolboxItem);
				}
				catch (ArgumentException)
				{
					// Fallback when the service rejects the item: select the first same-named
					// entry on the active DTE toolbox tab.
					foreach (ToolBoxItem2 dteItem in package.GetDte().ToolWindows.ToolBox.ActiveTab.ToolBoxItems)
					{
						if (dteItem.Name == item.Name)
						{
							dteItem.Select();
							break;
						}
					}
				}

				if (package.GetDesignerMonitor().GetDesignerType() == DesignerType.AspNet)
				{
					// For ASP.NET designers the toolbox data object is kept in dataObject.
					IVsToolbox2 vsToolbox2 = (IVsToolbox2)package.GetPackageService(typeof(IVsToolbox));
					vsToolbox2.GetData(out dataObject);
				}
				break;
			}
		}
		catch (Exception ex)
		{
			// Any failure is traced and not passed to the caller.
			Trace.WriteLine(StringDecoder.DecodeString(992487752) + ex.ToString());
		}
	}
}
