namespace BelnoVia.RapidDesign.Common
{
    /// <summary>
    /// Kind of the active designer, or of a toolbox tab.
    /// </summary>
    public enum DesignerType
    {
        None,
        Unknown,
        Unsupported,
        WindowsFroms,
        AspNet,
        WindowsFormsForm,
        WindowsFormsControl,
        WindowsFormsComponent
    }

    /// <summary>
    /// Look of the Quick Access Toolbox popup.
    /// </summary>
    public enum QATType
    {
        Circle,
        Grid,
        Mixed = 2
    }

    /// <summary>
    /// Mouse message kinds told apart by the low-level mouse hook.
    /// </summary>
    public enum MouseAction
    {
        None,
        Down,
        Up,
        Move,
        Wheel
    }
}
