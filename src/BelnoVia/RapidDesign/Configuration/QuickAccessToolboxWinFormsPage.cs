using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using BelnoVia.RapidDesign.Common;

namespace BelnoVia.RapidDesign.Configuration
{

    /// <summary>
    /// The Guid identifies this page in the shell and its storage; it mirrors the ASP.NET page but
    /// for the Windows Forms designer.
    /// </summary>
    [Guid("9A763593-276B-409f-9A28-628422682D9B")]
    public class QuickAccessToolboxWinFormsPage : DialogPage
    {
        WinFormsToolboxControl pageCtrl; 

        public QuickAccessToolboxWinFormsPage()
        {
        }

        /// <summary>
        /// The persisted form of the toolbox configuration; the control is rebuilt from it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ConfigXML { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override IWin32Window Window
        {
            get
            {
                // Created once and seeded from stored XML; unapplied edits remain in this
                // instance.
                if (pageCtrl == null)
                {
                    pageCtrl = new WinFormsToolboxControl();
                    pageCtrl.SetValueConfiguration(ConfigQATTools.GetCurrent(ConfigXML, DesignerType.WindowsFroms));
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
                // A clone becomes current so further edits in the control stay isolated until the
                // next Apply.
                ConfigQATTools.SetCurrent(DesignerType.WindowsFroms, (ConfigQATTools)(pageCtrl.GetValueConfiguration().Clone()));
            }
            base.OnApply(e);
        }
    }
}
