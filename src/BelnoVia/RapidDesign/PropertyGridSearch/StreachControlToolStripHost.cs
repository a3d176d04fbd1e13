/*
 * Hosts a control on a ToolStrip and, when StreachToFill is set, widens it to the strip's width
 * that is left after the other items and their margins. When the host joins a strip, it hooks that
 * strip's Resize event and the VisibleChanged event of the items present at that moment. It
 * unhooks them when it leaves. Both events run Resize, which recomputes the width.
 * GetPreferredSize then reports the current size, so layout keeps the computed width.
 */
using System.Windows.Forms;

namespace BelnoVia.RapidDesign.PropertyGridSearch
{
    public class StreachControlToolStripHost : ToolStripControlHost
    {
        public StreachControlToolStripHost(Control c)
            : base(c)
        {
        }

        public StreachControlToolStripHost(Control c, string name)
            : base(c, name)
        {
        }

        private bool streachToFill;
        [System.ComponentModel.DefaultValue(false)]
        public bool StreachToFill
        {
            get { return streachToFill; }
            set
            {
                streachToFill = value;
            }
        }

        /// <summary>
        /// A stretching host keeps the width it was given, also on a strip that lays its items out
        /// at their preferred size whatever their AutoSize says (Mono's does).
        /// </summary>
        public override System.Drawing.Size GetPreferredSize(System.Drawing.Size constrainingSize)
        {
            return StreachToFill ? this.Size : base.GetPreferredSize(constrainingSize);
        }

        public void Resize()
        {
            try
            {
                if (StreachToFill)
                {
                    ToolStrip tsParent = this.Parent;
                    if (tsParent != null)
                    {
                        int currentIndex = tsParent.Items.IndexOf(this);
                        // IndexOf gives -1 when the host is not among the strip's Items, and it is
                        // then measured as if it were first.
                        if (currentIndex < 0) currentIndex = 0;
                        if (currentIndex >= 0)
                        {
                            // The left side starts at 1, plus both grip margins when the grip is
                            // visible. Example with the grip hidden, strip width 300, a 50-wide
                            // item before the host with no margins and a 30-wide item after it
                            // with margins of 1 and 1: left is 51, right is 33, and 300 - 51 - 33
                            // = 216.
                            int lengthSpaceLeft = 1 + (tsParent.GripStyle == ToolStripGripStyle.Visible ? tsParent.GripMargin.Left + tsParent.GripMargin.Right : 0);
                            for (int i = 0; i < currentIndex; i++)
                            {
                                ToolStripItem item = tsParent.Items[i];
                                lengthSpaceLeft += item.Margin.Left + item.Margin.Right + item.Width;
                            }
                            int lengthSpaceRight = 1;
                            for (int i = currentIndex + 1; i < tsParent.Items.Count; i++)
                            {
                                ToolStripItem item = tsParent.Items[i];
                                lengthSpaceRight += item.Width + item.Margin.Left + item.Margin.Right;
                            }
                            int targetWidth = tsParent.Width - lengthSpaceLeft - lengthSpaceRight;
                            // One more pixel per item comes off, or 1 if the list is empty; in the
                            // example above, 3 items take 216 down to 213.
                            targetWidth -= tsParent.Items.Count == 0 ? 1 : tsParent.Items.Count;
                            // Only the width changes; the height keeps its current value.
                            this.Size = new System.Drawing.Size(targetWidth, this.Height);
                        }
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }

        protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
        {
            base.OnParentChanged(oldParent, newParent);
            if (oldParent != null)
            {
                // Handlers come off the old strip and its items, so a host that moves stops
                // resizing against the strip it left.
                oldParent.Resize -= new System.EventHandler(OnParent_Resize);
                foreach (ToolStripItem item in oldParent.Items)
                {
                    item.VisibleChanged -= new System.EventHandler(OnAnyItem_VisibleChanged);
                }
            }
            if (newParent != null)
            {
                newParent.Resize += new System.EventHandler(OnParent_Resize);
                foreach (ToolStripItem item in newParent.Items)
                {
                    item.VisibleChanged += new System.EventHandler(OnAnyItem_VisibleChanged);
                }
            }
        }

        private void OnAnyItem_VisibleChanged(object sender, System.EventArgs e)
        {
            this.Resize();
        }

        private void OnParent_Resize(object sender, System.EventArgs e)
        {
            this.Resize();
        }
    }
}
