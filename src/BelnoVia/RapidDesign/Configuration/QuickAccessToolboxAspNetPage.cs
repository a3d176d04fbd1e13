/*
 * Shows the ASP.NET quick-access toolbox settings as a Visual Studio options page. The settings
 * live as one XML string in ConfigXML, which DialogPage persists. The first time the shell asks
 * for the page's window, an AspNetToolboxControl is built from the configuration that string
 * yields. On Apply, the control's configuration is written back to ConfigXML, and a clone is
 * published as the current ASP.NET configuration.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using BelnoVia.RapidDesign.Common;

namespace BelnoVia.RapidDesign.Configuration
{
    [Guid("43C08BE0-D203-4a21-9121-69FAFAB68333")]
    public class QuickAccessToolboxAspNetPage : DialogPage
    {
        AspNetToolboxControl pageCtrl; 

        public QuickAccessToolboxAspNetPage()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ConfigXML { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override IWin32Window Window
        {
            get
            {
                if (pageCtrl == null)
                {
                    pageCtrl = new AspNetToolboxControl();
                    // The control is created once per page instance, so a later change to
                    // ConfigXML is not reloaded into a control that already exists.
                    pageCtrl.SetValueConfiguration(ConfigQATTools.GetCurrent(ConfigXML, DesignerType.AspNet));
                    pageCtrl.Location = new Point(0, 0);
                }

                return pageCtrl;
            }
        }

        protected override void OnApply(DialogPage.PageApplyEventArgs e)
        {
            if ((e.ApplyBehavior == DialogPage.ApplyKind.Apply))
            {
                ConfigXML = pageCtrl.GetValueConfiguration().GetXml();
                // The stored text and the published object come from separate
                // GetValueConfiguration calls; a Cancel skips both.
                ConfigQATTools.SetCurrent(DesignerType.AspNet, (ConfigQATTools)(pageCtrl.GetValueConfiguration().Clone()));
            }
            base.OnApply(e);
        }
    }
}
