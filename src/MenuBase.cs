using System.Drawing;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;

/// <summary>
/// A Quick Access Toolbox panel drawn on the MenuHost popup: the circle, the grid or the mixed one.
/// </summary>
internal interface MenuBase
{
	/// <summary>
	/// Sizes the popup for the panel.
	/// </summary>
	void ResizeWindow();

	/// <summary>
	/// Places the popup so that the panel's centre is on the location, or on the cursor when null.
	/// </summary>
	void CenterWindowAt(Point? location);

	/// <summary>
	/// The point the popup was centred on.
	/// </summary>
	Point? GetActivationPoint();

	/// <summary>
	/// The hovered toolbox item, or null.
	/// </summary>
	ToolItem SelectedItem { get; }

	/// <summary>
	/// Lays out the host's current items.
	/// </summary>
	void LoadItems();

	/// <summary>
	/// Follows the pointer, given in screen coordinates.
	/// </summary>
	void HandleMouseMove(MouseEventArgs e);

	void HandlePaint(PaintEventArgs e);
}

/// <summary>
/// An item of the circle panel.
/// </summary>
internal interface QatItem
{
	ToolItem Item { get; }

	void Draw(Graphics g, bool selected);

	/// <summary>
	/// How far the point is from the item: the item with the smallest value is hit.
	/// </summary>
	int HitDistance(Point location);
}
