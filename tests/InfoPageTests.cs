/*
 * Drives the options dialog on the host's thread. The help page's title follows uses made through
 * the popup while the page is open. On the registration page, the enter button opens an XML editor
 * that a timer answers: first with unclosed XML, which must be refused in place, then with a
 * licence whose signature does not verify. That licence is still stored, since a new page loaded
 * from storage reads it back after the dialog was cancelled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BelnoVia.RapidDesign;
using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Configuration;
using VisualStudio;
using Xunit;
using Timer = System.Windows.Forms.Timer;

public class InfoPageTests
{
	[Fact]
	public void HelpPageShowsTheUsesAsTheyHappen()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			// Seven stored uses with today's reminder date, so no reminder interrupts the two uses
			// below.
			RapidDesignPackage package = PopupTests.PrepareWinForms(host, 7, DateTime.Today);
			using (OptionsDialog dialog = new OptionsDialog(package))
			{
				dialog.Show(host.MainForm);
				Label title = ToolboxPageTests.Find<Label>(dialog.ShowPage(typeof(RapidDesignHelpPage)), "TitleLabel");
				PopupTests.UseOverDesigner(host);
				PopupTests.UseOverDesigner(host);
				// Seven stored uses plus the two made here give "Used 9 times", shown without
				// reopening the page.
				Assert.StartsWith("Used 9 times", title.Text);
				Assert.Contains(package.GetUsageCounter().FirstUseDate.Value.ToShortDateString(), title.Text);
				dialog.Close();
			}
		});
	}

	[Fact]
	public void RegistrationPageStoresAnEnteredLicenceAndShowsItNotValid()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			string licence = ConfigurationTests.Profile("<DelayedTime>5</DelayedTime>") .Replace("</JobProfile>", "<Signature>AAAA</Signature></JobProfile>");
			bool refused = false;
			// The enter button's PerformClick returns only once the editor closes, so the editor
			// is answered from these ticks on the same thread.
			Timer answer = new Timer { Interval = 50 };
			answer.Tick += delegate
			{
				XmlEditorForm editor = Application.OpenForms.OfType<XmlEditorForm>().FirstOrDefault();
				// Ticks before the editor is visible do nothing.
				if (editor == null || !editor.Visible)
					return;
				MaskedTextBox text = ToolboxPageTests.Find<MaskedTextBox>(editor, "_valueMaskedTextBox");
				// On the first visible tick, the unclosed XML must leave the editor open with no
				// document and with the label and both buttons inside its client area. The licence
				// text is then put in for the OK press that follows.
				if (!refused)
				{
					text.Text = "<License><Name>Test";
					ToolboxPageTests.Find<Button>(editor, "_okButton").PerformClick();
					// The message, OK and Cancel all stay within the dialog.
					Func<string, bool> inSight = name =>
					{
						Control control = ToolboxPageTests.Find<Control>(editor, name);
						// The control's client rectangle goes to screen coordinates and then to
						// the editor's client coordinates, so it can be tested against the
						// editor's client area.
						return editor.ClientRectangle.Contains(editor.RectangleToClient(control.RectangleToScreen(control.ClientRectangle)));
					};
					refused = editor.Visible && editor.GetXmlDocument() == null
						&& inSight("_valueLabel") && inSight("_okButton") && inSight("_cancelButton");
					text.Text = licence;
				}
				ToolboxPageTests.Find<Button>(editor, "_okButton").PerformClick();
			};
			using (OptionsDialog dialog = new OptionsDialog(host.Package))
			{
				dialog.Show(host.MainForm);
				Control page = dialog.ShowPage(typeof(RapidDesignRegistrationPage));
				answer.Start();
				ToolboxPageTests.Find<Button>(page, "enterButton").PerformClick();
				answer.Dispose();
				Assert.True(refused);
				// The licence's signature text does not verify, so the page reports it as not
				// valid.
				Assert.Equal("The licence is not valid.", ToolboxPageTests.Find<Label>(page, "statusLabel").Text);
				// The dialog is closed with Cancel, yet the licence read back below is still
				// there; it was stored when it was entered.
				dialog.DialogResult = DialogResult.Cancel;
				dialog.Close();
			}
			RapidDesignRegistrationPage restarted = new RapidDesignRegistrationPage();
			restarted.LoadSettingsFromStorage();
			Assert.Equal(licence, restarted.LicenseXmlString);
		});
	}
}
