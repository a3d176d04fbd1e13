/*
 * Draws a round quick-access menu: tool items as equal slices of a circle around a small dead-zone
 * disc, a row of buttons beneath it (one default entry plus one per modifier key), and an optional
 * status bar. ResizeWindow sizes the host window and CenterWindowAt puts the circle's centre on
 * the activation point. LoadItems lays out buttons and slices against the host's client width, so
 * ResizeWindow must run first. HandleMouseMove tracks the hovered slice that SelectedItem reports,
 * and HandlePaint reshapes the window region and draws everything from that shared state.
 */
using System;
using BelnoVia.RapidDesign;
using System.Windows.Forms;
using System.Drawing;
using BelnoVia.RapidDesign.Common;
using System.Drawing.Drawing2D;

internal sealed class CircleQatPanel : MenuBase
{

	private RapidDesignPackage package;

	private MenuHost mainForm;

	private Point? activationPoint;

	/// <summary>
	/// Radius of the central dead zone before scaling; points closer than this to the centre select
	/// nothing.
	/// </summary>
	private int circleQATMinDistance = 8;

	private int circleQATSize = 250;

	private QatItem[] circleQATItems = new QatItem[0];

	private Color centerOrBackColor = Color.DarkGoldenrod;

	private Color outerColor = Color.SkyBlue;

	private Color selectedColor = Color.PowderBlue;

	private bool showStatusBar = true;

	/// <summary>
	/// Slice under the pointer, or null; set by HandleMouseMove and read by SelectedItem and
	/// HandlePaint.
	/// </summary>
	private QatItem circleQATItemHovered;

	private MenuItem[] groupItems = new MenuItem[0];

	private MenuItem groupItemHovered;

	public CircleQatPanel(RapidDesignPackage package, MenuHost mainForm)
	{
		this.package = package;
		this.mainForm = mainForm;
	}

	/// <summary>
	/// Status bar height is 30 pixels scaled by the host's vertical factor, or 30 unchanged when
	/// that factor is zero or negative.
	/// </summary>
	private int GetStatusBarHeight()
	{
		SizeF scale = this.mainForm.GetScaleFactor();
		if ((scale.Height > 0f))
		{
			// The whole product is truncated, so a factor of 1.5 gives 45.
			return ((int)(this.mainForm.GetScaleFactor().Height * 30));
		}
		return 30;
	}

	/// <summary>
	/// Extra space below the circle and buttons for the status bar: 5 pixels, scaled the same way
	/// as the bar's height.
	/// </summary>
	private int GetStatusBarPadding()
	{
		SizeF scale = this.mainForm.GetScaleFactor();
		if ((scale.Height > 0f))
		{
			return ((int)(this.mainForm.GetScaleFactor().Height * 5));
		}
		return 5;
	}

	public int GetMinDistance()
	{
		return this.circleQATMinDistance;
	}

	public void SetMinDistance(int value)
	{
		this.circleQATMinDistance = value;
	}

	/// <summary>
	/// Scales by the horizontal factor and skips scaling when the factor is empty; a distance of 8
	/// at a width factor of 1.25 gives 10.
	/// </summary>
	private int GetScaledMinDistance()
	{
		int circleQATMinDistance = this.circleQATMinDistance;
		if ((this.mainForm.GetScaleFactor() != SizeF.Empty))
		{
			circleQATMinDistance = ((int)((circleQATMinDistance * this.mainForm.GetScaleFactor().Width)));
		}
		return circleQATMinDistance;
	}

	public Color GetCenterColor()
	{
		return this.centerOrBackColor;
	}

	public void SetCenterColor(Color value)
	{
		this.centerOrBackColor = value;
	}

	public Color GetOuterColor()
	{
		return this.outerColor;
	}

	public void SetOuterColor(Color value)
	{
		this.outerColor = value;
	}

	public Color GetSelectedColor()
	{
		return this.selectedColor;
	}

	public void SetSelectedColor(Color value)
	{
		this.selectedColor = value;
	}

	public int GetCircleDiameter()
	{
		return this.circleQATSize;
	}

	public void SetCircleDiameter(int value)
	{
		this.circleQATSize = value;
	}

	/// <summary>
	/// Same rule as the dead zone: 250 at a width factor of 1.5 becomes 375.
	/// </summary>
	private int GetScaledCircleDiameter()
	{
		int circleQATSize = this.circleQATSize;
		if ((this.mainForm.GetScaleFactor() != SizeF.Empty))
		{
			circleQATSize = ((int)((circleQATSize * this.mainForm.GetScaleFactor().Width)));
		}
		return circleQATSize;
	}

	public bool GetShowStatusBar()
	{
		return this.showStatusBar;
	}

	public void SetShowStatusBar(bool value)
	{
		this.showStatusBar = value;
	}

	/// <summary>
	/// The circle's centre sits mid-width, half a diameter below the client top. Inside the dead
	/// zone the result is null. With exactly two items the side alone decides: x at or right of the
	/// centre gives item 0, left of it gives item 1. Otherwise the smallest HitDistance wins, with
	/// the earlier item taking a tie. No outer radius is checked, so a point past the rim still
	/// gets its nearest slice. With no items the result is null.
	/// </summary>
	private QatItem FindItemAt(Point point)
	{
		QatItem found = null;

		Point center = new Point((this.mainForm.ClientRectangle.Width / 2), (this.GetScaledCircleDiameter() / 2));

		double distFromCenter = GeometryHelper.Distance(center, point);

		if ((distFromCenter >= this.GetScaledMinDistance()))
		{
			if ((this.circleQATItems.Length == 2))
			{
				if ((point.X >= center.X))
				{
					found = this.circleQATItems[0];
				}
				else
				{
					found = this.circleQATItems[1];
				}
			}
			else
			{
				int smallest = int.MaxValue;

				for (int i = 0; (i < this.circleQATItems.Length); i++)
				{
					QatItem current = this.circleQATItems[i];
					int dist = current.HitDistance(point);

					if ((dist < smallest))
					{
						smallest = dist;
						found = current;
					}
				}
			}
		}

		return found;
	}

	/// <summary>
	/// With two modifier keys, 80-pixel buttons and spacing 4, the row is 3*80 + 2*8 +
	/// ScaleValue(1) wide. The client width is the larger of that row and the circle diameter; the
	/// height is diameter + button height + spacing + 1.
	/// </summary>
	public void ResizeWindow()
	{
		int itemCount = (this.mainForm.GetModifierKeys().Length + 1);
		Size itemSize = this.mainForm.GetItemSize();
		int itemSpacing = this.mainForm.GetItemSpacing();
		int formWidth = ((itemCount * itemSize.Width)
					+ (Math.Max(0, (itemCount - 1))
						* (itemSpacing * 2))
					+ this.mainForm.ScaleValue(1));

		int width = Math.Max(this.GetScaledCircleDiameter(), formWidth);
		int height = (this.GetScaledCircleDiameter() + itemSize.Height + itemSpacing + 1);

		this.mainForm.ClientSize = new Size(width, height);

		// Added to the outer Height rather than the client size, which is why HandlePaint places
		// the bar from the outer height.
		if (this.showStatusBar)
		{
			this.mainForm.Height += (this.GetStatusBarHeight() + this.GetStatusBarPadding());
		}
	}

	/// <summary>
	/// Falls back to the cursor position when no location is given. Subtracting half the client
	/// width and the radius puts the circle's centre on that point, so the client size must already
	/// be set.
	/// </summary>
	public void CenterWindowAt(Point? location)
	{
		this.activationPoint = location ?? Cursor.Position;

		int radiusInPixels = (this.GetScaledCircleDiameter() / 2);
		int halfWidth = (this.mainForm.ClientSize.Width / 2);

		Point newLocation = this.activationPoint.Value;

		newLocation.X -= halfWidth;
		newLocation.Y -= radiusInPixels;

		this.mainForm.Location = newLocation;
	}

	public Point? GetActivationPoint()
	{
		return this.activationPoint;
	}

	public ToolItem SelectedItem
	{
		get
		{
			ToolItem selectedToolItem = null;

			if ((this.circleQATItemHovered != null))
			{
				selectedToolItem = this.circleQATItemHovered.Item;
			}

			return selectedToolItem;
		}
	}

	/// <summary>
	/// When there are no toolbox items, the slices are cleared and any button row from an earlier
	/// call is kept.
	/// </summary>
	public void LoadItems()
	{
		ToolItem[] toolboxItems = this.mainForm.GetToolboxItems();

		if (((toolboxItems != null) && (toolboxItems.Length > 0)))
		{
			int radiusInPixels = (this.GetScaledCircleDiameter() / 2);
			Point formCenter = new Point((this.mainForm.ClientRectangle.Width / 2), radiusInPixels);
			int typeItemsTop = (this.GetScaledCircleDiameter() + this.mainForm.GetItemSpacing());

			Size size = this.mainForm.GetItemSize();

			int typeItemCount = (this.mainForm.GetModifierKeys().Length + 1);
			int typeItemSpacing = this.mainForm.GetItemSpacing();

			int formWidth = ((typeItemCount * size.Width)
						+ (Math.Max(0, (typeItemCount - 1))
							* (typeItemSpacing * 2))
						+ this.mainForm.ScaleValue(1));
			int typeItemsLeft = ((this.mainForm.ClientSize.Width - formWidth) / 2);

			this.groupItems = new MenuItem[(this.mainForm.GetModifierKeys().Length + 1)];

			Rectangle firstSpot = new Rectangle(typeItemsLeft, typeItemsTop, size.Width, size.Height);

			// Button 0 stands for no modifier and is named after the default tool set. Button i
			// names modifier key i-1 and sits i*(width + 2*spacing) to the right.
			groupItems[0] = new MenuItem(new ToolItem()
					{
						Name = ToolItemSet.Default.Name

					}, firstSpot, this.mainForm.ItemBackBrush, this.mainForm.ItemHoverBrush);

			this.groupItems[0].TextBrush = this.mainForm.ItemTextBrush;
			this.groupItems[0].ReserveIconSpace = false;
			this.groupItems[0].FontSize = this.mainForm.ItemFontSize;
			this.groupItems[0].HoverTextBrush = this.mainForm.ItemHoverTextBrush;

			for (int i = 1; (i < this.groupItems.Length); i++)
			{
				string itemName = Localizer.GetKeyName(this.mainForm.GetModifierKeys()[(i - 1)]);

				Rectangle nextSpot = firstSpot;
				nextSpot.Offset((i * (size.Width + (typeItemSpacing * 2))), 0);

				groupItems[i] = new MenuItem(new ToolItem()
						{
							Name = itemName

						}, nextSpot, this.mainForm.ItemBackBrush, this.mainForm.ItemHoverBrush);

				this.groupItems[i].TextBrush = this.mainForm.ItemTextBrush;
				this.groupItems[i].ReserveIconSpace = false;
				this.groupItems[i].FontSize = this.mainForm.ItemFontSize;
				this.groupItems[i].HoverTextBrush = this.mainForm.ItemHoverTextBrush;
			}

			int itemCount = toolboxItems.Length;

			// Slices start at 270 degrees and share the full turn equally. Four items get 90
			// degrees each, starting at 270, 360, 450 and 540. One brush in the selected colour
			// serves every slice.
			double nextAngle = 270d;
			double angle = (360d / itemCount);

			this.circleQATItems = new QatItem[itemCount];
			Brush itemBrush = new SolidBrush(this.GetSelectedColor());

			for (int i = 0; (i < itemCount); i++)
			{
				ToolItem current = toolboxItems[i];
				this.circleQATItems[i] = new MenuSlice(current, formCenter, radiusInPixels, nextAngle, angle, itemBrush, this.mainForm);
				nextAngle += angle;
			}
			return;
		}

		this.circleQATItems = new QatItem[0];
	}

	/// <summary>
	/// The event location is treated as a screen point and converted to client coordinates; the
	/// window repaints only when the hovered slice changes.
	/// </summary>
	public void HandleMouseMove(MouseEventArgs e)
	{
		Point point = this.mainForm.PointToClient(e.Location);
		QatItem found = this.FindItemAt(point);

		if ((found != this.circleQATItemHovered))
		{
			this.circleQATItemHovered = found;
			this.mainForm.Refresh();
		}
	}

	/// <summary>
	/// Each paint rebuilds the window region as the union of the circle, every button and the
	/// status bar, so the black fill shows only inside those shapes.
	/// </summary>
	public void HandlePaint(PaintEventArgs e)
	{
		Graphics g = e.Graphics;

		g.FillRectangle(Brushes.Black, this.mainForm.ClientRectangle);
		GraphicsPath path = new GraphicsPath();

		int leftDiff = ((this.mainForm.ClientRectangle.Width - this.GetScaledCircleDiameter()) / 2);
		Rectangle centerRegion = new Rectangle((this.mainForm.ClientRectangle.X + leftDiff), this.mainForm.ClientRectangle.Y, this.GetScaledCircleDiameter(), this.GetScaledCircleDiameter());
		path.AddEllipse(centerRegion);

		foreach (MenuItem item in this.groupItems)
		{
			Rectangle r = item.Bounds;

			// Grown by one pixel so the button's right and bottom edges stay inside the region.
			r.Width += 1;
			r.Height += 1;

			path.AddRectangle(r);
		}

		Rectangle statusBarRect = Rectangle.Empty;

		if ((this.showStatusBar == true))
		{
			// Measured from the outer window height because ResizeWindow grows Height for the bar.
			statusBarRect = new Rectangle(this.mainForm.ClientRectangle.X, (this.mainForm.Height - this.GetStatusBarHeight()), (this.mainForm.ClientRectangle.Width - 1), this.GetStatusBarHeight());
			path.AddRectangle(statusBarRect);
		}

		this.mainForm.Region = new Region(path);
		path.Dispose();

		g.SmoothingMode = SmoothingMode.AntiAlias;

		centerRegion.Inflate(-1, -1);

		GraphicsPath centerPath = new GraphicsPath();
		centerPath.AddEllipse(centerRegion);

		// The gradient runs from the centre colour in the middle to the outer colour at the rim,
		// inset one pixel inside the region.
		PathGradientBrush centerBrush = new PathGradientBrush(centerPath);
		centerBrush.WrapMode = WrapMode.Tile;
		centerBrush.SurroundColors = new [] { this.GetOuterColor() };

		centerBrush.CenterColor = this.GetCenterColor();

		g.FillEllipse(centerBrush, centerRegion);
		centerBrush.Dispose();
		centerPath.Dispose();

		foreach (QatItem item in this.circleQATItems)
		{
			item.Draw(g, item == this.circleQATItemHovered);
		}

		Rectangle clientRect = this.mainForm.ClientRectangle;

		// The dead-zone disc has a radius equal to the scaled minimum distance: a black outline,
		// filled white one pixel inside.
		Point circleCenter = new Point((clientRect.Width / 2), this.GetScaledCircleDiameter() / 2);
		circleCenter.Offset(-this.GetScaledMinDistance(), -this.GetScaledMinDistance());

		Rectangle circleRect = new Rectangle(circleCenter, new Size(this.GetScaledMinDistance() * 2, this.GetScaledMinDistance() * 2));

		g.DrawEllipse(Pens.Black, circleRect);
		circleRect.Inflate(-1, -1);

		g.FillEllipse(Brushes.White, circleRect);

		for (int i = 0; (i < this.groupItems.Length); i++)
		{
			MenuItem current = this.groupItems[i];
			// Button 0 lights up while no modifier is pressed; button i lights up while the
			// pressed modifier equals key i-1. A pressed key that is not in the list lights none.
			bool highlighted = (((i == 0)
							&& !this.mainForm.GetPressedModifier().HasValue) || ((i > 0)
						&& (this.mainForm.GetPressedModifier().HasValue
							&& (this.mainForm.GetPressedModifier().Value == this.mainForm.GetModifierKeys()[(i - 1)]))));
			current.Draw(g, highlighted);
		}

		if ((this.showStatusBar == true))
		{
			using (Brush fillBrush = new SolidBrush(Color.WhiteSmoke))
			{
				g.FillRectangle(fillBrush, statusBarRect);
			}
			g.DrawRectangle(Pens.Black, statusBarRect.X, statusBarRect.Y, (statusBarRect.Width - 1), (statusBarRect.Height - 1));

			// The text is centred horizontally in the client width and vertically within the bar.
			string str = HelpText.GetStatusText(this.package);
			Font font = new Font(System.Drawing.FontFamily.GenericSansSerif, 7F);
			SizeF strSize = g.MeasureString(str, font);
			int strTopPos = ((this.mainForm.Height - this.GetStatusBarHeight())
							+ ((int)(((this.GetStatusBarHeight() - strSize.Height) / 2f))));
			int strLeftPos = ((int)(((this.mainForm.ClientRectangle.Width - strSize.Width) / 2f)));
			using (Brush strBrush = new SolidBrush(Color.Red))
			{
				g.DrawString(str, font, strBrush, strLeftPos, strTopPos);
			}
			font.Dispose();
		}
	}
}
