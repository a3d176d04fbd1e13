using System.Drawing.Design;
using System.ComponentModel;


/// <summary>
/// Store the toolbox data attached to a list view item.
/// </summary>
internal sealed class ToolboxEntry
{
	/// <summary>
	/// Name of the toolbox tab.
	/// </summary>
	private string _tabName;

	/// <summary>
	/// Identifier of the toolbox tab.
	/// </summary>
	private string _tabId;

	/// <summary>
	/// Toolbox item.
	/// </summary>
	private ToolboxItem _toolboxItem;

	/// <summary>
	/// Default constructor.
	/// </summary>
	public ToolboxEntry()
	{
	}

	/// <summary>
	/// Gets or sets the name of the toolbox tab.
	/// </summary>
	public string TabName
	{
		// Plain field access with no validation; null is allowed and stored as given.
		get { return _tabName; }
		set { _tabName = value; }
	}

	/// <summary>
	/// Gets or sets the identifier of the toolbox tab.
	/// </summary>
	public string TabId
	{
		// May hold null when the toolbox reports no identifier for the tab.
		get { return _tabId; }
		set { _tabId = value; }
	}

	/// <summary>
	/// Gets or sets the toolbox item.
	/// </summary>
	public ToolboxItem ToolboxItem
	{
		// Holds the same ToolboxItem instance taken from the toolbox service, not a new one.
		get { return _toolboxItem; }
		set { _toolboxItem = value; }
	}
}
