/*
 * Chooses between a circle panel and a grid panel by item count and forwards every call to
 * whichever is active, starting with the circle.
 */
using System.Drawing;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;

internal sealed class MixedQatPanel : MenuBase
{

	private MenuHost mainForm;

	private MenuBase circleQAT;

	private MenuBase gridQAT;

	private MenuBase activeQAT;

	private int maxCircleItems;

	public MixedQatPanel(MenuHost mainForm, CircleQatPanel circle, RadialMenu grid)
	{
		this.mainForm = mainForm;
		this.circleQAT = circle;
		this.gridQAT = grid;
		this.activeQAT = circle;
		this.SetMaxCircleItems(8);
	}

	public int GetMaxCircleItems()
	{
		return this.maxCircleItems;
	}

	public void SetMaxCircleItems(int value)
	{
		this.maxCircleItems = value;
	}

	public void ResizeWindow()
	{
		this.activeQAT.ResizeWindow();
	}

	public void CenterWindowAt(Point? location)
	{
		this.activeQAT.CenterWindowAt(location);
	}

	public Point? GetActivationPoint()
	{
		return this.activeQAT.GetActivationPoint();
	}

	public ToolItem SelectedItem
	{
		get
		{
			return this.activeQAT.SelectedItem;
		}
	}

	/// <summary>
	/// More items than the limit (8 unless set) selects the grid, so 9 items give the grid and 8
	/// the circle. A newly chosen panel is sized and centred on the old panel's activation point
	/// before it takes over, so the window stays anchored where it opened.
	/// </summary>
	public void LoadItems()
	{
		MenuBase current;

		if ((this.mainForm.GetToolboxItems().Length > this.GetMaxCircleItems()))
		{
			current = this.gridQAT;
		}
		else
		{
			current = this.circleQAT;
		}

		if ((this.activeQAT != current))
		{
			current.ResizeWindow();
			current.CenterWindowAt(this.activeQAT.GetActivationPoint());

			this.activeQAT = current;
		}

		this.activeQAT.LoadItems();
	}

	public void HandleMouseMove(MouseEventArgs e)
	{
		this.activeQAT.HandleMouseMove(e);
	}

	public void HandlePaint(PaintEventArgs e)
	{
		this.activeQAT.HandlePaint(e);
	}
}
