/*
 * Two static helpers: the straight-line distance between two points, and a display name for a key.
 * The three modifier keys are named here, and any other key is left to the Keys type converter.
 */
namespace BelnoVia.RapidDesign.Common
{
    /// <summary>
    /// Geometry used by the popup panels.
    /// </summary>
    internal static class GeometryHelper
    {
        public static double Distance(System.Drawing.Point a, System.Drawing.Point b)
        {
            double dx = a.X - b.X;
            double dy = a.Y - b.Y;
            // Pythagoras on the offsets: points (0,0) and (3,4) give dx -3 and dy -4, so the
            // distance is 5.
            return System.Math.Sqrt(dx * dx + dy * dy);
        }
    }

    /// <summary>
    /// Display names of keys.
    /// </summary>
    internal static class Localizer
    {
        public static string GetKeyName(System.Windows.Forms.Keys key)
        {
            switch (key)
            {
                // Only these key codes are matched, so LControlKey and the others fall to the
                // converter.
                case System.Windows.Forms.Keys.ControlKey:
                    return "Ctrl";
                case System.Windows.Forms.Keys.ShiftKey:
                    return "Shift";
                case System.Windows.Forms.Keys.Menu:
                    return "Alt";
                default:
                    return System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Windows.Forms.Keys)).ConvertToString(key);
            }
        }
    }
}
