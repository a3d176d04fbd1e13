/*
 * Counts how often the package is used and keeps its first and last use dates, and feeds these
 * figures to the help page's control. The total, the dates and their verify strings are persisted
 * by DialogPage. The session count is marked Hidden, so it is neither loaded nor saved and lives
 * only as long as this object. Each stored date is paired with a Base64 SHA-1 digest of a constant
 * prefix joined to the date's invariant-culture text. AddUsage and CheckAndUpgradeVersion1 both
 * reload from storage before changing anything and save afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace BelnoVia.RapidDesign.Configuration
{
    [Guid("971A54F7-F965-4115-AC97-1AC2121448F0")]
    public class RapidDesignHelpPage : DialogPage
    {
        private HelpLinksControl helpControl;
        private DateTime? firstUseDate;
        private string firstUseDateVerify;
        private DateTime? lastUseDate;
        private string lastUseDateVerify;

        public RapidDesignHelpPage()
            : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int NumberUseTotal { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DateTime? FirstUseDate
        {
            get { return firstUseDate; }
            set { firstUseDate = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string FirstUseDateVerify
        {
            get { return firstUseDateVerify; }
            set { firstUseDateVerify = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DateTime? LastUseDate
        {
            get { return lastUseDate; }
            set { lastUseDate = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string LastUseDateVerify
        {
            get { return lastUseDateVerify; }
            set { lastUseDateVerify = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int NumberUseSession { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DateTime? LastShowRemainderDate { get; set; }

        public void AddUsage()
        {
            // The reload comes first so the checks and increments start from stored values, not
            // from ones loaded earlier in the session.
            LoadSettingsFromStorage();
            DateTime dt = DateTime.Now;

            if (!firstUseDate.HasValue)
            {
                firstUseDate = dt;
                firstUseDateVerify = GetDateVerifyString(firstUseDate.Value);
            }
            // The last date only moves forward: if storage says 10:00 and the clock now reads
            // 09:00, the last use date and its digest stay unchanged.
            if (firstUseDate.HasValue && (!lastUseDate.HasValue || lastUseDate.Value < dt))
            {
                lastUseDate = DateTime.Now;
                lastUseDateVerify = GetDateVerifyString(lastUseDate.Value);
            }

            NumberUseTotal++;
            NumberUseSession++;

            SaveSettingsToStorage();
            if (helpControl != null)
            {
                // When no control has been built yet, there is nothing to refresh; the Window
                // getter passes in the current counts when it first creates the control.
                helpControl.SetHelpInfo(NumberUseTotal, NumberUseSession, FirstUseDate);
            }
        }

        public void CheckAndUpgradeVersion1()
        {
            LoadSettingsFromStorage();
            // This only applies when both dates are present and both digests are empty; both dates
            // are then replaced by the current time, each with a fresh digest. A record with just
            // one empty digest is left unchanged.
            if (firstUseDate.HasValue && string.IsNullOrEmpty(firstUseDateVerify)
                && lastUseDate.HasValue && string.IsNullOrEmpty(lastUseDateVerify))
            {
                firstUseDate = DateTime.Now;
                firstUseDateVerify = GetDateVerifyString(firstUseDate.Value);
                lastUseDate = DateTime.Now;
                lastUseDateVerify = GetDateVerifyString(lastUseDate.Value);
                SaveSettingsToStorage();
            }
        }

        public string GetDateVerifyString(DateTime dateTime)
        {
            SHA1Managed sha1 = new SHA1Managed();
            // With the invariant culture, the same DateTime yields the same text, and so the same
            // hash, under any UI culture; that text stops at whole seconds, so two times in the
            // same second hash alike.
            string data = Constants.DateVerifyPrefix + dateTime.ToString(CultureInfo.InvariantCulture);
            byte[] byte1 = Encoding.UTF8.GetBytes(data);
            byte[] byteHash = sha1.ComputeHash(byte1);
            return Convert.ToBase64String(byteHash);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override IWin32Window Window
        {
            get
            {
                if (helpControl == null)
                {
                    helpControl = new HelpLinksControl();
                    helpControl.SetHelpInfo(NumberUseTotal, NumberUseSession, FirstUseDate);
                    helpControl.Location = new Point(0, 0);
                }
                return helpControl;
            }
        }

        /// <summary>
        /// Left empty, so a shell reset of this page keeps the counters, dates and digests as they
        /// are.
        /// </summary>
        public override void ResetSettings()
        {
        }
    }
}
