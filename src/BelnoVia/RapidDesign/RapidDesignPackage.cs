using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using BelnoVia.RapidDesign.Configuration;
using BelnoVia.RapidDesign.PropertyGridSearch;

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
        private SearchForm searchForm;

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
            AddPropertySearch();
        }

        /// <summary>
        /// Puts a search box that fills the rest of the Properties window's tool strip; entering it
        /// opens the search form for the window's grid.
        /// </summary>
        private void AddPropertySearch()
        {
            EnvDTE.Window window = GetDte().Windows.Item(EnvDTE.Constants.vsWindowKindProperties);
            Control windowControl = window == null ? null : Control.FromHandle(window.HWnd);
            PropertyGrid grid = windowControl == null ? null : FindPropertyGrid(windowControl);
            ToolStrip strip = grid == null ? null : grid.Controls.OfType<ToolStrip>().FirstOrDefault();
            if (strip == null)
                return;
            TextBox searchBox = new TextBox();
            StreachControlToolStripHost searchHost = new StreachControlToolStripHost(searchBox);
            searchHost.StreachToFill = true;
            // Its width comes from the stretch, not from the box's preferred size.
            searchHost.AutoSize = false;
            EventHandler place = delegate
            {
                // The grid rebuilds its tool strip when its selection changes.
                if (!strip.Items.Contains(searchHost))
                {
                    strip.Items.Add(searchHost);
                    searchHost.Resize();
                }
            };
            place(this, EventArgs.Empty);
            grid.SelectedObjectsChanged += place;
            // The form opens once the click that entered the box is handled, so that it keeps the focus.
            searchBox.Enter += delegate { grid.BeginInvoke((MethodInvoker)delegate { OpenPropertySearch(grid, window); }); };
        }

        private static PropertyGrid FindPropertyGrid(Control control)
        {
            if (control is PropertyGrid)
                return (PropertyGrid)control;
            return control.Controls.Cast<Control>().Select(FindPropertyGrid).FirstOrDefault(g => g != null);
        }

        private void OpenPropertySearch(PropertyGrid grid, EnvDTE.Window window)
        {
            if (searchForm != null && !searchForm.IsDisposed)
            {
                searchForm.Activate();
                return;
            }
            // The displayed entries are read through a hidden field name, so the search runs on the
            // grid's public item tree without expanding on open.
            searchForm = new SearchForm(this, grid, grid, window);
            searchForm.SetExpandOnOpen(false);
            searchForm.SetShowHelp(!ConfigLoader.IsLicenseValid(GetLicenseInfo().LicenseXml));
            searchForm.Show(grid.FindForm());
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

        public QuickAccessToolboxWinFormsPage GetWinFormsPage()
        {
            return (QuickAccessToolboxWinFormsPage)GetDialogPage(typeof(QuickAccessToolboxWinFormsPage));
        }

        public QuickAccessToolboxAspNetPage GetAspNetPage()
        {
            return (QuickAccessToolboxAspNetPage)GetDialogPage(typeof(QuickAccessToolboxAspNetPage));
        }
    }
}
