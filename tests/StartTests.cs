/*
 * Checks what starting the package in the host sets up. The mouse hook and keyboard watcher pass
 * messages to added handlers. Command 257 is registered, the options dialog has five pages, and
 * the designer monitor reports each document's designer type. The second test checks that a wheel
 * message reports its delta and is not counted as a move, and that stopping and starting the hook
 * keeps the handlers.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using VisualStudio;
using Xunit;

public class StartTests
{
	[Fact]
	public void PackageStartsInTheHost()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			RapidDesignPackage package = (RapidDesignPackage)host.Package;

			int moves = 0, keys = 0;
			EventHandler<MouseEventArgs> onMove = (s, e) => moves++;
			EventHandler<KeyEventArgs> onKey = (s, e) => keys++;
			package.GetMouseHook().AddMouseMovedHandler(onMove);
			package.GetKeyboardWatcher().AddKeyDownHandler(onKey);
			// One move, one key down and one key up must give exactly one move and one key-down
			// call. The handlers are removed before asserting, so later tests do not reach them.
			HookStandIn.SendMouse(0x200, new Point(5, 5));
			HookStandIn.SendKey(Keys.A, false);
			HookStandIn.SendKey(Keys.A, true);
			package.GetMouseHook().RemoveMouseMovedHandler(onMove);
			package.GetKeyboardWatcher().RemoveKeyDownHandler(onKey);
			Assert.Equal(1, moves);
			Assert.Equal(1, keys);

			IMenuCommandService commands = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
			Assert.NotNull(commands.FindCommand(new CommandID(CommandSet.CommandSetGuid, 257)));

			Assert.Equal(5, new OptionsDialog(package).PageNames.Count());

			host.Documents.SelectedIndex = 1;
			Assert.Equal(DesignerType.AspNet, package.GetDesignerMonitor().GetDesignerType());
			host.Documents.SelectedIndex = 0;
			// The monitor reports the Windows Forms document as WindowsFormsForm.
			Assert.Equal(DesignerType.WindowsFormsForm, package.GetDesignerMonitor().GetDesignerType());
		});
	}

	[Fact]
	public void MouseHookReportsTheWheelNotchAndInstallsAgainAfterStopping()
	{
		TestHost.Run(() =>
		{
			LowLevelMouseHook hook = ((RapidDesignPackage)TestHost.Host.Package).GetMouseHook();
			int moves = 0, delta = 0;
			EventHandler<MouseEventArgs> onMove = (s, e) => moves++;
			MouseEventHandler onWheel = (s, e) => delta += e.Delta;
			hook.AddMouseMovedHandler(onMove);
			hook.AddMouseWheelHandler(onWheel);
			// One notch down: the delta -120 stands in the high word.
			HookStandIn.SendMouse(0x20A, new Point(5, 5), 0xFF880000);
			Assert.Equal(-120, delta);
			Assert.Equal(0, moves);

			hook.StopHook();
			// The hook is started again on the host thread's native id. A handler added before
			// StopHook still receives the next move.
			hook.StartHook(AppDomain.GetCurrentThreadId());
			HookStandIn.SendMouse(0x200, new Point(6, 6));
			hook.RemoveMouseMovedHandler(onMove);
			hook.RemoveMouseWheelHandler(onWheel);
			Assert.Equal(1, moves);
		});
	}
}
