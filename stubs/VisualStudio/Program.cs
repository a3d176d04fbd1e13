// Entry of the stand-in Visual Studio: keeps the options in a per-user settings file (or the file
// named as the first argument), loads the package and runs the main window.
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace VisualStudio
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.Run(Start(args.Length > 0 ? args[0]
				: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RapidDesign.VisualStudio", "settings.xml")).MainForm);
		}

		/// <summary>
		/// Creates the host on the calling thread, routes its messages to the hooks and loads the
		/// package; the caller runs the main window.
		/// </summary>
		public static VisualStudioHost Start(string settingsFile)
		{
			DialogPage.SettingsFile = settingsFile;
			VisualStudioHost host = new VisualStudioHost();
			Application.AddMessageFilter(new HookStandIn());
			host.LoadPackage();
			return host;
		}
	}
}
