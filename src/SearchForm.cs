using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelnoVia.RapidDesign;

/// <summary>Custom search form, based on the Visual Studio Property Browser search form.</summary>
internal sealed class SearchForm : Form
{
    /// <summary>Required designer variable.</summary>
    private IContainer components = null;
    private TableLayoutPanel mainLayoutPanel;
    private Label titleLabel;
    private TextBox newSearchTextBox;
    private Button closeButton;
    /// <summary>
    /// The menu strip is never shown. It holds the Alt+Space, Alt+Down and Alt+Up shortcuts that
    /// toggle the mode and step through results.
    /// </summary>
    private MenuStrip menuStrip;
    private ToolStripMenuItem toggleModeMenuItem;
    private Label hintLabel;
    private Label statusLabel;
    private ToolStripMenuItem forwardMenuItem;
    private ToolStripMenuItem backwardMenuItem;
    private TableLayoutPanel bottomLayoutPanel;
    private Label legendLabel;

    /// <summary>The package this form was presented for</summary>
    RapidDesignPackage myPackage;

    /// <summary>The Visual Studio Properties window</summary>
    EnvDTE.Window window;

    /// <summary>The property grid control that the visual studio shell is directly holding onto</summary>
    PropertyGrid propertyGrid;

    /// <summary>The control whose properties are being changed</summary>
    object targetControl;

    /// <summary>The current search results</summary>
    List<PropertyItem> found;

    /// <summary>The searcher working on the property grid</summary>
    GridSearcher search;

    /// <summary>The index of the selected search result</summary>
    int selectedItemIndex = -1;

    /// <summary>The list of GridItems that have been expanded, to copy the Visual Studio UI behaviour of expanding all items during search.</summary>
    List<GridItem> expandedItems = new List<GridItem>();

    /// <summary>The list of GridItems that have been expanded during a search where only categorized results are sought.</summary>
    List<GridItem> expandedNonAlphaItems = new List<GridItem>();

    /// <summary>A flag that determines whether we should expand items when the form opens and restore them when it closes.</summary>
    bool expandAll = true;

    /// <summary>A maximum recursive level to expand to.</summary>
    int maxRecursion = 3;

    /// <summary>A flag determining whether to show the help legend on the form.</summary>
    bool showHelp = true;

    /// <summary>Construct the SearchForm.</summary>
    public SearchForm()
    {
        InitializeComponent();
        // found must exist before any handler runs, because Search clears it and the stepping
        // handlers read its Count.
        found = new List<PropertyItem>();

    }

    /// <summary>Construct the SearchForm for the arguments given.</summary>
    /// <param name="_myPackage">The package presenting the search</param>
    /// <param name="_targetControl">The target control whose properties are being changed</param>
    /// <param name="_propertyGrid">The WinForms property grid control invisibly bound to the Visual Studio Property Browser's view</param>
    /// <param name="_window">The Visual Studio EnvDTE.Window object for the Property Browser type "{EEFA5220-E298-11D0-8F78-00A0C9110057}"</param>
    public SearchForm(RapidDesignPackage _myPackage, object _targetControl, PropertyGrid _propertyGrid, EnvDTE.Window _window)
        : this()
    {
        myPackage = _myPackage;
        window = _window;
        targetControl = _targetControl;
        propertyGrid = _propertyGrid;
        // Both grid events are detached again in SearchForm_FormClosing.
        propertyGrid.PropertyTabChanged += new PropertyTabChangedEventHandler(ViewChanged);
        propertyGrid.SelectedObjectsChanged += new EventHandler(propertyGrid_SelectedObjectChanged);
        search = new GridSearcher(_targetControl, _propertyGrid, _window);
    }

    /// <summary>Clean up any resources being used.</summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>Required method for Designer support.</summary>
    private void InitializeComponent()
    {
        this.mainLayoutPanel = new TableLayoutPanel();
        this.titleLabel = new Label();
        this.newSearchTextBox = new TextBox();
        this.hintLabel = new Label();
        this.statusLabel = new Label();
        this.bottomLayoutPanel = new TableLayoutPanel();
        this.closeButton = new Button();
        this.legendLabel = new Label();
        this.menuStrip = new MenuStrip();
        this.toggleModeMenuItem = new ToolStripMenuItem();
        this.forwardMenuItem = new ToolStripMenuItem();
        this.backwardMenuItem = new ToolStripMenuItem();
        this.mainLayoutPanel.SuspendLayout();
        this.bottomLayoutPanel.SuspendLayout();
        this.menuStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainLayoutPanel
        // 
        this.mainLayoutPanel.ColumnCount = 2;
        this.mainLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.mainLayoutPanel.Controls.Add(this.titleLabel, 0, 0);
        this.mainLayoutPanel.Controls.Add(this.newSearchTextBox, 1, 0);
        this.mainLayoutPanel.Controls.Add(this.hintLabel, 0, 2);
        this.mainLayoutPanel.Controls.Add(this.statusLabel, 0, 1);
        this.mainLayoutPanel.Controls.Add(this.bottomLayoutPanel, 0, 3);
        this.mainLayoutPanel.Dock = DockStyle.Fill;
        this.mainLayoutPanel.Location = new Point(0, 0);
        this.mainLayoutPanel.Name = StringDecoder.DecodeString(992504661);
        this.mainLayoutPanel.RowCount = 4;
        this.mainLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        this.mainLayoutPanel.RowStyles.Add(new RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        this.mainLayoutPanel.Size = new Size(303, 110);
        this.mainLayoutPanel.TabIndex = 0;
        // 
        // titleLabel
        // 
        this.titleLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new Point(8, 14);
        this.titleLabel.Margin = new Padding(8, 0, 3, 0);
        this.titleLabel.Name = StringDecoder.DecodeString(992503987);
        this.titleLabel.Size = new Size(122, 13);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = StringDecoder.DecodeString(992499485);
        // 
        // newSearchTextBox
        // 
        this.newSearchTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.newSearchTextBox.Location = new Point(136, 11);
        this.newSearchTextBox.Margin = new Padding(3, 3, 8, 3);
        this.newSearchTextBox.Name = StringDecoder.DecodeString(992499507);
        this.newSearchTextBox.Size = new Size(159, 20);
        this.newSearchTextBox.TabIndex = 1;
        this.newSearchTextBox.TextChanged += new EventHandler(this.newSearchTextBox_TextChanged);
        // 
        // hintLabel
        // 
        this.hintLabel.Anchor = AnchorStyles.None;
        this.hintLabel.AutoSize = true;
        this.mainLayoutPanel.SetColumnSpan(this.hintLabel, 2);
        this.hintLabel.Font = new Font(StringDecoder.DecodeString(992505386), 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(238)));
        this.hintLabel.Location = new Point(31, 55);
        this.hintLabel.Name = StringDecoder.DecodeString(992502523);
        this.hintLabel.Size = new Size(241, 13);
        this.hintLabel.TabIndex = 3;
        this.hintLabel.Text = StringDecoder.DecodeString(992499522);
        this.hintLabel.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // statusLabel
        // 
        this.statusLabel.Anchor = AnchorStyles.None;
        this.statusLabel.AutoSize = true;
        this.mainLayoutPanel.SetColumnSpan(this.statusLabel, 2);
        this.statusLabel.Font = new Font(StringDecoder.DecodeString(992505386), 8.25F, FontStyle.Italic);
        this.statusLabel.Location = new Point(103, 42);
        this.statusLabel.Name = StringDecoder.DecodeString(992499578);
        this.statusLabel.Size = new Size(97, 13);
        this.statusLabel.TabIndex = 4;
        this.statusLabel.Text = StringDecoder.DecodeString(992499600);
        // 
        // bottomLayoutPanel
        // 
        this.bottomLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.bottomLayoutPanel.ColumnCount = 2;
        this.mainLayoutPanel.SetColumnSpan(this.bottomLayoutPanel, 2);
        this.bottomLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.bottomLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.bottomLayoutPanel.Controls.Add(this.closeButton, 1, 0);
        this.bottomLayoutPanel.Controls.Add(this.legendLabel, 0, 0);
        this.bottomLayoutPanel.Location = new Point(0, 68);
        this.bottomLayoutPanel.Margin = new Padding(0);
        this.bottomLayoutPanel.Name = StringDecoder.DecodeString(992504931);
        this.bottomLayoutPanel.RowCount = 1;
        this.bottomLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.bottomLayoutPanel.Size = new Size(303, 42);
        this.bottomLayoutPanel.TabIndex = 5;
        // 
        // closeButton
        // 
        this.closeButton.Anchor = AnchorStyles.Right;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Location = new Point(220, 9);
        this.closeButton.Margin = new Padding(3, 3, 8, 3);
        this.closeButton.Name = StringDecoder.DecodeString(992499624);
        this.closeButton.Size = new Size(75, 23);
        this.closeButton.TabIndex = 2;
        this.closeButton.Text = StringDecoder.DecodeString(992499647);
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new EventHandler(this.closeButton_Click);
        // 
        // legendLabel
        // 
        this.legendLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.legendLabel.BackColor = Color.WhiteSmoke;
        this.legendLabel.Cursor = Cursors.Hand;
        this.legendLabel.Font = new Font(StringDecoder.DecodeString(992505386), 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.legendLabel.ForeColor = Color.Red;
        this.legendLabel.Location = new Point(3, 0);
        this.legendLabel.Name = StringDecoder.DecodeString(992499651);
        this.legendLabel.Size = new Size(211, 42);
        this.legendLabel.TabIndex = 3;
        this.legendLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.legendLabel.Click += new EventHandler(this.legendLabel_Click);
        // 
        // menuStrip
        // 
        this.menuStrip.Location = new Point(0, 0);
        this.menuStrip.Name = StringDecoder.DecodeString(992505617);
        this.menuStrip.Size = new Size(303, 24);
        this.menuStrip.TabIndex = 1;
        this.menuStrip.Text = StringDecoder.DecodeString(992505617);
        this.menuStrip.Visible = false;
        // 
        // toggleModeMenuItem
        // 
        this.toggleModeMenuItem.Name = StringDecoder.DecodeString(992499675);
        this.toggleModeMenuItem.ShortcutKeys = Keys.Alt | Keys.Space;
        this.toggleModeMenuItem.Size = new Size(81, 20);
        this.toggleModeMenuItem.Text = StringDecoder.DecodeString(992499702);
        this.toggleModeMenuItem.Click += new EventHandler(this.toggleModeMenuItem_Click);
        // 
        // forwardMenuItem
        // 
        this.forwardMenuItem.Name = StringDecoder.DecodeString(992499206);
        this.forwardMenuItem.ShortcutKeys = Keys.Alt | Keys.Down;
        this.forwardMenuItem.Size = new Size(75, 20);
        this.forwardMenuItem.Text = StringDecoder.DecodeString(992499217);
        this.forwardMenuItem.Click += new EventHandler(this.forwardButton_Click);
        // 
        // backwardMenuItem
        // 
        this.backwardMenuItem.Name = StringDecoder.DecodeString(992499233);
        this.backwardMenuItem.ShortcutKeys = Keys.Alt | Keys.Up;
        this.backwardMenuItem.Size = new Size(98, 20);
        this.backwardMenuItem.Text = StringDecoder.DecodeString(992499256);
        this.backwardMenuItem.Click += new EventHandler(this.backwardButton_Click);
        // The items go onto the strip once their shortcut keys are set: Mono's strips only
        // register the shortcut of an item that has its keys when it is added.
        this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.toggleModeMenuItem,
            this.forwardMenuItem,
            this.backwardMenuItem});
        // 
        // SearchForm
        // 
        this.AcceptButton = this.closeButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(303, 110);
        this.Controls.Add(this.mainLayoutPanel);
        this.Controls.Add(this.menuStrip);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.KeyPreview = true;
        this.MainMenuStrip = this.menuStrip;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringDecoder.DecodeString(992499284);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.Manual;
        this.Text = StringDecoder.DecodeString(992499311);
        this.FormClosing += new FormClosingEventHandler(this.SearchForm_FormClosing);
        this.FormClosed += new FormClosedEventHandler(this.SearchForm_FormClosed);
        this.Load += new EventHandler(this.SearchForm_Load);
        this.mainLayoutPanel.ResumeLayout(false);
        this.mainLayoutPanel.PerformLayout();
        this.bottomLayoutPanel.ResumeLayout(false);
        this.menuStrip.ResumeLayout(false);
        this.menuStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>Gets a flag indicating whether to expand items when the form opens.</summary>
    public bool GetExpandOnOpen() { return expandAll; }

    /// <summary>Sets a flag indicating whether to expand items when the form opens.</summary>
    public void SetExpandOnOpen(bool value) { expandAll = value; }

    /// <summary>Gets a value indicating the maximum recursion depth to expand for search.</summary>
    /// <returns>The maximum recursion depth</returns>
    public int GetMaxExpandDepth() { return maxRecursion; }

    /// <summary>Sets a value indicating the maximum recursion depth to expand for search.</summary>
    public void SetMaxExpandDepth(int value) { maxRecursion = value; }

    /// <summary>Gets a flag indicating whether to show the help legend.</summary>
    public bool GetShowHelp() { return showHelp; }

    /// <summary>Sets a flag indicating whether to show the help legend.</summary>
    public void SetShowHelp(bool value) { showHelp = value; }

    /// <summary>Read the GridItemCollection from a non-public field of the target control.</summary>
    /// <returns>the GridItemColleciton holding the currently dispalyed properties in the Visual Studio Shell.</returns>
    GridItemCollection GetGridItems()
    {
        GridItemCollection propertyGridItems = null;
        if (targetControl != null)
        {
            // The field name is resolved at runtime by reflection on the target control's actual
            // type. The result is null when there is no target control or when the field value is
            // not a GridItemCollection.
            propertyGridItems = targetControl.GetType().GetField(StringDecoder.DecodeString(992499337), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField).GetValue(targetControl) as GridItemCollection;
        }
        return propertyGridItems;
    }

    /// <summary>Expand all items in the given GridItemCollection up to the maximum recursion depth, then rerun the search.</summary>
    /// <param name="items">The items to expand in the GridItemCollection given</param>
    /// <param name="recursionLevel">The recursive depth level from the first view of the currently shown items</param>
    private void ExpandUnknownItems(GridItemCollection items, int recursionLevel)
    {
        List<GridItem> collection;
        // Each view mode keeps its own list, because the categorized and alphabetical views hold
        // different GridItem objects.
        if (search.IsSearchAlphabetical())
            collection = expandedItems;
        else
            collection = expandedNonAlphaItems;
        if (items != null)
        {
            // With maxRecursion 3, levels 0, 1 and 2 are expanded, so the deepest opened item sits
            // three levels below the root.
            if (recursionLevel < maxRecursion)
            {
                foreach (GridItem item in items)
                {
                    // Only items this form opens itself are recorded. Groups the user already had
                    // open are never collapsed on close.
                    if (item.Expandable && (!item.Expanded))
                    {
                        item.Expanded = true;
                        collection.Add(item);
                        //recurse
                        ExpandUnknownItems(item.GridItems, recursionLevel + 1);
                    }
                }
            }
        }
        // Focus goes back to the search box, and the search is rerun so it also covers the items
        // that are now visible.
        this.Activate();
        newSearchTextBox.Select();
        Search();
    }

    /// <summary>Restore the property browser view to the state before we ran the search</summary>
    private void RestoreOutlines()
    {
        GridItem selectedItem = propertyGrid.SelectedGridItem;
        // Each view mode collapses the list that ExpandUnknownItems filled for it.
        if (!search.IsSearchAlphabetical())
        {
            // Items are walked from last to first. Children were added after their parents, so the
            // deepest items collapse first. Any item whose subtree holds the current selection
            // stays open so the selection remains visible.
            for (int i = expandedNonAlphaItems.Count - 1; i >= 0; i--)
            {
                GridItem listed = expandedNonAlphaItems[i];
                if (listed.Expandable && listed.Expanded && !LevelHasItem(listed.GridItems, selectedItem)) { listed.Expanded = false; }
            }
        }
        else
        {
            for (int i = expandedItems.Count - 1; i >= 0; i--)
            {
                GridItem listed = expandedItems[i];
                if (listed.Expandable && listed.Expanded && !LevelHasItem(listed.GridItems, selectedItem)) { listed.Expanded = false; }
            }
        }

        GridItemCollection rootGridItems = GetGridItems();
        // Top-level groups are collapsed too, even if this form did not open them, unless they
        // hold the selected item.
        for (int i = rootGridItems.Count - 1; i >= 0; i--)
        {
            GridItem item = rootGridItems[i];
            if (item.Expandable && item.Expanded && !LevelHasItem(item.GridItems, selectedItem)) { item.Expanded = false; }
        }
        // The selection is applied again after collapsing, so the grid shows the same item the
        // user last had.
        search.Select(selectedItem, true, false);
    }

    /// <summary>Search the tree below the given GridItemCollection for the given item.</summary>
    /// <param name="collection">The collection and its children to search for the item</param>
    /// <param name="item">The item to look for</param>
    /// <returns>whether the item was found in the collection given</returns>
    private bool LevelHasItem(GridItemCollection collection, GridItem item)
    {
        bool hasItem = false;
        if (collection != null)
        {
            foreach (GridItem fromCollection in collection)
            {
                if (fromCollection == item) { hasItem = true; }
                else if (fromCollection.Expandable) { hasItem = LevelHasItem(fromCollection.GridItems, item); }
                // Stop at the first hit. Otherwise a later sibling's recursive result would
                // overwrite true with false.
                if (hasItem) { break; }
            }
        }
        return hasItem;
    }

    /// <summary>Search for and highlight the best match for the item.</summary>
    void Search()
    {
        try
        {
            String text = newSearchTextBox.Text;
            selectedItemIndex = -1;
            // Clearing here matters when the text is empty or there is no target. In that case
            // found stays empty, NextItem does nothing and the status shows the no-match text.
            found.Clear();
            if ( (targetControl != null) && (text.Length > 0))
            {
                found = search.Find(text);
                if ((found != null) && (found.Count > 0))
                {
                    // Lower weight ranks first, and ties are ordered by display name. The best
                    // match then sits at index 0 and is selected at once.
                    found = found.OrderBy(item => item.GetWeight()).ThenBy(item => item.GetItem().PropertyDescriptor.DisplayName).ToList();
                    selectedItemIndex = 0;
                }
            }
            NextItem();
            UpdateStatus();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>Select the currently chosen item.</summary>
    void NextItem()
    {
        // The bounds check covers the -1 index that means there are no results.
        if ((selectedItemIndex >= 0) && (selectedItemIndex < found.Count))
        {
            GridItem item = found[selectedItemIndex].GetItem();
            search.Select(item, true, false);
            this.Activate();
        }
    }

    /// <summary>Update the status label on the form.</summary>
    void UpdateStatus()
    {
        // Zero, one and many results each have their own status text. Only the many case formats
        // in the count.
        if ((found == null) || (found.Count == 0)) { statusLabel.Text = StringDecoder.DecodeString(992499600); return; }
        if (found.Count == 1) { statusLabel.Text = StringDecoder.DecodeString(992499366); return; }
        statusLabel.Text = string.Format(StringDecoder.DecodeString(992499388), found.Count);
    }

    #region Events

    /// <summary>Handles the Load event of the form.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void SearchForm_Load(object sender, EventArgs e)
    {
        // The view mode is checked before any expansion, because expansion is recorded per view
        // mode.
        search.CheckGridViewMode(GetMaxExpandDepth());
        Point location = propertyGrid.PointToScreen(propertyGrid.Location);
        Point relocateOnTop = location;
        // The form is placed 20 pixels above the grid's top edge. For example, a grid at screen Y
        // 50 with a form height of 140 gives 50 - 160 = -110, which is off screen.
        relocateOnTop.Y -= this.Height + 20;
        // When the form would leave the top of the screen, it is aligned with the grid's top and
        // moved beside the grid, to the right first.
        if (relocateOnTop.Y < 0)
        {
            relocateOnTop.Y = location.Y;
            Screen currentScreen = Screen.FromPoint(location);
            Rectangle bounds = Bounds;
            relocateOnTop.X = location.X + propertyGrid.Width;
            bounds.Location = relocateOnTop;
            // If the right-hand position is not fully on the grid's screen, the form goes to the
            // left of the grid instead.
            if (!currentScreen.Bounds.Contains(bounds))
            {
                relocateOnTop.X = location.X - this.Width;
            }
        }
        Location = relocateOnTop;
        // Expanding on open also runs the first search. SearchLegend follows so the help line
        // reflects showHelp.
        if (GetExpandOnOpen()) 
        {
            ExpandUnknownItems(GetGridItems(), 0);
        }
        SearchLegend();
    }

    /// <summary>Show or hide the help legend.</summary>
    private void SearchLegend()
    {
        if (showHelp)
        {
            legendLabel.Visible = true;
            // The legend text is rebuilt on every call, so it stays current after each keystroke.
            legendLabel.Text = HelpText.VersionString(myPackage);
            return;
        }
        legendLabel.Visible = false;
    }

    /// <summary>Relaunch the search to fit the new search item.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void newSearchTextBox_TextChanged(object sender, EventArgs e)
    {
        Search();
        SearchLegend();
    }

    /// <summary>Close the form.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void closeButton_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>Toggle the mode of the property grid.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void toggleModeMenuItem_Click(object sender, EventArgs e)
    {
        ToggleViewMode();
    }

    /// <summary>Toggle the mode of the property grid if needed and rerun the search.</summary>
    private void ToggleViewMode()
    {
        // The mode is toggled only when the searcher reports that it can toggle. The search is
        // then rerun against the new view.
        if (search.CanToggleMode())
        {
            search.ToggleMode();
            this.Activate();
            newSearchTextBox.Select();
            Search();
        }
    }

    /// <summary>Browse to next search result.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void forwardButton_Click(object sender, EventArgs e)
    {
        // These handlers do nothing until a search has produced results.
        if ((found == null) || (found.Count == 0)) { return; }
        // The index wraps forward. With 3 results, index 2 goes to 0.
        selectedItemIndex = (selectedItemIndex + 1) % found.Count;
        NextItem();
    }

    /// <summary>Browse to previous search result.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void backwardButton_Click(object sender, EventArgs e)
    {
        if ((found == null) || (found.Count == 0)) { return; }
        // Stepping back from index 0 wraps to the last result. With 3 results, that is index 2.
        if (selectedItemIndex == 0) { selectedItemIndex = found.Count - 1; } else { selectedItemIndex--; }
        NextItem();
    }

    /// <summary>Handle changing Property Browser view modes</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void ViewChanged(object sender, PropertyTabChangedEventArgs e)
    {
        if (expandAll)
        {

            if (search.IsSearchAlphabetical() && expandedItems.Count == 0)
            {
                // The expansion is posted through BeginInvoke so it runs after the grid finishes
                // rebuilding for the new tab. It runs only while that mode's list is empty, so
                // each mode is expanded once.
                this.BeginInvoke((Action)ViewChanging);
            }
            else if (!search.IsSearchAlphabetical() && expandedNonAlphaItems.Count == 0)
            {
                this.BeginInvoke((Action)ViewChanging2);
            }
        }
    }

    /// <summary>Handle switching a selection.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void propertyGrid_SelectedObjectChanged(object sender, EventArgs e)
    {
        if (expandAll)
        {
            // Items recorded for the previous selection belong to a grid tree that is no longer
            // shown, so both lists are cleared before expanding again for the new object.
            expandedNonAlphaItems.Clear();
            expandedItems.Clear();
            this.BeginInvoke((Action)Switched);
        }
    }

    /// <summary>Handle clicking the user promotion on the form, firing the URL.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void legendLabel_Click(object sender, EventArgs e)
    {
        Process.Start(StringDecoder.DecodeString(992499444));
    }

    /// <summary>Handle closing the form, restoring the property grid state.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void SearchForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The handlers are detached before the outlines are restored, so collapsing items cannot
        // start another deferred expansion. These are the handlers attached in the constructor.
        propertyGrid.PropertyTabChanged -= new PropertyTabChangedEventHandler(ViewChanged);
        propertyGrid.SelectedObjectsChanged -= new EventHandler(propertyGrid_SelectedObjectChanged);
        if (expandAll)
        {
            // A failure while restoring the outlines is swallowed, so the form always closes.
            try
            {
                RestoreOutlines();
            }
            catch { }
        }
    }

    /// <summary>Handle closing the form, restoring the property grid state.</summary>
    /// <param name="sender">The object sending the event.</param>
    /// <param name="e">An EventArgs that contains the event data.</param>
    private void SearchForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Closing hands focus back to the Properties window and its grid.
        if (window != null) { window.Activate(); }
        propertyGrid.Select();
    }

    /// <summary>Used to defer expansion of nodes after the tab switch event explicitly.</summary>
    private void ViewChanging()
    {
        ExpandUnknownItems(GetGridItems(), 0);
    }

    /// <summary>Used to defer expansion of nodes after the tab switch event explicitly.</summary>
    private void ViewChanging2()
    {
        ExpandUnknownItems(GetGridItems(), 0);
    }

    /// <summary>Used to defer expansion of nodes after the switch event explicitly.</summary>
    private void Switched()
    {
        ExpandUnknownItems(GetGridItems(), 0);
    }
    #endregion
}
