using System;
using System.Linq;
using System.Windows.Forms;
using BelnoVia.RapidDesign.PropertyGridSearch;
using VisualStudio;
using Xunit;

public class PropertySearchTests
{
	private static StreachControlToolStripHost SearchBox(VisualStudioHost host)
	{
		return host.PropertyGrid.Controls.OfType<ToolStrip>().First().Items.OfType<StreachControlToolStripHost>().Single();
	}

	[Fact]
	public void SearchBoxOpensTheSearchThatSelectsAndStepsThroughMatches()
	{
		TestHost.Run(() =>
		{
			VisualStudioHost host = TestHost.Host;
			host.Documents.SelectedIndex = 0;
			Control button = ((Form)host.WinFormsDocument.RootComponent).Controls["button1"];
			host.PropertyGrid.SelectedObject = button;
			host.PropertyGrid.PropertySort = PropertySort.Alphabetical;

			SearchBox(host).Control.Focus();
			Application.DoEvents();
			SearchForm search = Application.OpenForms.OfType<SearchForm>().Single();
			Label status = search.Controls.Find(StringDecoder.DecodeString(992499578), true).OfType<Label>().Single();
			search.Controls.OfType<TableLayoutPanel>().First().Controls.OfType<TextBox>().Single().Text = "tex";
			Assert.Equal("Text", host.PropertyGrid.SelectedGridItem.Label);
			Assert.Equal(StringDecoder.DecodeString(992499388), status.Text);

			ToolStripItemCollection shortcuts = search.MainMenuStrip.Items;
			GridItem best = host.PropertyGrid.SelectedGridItem;
			shortcuts[1].PerformClick();
			Assert.NotSame(best, host.PropertyGrid.SelectedGridItem);
			shortcuts[2].PerformClick();
			Assert.Same(best, host.PropertyGrid.SelectedGridItem);
			// Stepping back from the best match wraps to the last, a name that only holds the text.
			shortcuts[2].PerformClick();
			Assert.Equal("UseCompatibleTextRendering", host.PropertyGrid.SelectedGridItem.Label);

			shortcuts[0].PerformClick();
			Assert.Equal(PropertySort.CategorizedAlphabetical, host.PropertyGrid.PropertySort);
			Assert.Equal("Text", host.PropertyGrid.SelectedGridItem.Label);

			search.Controls.OfType<TableLayoutPanel>().First().Controls.OfType<TextBox>().Single().Text = "zzz";
			Assert.Equal(StringDecoder.DecodeString(992499600), status.Text);
			search.Close();
			Assert.True(search.IsDisposed);
			host.PropertyGrid.PropertySort = PropertySort.CategorizedAlphabetical;
		});
	}

	[Fact]
	public void MatchesRankExactThenPrefixThenContains()
	{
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
				host.Resize();
				// 400 less 1 + 32 on the left, 1 + 24 on the right and one pixel per item.
				Assert.Equal(339, host.Width);
				strip.Width = 300;
				Assert.Equal(239, host.Width);
			}
		});
	}
}
