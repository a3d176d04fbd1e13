using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using VisualStudio;

/// <summary>
/// One stand-in Visual Studio for the test run, started as its program starts it, with its message
/// loop on a thread of its own; tests run their steps on that thread.
/// </summary>
internal static class TestHost
{
	public static readonly string SettingsFile = Path.Combine(Path.GetTempPath(), "rapiddesign-tests-" + Guid.NewGuid() + ".xml");

	private static VisualStudioHost host;

	private static Exception startError;

	public static VisualStudioHost Host
	{
		get
		{
			lock (SettingsFile)
			{
				if (host == null && startError == null)
				{
					ManualResetEvent ready = new ManualResetEvent(false);
					Thread thread = new Thread(() =>
					{
						try
						{
							host = Program.Start(SettingsFile);
						}
						catch (Exception e)
						{
							startError = e;
							ready.Set();
							return;
						}
						host.MainForm.Shown += delegate { ready.Set(); };
						Application.Run(host.MainForm);
					});
					thread.SetApartmentState(ApartmentState.STA);
					thread.IsBackground = true;
					thread.Start();
					ready.WaitOne();
				}
				if (startError != null)
					throw new InvalidOperationException("The host did not start", startError);
				return host;
			}
		}
	}

	/// <summary>
	/// Runs the step on the host's thread; a step that does not end within a minute fails.
	/// </summary>
	public static void Run(Action action)
	{
		IAsyncResult result = Host.MainForm.BeginInvoke(action);
		if (!result.AsyncWaitHandle.WaitOne(60000))
			throw new TimeoutException("The host's thread did not finish the step");
		Host.MainForm.EndInvoke(result);
	}
}
