// Part of the stand-in Visual Studio: the designer documents (a Windows Forms form and an ASP.NET
// page) and the designer event service that tells which one is active.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace VisualStudio
{
	/// <summary>
	/// A designer document: its root component and the view that shows it, served as IDesignerHost.
	/// </summary>
	internal sealed class DesignerDocument
	{
		private readonly RootDesigner designer;

		public DesignerDocument(string name, IComponent root, Control view)
		{
			Name = name;
			RootComponent = root;
			View = view;
			designer = new RootDesigner(root, view);
			Host = ForwardingProxy.Create<IDesignerHost>(this);
		}

		public string Name { get; private set; }

		public IComponent RootComponent { get; private set; }

		public Control View { get; private set; }

		public IDesignerHost Host { get; private set; }

		public IDesigner GetDesigner(IComponent component)
		{
			return component == RootComponent ? designer : null;
		}

		public object GetService(Type serviceType)
		{
			return null;
		}
	}

	internal sealed class RootDesigner : IRootDesigner
	{
		private readonly Control view;

		public RootDesigner(IComponent component, Control view)
		{
			Component = component;
			this.view = view;
		}

		public IComponent Component { get; private set; }

		public ViewTechnology[] SupportedTechnologies
		{
			get { return new[] { ViewTechnology.Default }; }
		}

		public object GetView(ViewTechnology technology)
		{
			return view;
		}

		public DesignerVerbCollection Verbs
		{
			get { return new DesignerVerbCollection(); }
		}

		public void Initialize(IComponent component)
		{
		}

		public void DoDefaultAction()
		{
		}

		public void Dispose()
		{
		}
	}

	internal sealed class DesignerEvents : IDesignerEventService
	{
		private readonly ArrayList designers = new ArrayList();
		private IDesignerHost activeDesigner;

		public IDesignerHost ActiveDesigner
		{
			get { return activeDesigner; }
		}

		public DesignerCollection Designers
		{
			get { return new DesignerCollection(designers); }
		}

		public event ActiveDesignerEventHandler ActiveDesignerChanged;
		public event DesignerEventHandler DesignerCreated;
		public event DesignerEventHandler DesignerDisposed;
		public event EventHandler SelectionChanged;

		public void Add(IDesignerHost host)
		{
			designers.Add(host);
			if (DesignerCreated != null)
				DesignerCreated(this, new DesignerEventArgs(host));
		}

		/// <summary>
		/// Makes the designer active; null when no designer document is active.
		/// </summary>
		public void Activate(IDesignerHost host)
		{
			IDesignerHost old = activeDesigner;
			activeDesigner = host;
			if (ActiveDesignerChanged != null)
				ActiveDesignerChanged(this, new ActiveDesignerEventArgs(old, host));
		}
	}
}
