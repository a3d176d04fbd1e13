/*
 * Maps a toolbox category to a DesignerType from its tab id and name. The one-argument overload
 * looks up the tab id through the toolbox service, then hands off to the two-argument overload.
 * That overload tests the id against ToolboxIDMap values, some by prefix with StartsWith and
 * others by exact match. An id that matches no list, or a null id with any name other than
 * "Favorites", stays Unknown, which both toolbox controls accept alongside their own designer
 * type.
 */
using System;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using BelnoVia.RapidDesign.Common;


/// <summary>
/// Supplier for forms.
/// </summary>
internal static class DesignerResolver
{
	/// <summary>
	/// Gets a form type given a category.
	/// </summary>
	/// <param name="name">Category to check.</param>
	/// <returns></returns>
	public static DesignerType ResolveDesignerType(string name)
	{
		// The toolbox service is fetched on every call; the toolbox controls skip this by passing
		// an id they already looked up.
		IVsToolbox3 toolbox = (IVsToolbox3)Package.GetGlobalService(typeof(SVsToolbox));

		string id;
		// The id may come back null, and the two-argument overload handles that case by name.
		toolbox.GetIDOfTab(name, out id);

		return ResolveDesignerType(name, id);
	}

	/// <summary>
	/// Gets a form type given a category & a categoryID.
	/// </summary>
	/// <param name="name">Category to check.</param>
	/// <param name="id">Cateogry ID to check.</param>
	/// <returns></returns>
	public static DesignerType ResolveDesignerType(string name, string id)
	{
		// Unknown is the fallback that is returned when no branch below assigns a type.
		DesignerType type = DesignerType.Unknown;

		// A null id must be caught before the StartsWith calls below; only the tab named
		// "Favorites" becomes Unsupported.
		if (id == null)
		{
			if (name == "Favorites")
				type = DesignerType.Unsupported;
		}
		else if (id.StartsWith(ToolboxIDMap.CategoryGuid_AllWinFormsControls)
				|| id.StartsWith(ToolboxIDMap.CategoryGuid_DataWinControls)
				|| id == ToolboxIDMap.CategoryGuid_DataComponents
				|| id == ToolboxIDMap.CategoryGuid_AllForms)
			type = DesignerType.WindowsFroms;
		else if (id.StartsWith(ToolboxIDMap.CategoryGuid_AspNetFormsControls)
			|| id.StartsWith(ToolboxIDMap.CategoryGuid_AspNetValidationControls)
			|| id == ToolboxIDMap.CategoryGuid_AspNetMasterPages)
			type = DesignerType.AspNet;
		else if (id == ToolboxIDMap.CategoryGuid_AspNetDatasource
			|| id == ToolboxIDMap.CategoryGuid_AspNetList
			|| id == ToolboxIDMap.CategoryGuid_AspNetLogin
			|| id == ToolboxIDMap.CategoryGuid_AspNetMobilePages
			|| id == ToolboxIDMap.CategoryGuid_AspNetOther
			|| id == ToolboxIDMap.CategoryGuid_AspNetPortal
			|| id == ToolboxIDMap.CategoryGuid_AspNetUserControls
			|| id == ToolboxIDMap.CategoryGuid_ClipBoardRing
			|| id == ToolboxIDMap.CategoryGuid_DSDiagramElements
			|| id == ToolboxIDMap.CategoryGuid_DSPropertyDesignerElements
			|| id == ToolboxIDMap.CategoryGuid_DataConnection
			|| id == ToolboxIDMap.CategoryGuid_DataSet
			|| id == ToolboxIDMap.CategoryGuid_EnterpriseLibrary30
			|| id == ToolboxIDMap.CategoryGuid_Filters
			|| id == ToolboxIDMap.CategoryGuid_FiltersAndMappers
			|| id == ToolboxIDMap.CategoryGuid_IO
			|| id == ToolboxIDMap.CategoryGuid_Location
			|| id == ToolboxIDMap.CategoryGuid_LookupBindingsDiagram
			|| id == ToolboxIDMap.CategoryGuid_MappingDiagram
			|| id == ToolboxIDMap.CategoryGuid_MobileCategory
			|| id == ToolboxIDMap.CategoryGuid_Pointers
			|| id == ToolboxIDMap.CategoryGuid_SqlDiagram
			|| id == ToolboxIDMap.CategoryGuid_SqlDiagramSProcOutput
			|| id == ToolboxIDMap.CategoryGuid_System_Transactions
			|| id == ToolboxIDMap.CategoryGuid_TableDiagram
			|| id == ToolboxIDMap.CategoryGuid_TypedDataset_Common
			|| id == ToolboxIDMap.CategoryGuid_UML_UseCaseDiagram
			|| id == ToolboxIDMap.CategoryGuid_VFPData_Controls
			|| id == ToolboxIDMap.CategoryGuid_VFPData_Datasource
			|| id == ToolboxIDMap.CategoryGuid_VFPData_OleDB
			|| id == ToolboxIDMap.CategoryGuid_VFPData_Data
			|| id == ToolboxIDMap.CategoryGuid_VFPData_Modules
			|| id == ToolboxIDMap.CategoryGuid_vsdesigner_controls_wpf1_4_0)
			type = DesignerType.Unsupported;

		// Branches are tested in order, so an id matching a WinForms rule is never checked against
		// the ASP.NET rules.
		return type;
	}
}
