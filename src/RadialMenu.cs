/*
 * Builds and paints a popup tool menu inside a MenuHost window. RadialMenu.LoadItems reads the
 * toolbox items and sizes the host to a near-square grid of MenuItem buttons, with a row of
 * modifier buttons and a caption or padding strip below. It then centers the host on the stored
 * activation point and refreshes the hover state. Mouse moves feed HoverAt, which records the
 * hovered grid button, and HandlePaint draws the background, grid, modifier row and caption from
 * that state, so LoadItems must run before either handler. MenuSlice draws one wedge of a circular
 * menu and scores hits by distance to its rim points, while MenuItem draws one rectangular
 * labelled button.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;

sealed class RadialMenu : MenuBase
{
    /// <summary>
    /// Window that takes every size, position and refresh call; the scaled values, the modifier-key
    /// list and the modifier-row brushes all come from it.
    /// </summary>
    readonly MenuHost host;
    /// <summary>
    /// Grid buttons built by LoadItems, one per toolbox item.
    /// </summary>
    MenuItem[] items;
    /// <summary>
    /// The grid button under the pointer, or null; compared by reference, and only grid buttons are
    /// stored here because HoverAt searches items alone.
    /// </summary>
    MenuItem selectedShape;
    /// <summary>
    /// Created from BackColor on the first paint and then kept, so BackColor is read only once.
    /// </summary>
    Brush backgroundBrush;
    readonly RapidDesignPackage package;
    /// <summary>
    /// Starts empty so HandlePaint's modifier loop draws nothing until LoadItems fills it.
    /// </summary>
    MenuItem[] extras = new MenuItem[0];
    Size itemSize;
    int padding;
    int gap;
    Color backColor;
    Color itemColor;
    Color highlightColor;
    bool showCaption = true;
    /// <summary>
    /// Screen point the menu opens around; null until CenterWindowAt first runs.
    /// </summary>
    Point? position = null;

    /// <summary>
    /// Sets the default look: 100 by 30 item cells with padding 8 and gap 3, all in unscaled units
    /// that the Scaled properties convert through the host.
    /// </summary>
    public RadialMenu(MenuHost host, RapidDesignPackage package)
    {
        this.host = host;
        this.package = package;
        ItemSize = new Size(100, 30);
        Padding = 8;
        Gap = 3;
        BackColor = Color.Lavender;
        ItemColor = Color.SkyBlue;
        HighlightColor = Color.LightYellow;
        ShowCaption = true;
    }

    public Size ItemSize
    {
        get { return itemSize; }
        set { itemSize = value; }
    }

    public int Padding
    {
        get { return padding; }
        set { padding = value; }
    }

    public int Gap
    {
        get { return gap; }
        set { gap = value; }
    }

    public Color BackColor
    {
        get { return backColor; }
        set { backColor = value; }
    }

    public Color ItemColor
    {
        get { return itemColor; }
        set { itemColor = value; }
    }

    public Color HighlightColor
    {
        get { return highlightColor; }
        set { highlightColor = value; }
    }

    public bool ShowCaption
    {
        get { return showCaption; }
        set { showCaption = value; }
    }

    /// <summary>
    /// Layout code reads these scaled values, while the public properties keep the unscaled ones.
    /// </summary>
    private Size ScaledItemSize
    {
        get { return host.ScaleValue(ItemSize); }
    }

    private int ScaledPadding
    {
        get { return host.ScaleValue(Padding); }
    }

    private int ScaledGap
    {
        get { return host.ScaleValue(Gap); }
    }

    /// <summary>
    /// The caption strip is a fixed 30 units before scaling; LoadItems adds it to the height,
    /// HandlePaint centers the caption text in it and CenterWindowAt subtracts it.
    /// </summary>
    private int ScaledCaptionHeight
    {
        get { return host.ScaleValue(30); }
    }

    /// <summary>
    /// Takes a screen point, converts it to client coordinates and picks the first grid button
    /// whose bounds contain it, or null when none does. The host is repainted only when the hovered
    /// button changes, so moves within one button cause no redraw.
    /// </summary>
    private void HoverAt(Point location)
    {
        location = host.PointToClient(location);
        MenuItem hovered = null;
        foreach (MenuItem ps in items)
        {
            if (ps.Bounds.Contains(location))
            {
                hovered = ps;
                break;
            }
        }
        if (!object.ReferenceEquals(hovered, selectedShape))
        {
            selectedShape = hovered;
            host.Refresh();
        }
    }

    public void ResizeWindow()
    {
    }

    /// <summary>
    /// Returns the point stored by CenterWindowAt, or null if it has not run yet.
    /// </summary>
    public Point? GetActivationPoint()
    {
        return position;
    }

    public void CenterWindowAt(Point? value)
    {
        // A null argument means the current cursor position, and the result is stored so a later
        // LoadItems keeps the same spot.
        position = value ?? Cursor.Position;

        // h is the height above the modifier row and caption: with the caption shown it is the
        // padded grid height, otherwise that plus the bottom padding. Subtracting half of it puts
        // the activation point at the grid's vertical middle, and half the width centers it
        // horizontally.
        int h = host.Height;
        h -= host.GetItemSize().Height + host.GetItemSpacing() * 2;
        if (ShowCaption)
        {
            h -= ScaledCaptionHeight;
        }
        Point pos = position.Value;
        pos.X -= host.Width / 2;
        pos.Y -= h / 2;
        host.Location = pos;
    }

    /// <summary>
    /// Null when the pointer is over no grid button.
    /// </summary>
    public ToolItem SelectedItem
    {
        get
        {
            ToolItem result = null;
            if (selectedShape != null)
            {
                result = selectedShape.Item;
            }
            return result;
        }
    }

    public void LoadItems()
    {
        ToolItem[] items = host.GetToolboxItems();
        if (items != null && items.Length > 0)
        {
            Brush itemBrush = new SolidBrush(ItemColor);
            Brush highlightBrush = new SolidBrush(HighlightColor);
            this.items = new MenuItem[items.Length];

            int itemCount = items.Length;

            // Rows are the rounded-up square root and columns just enough to hold all items, e.g.
            // 5 items give 3 rows of 2 columns.
            int rows = (int)Math.Ceiling(Math.Sqrt(itemCount));
            int columns = (int)Math.Ceiling((double)itemCount / rows);

            bool hasCenter = false;
            // With 7 items, 3 by 3 becomes 8 slots, still 3 by 3, so the middle is kept free; with
            // 9 items, 10 slots give 4 rows of 3 and no cell is skipped.
            if (columns % 2 == 1 && rows % 2 == 1)
            {
                // Add an additional spot for the center
                itemCount++;
                rows = (int)Math.Ceiling(Math.Sqrt(itemCount));
                columns = (int)Math.Ceiling((double)itemCount / rows);
                hasCenter = columns % 2 == 1 && rows % 2 == 1;
            }

            // Width is the column pitch plus outer padding: 3 columns of 100, gap 3, padding 8 and
            // scale 1 give 300 + 12 + 16 = 328.
            host.Width = columns * ScaledItemSize.Width + Math.Max(0, columns - 1) * (ScaledGap * 2) + 2 * ScaledPadding;
            host.Height = rows * ScaledItemSize.Height + Math.Max(0, rows - 1) * (ScaledGap * 2) + 2 * ScaledPadding;

            int xAdjustment = 0;

            // The modifier row uses the host's own item size and spacing, not ItemSize and Gap.
            Size r = host.GetItemSize();
            // The extras row holds one more button than the modifier keys, because slot 0 is the
            // default button.
            int extraCount = host.GetModifierKeys().Length + 1;
            int extraPadding = host.GetItemSpacing();
            // Read before the modifier row is added to the height, so the row starts one spacing
            // below the grid.
            int extrasTop = host.Height + extraPadding;
            int totalExtrasWidth = extraCount * r.Width + Math.Max(0, extraCount - 1) * (extraPadding * 2) + 2 * ScaledPadding;

            int extrasWidthOffset = 0;
            // A wider modifier row widens the window and shifts the grid right by half the excess;
            // a narrower one is itself shifted right by half the spare width. E.g. a 332-wide row
            // against a 328-wide grid gives xAdjustment 2.
            if (totalExtrasWidth > host.Width)
            {
                xAdjustment = (totalExtrasWidth - host.Width) / 2;
                host.Width = totalExtrasWidth;
            }
            else if (totalExtrasWidth < host.Width)
            {
                extrasWidthOffset = (host.Width - totalExtrasWidth) / 2;
            }

            // This reserves the extras row plus padding above and below it. CenterWindowAt subtracts
            // the same amount, so the two must stay in step.
            host.Height += r.Height + extraPadding * 2;

            extras = new MenuItem[host.GetModifierKeys().Length + 1];

            Rectangle extrasRegion = new Rectangle(extrasWidthOffset + ScaledPadding, extrasTop, r.Width, r.Height);

            // Slot 0 stands for the no-modifier state and takes the default tool item set's name;
            // HandlePaint lights it whenever no modifier is pressed.
            extras[0] = new MenuItem(new ToolItem() { Name = ToolItemSet.Default.Name },
                extrasRegion,
                host.ItemBackBrush,
                host.ItemHoverBrush);
            extras[0].FontSize = host.ItemFontSize;
            // Modifier buttons keep no icon column, so their labels use the full width less the
            // left inset.
            extras[0].ReserveIconSpace = false;
            extras[0].TextBrush = host.ItemTextBrush;
            extras[0].HoverTextBrush = host.ItemHoverTextBrush;

            for (int i = 1; i < extras.Length; i++)
            {
                // Slot i shows the localized name of modifier key i - 1 and sits one host item
                // width plus two spacings further right per step.
                string actualName = Localizer.GetKeyName(host.GetModifierKeys()[i - 1]);
                Rectangle area = extrasRegion;
                area.Offset(i * (r.Width + extraPadding * 2), 0);
                extras[i] = new MenuItem(new ToolItem { Name = actualName }, area, host.ItemBackBrush, host.ItemHoverBrush);
                extras[i].FontSize = host.ItemFontSize;
                extras[i].ReserveIconSpace = false;
                extras[i].TextBrush = host.ItemTextBrush;
                extras[i].HoverTextBrush = host.ItemHoverTextBrush;
            }

            // The bottom strip is either the caption height or just padding. CenterWindowAt subtracts
            // the caption height only when ShowCaption is on.
            if (ShowCaption)
            {
                host.Height += ScaledCaptionHeight;
            }
            else
            {
                host.Height += ScaledPadding;
            }

            Point origin = new Point(ScaledPadding, ScaledPadding);

            // Spare cells shift the last row right to center it: 10 items in 4 rows of 3 leave 2
            // empty, so the last item moves from column 0 to column 1.
            int emptyCells = columns * rows - itemCount;
            int addExtraToRow = emptyCells / 2;
            int skipSlotIndex = 0;
            // skipSlotIndex is the layout slot left empty when hasCenter is set: the centre cell,
            // under the pointer when the grid opens. In a 3 by 3 grid it is 9/2 = 4.
            if (hasCenter)
            {
                skipSlotIndex = rows * columns / 2;
            }

            for (int slotIndex = 0; slotIndex < itemCount; slotIndex++)
            {
                // slotIndex counts layout slots while itemIndex counts tool items. After the
                // skipped slot, the two differ by one.
                int itemIndex = slotIndex;
                if (hasCenter)
                {
                    if (slotIndex == skipSlotIndex)
                    {
                        continue;
                    }
                    if (slotIndex > skipSlotIndex)
                    {
                        itemIndex--;
                    }
                }

                // Slots can outnumber items when the extra centre slot was asked for but not kept,
                // as with 9 items in 4 by 3; the loop ends there.
                if (itemIndex >= items.Length)
                {
                    break;
                }

                int rowIndex = slotIndex / columns;
                int columnIndex = slotIndex % columns;
                if (rowIndex == rows - 1 && addExtraToRow > 0)
                {
                    columnIndex += addExtraToRow;
                }
                // Each cell sits at its column and row pitch from the padding origin, moved by
                // xAdjustment, then shrunk by Gap on every side; with 100 by 30 items and gap 3 a
                // button is 94 by 24 and neighbours are 12 apart.
                Rectangle cell = new Rectangle(origin, ScaledItemSize);
                cell.Offset(columnIndex * (ScaledItemSize.Width + ScaledGap * 2), rowIndex * (ScaledItemSize.Height + ScaledGap * 2));

                cell.Offset(xAdjustment, 0);

                cell.Inflate(-ScaledGap, -ScaledGap);
                this.items[itemIndex] = new MenuItem(items[itemIndex], cell, itemBrush, highlightBrush);
            }

        }
        else
        {
            // With no items the grid is empty and the host keeps its current size, but it is still
            // recentered and hover is recomputed.
            this.items = new MenuItem[0];
        }

        // Recentering uses the stored position, so a reload keeps the window around the same
        // point, and hover is recomputed because the buttons have moved.
        CenterWindowAt(position);
        HoverAt(Cursor.Position);
    }

    public void HandleMouseMove(MouseEventArgs args)
    {
        HoverAt(args.Location);
    }

    public void HandlePaint(PaintEventArgs args)
    {
        // A null region leaves the window unclipped, so the whole rectangle shows.
        host.Region = null;
        Graphics graphics = args.Graphics;
        if (backgroundBrush == null)
        {
            backgroundBrush = new SolidBrush(BackColor);
        }

        // Draw the background
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        Pen backgroundPen = Pens.Black;
        // One pixel comes off each size so the right and bottom border lines fall inside the
        // window.
        Rectangle backgroundRect = new Rectangle(0, 0, host.Width - 1, host.Height - 1);
        graphics.FillRectangle(backgroundBrush, backgroundRect);
        graphics.DrawRectangle(backgroundPen, backgroundRect);

        foreach (MenuItem ps in items)
        {
            ps.Draw(graphics, object.ReferenceEquals(ps, selectedShape));
        }

        for (int i = 0; i < extras.Length; i++)
        {
            MenuItem item = extras[i];
            bool highlighted;

            // Slot 0 lights when no modifier is held, and slot i when the held modifier equals
            // modifier key i - 1.
            if (i == 0 && !host.GetPressedModifier().HasValue)
            {
                highlighted = true;
            }
            else if (i > 0 &&
                host.GetPressedModifier().HasValue &&
                host.GetPressedModifier().Value == host.GetModifierKeys()[i - 1])
            {
                highlighted = true;
            }
            else
            {
                highlighted = false;
            }
            item.Draw(graphics, highlighted);
        }

        if (ShowCaption)
        {
            string message = HelpText.GetCaption(package);
            Font font = new Font(FontFamily.GenericSansSerif, 7);
            SizeF size = graphics.MeasureString(message, font);

            // The caption is centered horizontally in the window and vertically in the bottom
            // strip of ScaledCaptionHeight.
            int top = host.Height - ScaledCaptionHeight + (int)((ScaledCaptionHeight - size.Height) / 2);
            int left = (int)((host.Width - size.Width) / 2);
            using (Brush brush = new SolidBrush(Color.Red))
            {
                graphics.DrawString(message, font, brush, left, top);
            }
            font.Dispose();
        }
    }
}

/// <summary>
/// One wedge of a circular menu: a start ray at startAngle, an end ray angle degrees further on,
/// and the circle's bounding square for the highlight pie.
/// </summary>
sealed class MenuSlice : QatItem
{
    readonly MenuHost host;
    readonly double startAngle;
    readonly double angle;
    LineSegment line;
    LineSegment endline;
    readonly Rectangle rect;
    readonly Brush highlightBrush;
    ToolItem toolItem;

    public MenuSlice(ToolItem toolItem, Point center, int lineLength, double startAngle, double angle, Brush highlightBrush, MenuHost host)
    {
        this.Item = toolItem;
        this.startAngle = startAngle;
        this.angle = angle;
        this.highlightBrush = highlightBrush;
        this.host = host;

        line = new LineSegment();
        line.Start = center;
        line.End = center;
        // The start ray is laid along +X with length lineLength, then turned by startAngle; the
        // end point is that ray turned by angle more.
        line.End.Offset(lineLength, 0);
        line.End = RotatePoint(center, startAngle, line.End);

        endline = new LineSegment();
        endline.Start = center;
        endline.End = line.End;
        endline.End = RotatePoint(center, angle, endline.End);

        // Bounding square of the circle of radius lineLength, shrunk by one pixel on each side.
        rect = new Rectangle(center.X - lineLength, center.Y - lineLength, lineLength * 2, lineLength * 2);
        rect.Inflate(-1, -1);
    }

    public ToolItem Item
    {
        get { return toolItem; }
        set { toolItem = value; }
    }

    public void Draw(Graphics g, bool selected)
    {
        if (selected)
        {
            g.FillPie(highlightBrush, rect, (float)startAngle, (float)angle);
        }

        g.DrawLine(Pens.Black, line.Start, line.End);

        // Label and icon are drawn in a frame rotated to the wedge's middle angle, so they run
        // outward along its bisector.
        float middle = (float)(startAngle + angle / 2);
        // SizeF.Empty from the host means no scale is known, and 1 is used.
        float scale = host.GetScaleFactor() != SizeF.Empty ? host.GetScaleFactor().Width : 1f;

        Image image = Item.Image;
        int imageOffset = (int)(16f * scale);
        int imagePadding = (int)(2f * scale);
        int scaledImageSize = (int)(16f * scale);
        int radius = rect.Width / 2;
        // Text gets the radius minus icon offset, icon and padding: radius 100 at scale 1 leaves
        // 100 - 16 - 2 - 16 = 66.
        int textWidth = radius - imageOffset - imagePadding - scaledImageSize;

        g.TranslateTransform(rect.X + radius, radius);
        g.RotateTransform(middle);

        Font font = new Font(FontFamily.GenericSansSerif, 9);
        string text = FitToWidth(g, font, Item.Name, textWidth);
        int textHeight = (int)g.MeasureString(text, font).Height;

        g.DrawString(text, font, Brushes.Black, new Point(imageOffset + scaledImageSize + imagePadding, -(textHeight / 2)));
        font.Dispose();

        if (image != null)
        {
            Rectangle rectangle = new Rectangle(imageOffset, -(scaledImageSize / 2), scaledImageSize, scaledImageSize);
            g.DrawImage(image, rectangle);
        }

        // Undoes the translate and rotate so later drawing on the same Graphics is unaffected.
        g.ResetTransform();
    }

    /// <summary>
    /// Drops one trailing character per measurement until the text fits; no ellipsis is added.
    /// </summary>
    private string FitToWidth(Graphics g, Font font, string text, float drawWidth)
    {
        for (SizeF s = g.MeasureString(text, font); s.Width > drawWidth; s = g.MeasureString(text, font))
        {
            text = text.Substring(0, text.Length - 1);
        }
        return text;
    }

    /// <summary>
    /// Sum of distances from the point to the wedge's two rim points, truncated to int; the sum is
    /// least on the chord between them.
    /// </summary>
    public int HitDistance(Point location)
    {
        return (int)(GeometryHelper.Distance(line.End, location) + GeometryHelper.Distance(endline.End, location));
    }

    /// <summary>
    /// Flips Y into upward coordinates, rotates by the negated angle and flips back, which turns
    /// the point clockwise on screen like FillPie's sweep. E.g. center (0,0), point (10,0) and
    /// angle 90 give (0,10), straight down; results are truncated to whole pixels.
    /// </summary>
    static Point RotatePoint(Point center, double angle, Point p)
    {
        angle = -ToRadian(angle);
        double sinAngle = Math.Sin(angle);
        double cosAngle = Math.Cos(angle);

        p.Offset(-center.X, -center.Y);
        p.Y = -p.Y;

        Point newP = p;

        p.X = (int)(newP.X * cosAngle - newP.Y * sinAngle);
        p.Y = (int)(newP.X * sinAngle + newP.Y * cosAngle);

        p.Y = -p.Y;
        p.Offset(center.X, center.Y);

        return p;
    }

    static double ToRadian(double angle)
    {
        return angle / 180 * Math.PI;
    }
}

/// <summary>
/// A rectangular button drawn at Bounds, with normal and hover fill brushes and matching text
/// brushes.
/// </summary>
sealed class MenuItem
{
    Brush buttonBrush, buttonSelectedBrush;
    ToolItem toolItem;
    Rectangle area;
    int fontSize;
    bool reserveIconSpace;
    Brush textBrush;
    Brush hoverTextBrush;

    public MenuItem(ToolItem toolItem, Rectangle area, Brush buttonBrush, Brush buttonSelectedBrush)
    {
        this.Item = toolItem;
        this.Bounds = area;
        this.buttonBrush = buttonBrush;
        this.buttonSelectedBrush = buttonSelectedBrush;
        // Defaults are 9-point text, room kept for a 16-pixel icon and black text in both states;
        // RadialMenu's modifier buttons override them.
        this.FontSize = 9;
        this.ReserveIconSpace = true;
        this.TextBrush = Brushes.Black;
        this.HoverTextBrush = Brushes.Black;
    }

    public ToolItem Item
    {
        get { return toolItem; }
        set { toolItem = value; }
    }

    public Rectangle Bounds
    {
        get { return area; }
        set { area = value; }
    }

    public int FontSize
    {
        get { return fontSize; }
        set { fontSize = value; }
    }

    public bool ReserveIconSpace
    {
        get { return reserveIconSpace; }
        set { reserveIconSpace = value; }
    }

    public Brush TextBrush
    {
        get { return textBrush; }
        set { textBrush = value; }
    }

    public Brush HoverTextBrush
    {
        get { return hoverTextBrush; }
        set { hoverTextBrush = value; }
    }

    public void Draw(Graphics g, bool selected)
    {
        if (selected)
        {
            g.FillRectangle(buttonSelectedBrush, Bounds);
        }
        else
        {
            g.FillRectangle(buttonBrush, Bounds);
        }
        g.DrawRectangle(Pens.Black, Bounds);

        Image image = Item.Image;
        int imagePadding = 5;
        int buttonPadding = 2;
        int imageSize = 16;

        // Text starts 5 pixels in; with an icon or reserved space it moves a further 18 (16 icon
        // plus 2) and loses that width, so a 94-wide button leaves 89 for text, or 71 with the
        // icon column.
        int textWidth = Bounds.Width - imagePadding;
        if (ReserveIconSpace || image != null)
        {
            textWidth = textWidth - buttonPadding - imageSize;
        }

        Font font = new Font(FontFamily.GenericSansSerif, FontSize);
        string text = FitToWidth(g, font, Item.Name, textWidth);
        int textHeight = (int)g.MeasureString(text, font).Height;

        Point location = Bounds.Location;
        // Text and icon are each centered vertically by half-height offsets, truncated to whole
        // pixels.
        location.Offset(imagePadding, Bounds.Height / 2 - textHeight / 2);
        if (ReserveIconSpace || image != null)
        {
            location.Offset(imageSize + buttonPadding, 0);
        }

        Brush brush = selected
            ? HoverTextBrush
            : TextBrush;

        g.DrawString(text, font, brush, location);
        font.Dispose();

        if (image != null)
        {
            Point p = Bounds.Location;
            p.Offset(imagePadding, Bounds.Height / 2 - imageSize / 2);
            Rectangle imageRectangle = new Rectangle(p, new Size(imageSize, imageSize));
            g.DrawImage(image, imageRectangle);
        }
    }

    /// <summary>
    /// Trims one trailing character per measurement until the text fits drawWidth.
    /// </summary>
    private string FitToWidth(Graphics g, Font font, string text, float drawWidth)
    {
        for (SizeF s = g.MeasureString(text, font); s.Width > drawWidth; s = g.MeasureString(text, font))
        {
            text = text.Substring(0, text.Length - 1);
        }
        return text;
    }
}
