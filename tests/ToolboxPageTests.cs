/*
 * Drives the quick-access toolbox options pages and the WinForms toolbox control through their
 * real controls inside TestHost.Run, finding child controls by name and pressing buttons with
 * PerformClick. Each test first pumps messages for up to 20 seconds until the item list has
 * entries. The helpers then edit groups, and each one selects a group in CategoryCombo before
 * acting so that an add or remove touches only that group. Results are checked on the visible
 * list, on the in-memory configuration and on the saved XML.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Configuration;
using VisualStudio;
using Xunit;
using Timer = System.Windows.Forms.Timer;

public class ToolboxPageTests
{
	/// <summary>
	/// Searches all descendants. Single throws unless exactly one control has the name, and the
	/// cast throws if that control is not a T.
	/// </summary>
	internal static T Find<T>(Control root, string name) where T : Control
	{
		return (T)root.Controls.Find(name, true).Single();
	}

	/// <summary>
	/// Opens Tools > Options on the page and waits until its toolbox items are loaded.
	/// </summary>
	private static Control OpenPage(OptionsDialog dialog, Type pageType)
	{
		dialog.Show(TestHost.Host.MainForm);
		Control page = dialog.ShowPage(pageType);
		ListView items = Find<ListView>(page, "ItemList");
		// The loop returns the page even when 20 seconds pass with no items, so the test's own
		// asserts are what fail in that case.
		Stopwatch watch = Stopwatch.StartNew();
		while (items.Items.Count == 0 && watch.ElapsedMilliseconds < 20000)
		{
			Application.DoEvents();
		}
		return page;
	}

	private static void AddToGroup(Control page, int group, params string[] names)
	{
		Find<ComboBox>(page, "CategoryCombo").SelectedIndex = group;
		ListView items = Find<ListView>(page, "ItemList");
		foreach (ListViewItem item in items.Items)
			item.Selected = names.Contains(item.Text) && item.Group.Header == "Common Controls";
		Find<Button>(page, "AddButton").PerformClick();
	}

	private static string[] Shown(Control page)
	{
		// Lists only the quick-access entries of the group currently chosen in CategoryCombo.
		return Find<ListView>(page, "QuickAccessList").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
	}

	private static void ClearGroup(Control page, int group)
	{
		Find<ComboBox>(page, "CategoryCombo").SelectedIndex = group;
		foreach (ListViewItem item in Find<ListView>(page, "QuickAccessList").Items)
			item.Selected = true;
		Find<Button>(page, "RemoveButton").PerformClick();
	}

	[Fact]
	public void WindowsFormsPageChoosesThePopupItems()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			RapidDesignPackage package = (RapidDesignPackage)host.Package;
			// A clone is installed so the edits below change neither the default configuration nor
			// state left by another test.
			ConfigQATTools.SetCurrent(DesignerType.WindowsFroms, (ConfigQATTools)ConfigQATTools.DefaultQATConfigWinForms.Clone());
			using (OptionsDialog dialog = new OptionsDialog(package))
			{
				Control page = OpenPage(dialog, typeof(QuickAccessToolboxWinFormsPage));
				Assert.Equal(new[] { "Common Controls", "Containers", "Components", "General" },
					Find<ListView>(page, "ItemList").Groups.Cast<ListViewGroup>().Select(g => g.Header).ToArray());
				ClearGroup(page, 0);
				AddToGroup(page, 0, "Button", "Label");
				ClearGroup(page, 1);
				AddToGroup(page, 1, "TextBox");
				// Group 1 is still selected, so only its item is listed even though group 0 holds
				// Button and Label.
				Assert.Equal(new[] { "TextBox" }, Shown(page));
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
			}

			// Group 0 is read from the current configuration and group 1 from the page's saved
			// XML, so the OK close must show up in both.
			ConfigQATTools current = ConfigQATTools.GetCurrent(package, DesignerType.WindowsFroms);
			Assert.Equal(new[] { "Button", "Label" }, current.ToolboxItems[0].Select(i => i.Name).ToArray());
			ConfigQATTools saved = ConfigQATTools.FromXML(package.GetWinFormsPage().ConfigXML);
			Assert.Equal(new[] { "TextBox" }, saved.ToolboxItems[1].Select(i => i.Name).ToArray());
			Assert.Equal(Keys.ControlKey, saved.ModifierKeys[0]);
		});
	}

	[Fact]
	public void AspNetPageListsTheAspNetTabs()
	{
		TestHost.Run(() =>
		{
			using (OptionsDialog dialog = new OptionsDialog(TestHost.Host.Package))
			{
				Control page = OpenPage(dialog, typeof(QuickAccessToolboxAspNetPage));
				Assert.Equal(new[] { "Standard", "Validation", "General" },
					Find<ListView>(page, "ItemList").Groups.Cast<ListViewGroup>().Select(g => g.Header).ToArray());
				dialog.Close();
			}
		});
	}

	[Fact]
	public void GroupsAreAddedByKeyReorderedAndRestored()
	{
		TestHost.Run(() =>
		{
			using (WinFormsToolboxControl control = new WinFormsToolboxControl())
			using (Form form = new Form())
			{
				// Starts with one modifier key but two item lists.
				control.SetValueConfiguration(new ConfigQATTools { ModifierKeys = new[] { Keys.ControlKey }, ToolboxItems = new[] { new ToolItem[0], new ToolItem[0] } });
				form.Controls.Add(control);
				form.Show();
				Stopwatch watch = Stopwatch.StartNew();
				while (Find<ListView>(control, "ItemList").Items.Count == 0 && watch.ElapsedMilliseconds < 20000)
					Application.DoEvents();

				AddToGroup(control, 0, "Button", "Label", "CheckBox");
				Find<ListView>(control, "QuickAccessList").Items[0].Selected = true;
				// Moving the first of Button, Label, CheckBox down one place swaps it with Label.
				Find<Button>(control, "MoveDownButton").PerformClick();
				Assert.Equal(new[] { "Label", "Button", "CheckBox" }, Shown(control));

				bool refused = false;
				Timer answer = new Timer { Interval = 50 };
				// Choosing the last CategoryCombo entry below shows KeyBindingDialog and blocks
				// until the dialog closes. This Windows Forms timer ticks on the UI thread during
				// that wait and answers the dialog. The first OK, with no key chosen, must leave
				// the dialog open with GetKeyPressed null; then F2 is chosen and confirmed. Later
				// ticks find no visible dialog and return.
				answer.Tick += delegate
				{
					KeyBindingDialog keys = Application.OpenForms.OfType<KeyBindingDialog>().FirstOrDefault();
					if (keys == null || !keys.Visible)
						return;
					ComboBox choice = Find<ComboBox>(keys, "_keyComboBox");
					// ControlKey is already taken by the configuration, and Tab must not be
					// offered either.
					Assert.DoesNotContain(choice.Items.Cast<ToolItemSet>(), s => s.Key == Keys.ControlKey || s.Key == Keys.Tab);
					if (!refused)
					{
						Find<Button>(keys, "_okButton").PerformClick();
						refused = keys.Visible && keys.GetKeyPressed() == null;
						choice.SelectedItem = choice.Items.Cast<ToolItemSet>().First(s => s.Key == Keys.F2);
					}
					Find<Button>(keys, "_okButton").PerformClick();
				};
				answer.Start();
				ComboBox groups = Find<ComboBox>(control, "CategoryCombo");
				groups.SelectedIndex = groups.Items.Count - 1;
				// The handler has finished by the time the selection call returns, so the timer is
				// disposed before the asserts.
				answer.Dispose();
				Assert.True(refused);
				Assert.Equal(new[] { Keys.ControlKey, Keys.F2 }, control.GetValueConfiguration().ModifierKeys);
				Assert.Equal("F2", ((ToolItemSet)groups.SelectedItem).Name);

				AddToGroup(control, 2, "TextBox");
				// After the order-up press, F2 must come before ControlKey, and the TextBox added
				// through index 2 is expected in the second item list.
				Find<Button>(control, "_orderUpButton").PerformClick();
				Assert.Equal(new[] { Keys.F2, Keys.ControlKey }, control.GetValueConfiguration().ModifierKeys);
				Assert.Equal("TextBox", control.GetValueConfiguration().ToolboxItems[1].Single().Name);

				// Defaults replace the edited setup with three modifier keys and eight entries in
				// the selected group.
				Find<Button>(control, "_defaultsButton").PerformClick();
				Assert.Equal(new[] { Keys.ControlKey, Keys.ShiftKey, Keys.Tab }, control.GetValueConfiguration().ModifierKeys);
				Assert.Equal(8, Shown(control).Length);
			}
		});
	}
}
