using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using VisualStudio;
using Xunit;

public class PopupTests
{
	private const int MouseMove = 0x200, MiddleDown = 0x207, MiddleUp = 0x208;

	private static ToolItem Item(string name, string tabId)
	{
		return new ToolItem { Name = name, TabUID = tabId };
	}

	/// <summary>
	/// The screen point of the active designer view's centre.
	/// </summary>
	private static Point DesignerCentre(VisualStudioHost host, DesignerDocument document)
	{
		return document.View.PointToScreen(new Point(document.View.Width / 2, document.View.Height / 2));
	}

	private static MenuHost OpenPopup()
	{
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
			ConfigQATTools config = new ConfigQATTools
			{
				ModifierKeys = new[] { Keys.ControlKey },
				ToolboxItems = new[] { new[] { Item("Button", common), Item("Label", common), Item("TextBox", common) }, new[] { Item("CheckBox", common) } }
			};
			ConfigQATTools.SetCurrent(DesignerType.WindowsFroms, config);
			package.GetUsageCounter().LastShowRemainderDate = DateTime.Today;
			int uses = package.GetUsageCounter().NumberUseTotal;
			host.Documents.SelectedIndex = 0;

			Point centre = DesignerCentre(host, host.WinFormsDocument);
			HookStandIn.SendMouse(MiddleDown, centre);
			MenuHost popup = OpenPopup();
			Assert.NotNull(popup);
			Assert.True(popup.Visible);

			// The first slice starts at the top; its middle lies at 330 degrees.
			HookStandIn.SendMouse(MouseMove, new Point(centre.X + 69, centre.Y - 40));
			Assert.Equal("Button", popup.GetSelectedItem().Name);

			HookStandIn.SendKey(Keys.ControlKey, false);
			Assert.Equal(Keys.ControlKey, popup.GetPressedModifier());
			HookStandIn.SendMouse(MouseMove, new Point(centre.X - 60, centre.Y + 30));
			Assert.Equal("CheckBox", popup.GetSelectedItem().Name);

			HookStandIn.SendMouse(MiddleUp, new Point(centre.X - 60, centre.Y + 30));
			HookStandIn.SendKey(Keys.ControlKey, true);
			Assert.Null(OpenPopup());
			Assert.Equal("CheckBox", host.Toolbox.GetSelectedToolboxItem().DisplayName);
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
			ConfigQATTools.SetCurrent(DesignerType.AspNet, new ConfigQATTools { ToolboxItems = new[] { new[] { Item("TextBox", standard), Item("Label", standard) } } });
			package.GetUsageCounter().LastShowRemainderDate = DateTime.Today;
			host.Documents.SelectedIndex = 1;

			Point centre = DesignerCentre(host, host.AspNetDocument);
			HookStandIn.SendMouse(MiddleDown, centre);
			// Two items split the circle at the vertical: the right half is the first.
			HookStandIn.SendMouse(MouseMove, new Point(centre.X + 50, centre.Y));
			HookStandIn.SendMouse(MiddleUp, new Point(centre.X + 50, centre.Y));
			host.Documents.SelectedIndex = 0;

			Assert.Equal("TextBox", host.Toolbox.GetSelectedToolboxItem().DisplayName);
			Assert.Equal("System.Web.UI.WebControls.TextBox", host.Toolbox.GetSelectedToolboxItem().TypeName);
			Assert.Same(host.Toolbox.GetSelectedToolboxItem(), host.Toolbox.GetDroppedItem());
		});
	}
}
