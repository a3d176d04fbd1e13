/*
 * Keeps the license XML as a string that DialogPage persists, and shows it in a LicenseControl on
 * the options page. LicenseXml parses that string into a new XmlDocument on every read. The
 * control is built once, on the shell's first request for the window, and is subscribed to its own
 * XmlChanged event. Each change copies the control's document text back into LicenseXmlString and
 * saves straight away. Apply copies without saving itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Shell;

namespace BelnoVia.RapidDesign.Configuration
{
    [Guid("1231168E-2de2-4b9d-ad83-4078bb079d35")]
    public class RapidDesignRegistrationPage : DialogPage
    {
        private LicenseControl pageCtrl;

        public RapidDesignRegistrationPage()
            : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string LicenseXmlString { get; set; }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Xml.XmlDocument LicenseXml
        {
            get
            {
                System.Xml.XmlDocument doc = null;
                // Null or empty text produces a null document and no parsing, and the control is
                // then handed null.
                if (!string.IsNullOrEmpty(LicenseXmlString))
                {
                    doc = new System.Xml.XmlDocument();
                    // With no resolver, loading does not fetch external DTDs or entities that the
                    // stored text refers to.
                    doc.XmlResolver = null;
                    doc.LoadXml(LicenseXmlString);
                }
                return doc;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override IWin32Window Window
        {
            get
            {
                if (pageCtrl == null)
                {
                    pageCtrl = new LicenseControl();
                    pageCtrl.SetXmlDocument(LicenseXml);
                    pageCtrl.Location = new Point(0, 0);
                    pageCtrl.XmlChanged += new EventHandler(OnChildXmlChanged);
                }
                return pageCtrl;
            }
        }

        private void OnXmlChanged()
        {
            if(pageCtrl.GetXmlDocument() != null)
            {
                LicenseXmlString = pageCtrl.GetXmlDocument().OuterXml;
            }
            else
            {
                // A control with no document clears the stored string instead of keeping the
                // previous license text.
                LicenseXmlString = null;
            }
        }

        private void OnChildXmlChanged(Object sender, EventArgs e)
        {
            OnXmlChanged();
            // Saving here stores a license change without waiting for Apply.
            SaveSettingsToStorage();
        }

         protected override void OnApply(DialogPage.PageApplyEventArgs e)
        {
            if ((e.ApplyBehavior == DialogPage.ApplyKind.Apply))
            {
                OnXmlChanged();
            }
            base.OnApply(e);
        }
         public override void ResetSettings()
         { 
         }
   }
}
