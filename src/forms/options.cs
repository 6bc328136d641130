/*
 * Shows the shared main.m_Options object in a property grid, which edits it in place, so changes
 * take effect at once. The constructor first copies every property value into m_htValues. OK saves
 * the object. On any other close, the handler writes the copied values back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace partydj.forms
{
    /// <summary>
    /// Tools > Options: main.m_Options in a property grid. OK stores it (options.store, which also
    /// stores settings); Cancel or closing puts back every value it had when the dialog opened.
    /// </summary>
    public class options : Form
    {
        private PropertyGrid propertyGrid;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Property name to value, taken when the dialog opens, for Cancel.
        /// </summary>
        private Hashtable m_htValues = new Hashtable();

        public options()
        {
            InitializeComponent();
            // The copy is taken before the grid gets the object, because from then on every edit
            // goes straight into main.m_Options.
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(main.m_Options))
            {
                m_htValues[p.Name] = p.GetValue(main.m_Options);
            }
            propertyGrid.SelectedObject = main.m_Options;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "Options";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(460, 440);

            propertyGrid = new PropertyGrid();
            propertyGrid.Bounds = new Rectangle(8, 8, 444, 388);
            propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Bounds = new Rectangle(296, 406, 75, 25);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Click += new EventHandler(btnOK_Click);

            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.Bounds = new Rectangle(377, 406, 75, 25);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.Add(propertyGrid);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.FormClosed += new FormClosedEventHandler(options_FormClosed);
            this.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            main.m_Options.store();
        }

        private void options_FormClosed(object sender, FormClosedEventArgs e)
        {
            // With OK, btnOK_Click has already stored the edited values, so nothing is put back.
            if (this.DialogResult == DialogResult.OK)
            {
                return;
            }
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(main.m_Options))
            {
                // Read-only properties are skipped, since SetValue cannot set them. A property
                // with no copied value is left as it is.
                if (!p.IsReadOnly && m_htValues.ContainsKey(p.Name))
                {
                    p.SetValue(main.m_Options, m_htValues[p.Name]);
                }
            }
        }
    }
}
