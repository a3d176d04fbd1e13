using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;
using BelnoVia.RapidDesign.Properties;

internal abstract partial class ToolboxBaseControl
{
	/// <summary>
	/// Edits a clone of the configuration; the groups are the default row, one per group key, and
	/// the entry that adds a group.
	/// </summary>
	public void SetValueConfiguration(ConfigQATTools config)
	{
		QatConfig = (ConfigQATTools)config.Clone();
		FillCategories(0);
	}

	/// <summary>
	/// The edited configuration.
	/// </summary>
	public ConfigQATTools GetValueConfiguration()
	{
		return QatConfig;
	}

	/// <summary>
	/// Shows the items of the selected group.
	/// </summary>
	protected void RefreshCategoryItems()
	{
		QuickAccessList.BeginUpdate();
		QuickAccessList.Items.Clear();
		int row = GetSelectedRow();
		if (row >= 0 && row < QatConfig.ToolboxItems.Length && QatConfig.ToolboxItems[row] != null)
		{
			foreach (ToolItem item in QatConfig.ToolboxItems[row])
			{
				ListViewItem listItem = new ListViewItem(item.Name);
				listItem.Tag = item;
				listItem.ImageKey = AddImage(item.Name, item.Image);
				QuickAccessList.Items.Add(listItem);
			}
		}
		QuickAccessList.EndUpdate();
	}

	/// <summary>
	/// Row 0 for the default group, row i for the group of key i - 1, -1 for none.
	/// </summary>
	private int GetSelectedRow()
	{
		ToolItemSet set = CategoryCombo.SelectedItem as ToolItemSet;
		if (set == null || set == ToolItemSet.AddNew)
			return -1;
		return set.Key.HasValue ? Array.IndexOf(QatConfig.ModifierKeys, set.Key.Value) + 1 : 0;
	}

	private void FillCategories(int selectedRow)
	{
		CategoryCombo.Items.Clear();
		CategoryCombo.Items.Add(ToolItemSet.Default);
		foreach (Keys key in QatConfig.ModifierKeys)
		{
			CategoryCombo.Items.Add(new ToolItemSet { Name = Localizer.GetKeyName(key), Key = key });
		}
		CategoryCombo.Items.Add(ToolItemSet.AddNew);
		CategoryCombo.SelectedIndex = selectedRow;
	}

	private string AddImage(string key, Image image)
	{
		if (image == null)
			return null;
		if (!SmallImages.Images.ContainsKey(key))
		{
			SmallImages.Images.Add(key, image);
			LargeImages.Images.Add(key, image);
		}
		return key;
	}

	/// <summary>
	/// The rows with the row of the selected group replaced; missing rows are added empty.
	/// </summary>
	private void SetSelectedRow(IEnumerable<ToolItem> items)
	{
		int row = GetSelectedRow();
		ToolItem[][] rows = QatConfig.ToolboxItems;
		if (rows.Length <= row)
		{
			rows = rows.Concat(Enumerable.Repeat(new ToolItem[0], row + 1 - rows.Length)).ToArray();
		}
		rows[row] = items.ToArray();
		QatConfig.ToolboxItems = rows;
		RefreshCategoryItems();
	}

	private List<ToolItem> GetRowItems()
	{
		return QuickAccessList.Items.Cast<ListViewItem>().Select(i => (ToolItem)i.Tag).ToList();
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		if (!IsInitialized && !LoadWorker.IsBusy && !DesignMode)
		{
			LoadWorker.RunWorkerAsync();
		}
	}

	private void LoadWorker_DoWork(object sender, DoWorkEventArgs e)
	{
		LoadToolboxItems(e, LoadWorker);
	}

	private void LoadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		LoadProgress.Value = e.ProgressPercentage;
		ProgressLabel.Text = e.ProgressPercentage + "%";
	}

	/// <summary>
	/// The toolbox groups and items fill the list, which can then be edited.
	/// </summary>
	private void LoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		if (e.Error != null)
		{
			StatusLabel.Text = e.Error.Message;
			return;
		}
		ItemList.BeginUpdate();
		ItemList.Groups.AddRange(Groups.ToArray());
		foreach (ListViewItem item in Items)
		{
			ToolboxEntry entry = (ToolboxEntry)item.Tag;
			item.ImageKey = AddImage(item.Text, entry.ToolboxItem.Bitmap);
		}
		ItemList.Items.AddRange(Items.ToArray());
		ItemList.EndUpdate();
		IsInitialized = true;
		StatusLabel.Text = string.Empty;
		LoadProgress.Visible = false;
		ProgressLabel.Visible = false;
		AddButton.Enabled = true;
	}

	/// <summary>
	/// Adds the selected toolbox items to the group, once each.
	/// </summary>
	private void AddButton_Click(object sender, EventArgs e)
	{
		if (GetSelectedRow() < 0)
			return;
		List<ToolItem> items = GetRowItems();
		foreach (ListViewItem selected in ItemList.SelectedItems)
		{
			ToolboxEntry entry = (ToolboxEntry)selected.Tag;
			if (items.Any(i => i.Name == entry.ToolboxItem.DisplayName && i.TabUID == entry.TabId))
				continue;
			items.Add(new ToolItem
			{
				Name = entry.ToolboxItem.DisplayName,
				TabName = entry.TabName,
				TabUID = entry.TabId,
				ClassFullName = entry.ToolboxItem.TypeName,
				AssemblyFullName = entry.ToolboxItem.AssemblyName == null ? null : entry.ToolboxItem.AssemblyName.FullName
			});
		}
		SetSelectedRow(items);
	}

	private void RemoveButton_Click(object sender, EventArgs e)
	{
		List<ToolItem> removed = QuickAccessList.SelectedItems.Cast<ListViewItem>().Select(i => (ToolItem)i.Tag).ToList();
		SetSelectedRow(GetRowItems().Where(i => !removed.Contains(i)));
	}

	/// <summary>
	/// Moves the selected item of the group one place up (-1) or down (+1).
	/// </summary>
	private void MoveItem(int offset)
	{
		if (QuickAccessList.SelectedIndices.Count != 1)
			return;
		int index = QuickAccessList.SelectedIndices[0];
		List<ToolItem> items = GetRowItems();
		if (index + offset < 0 || index + offset >= items.Count)
			return;
		ToolItem item = items[index];
		items.RemoveAt(index);
		items.Insert(index + offset, item);
		SetSelectedRow(items);
		QuickAccessList.Items[index + offset].Selected = true;
	}

	/// <summary>
	/// Moves the selected key group one place up (-1) or down (+1) among the key groups.
	/// </summary>
	private void MoveGroup(int offset)
	{
		int row = GetSelectedRow();
		int other = row + offset;
		if (row < 1 || other < 1 || other > QatConfig.ModifierKeys.Length)
			return;
		Keys[] keys = (Keys[])QatConfig.ModifierKeys.Clone();
		Keys key = keys[row - 1];
		keys[row - 1] = keys[other - 1];
		keys[other - 1] = key;
		ToolItem[][] rows = QatConfig.ToolboxItems.Concat(Enumerable.Repeat(new ToolItem[0], Math.Max(0, keys.Length + 1 - QatConfig.ToolboxItems.Length))).ToArray();
		ToolItem[] items = rows[row];
		rows[row] = rows[other];
		rows[other] = items;
		QatConfig.ModifierKeys = keys;
		QatConfig.ToolboxItems = rows;
		FillCategories(other);
	}

	/// <summary>
	/// Choosing the "add new" entry asks for a key and adds its group; the reserved keys and the keys
	/// in use cannot be chosen.
	/// </summary>
	private void CategoryCombo_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (CategoryCombo.SelectedItem != ToolItemSet.AddNew)
		{
			RefreshCategoryItems();
			return;
		}
		Keys? key = null;
		using (KeyBindingDialog dialog = new KeyBindingDialog())
		{
			dialog.SetRemoveKeys(ReservedKeys.Concat(QatConfig.ModifierKeys).ToArray());
			if (dialog.ShowDialog(this) == DialogResult.OK)
				key = dialog.GetKeyPressed();
		}
		if (key.HasValue)
		{
			QatConfig.ModifierKeys = QatConfig.ModifierKeys.Concat(new[] { key.Value }).ToArray();
			FillCategories(QatConfig.ModifierKeys.Length);
		}
		else
		{
			CategoryCombo.SelectedIndex = 0;
		}
	}

	private void DefaultsButton_Click(object sender, EventArgs e)
	{
		ApplyDefaultQat();
		SetValueConfiguration(QatConfig);
	}

	private void HelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Process.Start(Resources.HelpAddress);
	}

	private static Button NewButton(string name, string text, EventHandler click)
	{
		Button button = new Button();
		button.Name = name;
		button.Text = text;
		button.AutoSize = true;
		button.Click += click;
		return button;
	}

	private static TableLayoutPanel NewLayout(string name, int columns, int rows)
	{
		TableLayoutPanel layout = new TableLayoutPanel();
		layout.Name = name;
		layout.ColumnCount = columns;
		layout.RowCount = rows;
		layout.Dock = DockStyle.Fill;
		layout.AutoSize = true;
		return layout;
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		this.HelpToolTip = new ToolTip(this.components);
		this.SmallImages = new ImageList(this.components);
		this.LargeImages = new ImageList(this.components);
		this.LoadWorker = new BackgroundWorker();
		this.MainLayout = NewLayout("MainLayout", 1, 5);
		this.HiddenLayout = NewLayout("HiddenLayout", 1, 1);
		this.ToolboxLayout = NewLayout("ToolboxLayout", 1, 2);
		this.FilterLayout = NewLayout("FilterLayout", 4, 1);
		this._orderLayout = NewLayout("_orderLayout", 2, 1);
		this.BodyLayout = NewLayout("BodyLayout", 3, 2);
		this.ButtonLayout = NewLayout("ButtonLayout", 1, 2);
		this._listsLayout = NewLayout("_listsLayout", 1, 2);
		this._actionsLayout = NewLayout("_actionsLayout", 2, 1);
		this.SelectionLayout = NewLayout("SelectionLayout", 3, 1);
		this._contentPanel = new Panel();
		this.TitleLabel = new Label();
		this.DescriptionLabel = new Label();
		this.FilterLabel = new Label();
		this.SearchLabel = new Label();
		this.StatusLabel = new Label();
		this.ProgressLabel = new Label();
		this.LoadProgress = new ProgressBar();
		this.CategoryCombo = new ComboBox();
		this.ItemList = new ListView();
		this.QuickAccessList = new ListView();
		this._itemColumnHeader = new ColumnHeader();
		this.HelpLink = new LinkLabel();
		this.AddButton = NewButton("AddButton", "Add >", new EventHandler(this.AddButton_Click));
		this.RemoveButton = NewButton("RemoveButton", "< Remove", new EventHandler(this.RemoveButton_Click));
		this.MoveUpButton = NewButton("MoveUpButton", "Up", delegate { this.MoveItem(-1); });
		this.MoveDownButton = NewButton("MoveDownButton", "Down", delegate { this.MoveItem(1); });
		this._orderUpButton = NewButton("_orderUpButton", "Group up", delegate { this.MoveGroup(-1); });
		this._orderDownButton = NewButton("_orderDownButton", "Group down", delegate { this.MoveGroup(1); });
		this._defaultsButton = NewButton("_defaultsButton", "Defaults", new EventHandler(this.DefaultsButton_Click));
		this.SuspendLayout();

		this.SmallImages.ImageSize = new Size(16, 16);
		this.LargeImages.ImageSize = new Size(32, 32);
		this.LoadWorker.WorkerReportsProgress = true;
		this.LoadWorker.DoWork += new DoWorkEventHandler(this.LoadWorker_DoWork);
		this.LoadWorker.ProgressChanged += new ProgressChangedEventHandler(this.LoadWorker_ProgressChanged);
		this.LoadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.LoadWorker_RunWorkerCompleted);

		this.TitleLabel.AutoSize = true;
		this.TitleLabel.Font = new Font(this.Font, FontStyle.Bold);
		this.TitleLabel.Name = "TitleLabel";
		this.TitleLabel.Text = "Quick Access Toolbox";
		this.DescriptionLabel.AutoSize = true;
		this.DescriptionLabel.Name = "DescriptionLabel";
		this.DescriptionLabel.Text = "Choose the toolbox items of each group; hold a group's key to show its items.";
		this.HelpLink.AutoSize = true;
		this.HelpLink.Name = "HelpLink";
		this.HelpLink.Text = "Help";
		this.HelpLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.HelpLink_LinkClicked);

		this.MainLayout.AutoSize = false;
		this.MainLayout.RowStyles.Add(new RowStyle());
		this.MainLayout.RowStyles.Add(new RowStyle());
		this.MainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this.MainLayout.RowStyles.Add(new RowStyle());
		this.MainLayout.RowStyles.Add(new RowStyle());
		this.MainLayout.Controls.Add(this.TitleLabel, 0, 0);
		this.MainLayout.Controls.Add(this.DescriptionLabel, 0, 1);
		this.MainLayout.Controls.Add(this.HiddenLayout, 0, 2);
		this.MainLayout.Controls.Add(this.SelectionLayout, 0, 3);
		this.MainLayout.Controls.Add(this.HelpLink, 0, 4);

		this.FilterLabel.Anchor = AnchorStyles.Left;
		this.FilterLabel.AutoSize = true;
		this.FilterLabel.Name = "FilterLabel";
		this.FilterLabel.Text = "Group:";
		this.CategoryCombo.DropDownStyle = ComboBoxStyle.DropDownList;
		this.CategoryCombo.DisplayMember = "Name";
		this.CategoryCombo.Name = "CategoryCombo";
		this.CategoryCombo.Width = 160;
		this.CategoryCombo.SelectedIndexChanged += new EventHandler(this.CategoryCombo_SelectedIndexChanged);
		this._orderLayout.Controls.Add(this._orderUpButton, 0, 0);
		this._orderLayout.Controls.Add(this._orderDownButton, 1, 0);
		this.FilterLayout.Controls.Add(this.FilterLabel, 0, 0);
		this.FilterLayout.Controls.Add(this.CategoryCombo, 1, 0);
		this.FilterLayout.Controls.Add(this._orderLayout, 2, 0);
		this.FilterLayout.Controls.Add(this._defaultsButton, 3, 0);

		this.SearchLabel.AutoSize = true;
		this.SearchLabel.Name = "SearchLabel";
		this.SearchLabel.Text = "Toolbox items:";
		this._itemColumnHeader.Width = 200;
		this.ItemList.Columns.Add(this._itemColumnHeader);
		this.ItemList.Dock = DockStyle.Fill;
		this.ItemList.FullRowSelect = true;
		this.ItemList.HeaderStyle = ColumnHeaderStyle.None;
		this.ItemList.HideSelection = false;
		this.ItemList.LargeImageList = this.LargeImages;
		this.ItemList.Name = "ItemList";
		this.ItemList.SmallImageList = this.SmallImages;
		this.ItemList.View = View.Details;
		this.QuickAccessList.Dock = DockStyle.Fill;
		this.QuickAccessList.HideSelection = false;
		this.QuickAccessList.Name = "QuickAccessList";
		this.QuickAccessList.SmallImageList = this.SmallImages;
		this.QuickAccessList.View = View.List;
		this.AddButton.Enabled = false;
		this.ButtonLayout.Anchor = AnchorStyles.None;
		this.ButtonLayout.Dock = DockStyle.None;
		this.ButtonLayout.Controls.Add(this.AddButton, 0, 0);
		this.ButtonLayout.Controls.Add(this.RemoveButton, 0, 1);
		this._actionsLayout.Controls.Add(this.MoveUpButton, 0, 0);
		this._actionsLayout.Controls.Add(this.MoveDownButton, 1, 0);
		this._listsLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this._listsLayout.RowStyles.Add(new RowStyle());
		this._listsLayout.Controls.Add(this.QuickAccessList, 0, 0);
		this._listsLayout.Controls.Add(this._actionsLayout, 0, 1);
		this.BodyLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
		this.BodyLayout.ColumnStyles.Add(new ColumnStyle());
		this.BodyLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
		this.BodyLayout.RowStyles.Add(new RowStyle());
		this.BodyLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this.BodyLayout.Controls.Add(this.SearchLabel, 0, 0);
		this.BodyLayout.Controls.Add(this.ItemList, 0, 1);
		this.BodyLayout.Controls.Add(this.ButtonLayout, 1, 1);
		this.BodyLayout.Controls.Add(this._listsLayout, 2, 1);
		this._contentPanel.Dock = DockStyle.Fill;
		this._contentPanel.Name = "_contentPanel";
		this._contentPanel.Controls.Add(this.BodyLayout);
		this.ToolboxLayout.AutoSize = false;
		this.ToolboxLayout.RowStyles.Add(new RowStyle());
		this.ToolboxLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this.ToolboxLayout.Controls.Add(this.FilterLayout, 0, 0);
		this.ToolboxLayout.Controls.Add(this._contentPanel, 0, 1);

		this.StatusLabel.Anchor = AnchorStyles.Left;
		this.StatusLabel.AutoSize = true;
		this.StatusLabel.Name = "StatusLabel";
		this.ProgressLabel.Anchor = AnchorStyles.Right;
		this.ProgressLabel.AutoSize = true;
		this.ProgressLabel.Name = "ProgressLabel";
		this.LoadProgress.Name = "LoadProgress";
		this.LoadProgress.Width = 150;
		this.SelectionLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.SelectionLayout.ColumnStyles.Add(new ColumnStyle());
		this.SelectionLayout.ColumnStyles.Add(new ColumnStyle());
		this.SelectionLayout.Controls.Add(this.StatusLabel, 0, 0);
		this.SelectionLayout.Controls.Add(this.ProgressLabel, 1, 0);
		this.SelectionLayout.Controls.Add(this.LoadProgress, 2, 0);

		this.HelpToolTip.SetToolTip(this.AddButton, "Add the selected toolbox items to the group");
		this.HelpToolTip.SetToolTip(this.RemoveButton, "Remove the selected items from the group");
		this.HelpToolTip.SetToolTip(this._defaultsButton, "Restore the default groups and items");

		this.Controls.Add(this.MainLayout);
		this.Controls.Add(this.ToolboxLayout);
		this.Name = "ToolboxBaseControl";
		this.Size = new Size(640, 420);
		this.ResumeLayout(false);
	}
}
