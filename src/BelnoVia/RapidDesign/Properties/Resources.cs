namespace BelnoVia.RapidDesign.Properties
{
    /// <summary>
    /// Strings of the package.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Status of the toolbox options pages while the toolbox loads.
        /// </summary>
        public const string ConnectQATConfigTitle = "Loading the toolbox items...";

        /// <summary>
        /// Addresses of the help links. The product's own addresses are hidden strings: these are
        /// placeholders.
        /// </summary>
        public const string HelpAddress = "https://rapiddesign.example/help";
        public const string HomeAddress = "https://rapiddesign.example/";

        /// <summary>
        /// Visual Studio version strings (DTE.Version).
        /// </summary>
        public const string VisualStudio2010Edition_RS = "10.0";
        public const string VisualStudio2012Edition_RS = "11.0";
    }
}
