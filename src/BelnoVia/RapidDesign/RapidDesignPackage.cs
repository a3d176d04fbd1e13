using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using BelnoVia.RapidDesign.Configuration;

namespace BelnoVia.RapidDesign
{
    /// <summary>
    /// The package Visual Studio loads: it starts the hooks, the designer monitor and the Quick Access
    /// Toolbox command, and owns the options pages.
    /// </summary>
    [Guid("3D2C7B1A-95E4-4F6B-8A0D-6C1E9F2B7A43")]
    [ProvideOptionPage(typeof(QuickAccessToolboxGeneralPage), "RapidDesign", "General", 0, 0, true)]
    [ProvideOptionPage(typeof(QuickAccessToolboxWinFormsPage), "RapidDesign", "Windows Forms", 0, 0, true)]
    [ProvideOptionPage(typeof(QuickAccessToolboxAspNetPage), "RapidDesign", "ASP.NET", 0, 0, true)]
    [ProvideOptionPage(typeof(RapidDesignHelpPage), "RapidDesign", "Help", 0, 0, true)]
    [ProvideOptionPage(typeof(RapidDesignRegistrationPage), "RapidDesign", "Registration", 0, 0, true)]
    public sealed class RapidDesignPackage : Package
    {
        private LowLevelMouseHook mouseHook;
        private KeyboardWatcher keyboardWatcher;
        private IDesigner designerMonitor;
        private QatCommandHandler qatCommandHandler;

        protected override void Initialize()
        {
            base.Initialize();
            mouseHook = new LowLevelMouseHook();
            mouseHook.StartHook(AppDomain.GetCurrentThreadId());
            keyboardWatcher = new KeyboardWatcher();
            keyboardWatcher.Start();
            designerMonitor = DesignerFactory.CreateDesigner(this);
            qatCommandHandler = new QatCommandHandler(this, (OleMenuCommandService)GetService(typeof(IMenuCommandService)));
            GetUsageCounter().CheckAndUpgradeVersion1();
        }

        public DTE2 VisualStudioInstance
        {
            get { return GetDte(); }
        }

        public DTE2 GetDte()
        {
            return (DTE2)GetService(typeof(SDTE));
        }

        public object GetPackageService(Type serviceType)
        {
            return GetService(serviceType);
        }

        public IDesignerEventService GetDesignerEventService()
        {
            return (IDesignerEventService)GetService(typeof(IDesignerEventService));
        }

        internal IDesigner GetDesignerMonitor()
        {
            return designerMonitor;
        }

        internal LowLevelMouseHook GetMouseHook()
        {
            return mouseHook;
        }

        internal KeyboardWatcher GetKeyboardWatcher()
        {
            return keyboardWatcher;
        }

        public RapidDesignHelpPage GetUsageCounter()
        {
            return (RapidDesignHelpPage)GetDialogPage(typeof(RapidDesignHelpPage));
        }

        public RapidDesignRegistrationPage GetLicenseInfo()
        {
            return (RapidDesignRegistrationPage)GetDialogPage(typeof(RapidDesignRegistrationPage));
        }

        public QuickAccessToolboxWinFormsPage GetGeneralExtGroup()
        {
            return (QuickAccessToolboxWinFormsPage)GetDialogPage(typeof(QuickAccessToolboxWinFormsPage));
        }

        public QuickAccessToolboxAspNetPage GetAspGeneralExtGroup()
        {
            return (QuickAccessToolboxAspNetPage)GetDialogPage(typeof(QuickAccessToolboxAspNetPage));
        }
    }
}
