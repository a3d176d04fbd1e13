using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

partial class AboutForm
{
    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    IContainer components;
    TableLayoutPanel MainLayout;
    PictureBox LogoPicture;
    TableLayoutPanel HeaderLayout;
    Label VersionsLabel;
    Label MessageLabel;
    Button InstallButton;
    TableLayoutPanel WarnLayout;
    PictureBox WarnPicture;
    Label InfoLabel;
    Label WarnLabel;

    private void InitializeComponent()
    {
        MainLayout = new TableLayoutPanel();
        InfoLabel = new Label();
        VersionsLabel = new Label();
        HeaderLayout = new TableLayoutPanel();
        LogoPicture = new PictureBox();
        MessageLabel = new Label();
        WarnLayout = new TableLayoutPanel();
        WarnPicture = new PictureBox();
        WarnLabel = new Label();
        InstallButton = new Button();
        MainLayout.SuspendLayout();
        HeaderLayout.SuspendLayout();
        ((ISupportInitialize)LogoPicture).BeginInit();
        WarnLayout.SuspendLayout();
        ((ISupportInitialize)WarnPicture).BeginInit();
        this.SuspendLayout();
        //
        // MainLayout
        //
        MainLayout.BackColor = SystemColors.Window;
        MainLayout.ColumnCount = 1;
        MainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        MainLayout.Controls.Add(InfoLabel, 0, 3);
        MainLayout.Controls.Add(VersionsLabel, 0, 2);
        MainLayout.Controls.Add(HeaderLayout, 0, 0);
        MainLayout.Controls.Add(MessageLabel, 0, 1);
        MainLayout.Controls.Add(WarnLayout, 0, 5);
        MainLayout.Controls.Add(InstallButton, 0, 4);
        MainLayout.Dock = DockStyle.Fill;
        MainLayout.Location = new Point(0, 0);
        MainLayout.Name = StringDecoder.DecodeString(992504661);
        MainLayout.RowCount = 6;
        MainLayout.RowStyles.Add(new RowStyle());
        MainLayout.RowStyles.Add(new RowStyle());
        MainLayout.RowStyles.Add(new RowStyle());
        MainLayout.RowStyles.Add(new RowStyle());
        MainLayout.RowStyles.Add(new RowStyle());
        MainLayout.RowStyles.Add(new RowStyle());
        MainLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        MainLayout.Size = new Size(650, 428);
        MainLayout.TabIndex = 0;
        //
        // InfoLabel
        //
        InfoLabel.Anchor = AnchorStyles.Top;
        InfoLabel.AutoSize = true;
        InfoLabel.Font = new Font(StringDecoder.DecodeString(992505386), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
        InfoLabel.Location = new Point(72, 159);
        InfoLabel.Margin = new Padding(3, 0, 3, 16);
        InfoLabel.Name = StringDecoder.DecodeString(992502523);
        InfoLabel.Size = new Size(505, 18);
        InfoLabel.TabIndex = 2;
        InfoLabel.Text = StringDecoder.DecodeString(992487593);
        //
        // VersionsLabel
        //
        VersionsLabel.Anchor = AnchorStyles.Top;
        VersionsLabel.AutoSize = true;
        VersionsLabel.Font = new Font(StringDecoder.DecodeString(992505386), 20.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
        VersionsLabel.Location = new Point(271, 120);
        VersionsLabel.Margin = new Padding(3, 8, 3, 8);
        VersionsLabel.Name = StringDecoder.DecodeString(992489222);
        VersionsLabel.Size = new Size(108, 31);
        VersionsLabel.TabIndex = 1;
        VersionsLabel.Text = StringDecoder.DecodeString(992489235);
        //
        // HeaderLayout
        //
        HeaderLayout.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        HeaderLayout.AutoSize = true;
        HeaderLayout.BackColor = Color.FromArgb(70, 0, 0);
        HeaderLayout.ColumnCount = 1;
        HeaderLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        HeaderLayout.Controls.Add(LogoPicture, 0, 0);
        HeaderLayout.Location = new Point(0, 0);
        HeaderLayout.Margin = new Padding(0);
        HeaderLayout.Name = StringDecoder.DecodeString(992504931);
        HeaderLayout.RowCount = 1;
        HeaderLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
        HeaderLayout.Size = new Size(650, 60);
        HeaderLayout.TabIndex = 1;
        //
        // LogoPicture
        //
        LogoPicture.Anchor = AnchorStyles.None;
        LogoPicture.Image = ImageResources.GetBitmap6();
        LogoPicture.Location = new Point(230, 0);
        LogoPicture.Margin = new Padding(0);
        LogoPicture.Name = StringDecoder.DecodeString(992489249);
        LogoPicture.Size = new Size(190, 60);
        LogoPicture.SizeMode = PictureBoxSizeMode.AutoSize;
        LogoPicture.TabIndex = 0;
        LogoPicture.TabStop = false;
        //
        // MessageLabel
        //
        MessageLabel.Anchor = AnchorStyles.Bottom;
        MessageLabel.AutoSize = true;
        MessageLabel.Font = new Font(StringDecoder.DecodeString(992505386), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
        MessageLabel.Location = new Point(156, 76);
        MessageLabel.Margin = new Padding(3, 16, 3, 0);
        MessageLabel.Name = StringDecoder.DecodeString(992489267);
        MessageLabel.Size = new Size(338, 36);
        MessageLabel.TabIndex = 0;
        MessageLabel.Text = StringDecoder.DecodeString(992487881);
        //
        // WarnLayout
        //
        WarnLayout.Anchor = AnchorStyles.None;
        WarnLayout.AutoSize = true;
        WarnLayout.ColumnCount = 2;
        WarnLayout.ColumnStyles.Add(new ColumnStyle());
        WarnLayout.ColumnStyles.Add(new ColumnStyle());
        WarnLayout.Controls.Add(WarnPicture, 0, 0);
        WarnLayout.Controls.Add(WarnLabel, 1, 0);
        WarnLayout.Location = new Point(39, 345);
        WarnLayout.Name = StringDecoder.DecodeString(992505232);
        WarnLayout.RowCount = 1;
        WarnLayout.RowStyles.Add(new RowStyle());
        WarnLayout.Size = new Size(572, 70);
        WarnLayout.TabIndex = 4;
        //
        // WarnPicture
        //
        WarnPicture.Image = ImageResources.GetBitmap1();
        WarnPicture.Location = new Point(3, 3);
        WarnPicture.Name = StringDecoder.DecodeString(992489289);
        WarnPicture.Size = new Size(64, 64);
        WarnPicture.SizeMode = PictureBoxSizeMode.StretchImage;
        WarnPicture.TabIndex = 0;
        WarnPicture.TabStop = false;
        //
        // WarnLabel
        //
        WarnLabel.Anchor = AnchorStyles.Left;
        WarnLabel.AutoSize = true;
        WarnLabel.Font = new Font(StringDecoder.DecodeString(992505386), 12f, FontStyle.Bold, GraphicsUnit.Point, 238);
        WarnLabel.ForeColor = Color.OrangeRed;
        WarnLabel.Location = new Point(73, 25);
        WarnLabel.Name = StringDecoder.DecodeString(992505282);
        WarnLabel.Size = new Size(496, 20);
        WarnLabel.TabIndex = 1;
        WarnLabel.Text = StringDecoder.DecodeString(992489307);
        //
        // InstallButton
        //
        InstallButton.Anchor = AnchorStyles.None;
        InstallButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        InstallButton.BackgroundImage = ImageResources.GetBitmap2();
        InstallButton.BackgroundImageLayout = ImageLayout.Center;
        InstallButton.Font = new Font(StringDecoder.DecodeString(992505386), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 238);
        InstallButton.Location = new Point(258, 196);
        InstallButton.Name = StringDecoder.DecodeString(992489368);
        InstallButton.Size = new Size(134, 134);
        InstallButton.TabIndex = 3;
        InstallButton.TextImageRelation = TextImageRelation.ImageAboveText;
        InstallButton.UseVisualStyleBackColor = true;
        InstallButton.Click += new EventHandler(Install_Click);
        //
        // AboutForm
        //
        AcceptButton = InstallButton;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(650, 428);
        this.Controls.Add(MainLayout);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        this.Name = StringDecoder.DecodeString(992489397);
        ShowIcon = false;
        StartPosition = FormStartPosition.CenterParent;
        this.Text = StringDecoder.DecodeString(992489428);
        Load += new EventHandler(AboutForm_Load);
        MainLayout.ResumeLayout(false);
        MainLayout.PerformLayout();
        HeaderLayout.ResumeLayout(false);
        HeaderLayout.PerformLayout();
        ((ISupportInitialize)LogoPicture).EndInit();
        WarnLayout.ResumeLayout(false);
        WarnLayout.PerformLayout();
        ((ISupportInitialize)WarnPicture).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
}
