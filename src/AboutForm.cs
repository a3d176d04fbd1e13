/*
 * A form whose Load handler picks its texts from Count, which has to be set before the form shows.
 * Its button starts a process from a string that StringDecoder returns.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

sealed partial class AboutForm : Form
{
    int count;

    public AboutForm()
    {
        InitializeComponent();
    }

    public int Count
    {
        get { return count; }
        set { count = value; }
    }

    #region Events

    private void AboutForm_Load(object sender, EventArgs e)
    {
        // The test is inclusive: a Count of 25 takes this branch, while 24 hides the versions
        // label.
        if (Count >= 25)
        {
            MessageLabel.Text = StringDecoder.DecodeString(992487881);
            VersionsLabel.Text = Count + StringDecoder.DecodeString(992487479);
        }
        else
        {
            MessageLabel.Text = StringDecoder.DecodeString(992487493);
            VersionsLabel.Visible = false;
        }
    }

    private void Install_Click(object sender, EventArgs e)
    {
        Process.Start(StringDecoder.DecodeString(992487550));
    }

    #endregion
}
