namespace BelnoVia.RapidDesign
{
    /// <summary>
    /// Trial texts shown on the popup and the search form while no valid licence is stored.
    /// </summary>
    internal static class HelpText
    {
        private static string GetTrialText(RapidDesignPackage package)
        {
            return string.Format(RDResource.T_TrialUses, package.GetUsageCounter().NumberUseTotal, ConfigLoader.TrialUses);
        }

        /// <summary>
        /// The grid's caption strip.
        /// </summary>
        public static string GetCaption(RapidDesignPackage package)
        {
            return GetTrialText(package);
        }

        /// <summary>
        /// The circle's status bar.
        /// </summary>
        public static string GetStatusText(RapidDesignPackage package)
        {
            return GetTrialText(package);
        }

        /// <summary>
        /// The search form's legend.
        /// </summary>
        public static string VersionString(RapidDesignPackage package)
        {
            return RDResource.T_TrialVersion + " " + GetTrialText(package);
        }
    }
}
