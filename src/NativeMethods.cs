using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;

/// <summary>
/// Windows hook, key state and drag-drop functions of user32.dll and ole32.dll.
/// </summary>
internal static class NativeMethods
{
	public delegate int HookProcedure(int nCode, int wParam, IntPtr lParam);

	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int x;
		public int y;
	}

	/// <summary>
	/// MOUSEHOOKSTRUCTEX: the message's screen point and, for the wheel, the delta in the high word.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MouseHookStruct
	{
		public POINT pt;
		public IntPtr hwnd;
		public uint wHitTestCode;
		public IntPtr dwExtraInfo;
		public uint mouseData;
	}

	/// <summary>
	/// A window's edges in screen coordinates.
	/// </summary>
	public struct WindowBounds
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	/// <summary>
	/// Installs a hook procedure of the given type for the thread; returns its handle, or 0.
	/// </summary>
	[DllImport("user32.dll", EntryPoint = "SetWindowsHookEx", SetLastError = true)]
	public static extern int SetWindowsHookEx(int idHook, HookProcedure lpfn, IntPtr hMod, int dwThreadId);

	[DllImport("user32.dll", EntryPoint = "UnhookWindowsHookEx", SetLastError = true)]
	public static extern bool UnhookWindowsHookEx(int idHook);

	/// <summary>
	/// Passes a hook message on to the next hook in the chain.
	/// </summary>
	[DllImport("user32.dll", EntryPoint = "CallNextHookEx")]
	public static extern int CallNextHookEx(int idHook, int nCode, int wParam, IntPtr lParam);

	[DllImport("user32.dll")]
	public static extern short GetAsyncKeyState(int vKey);

	/// <summary>
	/// Runs the drag-drop of the data object; returns the result and the effect.
	/// </summary>
	[DllImport("ole32.dll", EntryPoint = "DoDragDrop")]
	public static extern int DoDragDrop(IDataObject pDataObj, [MarshalAs(UnmanagedType.Interface)] object pDropSource, int dwOKEffects, out int pdwEffect);
}
