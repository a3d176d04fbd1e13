using System.Windows.Forms;
using BelnoVia.RapidDesign.Common;

internal abstract partial class ToolboxBaseControl
{
	public void SetValueConfiguration(ConfigQATTools config)
	{
		QatConfig = (ConfigQATTools)config.Clone();
	}

	public ConfigQATTools GetValueConfiguration()
	{
		return QatConfig;
	}

	protected void RefreshCategoryItems()
	{
	}

	private void InitializeComponent()
	{
		this.MainLayout = new TableLayoutPanel();
		this.HiddenLayout = new TableLayoutPanel();
		this.ToolboxLayout = new TableLayoutPanel();
		this.StatusLabel = new Label();
		this.CategoryCombo = new ComboBox();
		this.MainLayout.Controls.Add(this.HiddenLayout, 0, 2);
		this.Controls.Add(this.MainLayout);
		this.Controls.Add(this.ToolboxLayout);
	}
}
