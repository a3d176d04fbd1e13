/*
 * Covers the configuration layer. The general options page saves values to the run's settings
 * file, reads them back and refuses a bad item size. The toolbox-item configuration survives a
 * round trip through its XML, and malformed XML gives the defaults. GetCurrent and SetCurrent keep
 * a process-wide cache keyed by designer type. Licence profiles are read and unsigned licences
 * refused, and toolbox tabs map to designer types. Because the settings file and the cache are
 * shared by every test in the process, the assembly attribute turns parallel runs off, and other
 * test classes reuse ClearCurrentConfigurations and Profile.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Configuration;
using Microsoft.VisualStudio.Shell;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConfigurationTests
{
	[Fact]
	public void GeneralPageKeepsSavedValuesAndRefusesBadOnes()
	{
		// Storage must point at the run's settings file before ApplyPage, so that a second, fresh
		// page reads back the same values through LoadSettingsFromStorage.
		DialogPage.SettingsFile = TestHost.SettingsFile;
		QuickAccessToolboxGeneralPage page = new QuickAccessToolboxGeneralPage();
		page.QATType = QATType.Grid;
		page.GridQATItemSpacing = 7;
		page.CenterOrBackColor = System.Drawing.Color.Red;
		page.ApplyPage(DialogPage.ApplyKind.Apply);

		// The new instance gets the values only from storage, which proves that Apply wrote them.
		QuickAccessToolboxGeneralPage loaded = new QuickAccessToolboxGeneralPage();
		loaded.LoadSettingsFromStorage();
		Assert.Equal(QATType.Grid, loaded.QATType);
		Assert.Equal(7, loaded.GridQATItemSpacing);
		Assert.Equal(System.Drawing.Color.Red, loaded.CenterOrBackColor);

		// A size with zero width is refused, and the exception carries the resource message.
		ArgumentException error = Assert.Throws<ArgumentException>(() => loaded.GridQATItemSize = new System.Drawing.Size(0, 30));
		Assert.Equal(BelnoVia.RapidDesign.RDResource.Err_ItemSize, error.Message);
		// The refused assignment leaves the earlier size, 100 by 30, in place.
		Assert.Equal(new System.Drawing.Size(100, 30), loaded.GridQATItemSize);
		loaded.ResetSettings();
	}

	[Fact]
	public void ToolsConfigurationRoundTripsThroughXml()
	{
		ConfigQATTools config = new ConfigQATTools();
		config.ModifierKeys = new[] { Keys.ControlKey };
		// Two groups: one with a single Button item and one empty, which must survive the round
		// trip as a second entry.
		config.ToolboxItems = new[] { new[] { new ToolItem { Name = "Button", TabName = "Common", TabUID = "tab", ClassFullName = "System.Windows.Forms.Button", AssemblyFullName = "System.Windows.Forms" } }, new ToolItem[0] };

		ConfigQATTools read = ConfigQATTools.FromXML(config.GetXml());
		Assert.Equal(new[] { Keys.ControlKey }, read.ModifierKeys);
		Assert.Equal("Button", read.ToolboxItems[0][0].Name);
		Assert.Equal("tab", read.ToolboxItems[0][0].TabUID);
		Assert.Equal(2, read.ToolboxItems.Length);

		// An item saved with an empty image loads without one: its icon comes from its class.
		read = ConfigQATTools.FromXML(config.GetXml().Replace("<ToolItem>", "<ToolItem Image=\"\">"));
		Assert.Equal("Button", read.ToolboxItems[0][0].Name);
		// The two checks must agree: either both the icon and the image come back, or neither
		// does.
		Assert.Equal(read.ToolboxItems[0][0].GetIcon() == null, read.ToolboxItems[0][0].Image == null);

		// Malformed text does not throw: FromXML returns a configuration with the modifier keys
		// Shift then Control.
		ConfigQATTools broken = ConfigQATTools.FromXML("<not xml");
		Assert.Equal(new[] { Keys.ShiftKey, Keys.ControlKey }, broken.ModifierKeys);
	}

	/// <summary>
	/// Empties the process-wide cache of current configurations.
	/// </summary>
	internal static void ClearCurrentConfigurations()
	{
		// The cache is the private static field currentConfigDict, so reflection reads it with a
		// null target. Clearing it makes the next GetCurrent for each designer type build its
		// configuration again.
		var cache = (System.Collections.IDictionary)typeof(ConfigQATTools).GetField("currentConfigDict",
			System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		cache.Clear();
	}

	[Fact]
	public void GetCurrentCachesTheConfigurationAndFallsBackToTheDefault()
	{
		ClearCurrentConfigurations();
		// With the cache empty, an empty string gives the very instance DefaultQATConfigAspNet.
		Assert.Same(ConfigQATTools.DefaultQATConfigAspNet, ConfigQATTools.GetCurrent("", DesignerType.AspNet));
		string saved = new ConfigQATTools { ModifierKeys = new[] { Keys.Menu } }.GetXml();
		// Once ASP.NET has an entry, GetCurrent returns that entry and ignores the new XML.
		Assert.Same(ConfigQATTools.DefaultQATConfigAspNet, ConfigQATTools.GetCurrent(saved, DesignerType.AspNet));
		// Windows Forms has no entry yet, so the saved XML is parsed and its Menu key comes
		// through.
		Assert.Equal(new[] { Keys.Menu }, ConfigQATTools.GetCurrent(saved, DesignerType.WindowsFroms).ModifierKeys);
		ConfigQATTools config = new ConfigQATTools { ModifierKeys = new[] { Keys.Tab } };
		ConfigQATTools.SetCurrent(DesignerType.WindowsFroms, config);
		// SetCurrent replaces the entry, and that same instance comes back whatever XML is passed.
		Assert.Same(config, ConfigQATTools.GetCurrent(new ConfigQATTools().GetXml(), DesignerType.WindowsFroms));
		// An unsupported designer gets no configuration at all.
		Assert.Null(ConfigQATTools.GetCurrent((string)null, DesignerType.Unsupported));
	}

	/// <summary>
	/// A licence profile; the extra text goes before its end.
	/// </summary>
	internal static string Profile(string extra)
	{
		// Code C1, Name Job, CodeType 2 and a DB node; tests remove or change these pieces to
		// build broken profiles.
		return "<JobProfile><Code>C1</Code><Name>Job</Name><CodeType>2</CodeType>"
			+ "<DB><Provider>P</Provider><ConnectionString>S</ConnectionString></DB>" + extra + "</JobProfile>";
	}

	/// <summary>
	/// LoadXml throws on malformed text, so callers pass well-formed XML only.
	/// </summary>
	private static XmlDocument Document(string xml)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(xml);
		return document;
	}

	[Fact]
	public void ReadConfigurationNeedsTheRequiredNodesAndKeepsTheDefaultDelay()
	{
		AppConfig profile = ConfigLoader.ReadConfiguration(Document(Profile("<DelayedTime>250</DelayedTime>")));
		Assert.Equal("C1", profile.JoBCode);
		Assert.Equal(2, (int)profile.CodeType);
		Assert.Equal(250, profile.DelayedMillisecondTime);
		// Without a DelayedTime node, the delay stays at whatever a new AppConfig holds.
		Assert.Equal(new AppConfig().DelayedMillisecondTime, ConfigLoader.ReadConfiguration(Document(Profile(""))).DelayedMillisecondTime);
		// A missing Name, or a CodeType that is not a number, makes ReadConfiguration return null
		// instead of throwing.
		Assert.Null(ConfigLoader.ReadConfiguration(Document(Profile("").Replace("<Name>Job</Name>", ""))));
		Assert.Null(ConfigLoader.ReadConfiguration(Document(Profile("").Replace("<CodeType>2</CodeType>", "<CodeType>Two</CodeType>"))));
	}

	[Fact]
	public void LicenceWithoutTheProductSignatureIsRefused()
	{
		Assert.False(ConfigLoader.IsLicenseValid(Document(Profile(""))));
		// A Signature element in the XML-DSig namespace with an empty SignedInfo is still refused,
		// and so is a null document.
		Assert.False(ConfigLoader.IsLicenseValid(Document(Profile("<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo /></Signature>"))));
		Assert.False(ConfigLoader.IsLicenseValid(null));
	}
}

public class DesignerResolverTests
{
	/// <summary>
	/// Ids made of a category GUID plus a "#n" suffix still resolve. Without an id, "Favorites" is
	/// unsupported and "My Tab" unknown, and an unrecognised id gives unknown.
	/// </summary>
	[Theory]
	[InlineData("Common Controls", ToolboxIDMap.CategoryGuid_AllWinFormsControls + "#2", DesignerType.WindowsFroms)]
	[InlineData("Data", ToolboxIDMap.CategoryGuid_DataComponents, DesignerType.WindowsFroms)]
	[InlineData("Standard", ToolboxIDMap.CategoryGuid_AspNetFormsControls + "#1", DesignerType.AspNet)]
	[InlineData("Master", ToolboxIDMap.CategoryGuid_AspNetMasterPages, DesignerType.AspNet)]
	[InlineData("Login", ToolboxIDMap.CategoryGuid_AspNetLogin, DesignerType.Unsupported)]
	[InlineData("Favorites", null, DesignerType.Unsupported)]
	[InlineData("My Tab", null, DesignerType.Unknown)]
	[InlineData("Other", "{0000}", DesignerType.Unknown)]
	public void TabsResolveByTheirIds(string name, string id, DesignerType expected)
	{
		Assert.Equal(expected, DesignerResolver.ResolveDesignerType(name, id));
	}
}
