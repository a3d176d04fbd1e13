/*
 * Turns each low-level mouse hook message into a Windows Forms mouse event and raises it through
 * the class's move, press, release or wheel raisers. The number in wParam picks the action and
 * button. The structure behind lParam supplies the screen point and wheel data. The message is
 * then passed on down the hook chain.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;

internal sealed partial class LowLevelMouseHook : HookBase
{
	private int ProcessMouseMessage(int nCode, int wParam, IntPtr lParam)
	{
		try
		{
			// Negative codes are passed on untouched; moves, too, are reported only when a press,
			// release or wheel handler is attached.
			if (nCode >= 0 &&
				(ButtonPressed != null ||
				 ButtonReleased != null ||
				 MouseWheel != null))
			{
				MouseButtons button = MouseButtons.None;
				MouseAction eventType = MouseAction.None;
				NativeMethods.MouseHookStruct hookData;
				MouseEventArgs arg = null;
				switch (wParam) { 
					case 513:
						eventType = MouseAction.Down;
						button = MouseButtons.Left;
						break;
					case 516:
						eventType = MouseAction.Down;
						button = MouseButtons.Right;
						break;
					case 519:
						eventType = MouseAction.Down;
						button = MouseButtons.Middle;
						break;

					case 514:
						eventType = MouseAction.Up;
						button = MouseButtons.Left;
						break;
					case 517:
						eventType = MouseAction.Up;
						button = MouseButtons.Right;
						break;
					case 520:
						eventType = MouseAction.Up;
						button = MouseButtons.Middle;
						break;

					case 522:
						eventType = MouseAction.Wheel;
						break;

					default:
						break;
				}
				// Any other message with the 512 bit set counts as a move: 515 matches no case,
				// and 515 & 512 = 512, so it becomes Move with no button.
				if (eventType == MouseAction.None &&
					(wParam & 512) == 512)
				{
					eventType = MouseAction.Move;
					button = MouseButtons.None;
				}

				if (eventType != MouseAction.None)
				{
					hookData = (NativeMethods.MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(NativeMethods.MouseHookStruct));
					if (eventType == MouseAction.Move)
                    {
						arg = new MouseEventArgs(button, 0, hookData.pt.x,
											hookData.pt.y, 0);
                    }
					else if (eventType == MouseAction.Wheel)
					{
						// The delta is the signed high word of mouseData.
						arg = new MouseEventArgs(MouseButtons.None, 0, hookData.pt.x, hookData.pt.y, GetWheelDelta(hookData.mouseData));
					}
                    else
                    {
						// Presses and releases carry a click count of 1; moves and wheel turns
						// carry 0.
						arg = new MouseEventArgs(button, 1, hookData.pt.x,
                                                            hookData.pt.y, 0);
			        }
					switch (eventType) { 
						case MouseAction.Move:
							RaiseMouseMoved(arg);
							break;
						case MouseAction.Down:
							RaiseButtonPressed(arg);
							break;

						case MouseAction.Up:
							RaiseButtonReleased(arg);
							break;

						case MouseAction.Wheel:
							RaiseMouseWheel(arg);
							break;

						default:
							break;
					}
				}
			}
		}
		catch(Exception ex) {
			// Handler exceptions are traced and swallowed so the message still reaches the next
			// hook.
			Trace.WriteLine(ex.ToString());
		}
		return NativeMethods.CallNextHookEx(hookHandle, nCode, wParam, lParam);
	}
}
