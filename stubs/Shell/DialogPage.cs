// Stand-in for Microsoft.VisualStudio.Shell.DialogPage (Visual Studio Shell library): an options page
// whose serializable properties persist in a per-user settings file that the host chooses.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.VisualStudio.Shell
{
	public class DialogPage : Component
	{
		public enum ApplyKind
		{
			Apply,
			Cancel,
			CancelNoNavigate
		}

		public class PageApplyEventArgs : EventArgs
		{
			public ApplyKind ApplyBehavior { get; set; }
		}

		private PropertyGrid grid;

		/// <summary>
		/// The settings file, set by the host; every page keeps its values there under its type name.
		/// </summary>
		public static string SettingsFile { get; set; }

		/// <summary>
		/// The page's user interface: a property grid on the page, unless the page shows its own.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual IWin32Window Window
		{
			get
			{
				if (grid == null)
				{
					grid = new PropertyGrid();
					grid.SelectedObject = this;
				}
				return grid;
			}
		}

		/// <summary>
		/// What the host's Options dialog shows for the page.
		/// </summary>
		public IWin32Window GetPageWindow()
		{
			return Window;
		}

		/// <summary>
		/// Called by the host when its Options dialog closes with OK (Apply) or Cancel.
		/// </summary>
		public void ApplyPage(ApplyKind kind)
		{
			OnApply(new PageApplyEventArgs { ApplyBehavior = kind });
		}

		protected virtual void OnApply(PageApplyEventArgs e)
		{
			if (e.ApplyBehavior == ApplyKind.Apply)
				SaveSettingsToStorage();
		}

		private PropertyDescriptor[] GetStoredProperties()
		{
			return TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>()
				.Where(p => !p.IsReadOnly && p.SerializationVisibility != DesignerSerializationVisibility.Hidden)
				.ToArray();
		}

		private static XDocument LoadFile()
		{
			// Read through a stream: Mono's Uri parsing of some file paths does not return.
			if (SettingsFile != null && File.Exists(SettingsFile))
				using (Stream stream = File.OpenRead(SettingsFile))
					return XDocument.Load(stream);
			return new XDocument(new XElement("Settings"));
		}

		/// <summary>
		/// Properties with no stored value keep their current value.
		/// </summary>
		public virtual void LoadSettingsFromStorage()
		{
			XElement page = LoadFile().Root.Elements("Page").FirstOrDefault(e => (string)e.Attribute("Name") == GetType().FullName);
			if (page == null)
				return;
			foreach (PropertyDescriptor property in GetStoredProperties())
			{
				XElement value = page.Elements("Property").FirstOrDefault(e => (string)e.Attribute("Name") == property.Name);
				if (value != null)
					property.SetValue(this, property.Converter.ConvertFromInvariantString(value.Value));
			}
		}

		public virtual void SaveSettingsToStorage()
		{
			if (SettingsFile == null)
				return;
			XDocument document = LoadFile();
			document.Root.Elements("Page").Where(e => (string)e.Attribute("Name") == GetType().FullName).Remove();
			document.Root.Add(new XElement("Page", new XAttribute("Name", GetType().FullName),
				GetStoredProperties().Select(p => new XElement("Property", new XAttribute("Name", p.Name),
					p.Converter.ConvertToInvariantString(p.GetValue(this))))));
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(SettingsFile)));
			using (Stream stream = File.Create(SettingsFile))
				document.Save(stream);
		}

		/// <summary>
		/// Puts every stored property back to its DefaultValue and saves.
		/// </summary>
		public virtual void ResetSettings()
		{
			foreach (PropertyDescriptor property in GetStoredProperties())
			{
				if (property.CanResetValue(this))
					property.ResetValue(this);
			}
			SaveSettingsToStorage();
		}
	}
}
