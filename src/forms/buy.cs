/*
 * A Windows form for purchasing media; its constructor builds the window laid out in the designer
 * half.
 */
using partydj.com.amazon.webservices;
using System;
using System.Windows.Forms;

namespace partydj.forms
{
    public partial class buy : Form
    {
        public buy()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            CustomerContentSearch c = new CustomerContentSearch();
        }
    }
}
