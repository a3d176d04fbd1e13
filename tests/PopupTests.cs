/*
 * Sends mouse and key messages through HookStandIn to drive the whole popup path. A middle press
 * over a designer opens the MenuHost, moves select a slice, and holding a configured modifier
 * switches to the next group of items. The release puts the hovered item into the toolbox and
 * counts a use. Other tests cover the ASP.NET configuration, the trial limit and daily reminder,
 * the cases where no popup opens, and the default configuration. PrepareWinForms and
 * UseOverDesigner are shared with the help-page test.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using VisualStudio;
using Xunit;

public class PopupTests
{
	/// <summary>
	/// Win32 message numbers for mouse move, middle button down and middle button up.
	/// </summary>
	private const int MouseMove = 0x200, MiddleDown = 0x207, MiddleUp = 0x208;

	private static ToolItem Item(string name, string tabId)
	{
		// Only the name and the tab id are set; every other field stays empty.
		return new ToolItem { Name = name, TabUID = tabId };
	}

	/// <summary>
	/// The screen point of the active designer view's centre.
	/// </summary>
	private static Point DesignerCentre(VisualStudioHost host, DesignerDocument document)
	{
		// The view's centre is turned into screen coordinates because the hook messages carry
		// screen points.
		return document.View.PointToScreen(new Point(document.View.Width / 2, document.View.Height / 2));
	}

	private static MenuHost OpenPopup()
	{
		// SingleOrDefault throws if two popups are open, so every test must leave at most one.
		return Application.OpenForms.OfType<MenuHost>().SingleOrDefault();
	}

	[Fact]
	public void MiddlePressOpensThePopupAndReleaseSelectsTheHoveredItem()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			RapidDesignPackage package = (RapidDesignPackage)host.Package;
			string common = ToolboxIDMap.CategoryGuid_AllWinFormsControls + ".Common";
			// The first group holds three items. The second holds only CheckBox and is reached
			// while Control is held.
			ConfigQATTools config = new ConfigQATTools
			{
				ModifierKeys = new[] { Keys.ControlKey },
				ToolboxItems = new[] { new[] { Item("Button", common), Item("Label", common), Item("TextBox", common) }, new[] { Item("CheckBox", common) } }
			};
			ConfigQATTools.SetCurrent(DesignerType.WindowsFroms, config);
			// Five uses and today's reminder date, so no reminder interrupts the use.
			SetUsage(package, 5, DateTime.Today);
			int uses = package.GetUsageCounter().NumberUseTotal;
			// Document 0 is the Windows Forms designer and document 1 the ASP.NET one.
			host.Documents.SelectedIndex = 0;

			Point centre = DesignerCentre(host, host.WinFormsDocument);
			HookStandIn.SendMouse(MiddleDown, centre);
			MenuHost popup = OpenPopup();
			Assert.NotNull(popup);
			Assert.True(popup.Visible);

			// The first slice starts at the top; its middle lies at 330 degrees.
			HookStandIn.SendMouse(MouseMove, new Point(centre.X + 69, centre.Y - 40));
			Assert.Equal("Button", popup.GetSelectedItem().Name);

			// The second argument false sends key down, and true releases the key. With Control
			// down, the one-item second group is shown, so a point away from the centre selects
			// CheckBox.
			HookStandIn.SendKey(Keys.ControlKey, false);
			Assert.Equal(Keys.ControlKey, popup.GetPressedModifier());
			HookStandIn.SendMouse(MouseMove, new Point(centre.X - 60, centre.Y + 30));
			Assert.Equal("CheckBox", popup.GetSelectedItem().Name);

			// The release picks CheckBox and closes the popup; Control is let go only afterwards.
			HookStandIn.SendMouse(MiddleUp, new Point(centre.X - 60, centre.Y + 30));
			HookStandIn.SendKey(Keys.ControlKey, true);
			Assert.Null(OpenPopup());
			Assert.Equal("CheckBox", host.Toolbox.GetSelectedToolboxItem().DisplayName);
			// Each accepted selection adds exactly one use.
			Assert.Equal(uses + 1, package.GetUsageCounter().NumberUseTotal);
		});
	}

	[Fact]
	public void AspNetDesignerUsesItsConfigurationAndDragsTheItem()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			RapidDesignPackage package = (RapidDesignPackage)host.Package;
			string standard = ToolboxIDMap.CategoryGuid_AspNetFormsControls + ".Standard";
			// The ASP.NET configuration has two items and no modifier keys.
			ConfigQATTools.SetCurrent(DesignerType.AspNet, new ConfigQATTools { ToolboxItems = new[] { new[] { Item("TextBox", standard), Item("Label", standard) } } });
			SetUsage(package, 0, DateTime.Today);
			host.Documents.SelectedIndex = 1;

			Point centre = DesignerCentre(host, host.AspNetDocument);
			HookStandIn.SendMouse(MiddleDown, centre);
			// Two items split the circle at the vertical: the right half is the first.
			HookStandIn.SendMouse(MouseMove, new Point(centre.X + 50, centre.Y));
			HookStandIn.SendMouse(MiddleUp, new Point(centre.X + 50, centre.Y));
			host.Documents.SelectedIndex = 0;

			Assert.Equal("TextBox", host.Toolbox.GetSelectedToolboxItem().DisplayName);
			// The type name comes from the ASP.NET controls, not the Windows Forms ones.
			Assert.Equal("System.Web.UI.WebControls.TextBox", host.Toolbox.GetSelectedToolboxItem().TypeName);
			// The dragged item is the same instance that was selected in the toolbox.
			Assert.Same(host.Toolbox.GetSelectedToolboxItem(), host.Toolbox.GetDroppedItem());
		});
	}

	/// <summary>
	/// One use over the Windows Forms designer: press at its centre, hover the first slice, release.
	/// Returns the use count shown by a trial reminder that the use brought up (closed at once), or
	/// null when none showed.
	/// </summary>
	internal static int? UseOverDesigner(VisualStudioHost host)
	{
		int? shown = null;
		// Ticks run only while a message loop pumps inside the calls below, which is when the
		// reminder is up. The tick records the reminder's count and closes it.
		Timer closer = new Timer { Interval = 50 };
		closer.Tick += delegate
		{
			AboutForm about = Application.OpenForms.OfType<AboutForm>().FirstOrDefault();
			if (about != null && about.Visible)
			{
				shown = about.Count;
				about.Close();
			}
		};
		closer.Start();
		Point centre = DesignerCentre(host, host.WinFormsDocument);
		HookStandIn.SendMouse(MiddleDown, centre);
		HookStandIn.SendMouse(MouseMove, new Point(centre.X + 69, centre.Y - 40));
		HookStandIn.SendMouse(MiddleUp, new Point(centre.X + 69, centre.Y - 40));
		closer.Dispose();
		return shown;
	}

	/// <summary>
	/// The stored use count and reminder date, as earlier uses left them.
	/// </summary>
	private static void SetUsage(RapidDesignPackage package, int uses, DateTime? lastReminder)
	{
		package.GetUsageCounter().NumberUseTotal = uses;
		package.GetUsageCounter().LastShowRemainderDate = lastReminder;
		package.GetUsageCounter().SaveSettingsToStorage();
	}

	internal static RapidDesignPackage PrepareWinForms(VisualStudioHost host, int uses, DateTime? lastReminder)
	{
		RapidDesignPackage package = (RapidDesignPackage)host.Package;
		string common = ToolboxIDMap.CategoryGuid_AllWinFormsControls + ".Common";
		ConfigQATTools.SetCurrent(DesignerType.WindowsFroms, new ConfigQATTools { ToolboxItems = new[] { new[] { Item("Button", common), Item("Label", common), Item("TextBox", common) } } });
		SetUsage(package, uses, lastReminder);
		host.Documents.SelectedIndex = 0;
		// Clearing the selection lets a refused use be seen as no selected item.
		host.Toolbox.SetSelectedToolboxItem(null);
		return package;
	}

	[Fact]
	public void TrialRefusesTheTwentyFifthUseWithTheReminder()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			// With 24 stored uses, the reminder shows 25 and the use is refused, so nothing gets
			// selected.
			PrepareWinForms(host, 24, DateTime.Today);
			Assert.Equal(25, UseOverDesigner(host));
			Assert.Null(host.Toolbox.GetSelectedToolboxItem());
		});
	}

	[Fact]
	public void TrialRemindsOnceADayAndAllows()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			// The last reminder was yesterday, so this use shows count 4 and still selects Button.
			// The date then becomes today, and the next use shows no reminder.
			RapidDesignPackage package = PrepareWinForms(host, 3, DateTime.Today.AddDays(-1));
			Assert.Equal(4, UseOverDesigner(host));
			Assert.Equal("Button", host.Toolbox.GetSelectedToolboxItem().DisplayName);
			Assert.Equal(DateTime.Today, package.GetUsageCounter().LastShowRemainderDate);
			Assert.Null(UseOverDesigner(host));
		});
	}

	[Fact]
	public void NoPopupOutsideTheDesignerOrWithoutOne()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			RapidDesignPackage package = PrepareWinForms(host, 0, DateTime.Today);
			IMenuCommandService commands = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
			// Command 257 in the package's command set.
			MenuCommand command = commands.FindCommand(new CommandID(CommandSet.CommandSetGuid, 257));

			// A middle press over the toolbox opens nothing.
			HookStandIn.SendMouse(MiddleDown, host.Toolbox.View.PointToScreen(new Point(10, 10)));
			Assert.Null(OpenPopup());
			HookStandIn.SendMouse(MiddleUp, host.Toolbox.View.PointToScreen(new Point(10, 10)));
			// OleStatus 3 is supported and enabled. Once no designer is active, it drops to 1,
			// supported only.
			Assert.Equal(3, command.OleStatus);

			host.DesignerEvents.Activate(null);
			Assert.Equal(1, command.OleStatus);
			HookStandIn.SendMouse(MiddleDown, DesignerCentre(host, host.WinFormsDocument));
			Assert.Null(OpenPopup());
			HookStandIn.SendMouse(MiddleUp, DesignerCentre(host, host.WinFormsDocument));
			// Making the document active again restores a designer for later tests.
			host.ActivateDocument();
		});
	}

	[Fact]
	public void DefaultConfigurationOpensAndSelectsNothing()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			// With no saved XML and an empty cache, GetCurrent falls back to the default
			// configuration. Its 8 items open, but releasing over the first slice selects nothing
			// in the toolbox.
			PrepareWinForms(host, 0, DateTime.Today).GetWinFormsPage().ConfigXML = null;
			ConfigurationTests.ClearCurrentConfigurations();
			Point centre = DesignerCentre(host, host.WinFormsDocument);
			HookStandIn.SendMouse(MiddleDown, centre);
			Assert.Equal(8, OpenPopup().GetToolboxItems().Length);
			HookStandIn.SendMouse(MouseMove, new Point(centre.X + 69, centre.Y - 40));
			HookStandIn.SendMouse(MiddleUp, new Point(centre.X + 69, centre.Y - 40));
			Assert.Null(OpenPopup());
			Assert.Null(host.Toolbox.GetSelectedToolboxItem());
		});
	}
}
