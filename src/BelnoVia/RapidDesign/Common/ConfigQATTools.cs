/*
 * Holds one designer's key combination and its toolbox entries, arranged as an array of groups,
 * and keeps one shared instance per DesignerType for the rest of the process. Configurations move
 * as XML through a single static XmlSerializer: GetXml writes the public ModifierKeys and
 * ToolboxItems properties, and FromXML or the GetCurrent overloads read them back. GetCurrent
 * first looks in a static dictionary keyed by DesignerType. On a miss it parses XML, either passed
 * in or read from the package, and falls back to one of two built-in static defaults; the instance
 * it settles on is cached until SetCurrent replaces it. FromXML never touches that cache and falls
 * back to an empty instance instead. Clone gives a copy for editing that still shares the inner
 * item arrays.
 */
namespace BelnoVia.RapidDesign.Common
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using EnvDTE;

    /// <summary>
    /// Quick Access Toolbox configuration for RapidDesign.
    /// </summary>
    [Serializable]
    public class ConfigQATTools
        : ICloneable
    {
        // 未設定時のデフォルト設定(Windows Forms)デフォルト時、ひとつもQATに定義されていない時の設定
        public static readonly ConfigQATTools DefaultQATConfigWinForms = new ConfigQATTools
        {
            _modifierKeys = new Keys[]
            {
                Keys.ControlKey,
                Keys.ShiftKey,
                Keys.Tab
            },
            _toolboxItems = new ToolItem[][]
            {
                new ToolItem[]
                {
                    new ToolItem
                    {
                        // First of four groups in the Windows Forms default: eight entries that
                        // all pass the same TabUID key and the same AssemblyFullName key, and
                        // differ only in their ClassFullName and Name keys. These instances are
                        // built by static field initializers, so every DecodeString call here runs
                        // once, during type initialization of ConfigQATTools and before any of its
                        // static members is used. An exception thrown by any of these calls
                        // surfaces as TypeInitializationException and leaves the whole type
                        // unusable for the rest of the process.
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509941),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509463),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509476),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509509),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509513),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509556),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509562),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509606),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509621),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509660),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509678),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509194),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509209),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509252),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509258),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509303),
                    },
                },
                new ToolItem[]
                {
                    new ToolItem
                    {
                        // Second group, sixteen entries. Their TabUID keys switch among three
                        // values instead of staying uniform, so a group's index in ToolboxItems
                        // does not tell which TabUID its entries carry, and code that needs the
                        // tab has to read TabUID from each item. Fourteen of the entries reuse the
                        // assembly key of the first group and two pass keys of their own.
                        TabUID = StringDecoder.DecodeString(992509319),
                        ClassFullName = StringDecoder.DecodeString(992509362),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509401),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509319),
                        ClassFullName = StringDecoder.DecodeString(992509419),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992508956),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992508968),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509009),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509037),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509079),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992509100),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992509141),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509319),
                        ClassFullName = StringDecoder.DecodeString(992509153),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506639),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509319),
                        ClassFullName = StringDecoder.DecodeString(992506648),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506695),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509319),
                        ClassFullName = StringDecoder.DecodeString(992506705),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506751),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506760),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506804),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506811),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506855),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506870),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506398),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506409),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506451),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506472),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506513),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992506541),
                        ClassFullName = StringDecoder.DecodeString(992506544),
                        AssemblyFullName = StringDecoder.DecodeString(992506612),
                        Name = StringDecoder.DecodeString(992506137),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509319),
                        ClassFullName = StringDecoder.DecodeString(992506157),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506184),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992506541),
                        ClassFullName = StringDecoder.DecodeString(992506206),
                        AssemblyFullName = StringDecoder.DecodeString(992506224),
                        Name = StringDecoder.DecodeString(992506242),
                    },
                },
                new ToolItem[]
                {
                    new ToolItem
                    {
                        // Third group, twelve entries, all with the shared assembly key, while the
                        // TabUID key changes partway through. XmlSerializer writes and reads
                        // arrays in index order, so entry order here is kept. A round trip through
                        // GetXml and GetCurrent returns every item at the same group index and
                        // position.
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506256),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506289),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506309),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506337),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506352),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992505883),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992505905),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992505957),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992505980),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506022),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992509882),
                        ClassFullName = StringDecoder.DecodeString(992506035),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992506073),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992506090),
                        ClassFullName = StringDecoder.DecodeString(992507685),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507723),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992506090),
                        ClassFullName = StringDecoder.DecodeString(992507756),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507785),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992506541),
                        ClassFullName = StringDecoder.DecodeString(992507801),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507853),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992506090),
                        ClassFullName = StringDecoder.DecodeString(992507876),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507395),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992506090),
                        ClassFullName = StringDecoder.DecodeString(992507421),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507450),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992506090),
                        ClassFullName = StringDecoder.DecodeString(992507466),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507518),
                    },
                },
                new ToolItem[]
                {
                    new ToolItem
                    {
                        // Fourth and largest group, twenty-five entries whose TabUID keys fall
                        // into runs of fourteen, five, five and one. Several AssemblyFullName keys
                        // appear here that the first three groups do not use. Group sizes in this
                        // default are 8, 16, 12 and 25, while a freshly built instance has three
                        // empty groups, so any loop over groups or items should take its bounds
                        // from the arrays.
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992507584),
                        AssemblyFullName = StringDecoder.DecodeString(992507637),
                        Name = StringDecoder.DecodeString(992507642),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992507153),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507198),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992507214),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507247),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992507251),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507300),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992507312),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992507352),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992507371),
                        AssemblyFullName = StringDecoder.DecodeString(992506905),
                        Name = StringDecoder.DecodeString(992506936),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992506965),
                        AssemblyFullName = StringDecoder.DecodeString(992506905),
                        Name = StringDecoder.DecodeString(992507014),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992507038),
                        AssemblyFullName = StringDecoder.DecodeString(992507637),
                        Name = StringDecoder.DecodeString(992507064),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992507087),
                        AssemblyFullName = StringDecoder.DecodeString(992507637),
                        Name = StringDecoder.DecodeString(992507113),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992496385),
                        AssemblyFullName = StringDecoder.DecodeString(992496429),
                        Name = StringDecoder.DecodeString(992496452),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992496471),
                        AssemblyFullName = StringDecoder.DecodeString(992507637),
                        Name = StringDecoder.DecodeString(992496507),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992496540),
                        AssemblyFullName = StringDecoder.DecodeString(992507637),
                        Name = StringDecoder.DecodeString(992496573),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992496579),
                        AssemblyFullName = StringDecoder.DecodeString(992507637),
                        Name = StringDecoder.DecodeString(992496620),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992507541),
                        ClassFullName = StringDecoder.DecodeString(992496637),
                        AssemblyFullName = StringDecoder.DecodeString(992496163),
                        Name = StringDecoder.DecodeString(992496199),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496223),
                        ClassFullName = StringDecoder.DecodeString(992496266),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992496305),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496223),
                        ClassFullName = StringDecoder.DecodeString(992496323),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992496370),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496223),
                        ClassFullName = StringDecoder.DecodeString(992495892),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992495922),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496223),
                        ClassFullName = StringDecoder.DecodeString(992495939),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992495989),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496223),
                        ClassFullName = StringDecoder.DecodeString(992496002),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992496052),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496065),
                        ClassFullName = StringDecoder.DecodeString(992496124),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992495655),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496065),
                        ClassFullName = StringDecoder.DecodeString(992495677),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992495716),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496065),
                        ClassFullName = StringDecoder.DecodeString(992495734),
                        AssemblyFullName = StringDecoder.DecodeString(992495770),
                        Name = StringDecoder.DecodeString(992495799),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496065),
                        ClassFullName = StringDecoder.DecodeString(992495811),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992495858),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992496065),
                        ClassFullName = StringDecoder.DecodeString(992497428),
                        AssemblyFullName = StringDecoder.DecodeString(992505191),
                        Name = StringDecoder.DecodeString(992497466),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497491),
                        ClassFullName = StringDecoder.DecodeString(992497550),
                        AssemblyFullName = StringDecoder.DecodeString(992497593),
                        Name = StringDecoder.DecodeString(992497631),
                    },
                },
            },
        };

        // 未設定時のデフォルト設定(Asp.NET)デフォルト時、ひとつもQATに定義されていない時の設定
        public static readonly ConfigQATTools DefaultQATConfigAspNet = new ConfigQATTools
        {
            _modifierKeys = new Keys[]
            {
                Keys.ControlKey,
                Keys.ShiftKey,
                Keys.Tab
            },
            _toolboxItems = new ToolItem[][]
            {
                new ToolItem[]
                {
                    new ToolItem
                    {
                        // First of four groups in the ASP.NET default: eight entries under one
                        // TabUID key and one assembly key. Several Name arguments repeat keys used
                        // by the first Windows Forms group, but the ClassFullName and
                        // AssemblyFullName keys paired with them are different ones.
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992497188),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992509463),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992497244),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992509509),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992497274),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992497324),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992497340),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992497383),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992497392),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992509556),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992496920),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992509606),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992496961),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992509660),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992497013),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992497043),
                    },
                },
                new ToolItem[]
                {
                    new ToolItem
                    {
                        // Second group, eight entries, again under the same TabUID and assembly
                        // keys as the first group. Group sizes in this default are 8, 8, 19 and
                        // 21, which differ from the Windows Forms default, so code that handles
                        // both designers cannot assume one layout.
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992497063),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992497108),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992497127),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992509252),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992496655),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992496691),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992496717),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992496758),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992496773),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992496813),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992496819),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992496864),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992496883),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494368),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992494387),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494438),
                    },
                },
                new ToolItem[]
                {
                    new ToolItem
                    {
                        // Third group, nineteen entries whose TabUID keys come in runs of one,
                        // six, three, two, six and one across four distinct keys. Most entries use
                        // the assembly key of the first two groups, and a few pass separate keys,
                        // one of which comes back in the fourth group.
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992494455),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992506289),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494536),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494577),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494080),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494121),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494136),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494177),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494192),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494244),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494262),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494303),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494318),
                        AssemblyFullName = StringDecoder.DecodeString(992493847),
                        Name = StringDecoder.DecodeString(992506855),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992493867),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992493917),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992493933),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992493962),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992493981),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494011),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494031),
                        AssemblyFullName = StringDecoder.DecodeString(992493572),
                        Name = StringDecoder.DecodeString(992506137),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992493607),
                        AssemblyFullName = StringDecoder.DecodeString(992493847),
                        Name = StringDecoder.DecodeString(992493641),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992493657),
                        ClassFullName = StringDecoder.DecodeString(992493716),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992493765),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992493657),
                        ClassFullName = StringDecoder.DecodeString(992493788),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992495372),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992493657),
                        ClassFullName = StringDecoder.DecodeString(992495386),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992495433),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992493657),
                        ClassFullName = StringDecoder.DecodeString(992495462),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992495513),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992493657),
                        ClassFullName = StringDecoder.DecodeString(992495546),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992495601),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992493657),
                        ClassFullName = StringDecoder.DecodeString(992495126),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992495168),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992497641),
                        ClassFullName = StringDecoder.DecodeString(992495192),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992495234),
                    },
                },
                new ToolItem[]
                {
                    new ToolItem
                    {
                        // Fourth group, twenty-one entries in runs of seven, five, six and three
                        // by TabUID key. As with every default here, these arrays are created once
                        // and handed out by reference from GetCurrent. Code that edits them in
                        // place changes what every later GetCurrent call returns for the ASP.NET
                        // designer.
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992495250),
                        AssemblyFullName = StringDecoder.DecodeString(992495299),
                        Name = StringDecoder.DecodeString(992495323),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992495346),
                        AssemblyFullName = StringDecoder.DecodeString(992493847),
                        Name = StringDecoder.DecodeString(992494881),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494910),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494959),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494982),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992495024),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992495048),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992495102),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494602),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494648),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494493),
                        ClassFullName = StringDecoder.DecodeString(992494676),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992494725),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494748),
                        ClassFullName = StringDecoder.DecodeString(992494799),
                        AssemblyFullName = StringDecoder.DecodeString(992493847),
                        Name = StringDecoder.DecodeString(992494825),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494748),
                        ClassFullName = StringDecoder.DecodeString(992500485),
                        AssemblyFullName = StringDecoder.DecodeString(992493847),
                        Name = StringDecoder.DecodeString(992500524),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494748),
                        ClassFullName = StringDecoder.DecodeString(992500549),
                        AssemblyFullName = StringDecoder.DecodeString(992493847),
                        Name = StringDecoder.DecodeString(992500581),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494748),
                        ClassFullName = StringDecoder.DecodeString(992500599),
                        AssemblyFullName = StringDecoder.DecodeString(992493847),
                        Name = StringDecoder.DecodeString(992500626),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992494748),
                        ClassFullName = StringDecoder.DecodeString(992500655),
                        AssemblyFullName = StringDecoder.DecodeString(992493847),
                        Name = StringDecoder.DecodeString(992507247),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500673),
                        ClassFullName = StringDecoder.DecodeString(992500732),
                        AssemblyFullName = StringDecoder.DecodeString(992500256),
                        Name = StringDecoder.DecodeString(992500293),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500673),
                        ClassFullName = StringDecoder.DecodeString(992500306),
                        AssemblyFullName = StringDecoder.DecodeString(992500256),
                        Name = StringDecoder.DecodeString(992500354),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500673),
                        ClassFullName = StringDecoder.DecodeString(992500379),
                        AssemblyFullName = StringDecoder.DecodeString(992500256),
                        Name = StringDecoder.DecodeString(992500430),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500673),
                        ClassFullName = StringDecoder.DecodeString(992500442),
                        AssemblyFullName = StringDecoder.DecodeString(992500256),
                        Name = StringDecoder.DecodeString(992499981),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500673),
                        ClassFullName = StringDecoder.DecodeString(992499993),
                        AssemblyFullName = StringDecoder.DecodeString(992500256),
                        Name = StringDecoder.DecodeString(992500047),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500673),
                        ClassFullName = StringDecoder.DecodeString(992500070),
                        AssemblyFullName = StringDecoder.DecodeString(992500256),
                        Name = StringDecoder.DecodeString(992500116),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500131),
                        ClassFullName = StringDecoder.DecodeString(992500190),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992500219),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500131),
                        ClassFullName = StringDecoder.DecodeString(992499726),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992499762),
                    },
                    new ToolItem
                    {
                        TabUID = StringDecoder.DecodeString(992500131),
                        ClassFullName = StringDecoder.DecodeString(992499788),
                        AssemblyFullName = StringDecoder.DecodeString(992497219),
                        Name = StringDecoder.DecodeString(992506804),
                    },
                },
            }
        };

        /// <summary>
        /// A single serializer is built during type initialization and reused by GetXml, FromXML
        /// and the string GetCurrent overload. It maps only public read-write instance members, so
        /// ModifierKeys and ToolboxItems reach the XML, while the private backing fields and the
        /// static defaults are never written. Deserializing creates the object through the implicit
        /// parameterless constructor, so the field initializers below run first, and any property
        /// missing from the XML keeps its initializer value.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(ConfigQATTools));

        /// <summary>
        /// Cache of the configuration in effect for each DesignerType, shared by the whole process.
        /// Entries come from SetCurrent, which overwrites, and from the string GetCurrent overload,
        /// which uses Add and so needs the key to be absent. Once a type has an entry, both
        /// GetCurrent overloads return it and ignore any XML they are given, until SetCurrent
        /// replaces it. Nothing in this class ever removes an entry.
        /// </summary>
        private static Dictionary<DesignerType, ConfigQATTools> currentConfigDict = new Dictionary<DesignerType,ConfigQATTools>();

        /// <summary>
        /// Returns this instance as an XML string: the ModifierKeys array, then each inner
        /// ToolboxItems array in order. The output can go back through FromXML, or through
        /// GetCurrent when nothing is cached yet for the type.
        /// </summary>
        public string GetXml()
        {
            // StringWriter reports UTF-16 as its encoding, so the XML declaration in the returned
            // string names utf-16 regardless of how the string is stored later.
            using (StringWriter writer = new StringWriter())
            {
                // Serialize reads through the getters. A null ModifierKeys or ToolboxItems is left
                // out of the output, so reading that output back yields the initializer value for
                // the missing member. For example, null modifier keys come back as Shift and
                // Control.
                serializer.Serialize(writer, this);
                // The string is taken before the using block disposes the writer, so disposal does
                // not affect the returned value.
                return writer.ToString();
            }
        }

        /// <summary>
        /// Parses XML into a new instance without reading or updating the cache, so the caller gets
        /// a configuration that is not made current. Unlike GetCurrent, its fallback for null,
        /// empty or unreadable input is a fresh instance with Shift and Control as modifier keys
        /// and three empty groups, never one of the built-in defaults.
        /// </summary>
        public static ConfigQATTools FromXML(string xmlString)
        {
            // Starts null so that each path that fails to parse falls through to the single
            // fallback check further down.
            ConfigQATTools result = null;
            // Only null skips parsing here. An empty string reaches Deserialize, which throws for
            // a document with no root element, and the catch below turns that into the same
            // fresh-instance result.
            if (xmlString != null)
            {
                // The reader is disposed whether Deserialize returns or throws, because the try
                // sits inside the using block.
                using (StringReader reader = new StringReader(xmlString))
                {
                    // Any exception from Deserialize, such as malformed XML or a root element that
                    // is not ConfigQATTools, is discarded and leaves result null. The caller gets
                    // no sign that its XML was rejected.
                    try
                    {
                        // The cast follows from the serializer being built for ConfigQATTools, so
                        // a successful Deserialize yields this type.
                        result = (ConfigQATTools)serializer.Deserialize(reader);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Guarantees a non-null return. For example, FromXML(null) and FromXML("<bad") both
            // arrive here with result null and return an instance whose ToolboxItems has Length 3
            // and whose inner arrays are empty.
            if (result == null)
            {
                // The new instance is not cached, so a rejected XML string here does not change
                // what GetCurrent returns.
                result = new ConfigQATTools();
            }
            // A successful parse returns a new object each time, so editing it affects no other
            // caller until it is passed to SetCurrent.
            return result;
        }

        /// <summary>
        /// Makes config current for designerType, replacing any cached or default entry, so later
        /// GetCurrent calls for that type return it directly without reading XML. The instance is
        /// stored by reference, so later edits to it show through GetCurrent. Pass a non-null
        /// config: a stored null is found by ContainsKey and leaves result null, and the fallback's
        /// Add then throws ArgumentException because the key is already present.
        /// </summary>
        public static void SetCurrent(DesignerType designerType, ConfigQATTools config)
        {
            // The indexer adds or overwrites, so calling this twice for the same type keeps the
            // last value, unlike the Add calls in the string GetCurrent overload.
            currentConfigDict[designerType] = config;
        }

        /// <summary>
        /// Resolves the current configuration from the XML held by the package, which is read only
        /// when the cache has no entry for designerType. The package is dereferenced only on that
        /// path and only for WindowsFroms or AspNet, so a cached or Unsupported request never
        /// touches it. The string overload then handles parsing, caching and fallback, so both
        /// overloads share one cache and one set of rules.
        /// </summary>
        public static ConfigQATTools GetCurrent(RapidDesignPackage package, DesignerType designerType)
        {
            ConfigQATTools result = null;
            // A cache hit returns the stored object as is, even the static default itself, without
            // copying.
            if (currentConfigDict.ContainsKey(designerType))
            {
                result = currentConfigDict[designerType];
            }
            else
            {
                // Stays null for Unsupported and for any enum value not listed, which sends the
                // string overload straight to its fallback switch.
                string setting = null;
                // Picks where the XML comes from. Each designer type reads its own ConfigXML, so
                // the two types never share a setting string.
                switch (designerType)
                {
                    case DesignerType.WindowsFroms:
                    {
                        // The Windows Forms setting is the ConfigXML of the object returned by
                        // GetWinFormsPage. A null or empty value there ends in the built-in
                        // Windows Forms default.
                        setting = package.GetWinFormsPage().ConfigXML;
                        break;
                    }
                    case DesignerType.AspNet:
                    {
                        // The ASP.NET setting is the ConfigXML of the object returned by
                        // GetAspNetPage. Null or empty ends in DefaultQATConfigAspNet.
                        setting = package.GetAspNetPage().ConfigXML;
                        break;
                    }
                    // Unsupported and any other value leave setting null. The call below then
                    // returns null for them, because the string overload has no default to fall
                    // back on for those types.
                    case DesignerType.Unsupported:
                    default:
                    {
                        break;
                    }
                }
                // The string overload checks the cache again, and that check finds nothing here
                // because this branch runs only after ContainsKey returned false.
                result = GetCurrent(setting, designerType);
            }
            // Returns the shared cached instance, or null for Unsupported and other unlisted
            // types.
            return result;
        }

        /// <summary>
        /// Resolves the current configuration in three steps: the cached entry, then xmlConfig
        /// parsed and cached on success, then a built-in default, also cached. For example, a first
        /// call with an empty string for WindowsFroms caches DefaultQATConfigWinForms, and a later
        /// call with valid XML for WindowsFroms still returns that default because the cache is
        /// checked first. Unsupported gets a result only when its XML parses; otherwise the method
        /// returns null.
        /// </summary>
        public static ConfigQATTools GetCurrent(string xmlConfig, DesignerType designerType)
        {
            // Stays null through every path that yields nothing, so the single check further down
            // can apply the default.
            ConfigQATTools result = null;
            // A cached entry wins even when xmlConfig differs from the XML that produced it, so
            // new XML takes effect only after SetCurrent.
            if (currentConfigDict.ContainsKey(designerType))
            {
                // The cached object is returned by reference, so callers share it with everyone
                // else who asked for this designer type.
                result = currentConfigDict[designerType];
            }
            else
            {
                // Null or empty XML skips parsing and caching, so the built-in default below is
                // used. Malformed XML throws here, so it gets the built-in default too.
                if (!string.IsNullOrEmpty(xmlConfig))
                {
                    // Covers both parsing and caching, so a parse failure also skips the Add
                    // below.
                    try
                    {
                        // The reader is disposed as soon as Deserialize finishes, before the
                        // result is cached.
                        using (StringReader reader = new StringReader(xmlConfig))
                        {
                            // Only a successful parse goes on to Add. When Deserialize throws, Add
                            // is skipped, result stays null and the fallback below runs.
                            result = (ConfigQATTools)serializer.Deserialize(reader);
                        }
                        // Add is used instead of the indexer, and this branch runs only after
                        // ContainsKey returned false for designerType. Any type, including
                        // Unsupported, gets cached here once its XML parses.
                        currentConfigDict.Add(designerType, result);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Reached with result null on a cache miss when xmlConfig was null, empty or
            // unreadable. The default chosen is the static instance itself, not a Clone, and it is
            // cached, so every later caller receives that same object.
            if (result == null)
            {
                // There is no default case: types other than AspNet and WindowsFroms fall through
                // with result still null and no cache entry.
                switch (designerType)
                {
                    case DesignerType.AspNet:
                    {
                        // The shared static instance is used directly. Editing its arrays changes
                        // the default for every later caller in the process.
                        result = DefaultQATConfigAspNet;
                        // For example, GetCurrent(null, AspNet) returns DefaultQATConfigAspNet and
                        // adds it here. A second GetCurrent(null, AspNet) then finds it in the
                        // cache and returns the same object.
                        currentConfigDict.Add(DesignerType.AspNet, result);
                        break;
                    }
                    case DesignerType.WindowsFroms:
                    {
                        // Same as the ASP.NET case: the static Windows Forms default is handed out
                        // without copying.
                        result = DefaultQATConfigWinForms;
                        // From now on, WindowsFroms resolves to this default from the cache, until
                        // SetCurrent stores another instance.
                        currentConfigDict.Add(DesignerType.WindowsFroms, result);
                        break;
                    }
                    // Unsupported has no default. Unless valid XML was parsed and cached above,
                    // result stays null and is returned as null, so callers must check for it.
                    case DesignerType.Unsupported:
                    {
                        break;
                    }
                }
            }
            // Non-null for WindowsFroms and AspNet whenever this returns; possibly null for other
            // types.
            return result;
        }

        /// <summary>
        /// ModifierKeys
        /// </summary>
        public Keys[] ModifierKeys
        {
            // Returns the array itself, not a copy, so changing its elements changes this
            // configuration directly.
            get { return this._modifierKeys; }
            // Accepts null without checking. GetXml then leaves the element out, and Clone fails
            // with NullReferenceException when it copies this array.
            set { this._modifierKeys = value; }
        }

        /// <summary>
        /// ToolboxItems
        /// </summary>
        public ToolItem[][] ToolboxItems
        {
            // Returns the outer array itself. Each element is one group, and the built-in defaults
            // have four groups while a new instance has three.
            get { return this._toolboxItems; }
            // Accepts null or any number of groups without checking. Clone needs a non-null value,
            // and readers have to take group counts from the array length.
            set { this._toolboxItems = value; }
        }

        /// <summary>
        /// Modifier keys for a new instance: Shift, then Control. The two built-in defaults replace
        /// this with Control, Shift and Tab, and deserialization replaces it whenever the XML has a
        /// ModifierKeys element.
        /// </summary>
        private Keys[] _modifierKeys = new Keys[]
        {
            Keys.ShiftKey,
            Keys.ControlKey
        };

        /// <summary>
        /// Three empty groups rather than null, so a new instance or the FromXML fallback can be
        /// indexed at 0 to 2 and iterated without null checks.
        /// </summary>
        private ToolItem[][] _toolboxItems = new ToolItem[][]
        {
            new ToolItem[0],
            new ToolItem[0],
            new ToolItem[0]
        };

        #region ICloneable メンバ

        /// <summary>
        /// Copies the two arrays one level deep, so the clone can swap its key array or whole
        /// groups without affecting this instance. Array.Clone is shallow, so the inner ToolItem
        /// arrays are shared: assigning clone.ToolboxItems[0][1] also changes the original. Cloning
        /// a built-in default before editing it therefore protects only its outer arrays.
        /// </summary>
        public object Clone()
        {
            // Creating through new runs the field initializers, and the arrays they create are
            // replaced on the next two lines.
            ConfigQATTools result = new ConfigQATTools();
            // Keys is an enum, so the copied array holds independent values. This line throws
            // NullReferenceException if ModifierKeys was set to null.
            result._modifierKeys = (Keys[])_modifierKeys.Clone();
            // Only the outer array is new; each inner ToolItem[] is the same object in both
            // instances.
            result._toolboxItems = (ToolItem[][])_toolboxItems.Clone();
            // The clone is not cached; pass it to SetCurrent to make it the configuration that
            // GetCurrent returns.
            return result;
        }

        #endregion
    }
}
