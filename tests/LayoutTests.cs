/*
 * Builds each popup panel type on a MenuHost and probes it with mouse moves, without going through
 * the hook. Host registers the panel, one group of items and an empty set of modifier keys. It
 * then sizes the panel, centres it at a fixed activation point and loads the items. HoveredAt
 * sends a move at an offset from that point and returns the name of the selected item, or null.
 * Host can be called again on the same MenuHost, and the later registration is what the assertions
 * see.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using Xunit;

/// <summary>
/// The layout and hit rules of the popup's panels, on a MenuHost as the command handler fills it.
/// </summary>
public class LayoutTests
{
	/// <summary>
	/// All hover offsets are measured from this point.
	/// </summary>
	private static readonly Point Activation = new Point(500, 400);

	private static MenuHost Host(MenuBase panel, MenuHost host, int itemCount)
	{
		host.Register(panel);
		// One group of items named item0, item1 and so on, up to itemCount minus one.
		host.Register(new[] { Enumerable.Range(0, itemCount).Select(i => new ToolItem { Name = "item" + i }).ToArray() });
		host.Register(new Keys[0]);
		panel.ResizeWindow();
		panel.CenterWindowAt(Activation);
		panel.LoadItems();
		return host;
	}

	private static string HoveredAt(MenuBase panel, int dx, int dy)
	{
		panel.HandleMouseMove(new MouseEventArgs(MouseButtons.None, 0, Activation.X + dx, Activation.Y + dy, 0));
		return panel.SelectedItem == null ? null : panel.SelectedItem.Name;
	}

	private static RadialMenu Grid(MenuHost host)
	{
		return new RadialMenu(host, (RapidDesignPackage)TestHost.Host.Package) { ShowCaption = false };
	}

	private static CircleQatPanel Circle(MenuHost host)
	{
		CircleQatPanel circle = new CircleQatPanel((RapidDesignPackage)TestHost.Host.Package, host);
		circle.SetShowStatusBar(false);
		return circle;
	}

	[Fact]
	public void GridLeavesTheCentreCellEmptyForAnOddGrid()
	{
		TestHost.Run(() =>
		{
			using (MenuHost host = new MenuHost())
			{
				RadialMenu grid = Grid(host);
				Host(grid, host, 7);
				// 7 items take 8 of the 3 by 3 cells; each cell is 106 wide and 36 high.
				Assert.Null(HoveredAt(grid, 0, 0));
				// Items 0 to 2 fill the top row, item3 and item4 sit left and right of the skipped
				// centre, and the offset one cell up and left lands on item0.
				Assert.Equal("item3", HoveredAt(grid, -106, 0));
				Assert.Equal("item4", HoveredAt(grid, 106, 0));
				Assert.Equal("item0", HoveredAt(grid, -106, -36));
			}
		});
	}

	[Fact]
	public void CircleSplitsTwoItemsInHalvesAndSelectsNothingInTheDeadZone()
	{
		TestHost.Run(() =>
		{
			using (MenuHost host = new MenuHost())
			{
				CircleQatPanel circle = Circle(host);
				Host(circle, host, 2);
				// A point above and right of the centre selects the first item, and the opposite
				// point the second.
				Assert.Equal("item0", HoveredAt(circle, 40, -100));
				Assert.Equal("item1", HoveredAt(circle, -40, 100));
				// Three pixels from the centre lies inside the dead zone.
				Assert.Null(HoveredAt(circle, 3, 3));
			}
		});
	}

	[Fact]
	public void EmptyGroupPaintsTheCircleAndTheGrid()
	{
		TestHost.Run(() =>
		{
			using (MenuHost host = new MenuHost())
			using (Bitmap bitmap = new Bitmap(600, 600))
			{
				foreach (MenuBase panel in new MenuBase[] { Circle(host), Grid(host) })
				{
					Host(panel, host, 0);
					// An empty group must paint without throwing and select nothing at the centre.
					host.DrawToBitmap(bitmap, new Rectangle(0, 0, 600, 600));
					Assert.Null(HoveredAt(panel, 0, 0));
				}
			}
		});
	}

	[Fact]
	public void MixedUsesTheCircleUpToItsLimitAndTheGridBeyond()
	{
		TestHost.Run(() =>
		{
			using (MenuHost host = new MenuHost())
			{
				MixedQatPanel mixed = new MixedQatPanel(host, Circle(host), Grid(host));
				mixed.SetMaxCircleItems(3);
				Host(mixed, host, 3);
				// At three items the panel is still at its circle limit, and this arithmetic on
				// the host's size must come out at 250.
				Assert.Equal(250, host.ClientSize.Height - host.GetItemSize().Height - host.GetItemSpacing() - 1);
				Host(mixed, host, 4);
				// A 2 by 2 grid: the activation point lies between the cells.
				Assert.Null(HoveredAt(mixed, 0, 0));
				// Half a cell, 53 by 18 of the 106 by 36 cells, up and left lands in the top-left
				// cell.
				Assert.Equal("item0", HoveredAt(mixed, -53, -18));
			}
		});
	}
}
