// Stand-in for Microsoft.VisualStudio.Shell.OleMenuCommandService and OleMenuCommand (Visual Studio
// Shell library), built on System.ComponentModel.Design's MenuCommandService and MenuCommand.
using System;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Shell
{
	public class OleMenuCommandService : MenuCommandService
	{
		public OleMenuCommandService(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}

	public class OleMenuCommand : MenuCommand
	{
		public OleMenuCommand(EventHandler invokeHandler, CommandID id)
			: base(invokeHandler, id)
		{
		}

		/// <summary>
		/// Raised when the host asks for the command's status, before the status is read.
		/// </summary>
		public event EventHandler BeforeQueryStatus;

		public override int OleStatus
		{
			get
			{
				EventHandler handler = BeforeQueryStatus;
				if (handler != null)
					handler(this, EventArgs.Empty);
				return base.OleStatus;
			}
		}
	}

	/// <summary>
	/// Names an options page of the package; the host lists the pages from these attributes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideOptionPageAttribute : Attribute
	{
		public ProvideOptionPageAttribute(Type pageType, string categoryName, string pageName, short categoryResourceID, short pageNameResourceID, bool supportsAutomation)
		{
			PageType = pageType;
			CategoryName = categoryName;
			PageName = pageName;
		}

		public Type PageType { get; private set; }

		public string CategoryName { get; private set; }

		public string PageName { get; private set; }
	}
}
