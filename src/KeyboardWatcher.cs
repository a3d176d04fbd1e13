using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Keyboard hook on the calling thread: raises key down and key up; a handler that sets
/// SuppressKeyPress swallows the key.
/// </summary>
internal sealed class KeyboardWatcher : HookBase
{
	private int hookHandle;

	/// <summary>
	/// Kept in a field so that native code can call it for as long as the hook is installed.
	/// </summary>
	private NativeMethods.HookProcedure hookProcedure;

	private event EventHandler<KeyEventArgs> KeyDown;

	private event EventHandler<KeyEventArgs> KeyUp;

	public void AddKeyDownHandler(EventHandler<KeyEventArgs> handler)
	{
		this.KeyDown += handler;
	}

	public void RemoveKeyDownHandler(EventHandler<KeyEventArgs> handler)
	{
		this.KeyDown -= handler;
	}

	public void AddKeyUpHandler(EventHandler<KeyEventArgs> handler)
	{
		this.KeyUp += handler;
	}

	public void RemoveKeyUpHandler(EventHandler<KeyEventArgs> handler)
	{
		this.KeyUp -= handler;
	}

	/// <summary>
	/// Installs the keyboard hook (type 2) for the calling thread, once.
	/// </summary>
	public void Start()
	{
		if (hookHandle == 0)
		{
			this.hookProcedure = new NativeMethods.HookProcedure(this.ProcessKeyMessage);
			hookHandle = NativeMethods.SetWindowsHookEx(2, this.hookProcedure, IntPtr.Zero, AppDomain.GetCurrentThreadId());
			if (hookHandle == 0)
			{
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}
		}
	}

	/// <summary>
	/// wParam is the virtual key; bit 31 of lParam is set when the key goes up.
	/// </summary>
	private int ProcessKeyMessage(int nCode, int wParam, IntPtr lParam)
	{
		if (nCode >= 0)
		{
			KeyEventArgs args = new KeyEventArgs((Keys)wParam);
			EventHandler<KeyEventArgs> handler = (lParam.ToInt64() & 0x80000000L) != 0 ? KeyUp : KeyDown;
			if (handler != null)
			{
				handler(this, args);
			}
			if (args.SuppressKeyPress)
			{
				return 1;
			}
		}
		return NativeMethods.CallNextHookEx(hookHandle, nCode, wParam, lParam);
	}
}
