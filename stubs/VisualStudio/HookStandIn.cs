// Part of the stand-in Visual Studio: hands its windows' mouse and key messages to the hook
// stand-in (stubs/Native), which calls the installed Windows hooks as Windows would.
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VisualStudio
{
	internal sealed class HookStandIn : IMessageFilter
	{
		[DllImport("user32.dll")]
		private static extern int StandInSendMouse(int message, int x, int y, uint mouseData);

		[DllImport("user32.dll")]
		private static extern int StandInSendKey(int key, int up);


		/// <summary>
		/// A mouse message at a screen point: the cursor moves there and the mouse hooks see it.
		/// Returns true when a hook swallowed it.
		/// </summary>
		public static bool SendMouse(int message, Point screenPoint, uint mouseData = 0)
		{
			Cursor.Position = screenPoint;
			return StandInSendMouse(message, screenPoint.X, screenPoint.Y, mouseData) != 0;
		}

		/// <summary>
		/// A key going down or up. Returns true when a hook swallowed it.
		/// </summary>
		public static bool SendKey(Keys key, bool up)
		{
			return StandInSendKey((int)key, up ? 1 : 0) != 0;
		}

		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg >= 0x200 && m.Msg <= 0x20E)
			{
				return StandInSendMouse(m.Msg, Cursor.Position.X, Cursor.Position.Y, (uint)(m.WParam.ToInt64() & 0xFFFF0000L)) != 0;
			}
			if (m.Msg == 0x100 || m.Msg == 0x101 || m.Msg == 0x104 || m.Msg == 0x105)
			{
				return SendKey((Keys)(int)m.WParam.ToInt64(), m.Msg == 0x101 || m.Msg == 0x105);
			}
			return false;
		}
	}
}
