// Stand-in for Freedb's match chooser dialog (part of the CDDB client library): a small WinForms
// dialog listing the matches of a query. It is in the global namespace because its caller
// (src/forms/cdrip.cs) names it without a namespace while it names every Freedb type in full.
using System;
using System.Drawing;
using System.Windows.Forms;
using Freedb;

/// <summary>
/// Lets the user pick one of several CDDB matches; OK gives SelectedQueryResult.
/// </summary>
public class DLGSelectQueryResult : Form
{
    private ListBox listBoxResults;
    private Button buttonOK;
    private Button buttonCancel;
    private QueryResult m_SelectedQueryResult = null;

    public DLGSelectQueryResult(QueryResultCollection results)
    {
        InitializeComponent();
        if (results != null)
        {
            foreach (QueryResult r in results)
            {
                listBoxResults.Items.Add(r);
            }
        }
        if (listBoxResults.Items.Count > 0)
        {
            listBoxResults.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// The match chosen, null until OK.
    /// </summary>
    public QueryResult SelectedQueryResult
    {
        get { return m_SelectedQueryResult; }
    }

    private void InitializeComponent()
    {
        this.listBoxResults = new ListBox();
        this.buttonOK = new Button();
        this.buttonCancel = new Button();
        this.SuspendLayout();

        this.listBoxResults.Location = new Point(12, 12);
        this.listBoxResults.Size = new Size(400, 160);
        this.listBoxResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.listBoxResults.DoubleClick += new EventHandler(this.buttonOK_Click);

        this.buttonOK.Text = "OK";
        this.buttonOK.Location = new Point(256, 182);
        this.buttonOK.Size = new Size(75, 23);
        this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.Location = new Point(337, 182);
        this.buttonCancel.Size = new Size(75, 23);
        this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonCancel.DialogResult = DialogResult.Cancel;

        this.AcceptButton = this.buttonOK;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new Size(424, 217);
        this.Controls.Add(this.listBoxResults);
        this.Controls.Add(this.buttonOK);
        this.Controls.Add(this.buttonCancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Select CD entry";
        this.ResumeLayout(false);
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
        m_SelectedQueryResult = listBoxResults.SelectedItem as QueryResult;
        if (m_SelectedQueryResult == null)
        {
            return;
        }
        this.DialogResult = DialogResult.OK;
        this.Close();
    }
}
