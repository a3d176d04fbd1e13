using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;

/// <summary>
/// The designer monitor: what kind of designer is active and where its view is on the screen.
/// </summary>
internal interface IDesigner
{
	DesignerType GetDesignerType();

	DesignerType GetDesignerType(IDesignerHost host);

	bool UsesDesignerHitTest();

	bool IsCursorOverDesigner();

	bool HasDesignerBounds();

	NativeMethods.WindowBounds GetDesignerBounds();
}

/// <summary>
/// Designer monitor working on the active designer of the designer event service.
/// </summary>
internal sealed class QatDesigner : IDesigner
{
	private readonly RapidDesignPackage package;

	public QatDesigner(RapidDesignPackage package)
	{
		this.package = package;
	}

	public DesignerType GetDesignerType()
	{
		IDesignerEventService events = package.GetDesignerEventService();
		if (events == null || events.ActiveDesigner == null)
		{
			return DesignerType.None;
		}
		return GetDesignerType(events.ActiveDesigner);
	}

	/// <summary>
	/// Told by the root component: a form, a control, a System.Web control, another component.
	/// </summary>
	public DesignerType GetDesignerType(IDesignerHost host)
	{
		object root = host.RootComponent;
		if (root == null)
			return DesignerType.None;
		if (root is Form)
			return DesignerType.WindowsFormsForm;
		if (root is Control)
			return DesignerType.WindowsFormsControl;
		if (root is System.Web.UI.Control)
			return DesignerType.AspNet;
		if (root is Component)
			return DesignerType.WindowsFormsComponent;
		return DesignerType.Unsupported;
	}

	/// <summary>
	/// The view is located through its bounds, not by a hit test of the designer.
	/// </summary>
	public bool UsesDesignerHitTest()
	{
		return false;
	}

	public bool IsCursorOverDesigner()
	{
		Control view = GetView();
		return view != null && view.RectangleToScreen(view.ClientRectangle).Contains(Cursor.Position);
	}

	public bool HasDesignerBounds()
	{
		return GetView() != null;
	}

	/// <summary>
	/// The screen rectangle of the active designer's view, inclusive on all edges.
	/// </summary>
	public NativeMethods.WindowBounds GetDesignerBounds()
	{
		NativeMethods.WindowBounds bounds = new NativeMethods.WindowBounds();
		Control view = GetView();
		if (view != null)
		{
			Rectangle screen = view.RectangleToScreen(view.ClientRectangle);
			bounds.Left = screen.Left;
			bounds.Top = screen.Top;
			bounds.Right = screen.Right - 1;
			bounds.Bottom = screen.Bottom - 1;
		}
		return bounds;
	}

	/// <summary>
	/// The view of the active designer's root designer, when it is shown.
	/// </summary>
	private Control GetView()
	{
		IDesignerEventService events = package.GetDesignerEventService();
		IDesignerHost host = events == null ? null : events.ActiveDesigner;
		if (host == null || host.RootComponent == null)
			return null;
		IRootDesigner designer = host.GetDesigner(host.RootComponent) as IRootDesigner;
		Control view = designer == null ? null : designer.GetView(ViewTechnology.Default) as Control;
		return view != null && view.IsHandleCreated && view.Visible ? view : null;
	}
}
