using System.Globalization;

/// <summary>
/// Stand-in for the obfuscator's hidden string table. It decodes nothing: every id gives an opaque
/// token made of its digits, the same token for the same id.
/// </summary>
internal static class StringDecoder
{
	public static string DecodeString(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}
