using System;
using System.Drawing.Design;
using Microsoft.VisualStudio.Shell;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Properties;



/// <summary>
/// Supplier for the designer depending on the Visual Studio version.
/// </summary>
internal sealed class DesignerFactory
{
	/// <summary>
	/// Default constructor.
	/// </summary>
	public DesignerFactory()
	{
	}

	/// <summary>
	/// Get the designer depending of version of Visual Studio.
	/// </summary>
	/// <param name="package">Visual Studio's Package, where commands are processed</param>
	public static IDesigner CreateDesigner(RapidDesignPackage package)
	{
		// Version string is compared exactly against resource strings.
		string version = package.VisualStudioInstance.Application.Version;

		// Every branch returns a QatDesigner, so the version only selects between identical
		// results.
		if (version == Resources.VisualStudio2010Edition_RS)
			return new QatDesigner(package);
		else if (version == Resources.VisualStudio2012Edition_RS)
			return new QatDesigner(package);
		else
			return new QatDesigner(package);
	}
}
