namespace BelnoVia.RapidDesign
{
    /// <summary>
    /// Messages and titles shown by the options pages and the popup.
    /// </summary>
    internal static class RDResource
    {
        public const string Err_MinimumDistalnceIsAtLeast = "The minimum distance must be at least 0.";
        public const string Err_QATSize = "The quick-access toolbox size must be at least 1.";
        public const string Err_ItemSize = "The item width and height must be at least 1.";
        public const string Err_SpacingMustBeAtLeast0 = "The item spacing must be at least 0.";
        public const string Err_MaxItemsMustBeAtLeast0 = "The maximum number of circle items must be at least 0.";
        public const string Err_SelectKey = "Choose a key for the group.";
        public const string T_Default = "Default";
        public const string T_AddNew = "Add new...";
        public const string T_TrialUses = "Unregistered trial: used {0} of {1} times.";
        public const string T_TrialVersion = "RapidDesign trial.";
    }

    /// <summary>
    /// Constants of the package.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Salt put before a date when its verify hash is made.
        /// </summary>
        public const string DateVerifyPrefix = "RapidDesign.UseDate:";
    }

    /// <summary>
    /// The package's command set.
    /// </summary>
    internal static class CommandSet
    {
        public static readonly System.Guid CommandSetGuid = new System.Guid("5B2F8C1E-7D4A-4E9B-9C3F-1A6D2E8B4F70");
    }
}
