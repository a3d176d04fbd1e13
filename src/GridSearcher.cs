using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// A property found by the search, with its rank: a lower weight is a better match.
/// </summary>
internal sealed class PropertyItem
{
    private readonly GridItem item;
    private readonly int weight;

    public PropertyItem(GridItem item, int weight)
    {
        this.item = item;
        this.weight = weight;
    }

    public GridItem GetItem()
    {
        return item;
    }

    public int GetWeight()
    {
        return weight;
    }
}

/// <summary>
/// Searches the properties shown by a property grid and selects them, walking the grid's GridItem
/// tree through its public members.
/// </summary>
internal sealed class GridSearcher
{
    /// <summary>Weights of a name that is the text, starts with it, or holds it.</summary>
    public const int ExactWeight = 0;
    public const int PrefixWeight = 1;
    public const int ContainsWeight = 2;

    private readonly object target;
    private readonly PropertyGrid propertyGrid;
    private int maxDepth = 3;

    public GridSearcher(object target, PropertyGrid propertyGrid, EnvDTE.Window window)
    {
        this.target = target;
        this.propertyGrid = propertyGrid;
    }

    /// <summary>
    /// Every property whose name matches the text, ignoring case, down to the depth given to
    /// CheckGridViewMode.
    /// </summary>
    public List<PropertyItem> Find(string text)
    {
        List<PropertyItem> found = new List<PropertyItem>();
        GridItem root = GetRoot();
        if (root != null)
        {
            Find(root.GridItems, text, 0, found);
        }
        return found;
    }

    private void Find(GridItemCollection items, string text, int depth, List<PropertyItem> found)
    {
        if (items == null || depth > maxDepth)
        {
            return;
        }
        foreach (GridItem item in items)
        {
            if (item.GridItemType == GridItemType.Property && item.PropertyDescriptor != null)
            {
                int weight = GetWeight(item.PropertyDescriptor.DisplayName, text);
                if (weight >= 0)
                {
                    found.Add(new PropertyItem(item, weight));
                }
            }
            // Categories do not count as a level of their own.
            Find(item.GridItems, text, item.GridItemType == GridItemType.Category ? depth : depth + 1, found);
        }
    }

    /// <summary>
    /// The weight of a name for the text, or -1 when it does not match.
    /// </summary>
    public static int GetWeight(string name, string text)
    {
        if (string.Equals(name, text, StringComparison.OrdinalIgnoreCase))
            return ExactWeight;
        if (name.StartsWith(text, StringComparison.OrdinalIgnoreCase))
            return PrefixWeight;
        if (name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
            return ContainsWeight;
        return -1;
    }

    private GridItem GetRoot()
    {
        GridItem item = propertyGrid.SelectedGridItem;
        while (item != null && item.Parent != null)
        {
            item = item.Parent;
        }
        return item;
    }

    /// <summary>
    /// Selects the item in the grid, opening its parents first when asked, and the item itself.
    /// </summary>
    public void Select(GridItem item, bool expandParents, bool expandItem)
    {
        if (item == null)
        {
            return;
        }
        if (expandParents)
        {
            for (GridItem parent = item.Parent; parent != null; parent = parent.Parent)
            {
                if (parent.Expandable && !parent.Expanded)
                {
                    parent.Expanded = true;
                }
            }
        }
        if (expandItem && item.Expandable)
        {
            item.Expanded = true;
        }
        item.Select();
    }

    public bool IsSearchAlphabetical()
    {
        return propertyGrid.PropertySort == PropertySort.Alphabetical || propertyGrid.PropertySort == PropertySort.NoSort;
    }

    /// <summary>
    /// Takes the depth to search down to; a grid without any sort is shown alphabetically.
    /// </summary>
    public void CheckGridViewMode(int maxDepth)
    {
        this.maxDepth = maxDepth;
        if (propertyGrid.PropertySort == PropertySort.NoSort)
        {
            propertyGrid.PropertySort = PropertySort.Alphabetical;
        }
    }

    /// <summary>
    /// The mode can switch only while the grid shows an object.
    /// </summary>
    public bool CanToggleMode()
    {
        return target != null && propertyGrid.SelectedObject != null;
    }

    /// <summary>
    /// Switches between the categorized and the alphabetical view.
    /// </summary>
    public void ToggleMode()
    {
        propertyGrid.PropertySort = IsSearchAlphabetical() ? PropertySort.CategorizedAlphabetical : PropertySort.Alphabetical;
    }
}
