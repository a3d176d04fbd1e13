// Stand-in for Microsoft.VisualStudio.Shell.Package (Visual Studio Shell library): the host sites the
// package with its services; the package answers them, its own command service and its option pages.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Shell
{
	public abstract class Package : IServiceProvider
	{
		private static IServiceProvider globalProvider;
		private IServiceProvider site;
		private OleMenuCommandService commandService;
		private readonly Dictionary<Type, DialogPage> pages = new Dictionary<Type, DialogPage>();

		/// <summary>
		/// Called by the host: keeps its services, makes them the global ones and initializes the package.
		/// </summary>
		public void SetSite(IServiceProvider serviceProvider)
		{
			site = serviceProvider;
			globalProvider = serviceProvider;
			Initialize();
		}

		public static object GetGlobalService(Type serviceType)
		{
			return globalProvider == null ? null : globalProvider.GetService(serviceType);
		}

		protected virtual void Initialize()
		{
		}

		protected object GetService(Type serviceType)
		{
			if (serviceType == typeof(IMenuCommandService) || serviceType == typeof(OleMenuCommandService))
			{
				if (commandService == null)
					commandService = new OleMenuCommandService(this);
				return commandService;
			}
			return site == null ? null : site.GetService(serviceType);
		}

		object IServiceProvider.GetService(Type serviceType)
		{
			return GetService(serviceType);
		}

		/// <summary>
		/// One page per type, created and loaded from storage on first use.
		/// </summary>
		public DialogPage GetDialogPage(Type dialogPageType)
		{
			DialogPage page;
			if (!pages.TryGetValue(dialogPageType, out page))
			{
				page = (DialogPage)Activator.CreateInstance(dialogPageType);
				page.LoadSettingsFromStorage();
				pages.Add(dialogPageType, page);
			}
			return page;
		}
	}
}
