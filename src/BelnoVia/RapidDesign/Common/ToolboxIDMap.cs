/*
 * Forty string constants, each a braced GUID that names one toolbox tab category. All of them
 * share the first four groups and differ only in the last three digits. By the names, these digits
 * split into a 1xx block of Windows Forms tabs, a 2xx block of ASP.NET tabs, and a 3xx block that
 * runs from 301 to 333. Every value has the same length, ends with a closing brace and is
 * distinct, so none is a prefix of another.
 */
namespace BelnoVia.RapidDesign.Common
{
    /// <summary>
    /// Identifiers of the toolbox tabs (categories) that DesignerResolver tells apart. The ids
    /// compared with StartsWith are prefixes: a tab's id may carry a suffix after them.
    /// </summary>
    public static class ToolboxIDMap
    {
        /// <summary>
        /// Being public const, each value is copied at compile time into any assembly that reads
        /// it, so a changed id reaches that assembly only when it is rebuilt.
        /// </summary>
        public const string CategoryGuid_AllWinFormsControls = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E101}";
        public const string CategoryGuid_DataWinControls = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E102}";
        public const string CategoryGuid_DataComponents = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E103}";
        public const string CategoryGuid_AllForms = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E104}";
        /// <summary>
        /// The 2xx block holds only three ASP.NET tabs: standard forms controls, validation
        /// controls and master pages.
        /// </summary>
        public const string CategoryGuid_AspNetFormsControls = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E201}";
        public const string CategoryGuid_AspNetValidationControls = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E202}";
        public const string CategoryGuid_AspNetMasterPages = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E203}";
        /// <summary>
        /// The 3xx block opens with the remaining ASP.NET tabs, from 301 to 307, and then runs on
        /// in order with tabs of other designers and tools.
        /// </summary>
        public const string CategoryGuid_AspNetDatasource = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E301}";
        public const string CategoryGuid_AspNetList = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E302}";
        public const string CategoryGuid_AspNetLogin = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E303}";
        public const string CategoryGuid_AspNetMobilePages = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E304}";
        public const string CategoryGuid_AspNetOther = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E305}";
        public const string CategoryGuid_AspNetPortal = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E306}";
        public const string CategoryGuid_AspNetUserControls = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E307}";
        /// <summary>
        /// From 308 on, the names are tied to neither designer kind: they cover the clipboard ring,
        /// diagrams, data and other tool tabs.
        /// </summary>
        public const string CategoryGuid_ClipBoardRing = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E308}";
        public const string CategoryGuid_DSDiagramElements = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E309}";
        public const string CategoryGuid_DSPropertyDesignerElements = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E310}";
        public const string CategoryGuid_DataConnection = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E311}";
        public const string CategoryGuid_DataSet = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E312}";
        public const string CategoryGuid_EnterpriseLibrary30 = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E313}";
        public const string CategoryGuid_Filters = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E314}";
        public const string CategoryGuid_FiltersAndMappers = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E315}";
        public const string CategoryGuid_IO = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E316}";
        public const string CategoryGuid_Location = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E317}";
        public const string CategoryGuid_LookupBindingsDiagram = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E318}";
        public const string CategoryGuid_MappingDiagram = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E319}";
        public const string CategoryGuid_MobileCategory = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E320}";
        /// <summary>
        /// Pointers is a general tab that is numbered within the 3xx block, not next to the
        /// designer blocks.
        /// </summary>
        public const string CategoryGuid_Pointers = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E321}";
        public const string CategoryGuid_SqlDiagram = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E322}";
        public const string CategoryGuid_SqlDiagramSProcOutput = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E323}";
        public const string CategoryGuid_System_Transactions = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E324}";
        public const string CategoryGuid_TableDiagram = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E325}";
        public const string CategoryGuid_TypedDataset_Common = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E326}";
        public const string CategoryGuid_UML_UseCaseDiagram = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E327}";
        public const string CategoryGuid_VFPData_Controls = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E328}";
        public const string CategoryGuid_VFPData_Datasource = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E329}";
        public const string CategoryGuid_VFPData_OleDB = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E330}";
        public const string CategoryGuid_VFPData_Data = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E331}";
        public const string CategoryGuid_VFPData_Modules = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E332}";
        public const string CategoryGuid_vsdesigner_controls_wpf1_4_0 = "{6E2A04CF-1B43-4C26-A3F1-3C6AC8D4E333}";
    }
}
