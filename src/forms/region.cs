/*
 * Lays out a fixed dialog with a title box, separate date and time pickers and an Enabled box that
 * starts checked. OK and Cancel only set the dialog result, and the public controls carry the
 * values in and out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Edits a scheduler region: its title, the date and time it starts and whether it is
    /// enabled. The callers fill and read the controls themselves.
    /// </summary>
    public class region : Form
    {
        private Label lblTitle;
        public TextBox txtTitle;
        private Label lblDate;
        public DateTimePicker dtmDate;
        private Label lblTime;
        public DateTimePicker dtmTime;
        public CheckBox chkEnabled;
        private Button btnOK;
        private Button btnCancel;

        public region()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.txtTitle = new TextBox();
            this.lblDate = new Label();
            this.dtmDate = new DateTimePicker();
            this.lblTime = new Label();
            this.dtmTime = new DateTimePicker();
            this.chkEnabled = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Location = new Point(12, 15);
            this.lblTitle.Size = new Size(60, 16);
            this.lblTitle.Text = "&Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new Point(78, 12);
            this.txtTitle.Size = new Size(200, 20);
            this.txtTitle.TabIndex = 0;
            // 
            // lblDate
            // 
            this.lblDate.Location = new Point(12, 43);
            this.lblDate.Size = new Size(60, 16);
            this.lblDate.Text = "&Date:";
            // 
            // dtmDate
            // 
            this.dtmDate.Format = DateTimePickerFormat.Short;
            this.dtmDate.Location = new Point(78, 40);
            this.dtmDate.Size = new Size(200, 20);
            this.dtmDate.TabIndex = 1;
            // 
            // lblTime
            // 
            this.lblTime.Location = new Point(12, 71);
            this.lblTime.Size = new Size(60, 16);
            this.lblTime.Text = "T&ime:";
            // 
            // dtmTime
            // 
            this.dtmTime.Format = DateTimePickerFormat.Time;
            this.dtmTime.ShowUpDown = true;
            this.dtmTime.Location = new Point(78, 68);
            this.dtmTime.Size = new Size(200, 20);
            this.dtmTime.TabIndex = 2;
            // 
            // chkEnabled
            // 
            this.chkEnabled.Checked = true;
            this.chkEnabled.Location = new Point(78, 96);
            this.chkEnabled.Size = new Size(200, 20);
            this.chkEnabled.TabIndex = 3;
            this.chkEnabled.Text = "&Enabled";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(122, 128);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(203, 128);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // region
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(290, 163);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.dtmDate);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.dtmTime);
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "region";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Schedule Region";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
