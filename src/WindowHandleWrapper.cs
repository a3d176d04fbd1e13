using System;
using System.Linq;
using System.Windows.Forms;


/// <summary>
/// Create a <see cref="IWin32Window"/> from a handle.
/// </summary>
internal sealed class WindowHandleWrapper : IWin32Window
{
	/// <summary>
	/// Handle of the window.
	/// </summary>
	IntPtr _handle;

	/// <summary>
	/// Create window with specific handle.
	/// </summary>
	/// <param name="h">Defines handle.</param>
	public WindowHandleWrapper(IntPtr h)
	{
		// The handle is stored as given; zero is accepted and nothing checks it.
		_handle = h;
	}

	/// <summary>
	/// Gets object handle.
	/// </summary>
	/// <value>Object handle.</value>
	public IntPtr Handle
	{
		// Returns the stored handle unchanged, giving WinForms an owner window from a raw handle.
		get { return _handle; }
	}
}
