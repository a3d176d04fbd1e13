using System.Drawing;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;

internal sealed class MixedQatPanel : MenuBase
{

	private MenuHost mainForm;

	private MenuBase circleQAT;

	private MenuBase gridQAT;

	private MenuBase mixedQAT;

	private int maxCircleItems;

	/// <summary>
	/// Starts on the circle panel; LoadItems switches once the item count is known.
	/// </summary>
	public MixedQatPanel(MenuHost mainForm, CircleQatPanel circle, RadialMenu grid)
	{
		this.mainForm = mainForm;
		this.circleQAT = circle;
		this.gridQAT = grid;
		this.mixedQAT = circle;
		// Default limit of 8, which the handler replaces with the configured value.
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
		this.mixedQAT.ResizeWindow();
	}

	public void CenterWindowAt(Point? location)
	{
		this.mixedQAT.CenterWindowAt(location);
	}

	public Point? GetActivationPoint()
	{
		return this.mixedQAT.GetActivationPoint();
	}

	public ToolItem SelectedItem
	{
		get
		{
			return this.mixedQAT.SelectedItem;
		}
	}

	public void LoadItems()
	{
		MenuBase current;

		// More items than the limit switch to the grid; exactly the limit stays a circle.
		if ((this.mainForm.GetToolboxItems().Length > this.GetMaxCircleItems()))
		{
			current = this.gridQAT;
		}
		else
		{
			current = this.circleQAT;
		}

		// On a switch, the new panel is sized and centred on the old panel's activation point
		// before it takes over.
		if ((this.mixedQAT != current))
		{
			current.ResizeWindow();
			current.CenterWindowAt(this.mixedQAT.GetActivationPoint());

			this.mixedQAT = current;
		}

		this.mixedQAT.LoadItems();
	}

	public void HandleMouseMove(MouseEventArgs e)
	{
		this.mixedQAT.HandleMouseMove(e);
	}

	public void HandlePaint(PaintEventArgs e)
	{
		this.mixedQAT.HandlePaint(e);
	}
}
