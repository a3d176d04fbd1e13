using System;
using System.Drawing;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;

/// <summary>
/// The Quick Access Toolbox popup: a borderless form that shows one panel (circle, grid or mixed)
/// for the group of the held group key, follows the pointer through the mouse hook and switches
/// groups through the keyboard watcher.
/// </summary>
internal sealed class MenuHost : Form
{
	private MenuBase panel;

	private LowLevelMouseHook mouseHook;

	private KeyboardWatcher keyboardWatcher;

	private ToolItem[][] toolboxItems = new ToolItem[0][];

	private Keys[] modifierKeys = new Keys[0];

	private Keys? pressedModifier;

	private SizeF scaleFactor;

	public MenuHost()
	{
		this.FormBorderStyle = FormBorderStyle.None;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.Manual;
		this.TopMost = true;
		this.DoubleBuffered = true;
		using (Graphics g = this.CreateGraphics())
		{
			this.scaleFactor = new SizeF(g.DpiX / 96f, g.DpiY / 96f);
		}
		this.ItemBackBrush = new SolidBrush(Color.WhiteSmoke);
		this.ItemHoverBrush = new SolidBrush(Color.LightYellow);
		this.ItemTextBrush = Brushes.Black;
		this.ItemHoverTextBrush = Brushes.Black;
		this.ItemFontSize = 8;
	}

	public Brush ItemBackBrush { get; private set; }

	public Brush ItemHoverBrush { get; private set; }

	public Brush ItemTextBrush { get; private set; }

	public Brush ItemHoverTextBrush { get; private set; }

	public int ItemFontSize { get; private set; }

	protected override bool ShowWithoutActivation
	{
		get { return true; }
	}

	public void Register(MenuBase panel)
	{
		this.panel = panel;
	}

	/// <summary>
	/// The mouse hook moves the panel's highlight; the keyboard watcher switches the group.
	/// </summary>
	public void Register(HookBase hook)
	{
		if (hook is LowLevelMouseHook)
		{
			this.mouseHook = (LowLevelMouseHook)hook;
			this.mouseHook.AddMouseMovedHandler(this.OnHookMouseMoved);
		}
		else if (hook is KeyboardWatcher)
		{
			this.keyboardWatcher = (KeyboardWatcher)hook;
			this.keyboardWatcher.AddKeyDownHandler(this.OnHookKeyDown);
			this.keyboardWatcher.AddKeyUpHandler(this.OnHookKeyUp);
		}
	}

	/// <summary>
	/// Row 0 is the default group; row i belongs to modifier key i - 1.
	/// </summary>
	public void Register(ToolItem[][] toolboxItems)
	{
		this.toolboxItems = toolboxItems ?? new ToolItem[0][];
	}

	public void Register(Keys[] modifierKeys)
	{
		this.modifierKeys = modifierKeys ?? new Keys[0];
	}

	/// <summary>
	/// The hovered item of the current panel.
	/// </summary>
	public ToolItem GetSelectedItem()
	{
		return this.panel == null ? null : this.panel.SelectedItem;
	}

	/// <summary>
	/// The items of the current group: the held group key's row, or row 0.
	/// </summary>
	public ToolItem[] GetToolboxItems()
	{
		int row = this.pressedModifier.HasValue ? Array.IndexOf(this.modifierKeys, this.pressedModifier.Value) + 1 : 0;
		if (row < this.toolboxItems.Length && this.toolboxItems[row] != null)
		{
			return this.toolboxItems[row];
		}
		return new ToolItem[0];
	}

	public Keys[] GetModifierKeys()
	{
		return this.modifierKeys;
	}

	/// <summary>
	/// The held group key, or null for the default group.
	/// </summary>
	public Keys? GetPressedModifier()
	{
		return this.pressedModifier;
	}

	public SizeF GetScaleFactor()
	{
		return this.scaleFactor;
	}

	public int ScaleValue(int value)
	{
		return (int)(value * this.scaleFactor.Width);
	}

	public Size ScaleValue(Size value)
	{
		return new Size(this.ScaleValue(value.Width), (int)(value.Height * this.scaleFactor.Height));
	}

	/// <summary>
	/// Size of a group box.
	/// </summary>
	public Size GetItemSize()
	{
		return this.ScaleValue(new Size(80, 24));
	}

	/// <summary>
	/// Half the space between two group boxes.
	/// </summary>
	public int GetItemSpacing()
	{
		return this.ScaleValue(5);
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		if (this.panel != null)
		{
			this.panel.ResizeWindow();
			this.panel.CenterWindowAt(null);
			this.panel.LoadItems();
		}
	}

	protected override void OnPaintBackground(PaintEventArgs e)
	{
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		if (this.panel != null)
		{
			this.panel.HandlePaint(e);
		}
	}

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		if (this.mouseHook != null)
		{
			this.mouseHook.RemoveMouseMovedHandler(this.OnHookMouseMoved);
		}
		if (this.keyboardWatcher != null)
		{
			this.keyboardWatcher.RemoveKeyDownHandler(this.OnHookKeyDown);
			this.keyboardWatcher.RemoveKeyUpHandler(this.OnHookKeyUp);
		}
		base.OnFormClosed(e);
	}

	private void OnHookMouseMoved(object sender, MouseEventArgs e)
	{
		if (this.panel != null && this.Visible)
		{
			this.panel.HandleMouseMove(e);
		}
	}

	/// <summary>
	/// A group key switches to its row while held; the key is swallowed while the popup is open.
	/// </summary>
	private void OnHookKeyDown(object sender, KeyEventArgs e)
	{
		if (Array.IndexOf(this.modifierKeys, e.KeyCode) < 0)
		{
			return;
		}
		e.SuppressKeyPress = true;
		if (this.pressedModifier != e.KeyCode)
		{
			this.pressedModifier = e.KeyCode;
			this.ReloadPanel();
		}
	}

	private void OnHookKeyUp(object sender, KeyEventArgs e)
	{
		if (this.pressedModifier == e.KeyCode)
		{
			e.SuppressKeyPress = true;
			this.pressedModifier = null;
			this.ReloadPanel();
		}
	}

	private void ReloadPanel()
	{
		if (this.panel != null && this.Visible)
		{
			this.panel.LoadItems();
			this.Refresh();
		}
	}
}
