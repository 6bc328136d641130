using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using partydj.myclass;

namespace partydj.forms
{
    /// <summary>
    /// Equalizer of the internal player: one slider per band (the eleven bands bassplayer sets,
    /// gain in dB). A moved slider sends every band to staticplayer.setEqualizer and stores them
    /// with settings.storeEqualizerValues, which program.cs restores at start.
    /// </summary>
    public class eq : Form
    {
        /// <summary>
        /// Centre frequencies of the bands, in the order of bassplayer.setEqualizer.
        /// </summary>
        private static readonly string[] m_strBands = { "60", "170", "310", "600", "1K", "3K", "6K", "12K", "14K", "16K", "20K" };
        private TrackBar[] m_TrackBars = new TrackBar[m_strBands.Length];

        public eq()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "Equalizer";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(m_strBands.Length * 40 + 16, 150);

            // A list shorter than the bands (an older 10-band list) leaves the rest at 0.
            ArrayList arrValues = staticplayer.getEqualizerValues();
            for (int i = 0; i < m_strBands.Length; i++)
            {
                TrackBar t = new TrackBar();
                t.Orientation = Orientation.Vertical;
                t.Minimum = -15;
                t.Maximum = 15;
                t.TickFrequency = 5;
                t.TickStyle = TickStyle.BottomRight;
                if (arrValues != null && i < arrValues.Count)
                {
                    t.Value = Math.Max(-15, Math.Min(15, Convert.ToInt32(arrValues[i])));
                }
                t.Bounds = new Rectangle(8 + i * 40, 8, 40, 116);
                t.ValueChanged += new EventHandler(trackBar_ValueChanged);
                m_TrackBars[i] = t;
                this.Controls.Add(t);

                Label l = new Label();
                l.Text = m_strBands[i];
                l.TextAlign = ContentAlignment.MiddleCenter;
                l.Bounds = new Rectangle(8 + i * 40, 126, 40, 16);
                this.Controls.Add(l);
            }

            this.ResumeLayout(false);
        }

        /// <summary>
        /// The values of the sliders, boxed ints as the player and settings read them.
        /// </summary>
        private ArrayList getValues()
        {
            ArrayList arr = new ArrayList();
            foreach (TrackBar t in m_TrackBars)
            {
                arr.Add(t.Value);
            }
            return arr;
        }

        private void apply()
        {
            ArrayList arr = getValues();
            staticplayer.setEqualizer(arr);
            settings.storeEqualizerValues(arr);
        }

        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            apply();
        }
    }
}
