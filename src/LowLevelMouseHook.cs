/*
 * Installs a Windows hook through SetWindowsHookEx and passes mouse activity on as four events,
 * whose handlers are attached and detached through the Add and Remove methods. StartHook must run
 * before any event fires. StopHook, Dispose or the finalizer remove the hook. The handle field
 * both marks whether a hook is live and is what UnhookWindowsHookEx receives.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

internal sealed partial class LowLevelMouseHook : HookBase
{
	private int hookHandle;

	/// <summary>
	/// Kept in a field so the delegate handed to native code stays alive for as long as the hook is
	/// installed.
	/// </summary>
	private NativeMethods.HookProcedure hookProcedure;

	private event EventHandler<MouseEventArgs> ButtonPressed;

	private event EventHandler<MouseEventArgs> ButtonReleased;

	private event EventHandler<MouseEventArgs> MouseMoved;

	private event MouseEventHandler MouseWheel;

	public void AddButtonPressedHandler(EventHandler<MouseEventArgs> handler)
	{
		this.ButtonPressed += handler;
	}

	public void RemoveButtonPressedHandler(EventHandler<MouseEventArgs> handler)
	{
		this.ButtonPressed -= handler;
	}

	public void AddButtonReleasedHandler(EventHandler<MouseEventArgs> handler)
	{
		this.ButtonReleased += handler;
	}

	public void RemoveButtonReleasedHandler(EventHandler<MouseEventArgs> handler)
	{
		this.ButtonReleased -= handler;
	}

	public void AddMouseMovedHandler(EventHandler<MouseEventArgs> handler)
	{
		this.MouseMoved += handler;
	}

	public void RemoveMouseMovedHandler(EventHandler<MouseEventArgs> handler)
	{
		this.MouseMoved -= handler;
	}

	public void AddMouseWheelHandler(MouseEventHandler handler)
	{
		this.MouseWheel += handler;
	}

	public void RemoveMouseWheelHandler(MouseEventHandler handler)
	{
		this.MouseWheel -= handler;
	}

	/// <summary>
	/// Does nothing while a hook is already installed. On failure the handle stays zero and a
	/// Win32Exception carrying the last Win32 error is thrown.
	/// </summary>
	public void StartHook(int threadId)
	{
		if ((hookHandle == 0))
		{
			this.hookProcedure = new NativeMethods.HookProcedure(this.ProcessMouseMessage);
			hookHandle = NativeMethods.SetWindowsHookEx(7, this.hookProcedure, IntPtr.Zero, threadId);
			if ((hookHandle == 0))
			{
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}
		}
	}

	/// <summary>
	/// The handle goes back to zero, so a later StartHook call installs the hook again.
	/// </summary>
	public void StopHook()
	{
		if ((hookHandle != 0))
		{
			NativeMethods.UnhookWindowsHookEx(hookHandle);
			hookHandle = 0;
		}
	}

	/// <summary>
	/// Each Raise method does nothing when no handler is attached.
	/// </summary>
	private void RaiseMouseWheel(MouseEventArgs e)
	{
		if ((this.MouseWheel != null))
		{
			this.MouseWheel(this, e);
		}
	}

	private void RaiseButtonPressed(MouseEventArgs e)
	{
		if ((this.ButtonPressed != null))
		{
			this.ButtonPressed(this, e);
		}
	}

	private void RaiseButtonReleased(MouseEventArgs e)
	{
		if ((this.ButtonReleased != null))
		{
			this.ButtonReleased(this, e);
		}
	}

	private void RaiseMouseMoved(MouseEventArgs e)
	{
		if ((this.MouseMoved != null))
		{
			this.MouseMoved(this, e);
		}
	}

	/// <summary>
	/// Takes the high 16 bits as a signed value: a high word of 0xFF88 gives -120 and 0x0078 gives
	/// 120.
	/// </summary>
	public static short GetWheelDelta(uint value)
	{
		return ((short)(((value >> 16)
					& 65535)));
	}

	/// <summary>
	/// Unhooks immediately and skips the finalizer, which would otherwise unhook as well.
	/// </summary>
	public void Dispose()
	{
		this.StopHook();
		GC.SuppressFinalize(this);
	}

	~LowLevelMouseHook()
	{
		this.StopHook();
	}
}
