/*
 * Tests the property grid search. The main test sends real input through xdotool to the X server
 * from the test thread. Between steps it polls conditions on the host thread, which stays free to
 * handle that input. Clicking the search box opens a SearchForm, and typing selects the
 * best-matching property. Alt+Down and Alt+Up step through the matches, and Alt+Space changes the
 * grid's sort. Text that matches nothing changes the status, and Escape closes the form and
 * returns focus to the grid. Two smaller tests check the match weights and how the stretching
 * toolbar host fills its strip.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BelnoVia.RapidDesign.PropertyGridSearch;
using VisualStudio;
using Xunit;

public class PropertySearchTests
{
	private static StreachControlToolStripHost SearchBox(VisualStudioHost host)
	{
		// The search box is the only stretching host on the grid's first ToolStrip.
		return host.PropertyGrid.Controls.OfType<ToolStrip>().First().Items.OfType<StreachControlToolStripHost>().Single();
	}

	/// <summary>What the user does, through the X server as a mouse and keyboard would.</summary>
	private static void User(string arguments)
	{
		// The process is started directly, not through the shell, and awaited so the input is
		// queued before polling starts.
		using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
			xdotool.WaitForExit();
	}

	/// <summary>Lets the host handle what the user did until the condition holds, five seconds at most.</summary>
	private static void WaitUntil(Func<bool> condition)
	{
		bool holds = false;
		// Each check runs on the host thread because it reads controls, while the sleep stays on
		// this thread so the host can pump the input meanwhile.
		for (int i = 0; i < 100 && !holds; i++)
		{
			Thread.Sleep(50);
			TestHost.Run(() => holds = condition());
		}
		Assert.True(holds);
	}

	[Fact]
	public void ClickIntoTheSearchBoxOpensTheSearchThatSelectsAndStepsThroughMatches()
	{
		// The steps are not wrapped in one Run: the host thread must be idle between them to
		// handle the xdotool input.
		VisualStudioHost host = TestHost.Host;
		Point box = Point.Empty;
		TestHost.Run(() =>
		{
			host.Documents.SelectedIndex = 0;
			host.PropertyGrid.SelectedObject = ((Form)host.WinFormsDocument.RootComponent).Controls["button1"];
			host.PropertyGrid.PropertySort = PropertySort.Alphabetical;
			// The click enters the box from the grid, as after working in the grid.
			host.PropertyGrid.Select();
			Control searchBox = SearchBox(host).Control;
			// The screen centre of the box is kept for the xdotool click.
			box = searchBox.PointToScreen(new Point(searchBox.Width / 2, searchBox.Height / 2));
		});

		User("mousemove " + box.X + " " + box.Y + " click 1");
		WaitUntil(() => Application.OpenForms.OfType<SearchForm>().Any());
		SearchForm search = null;
		Label status = null;
		TextBox text = null;
		GridItem best = null;
		TestHost.Run(() =>
		{
			search = Application.OpenForms.OfType<SearchForm>().Single();
			// The status label is searched for recursively by the name DecodeString returns.
			status = search.Controls.Find(StringDecoder.DecodeString(992499578), true).OfType<Label>().Single();
			text = search.Controls.OfType<TableLayoutPanel>().First().Controls.OfType<TextBox>().Single();
		});
		User("type tex");
		WaitUntil(() => text.Text == "tex");
		TestHost.Run(() =>
		{
			best = host.PropertyGrid.SelectedGridItem;
			// After "tex", the grid's selection moves to Text.
			Assert.Equal("Text", best.Label);
			Assert.Equal(StringDecoder.DecodeString(992499388), status.Text);
		});

		User("key alt+Down");
		// Alt+Down leaves the best match, and Alt+Up comes back to it.
		WaitUntil(() => host.PropertyGrid.SelectedGridItem != best);
		User("key alt+Up");
		WaitUntil(() => host.PropertyGrid.SelectedGridItem == best);
		// Stepping back from the best match wraps to the last, a name that only holds the text.
		User("key alt+Up");
		WaitUntil(() => host.PropertyGrid.SelectedGridItem.Label == "UseCompatibleTextRendering");

		User("key alt+space");
		// Alt+Space switches the grid to categorized sorting, and the selection stays on Text.
		WaitUntil(() => host.PropertyGrid.PropertySort == PropertySort.CategorizedAlphabetical);
		TestHost.Run(() => Assert.Equal("Text", host.PropertyGrid.SelectedGridItem.Label));

		User("type zzz");
		// The box now holds "texzzz", which matches nothing.
		WaitUntil(() => status.Text == StringDecoder.DecodeString(992499600));
		User("key Escape");
		WaitUntil(() => search.IsDisposed);
		TestHost.Run(() =>
		{
			// Escape hands focus back to the grid, which is left sorted by category.
			Assert.True(host.PropertyGrid.ContainsFocus);
			host.PropertyGrid.PropertySort = PropertySort.CategorizedAlphabetical;
		});
	}

	[Fact]
	public void MatchesRankExactThenPrefixThenContains()
	{
		// The comparison ignores case. A name starting with the text ranks as prefix, one holding
		// it elsewhere as contains, and no match gives -1.
		Assert.Equal(GridSearcher.ExactWeight, GridSearcher.GetWeight("Text", "text"));
		Assert.Equal(GridSearcher.PrefixWeight, GridSearcher.GetWeight("TextAlign", "tex"));
		Assert.Equal(GridSearcher.ContainsWeight, GridSearcher.GetWeight("ContextMenuStrip", "tex"));
		Assert.Equal(-1, GridSearcher.GetWeight("Font", "tex"));
	}

	[Fact]
	public void SearchBoxFillsTheRestOfTheStripAndFollowsItsWidth()
	{
		TestHost.Run(() =>
		{
			using (Form form = new Form())
			using (ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = false, Width = 400 })
			{
				form.Controls.Add(strip);
				form.Show();
				strip.Items.Add(new ToolStripButton("A") { AutoSize = false, Width = 30, Margin = new Padding(1) });
				StreachControlToolStripHost host = new StreachControlToolStripHost(new TextBox()) { StreachToFill = true, AutoSize = false, Margin = new Padding(0) };
				strip.Items.Add(host);
				strip.Items.Add(new ToolStripButton("B") { AutoSize = false, Width = 20, Margin = new Padding(2) });
				strip.PerformLayout();
				// Resize recomputes the host's width from the strip's current layout.
				host.Resize();
				// 400 less 1 + 32 on the left, 1 + 24 on the right and one pixel per item.
				Assert.Equal(339, host.Width);
				strip.Width = 300;
				// At 300 wide, the same 61 pixels go to the other items and margins, and the host
				// follows without another Resize call.
				Assert.Equal(239, host.Width);
			}
		});
	}
}
