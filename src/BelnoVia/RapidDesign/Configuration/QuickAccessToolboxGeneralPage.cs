/*
 * Backs the quick-access toolbox's General options page. It holds the auto-populate switch, the
 * layout type, three colors and the numbers that size the circle, grid and mixed layouts. Each
 * value sits in a private field behind a property whose attributes give the property grid its
 * category, label, help text and reset default. The constructor assigns the defaults through the
 * same properties, and the numeric setters throw ArgumentException before storing, so rejected
 * input leaves the previous value. GetCurrent returns the page object the package holds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace BelnoVia.RapidDesign.Configuration
{

    [Guid("AF5B84F7-C16F-45ea-859A-ECE00C2DAF0B")]
    public class QuickAccessToolboxGeneralPage : DialogPage
    {
        private Size gridQatItemSize = new Size(100, 30);
        private int circleQatMinimumDistance;
        private int circleQATSize;
        private int gridQatItemSpacing;
        private int mixedQATMaxCircleItems;

        private bool autoToolboxPopulate;
        private Common.QATType type;
        private Color centerOrBackColor;
        private Color outerOrItemColor;
        private Color selectedColor;

        /// <summary>
        /// DefaultValue attributes only describe defaults to the property grid and never assign
        /// them, so every default is set here; each value must match its property's attribute for
        /// Reset and the bold non-default display to agree.
        /// </summary>
        public QuickAccessToolboxGeneralPage()
        {
            AutoToolboxPopulate = true;
            QATType = Common.QATType.Mixed;
            CenterOrBackColor = Color.Lavender;
            OuterOrItemColor = Color.SkyBlue;
            SelectedColor = Color.LightYellow;

            CircleQATMinDistance = 8;
            CircleQATSize = 250;

            GridQATItemSize = new Size(100, 30);
            GridQATItemSpacing = 3;

            MixedQATMaxCircleItems = 8;
        }

        /// <summary>
        /// The package's General page, loaded from storage on first use.
        /// </summary>
        public static QuickAccessToolboxGeneralPage GetCurrent(RapidDesignPackage package)
        {
            // The cast holds because the package is asked for exactly this page type.
            return (QuickAccessToolboxGeneralPage)package.GetDialogPage(typeof(QuickAccessToolboxGeneralPage));
        }

        #region (General)

        [DefaultValue(true)]
        [DisplayName("Automatically populate toolbox")]
        [Description("Sets if RapidDesign should automatically populate the toolbox with items which come from a referenced project. If set to true, RapidDesign will load toolbox items for a project only when they are not already loaded.")]
        [Category("(General)")]
        public bool AutoToolboxPopulate
        {
            get { return autoToolboxPopulate; }
            set { autoToolboxPopulate = value; }
        }

        /// <summary>
        /// The DefaultValue is QATType.Mixed, which the constructor sets.
        /// </summary>
        [DefaultValue(Common.QATType.Mixed)]
        [Category("(General)")]
        [DisplayName("Quick-access Toolbox type")]
        [Description("Sets the look and feel of the Quick-access Toolbox (QAT). Mixed type will automatically use the circle if the number of items is low, or the grid if the numer is high.")]
        public Common.QATType QATType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        /// The string in a typed DefaultValue is turned into a Color by that type's converter, so
        /// it must be a name the converter accepts and stay equal to the constructor's
        /// Color.Lavender.
        /// </summary>
        [Category("(General)")]
        [Description("The color used to paint the center (circle) or background (grid), of the quick-access toolbox.")]
        [DefaultValue(typeof(Color), "Lavender")]
        [DisplayName("Quick-access Toolbox center / back color")]
        public Color CenterOrBackColor
        {
            get
            {
                return centerOrBackColor;
            }
            set
            {
                centerOrBackColor =
                    value;
            }
        }

        [DisplayName("Quick-access Toolbox outer / item color")]
        [DefaultValue(typeof(Color), "SkyBlue")]
        [Description("The color used to paint the edge (circle) or item (grid), of the quick-access toolbox.")]
        [Category("(General)")]
        public Color OuterOrItemColor
        {
            get
            {
                return outerOrItemColor;
            }
            set
            {
                outerOrItemColor = value;
            }
        }

        [Category("(General)")]
        [Description("The color used to paint the selected item in the quick-access toolbox.")]
        [DefaultValue(typeof(Color), "LightYellow")]
        [DisplayName("Quick-access Toolbox selected item color")]
        public Color SelectedColor
        {
            get
            {
                return selectedColor;
            }
            set
            {
                selectedColor = value;
            }
        }
        #endregion (General)

        #region Circle toolbox type

        [DefaultValue(8)]
        [Category("Circle toolbox type")]
        [DisplayName("Minimum distance to select tool")]
        [Description("The minimum distance of the mouse cursor from the center of the quick-access toolbox to select a tool")]
        public int CircleQATMinDistance
        {
            get
            {
                return circleQatMinimumDistance;
            }
            set
            {
                // Zero is accepted and only negatives throw; because the throw comes before the
                // assignment, the field keeps its old value.
                if (value < 0) throw new ArgumentException(RDResource.Err_MinimumDistalnceIsAtLeast);
                circleQatMinimumDistance = value;
            }
        }

        [DisplayName("Quick-access toolbox size")]
        [Description("Quick-access toolbox size.")]
        [Category("Circle toolbox type")]
        [DefaultValue(250)]
        public int CircleQATSize
        {
            get
            {
                return circleQATSize;
            }
            set
            {
                // Unlike the distance, zero is rejected too, so the stored size is always at least
                // 1.
                if (value <= 0) throw new ArgumentException(RDResource.Err_QATSize);
                circleQATSize = value;
            }
        }
        #endregion Circle toolbox type

        #region Grid toolbox type

        /// <summary>
        /// The default text "100, 30" is parsed by the Size type converter with the invariant
        /// culture, so the comma separator must stay as written.
        /// </summary>
        [Description("The size of an item in a grid layout.")]
        [DisplayName("Item size")]
        [DefaultValue(typeof(Size), "100, 30")]
        [Category("Grid toolbox type")]
        public Size GridQATItemSize
        {
            get { return gridQatItemSize; }
            set
            {
                // Both dimensions must be positive: 100 by 0 throws and leaves the previous size
                // in place.
                if (value.Width <= 0 || value.Height <= 0) throw new ArgumentException(RDResource.Err_ItemSize);
                gridQatItemSize = value;
            }
        }

        [DisplayName("Item spacing")]
        [Category("Grid toolbox type")]
        [Description("The number of units that seperate items in a grid layout.")]
        [DefaultValue(3)]
        public int GridQATItemSpacing
        {
            get { return gridQatItemSpacing; }
            set
            {
                // Zero spacing is valid and places grid items edge to edge; only negatives throw.
                if (value < 0) throw new ArgumentException(RDResource.Err_SpacingMustBeAtLeast0);
                gridQatItemSpacing = value;
            }
        }
        #endregion Grid toolbox type

        #region Mixed toolbox type

        [DisplayName("Maximum circle items")]
        [Category("Mixed toolbox type")]
        [DefaultValue(8)]
        [Description("The maximum numer of items that can be shown using a circular toolbox. If the item count exceeds this number, the grid toolbox will be used.")]
        public int MixedQATMaxCircleItems
        {
            get { return mixedQATMaxCircleItems; }
            set
            {
                // By the rule in the Description, with the default of 8 a set of 8 items still
                // gets the circle and 9 get the grid; zero is accepted.
                if (value < 0) throw new ArgumentException(RDResource.Err_MaxItemsMustBeAtLeast0);
                mixedQATMaxCircleItems = value;
            }
        }
        #endregion Mixed toolbox type
    }

}
