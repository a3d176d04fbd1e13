using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ImageResources
{
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	internal ImageResources()
	{
	}

	// The images are hidden resources: these give blank placeholders of the sizes AboutForm lays out.
	internal static Bitmap GetBitmap1()
	{
		return new Bitmap(64, 64);
	}

	internal static Bitmap GetBitmap2()
	{
		return new Bitmap(134, 134);
	}

	internal static Bitmap GetBitmap6()
	{
		return new Bitmap(190, 60);
	}
}
