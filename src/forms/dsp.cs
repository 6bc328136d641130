/*
 * Turns the values of the sliders and check boxes into settings on the player's effect objects and
 * on the BASS_FX DSPs of its mixer stream. Each handler resolves its target with getPlayer,
 * returns early when that effect object is null or the mixer handle is -1, and otherwise scales
 * the control's integer to the effect's range, usually by dividing by 100. Gain, stereo enhancer,
 * delay and soft saturation stay in the chain and are switched by their bypass flag. Dynamic
 * amplification and the compressor are added to and removed from the mixer with BassFx calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Un4seen.Bass.AddOn.Fx;
using partydj.myclass;
using syvovio.myclass;

namespace partydj.forms
{
    /// <summary>
    /// Sound effects of the internal player: gain, stereo enhancer, IIR delay, soft saturation,
    /// dynamic amplification and compressor. bassplayer builds its DSP chain on the mixer once and
    /// then calls the public handlers below, so the chain starts with the values of these controls.
    /// Each handler acts on the player given as sender, or on the current player when a control
    /// sends it; it does nothing while the player is not the internal one or has no chain yet.
    /// </summary>
    public class dsp : Form
    {
        /// <summary>
        /// The controls themselves are the only store of the effect settings: every handler reads
        /// the current control value at call time and keeps no copy.
        /// </summary>
        public TextBox textBoxGain;
        public Button buttonSetGain;
        public TrackBar trackBarGain;
        public CheckBox checkBoxStereoEnhancer;
        public TrackBar trackBarStereoEnhancerWetDry;
        public TrackBar trackBarStereoEnhancerWide;
        public CheckBox checkBoxIIRDelay;
        public TrackBar trackBarIIRDelay;
        public TrackBar trackBarIIRDelayWetDry;
        public TrackBar trackBarIIRDelayFeedbackWet;
        public TrackBar trackBarIIRDelayFeedbackDry;
        public CheckBox checkBoxSoftSat;
        public TrackBar trackBarSoftSat;
        public TrackBar trackBarSoftSatDepth;
        public CheckBox checkBoxDAmp;
        public CheckBox checkBoxCompressor;
        public TrackBar trackBarCompressor;

        public dsp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lays out one column of controls per effect at fixed pixel positions and wires each
        /// control to its handler. Each bar's starting value is set inside addTrackBar before its
        /// ValueChanged handler is attached, and check boxes start unchecked before theirs is
        /// attached, so building the form calls no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "Sound effects";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(530, 186);

            // gain: -20..+20 dB, typed and set with the button or moved on the bar
            textBoxGain = new TextBox();
            textBoxGain.Text = "0";
            textBoxGain.Bounds = new Rectangle(8, 8, 40, 20);
            buttonSetGain = new Button();
            buttonSetGain.Text = "Set dB";
            buttonSetGain.Bounds = new Rectangle(52, 6, 60, 24);
            buttonSetGain.Click += new EventHandler(buttonSetGain_Click);
            trackBarGain = addTrackBar("Gain", 8, 34, -20, 20, 0);
            trackBarGain.ValueChanged += new EventHandler(trackBarGain_ValueChanged);
            this.Controls.Add(textBoxGain);
            this.Controls.Add(buttonSetGain);

            // stereo enhancer: wet/dry and width in percent
            checkBoxStereoEnhancer = addCheckBox("Stereo enhancer", 130, 8);
            checkBoxStereoEnhancer.CheckedChanged += new EventHandler(checkBoxStereoEnhancer_CheckedChanged);
            trackBarStereoEnhancerWetDry = addTrackBar("Wet/Dry", 130, 34, 0, 100, 50);
            trackBarStereoEnhancerWetDry.ValueChanged += new EventHandler(trackBarStereoEnhancerWetDry_ValueChanged);
            trackBarStereoEnhancerWide = addTrackBar("Wide", 130, 96, 0, 100, 50);
            trackBarStereoEnhancerWide.ValueChanged += new EventHandler(trackBarStereoEnhancerWide_ValueChanged);

            // IIR delay: delay in tenths of a second (the player makes it with 2 s at most),
            // wet/dry and feedback in percent
            checkBoxIIRDelay = addCheckBox("IIR delay", 236, 8);
            checkBoxIIRDelay.CheckedChanged += new EventHandler(checkBoxIIRDelay_CheckedChanged);
            trackBarIIRDelay = addTrackBar("Delay", 236, 34, 1, 20, 5);
            trackBarIIRDelay.ValueChanged += new EventHandler(trackBarIIRDelay_ValueChanged);
            trackBarIIRDelayWetDry = addTrackBar("Wet/Dry", 236, 96, 0, 100, 50);
            trackBarIIRDelayWetDry.ValueChanged += new EventHandler(trackBarIIRDelayWetDry_ValueChanged);
            trackBarIIRDelayFeedbackWet = addTrackBar("Feedback wet", 326, 34, 0, 100, 50);
            trackBarIIRDelayFeedbackWet.ValueChanged += new EventHandler(trackBarIIRDelayFeedbackWet_ValueChanged);
            trackBarIIRDelayFeedbackDry = addTrackBar("Feedback dry", 326, 96, 0, 100, 0);
            trackBarIIRDelayFeedbackDry.ValueChanged += new EventHandler(trackBarIIRDelayFeedbackDry_ValueChanged);

            // soft saturation: factor and depth in percent
            checkBoxSoftSat = addCheckBox("Soft saturation", 420, 8);
            checkBoxSoftSat.CheckedChanged += new EventHandler(checkBoxSoftSat_CheckedChanged);
            trackBarSoftSat = addTrackBar("Factor", 420, 34, 0, 100, 50);
            trackBarSoftSat.ValueChanged += new EventHandler(trackBarSoftSat_ValueChanged);
            trackBarSoftSatDepth = addTrackBar("Depth", 420, 96, 0, 100, 50);
            trackBarSoftSatDepth.ValueChanged += new EventHandler(trackBarSoftSatDepth_ValueChanged);

            // dynamic amplification and compressor (threshold in percent)
            checkBoxDAmp = addCheckBox("Dynamic amp", 8, 96);
            checkBoxDAmp.CheckedChanged += new EventHandler(checkBoxDAmp_CheckedChanged);
            checkBoxCompressor = addCheckBox("Compressor", 8, 118);
            checkBoxCompressor.CheckedChanged += new EventHandler(checkBoxCompressor_CheckedChanged);
            trackBarCompressor = addTrackBar("", 8, 138, 1, 100, 50);
            trackBarCompressor.Height = 30;
            trackBarCompressor.ValueChanged += new EventHandler(trackBarCompressor_ValueChanged);

            this.FormClosing += new FormClosingEventHandler(dsp_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds a 104x22 unchecked check box at (x, y) to the form and returns it for the caller to
        /// wire.
        /// </summary>
        private CheckBox addCheckBox(string strText, int x, int y)
        {
            CheckBox c = new CheckBox();
            c.Text = strText;
            c.Bounds = new Rectangle(x, y, 104, 22);
            this.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Adds an 88x30 bar at (x, y + 14) with a 14-pixel label above it at (x, y); an empty
        /// strText, as for the compressor, gives no label. Minimum and Maximum are set before Value
        /// because TrackBar throws when Value lies outside its range.
        /// </summary>
        private TrackBar addTrackBar(string strText, int x, int y, int nMin, int nMax, int nValue)
        {
            if (strText.Length > 0)
            {
                Label l = new Label();
                l.Text = strText;
                l.Bounds = new Rectangle(x, y, 88, 14);
                this.Controls.Add(l);
            }
            TrackBar t = new TrackBar();
            t.Minimum = nMin;
            t.Maximum = nMax;
            t.Value = nValue;
            t.TickStyle = TickStyle.None;
            t.Bounds = new Rectangle(x, y + 14, 88, 30);
            this.Controls.Add(t);
            return t;
        }

        /// <summary>
        /// The window is hidden, not closed, so the one kept in statusbar.m_dsp keeps the values
        /// the chain was given.
        /// </summary>
        private void dsp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closing by the user is turned into hiding; other close reasons, such as
            // application exit or shutdown, let the form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// The player that sent the call (bassplayer passes itself) or else the current one; null
        /// when it is not the internal player.
        /// </summary>
        private bassplayer getPlayer(object sender)
        {
            // bassplayer calls the handlers with itself as sender, but the form's own controls
            // send themselves, so the cast is null for them.
            bassplayer b = sender as bassplayer;
            if (b == null)
            {
                // The as cast is null when the current player is another kind, and every handler
                // then does nothing.
                b = staticplayer.getCurrentPlayer() as bassplayer;
            }
            return b;
        }

        /// <summary>
        /// Text that parses is clamped to the bar's range, e.g. 35 becomes 20 and -50 becomes -20;
        /// text that does not parse leaves the bar as it was. The handler is then called directly
        /// because setting Value to the value it already has raises no ValueChanged, so the gain is
        /// still applied; when the value does change, the same gain is simply set twice.
        /// </summary>
        public void buttonSetGain_Click(object sender, EventArgs e)
        {
            int nGain;
            if (int.TryParse(textBoxGain.Text, out nGain))
            {
                nGain = Math.Max(trackBarGain.Minimum, Math.Min(trackBarGain.Maximum, nGain));
                trackBarGain.Value = nGain;
            }
            trackBarGain_ValueChanged(sender, e);
        }

        public void trackBarGain_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPGain == null) return;
            // Gain_dBV is given the bar's -20..20 without scaling.
            b.m_DSPGain.Gain_dBV = trackBarGain.Value;
        }

        public void checkBoxStereoEnhancer_CheckedChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPStereoEnhancer == null) return;
            // Checked runs the effect and unchecked bypasses it; the object stays in the chain
            // either way, and the delay and soft saturation boxes work the same way.
            b.m_DSPStereoEnhancer.SetBypass(!checkBoxStereoEnhancer.Checked);
        }

        public void trackBarStereoEnhancerWetDry_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPStereoEnhancer == null) return;
            // Percent becomes a 0..1 share, e.g. 50 gives 0.5.
            b.m_DSPStereoEnhancer.WetDry = trackBarStereoEnhancerWetDry.Value / 100.0;
        }

        public void trackBarStereoEnhancerWide_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPStereoEnhancer == null) return;
            // Width maps 0..100 to 0..10; e.g. 50 gives 0.5 * 10 = 5.0, and 3 gives 0.3.
            b.m_DSPStereoEnhancer.WideCoeff = trackBarStereoEnhancerWide.Value / 100.0 * 10.0;
        }

        public void checkBoxIIRDelay_CheckedChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPDelay == null) return;
            b.m_DSPDelay.SetBypass(!checkBoxIIRDelay.Checked);
        }

        public void trackBarIIRDelay_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPDelay == null) return;
            // Tenths of a second become seconds: the bar's 1..20 gives 0.1..2.0 s, e.g. 5 gives
            // 0.5 s.
            b.m_DSPDelay.Delay = trackBarIIRDelay.Value / 10.0;
        }

        public void trackBarIIRDelayWetDry_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPDelay == null) return;
            b.m_DSPDelay.WetDry = trackBarIIRDelayWetDry.Value / 100.0;
        }

        /// <summary>
        /// The delay has one feedback: the wet share less the dry share (-1..1).
        /// </summary>
        public void trackBarIIRDelayFeedbackWet_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPDelay == null) return;
            // Example: wet 50 and dry 0 give 0.5; wet 20 and dry 70 give -0.5.
            b.m_DSPDelay.Feedback = (trackBarIIRDelayFeedbackWet.Value - trackBarIIRDelayFeedbackDry.Value) / 100.0;
        }

        public void trackBarIIRDelayFeedbackDry_ValueChanged(object sender, EventArgs e)
        {
            // A change on either bar recomputes the single feedback from both bars.
            trackBarIIRDelayFeedbackWet_ValueChanged(sender, e);
        }

        public void checkBoxSoftSat_CheckedChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPSoftSaturation == null) return;
            b.m_DSPSoftSaturation.SetBypass(!checkBoxSoftSat.Checked);
        }

        public void trackBarSoftSat_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPSoftSaturation == null) return;
            // Factor and depth each take their bar's 0..1 share, e.g. 75 gives 0.75.
            b.m_DSPSoftSaturation.Factor = trackBarSoftSat.Value / 100.0;
        }

        public void trackBarSoftSatDepth_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_DSPSoftSaturation == null) return;
            b.m_DSPSoftSaturation.Depth = trackBarSoftSatDepth.Value / 100.0;
        }

        /// <summary>
        /// Sets or removes the dynamic amplification on the mixer, with the player's m_FXDamp.
        /// </summary>
        public void checkBoxDAmp_CheckedChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            // A mixer handle of -1 means there is no mixer stream, so nothing is added or removed.
            if (b == null || b.m_nMixerStream == -1) return;
            if (checkBoxDAmp.Checked)
            {
                // The DSP is added with priority 0, and the player's m_FXDamp parameters are sent
                // to the DSP just added.
                BassFx.BASS_FX_DSP_Set(b.m_nMixerStream, BASSFXDsp.BASS_FX_DSP_DAMP, 0);
                BassFx.BASS_FX_DSP_SetParameters(b.m_nMixerStream, b.m_FXDamp);
            }
            else
            {
                BassFx.BASS_FX_DSP_Remove(b.m_nMixerStream, BASSFXDsp.BASS_FX_DSP_DAMP);
            }
        }

        /// <summary>
        /// Sets or removes the compressor on the mixer, with the player's m_FXComp.
        /// </summary>
        public void checkBoxCompressor_CheckedChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_nMixerStream == -1) return;
            if (checkBoxCompressor.Checked)
            {
                BassFx.BASS_FX_DSP_Set(b.m_nMixerStream, BASSFXDsp.BASS_FX_DSP_COMPRESSOR, 0);
                // The bar's threshold is sent right after adding, through the same handler, so a
                // compressor turned on after the bar has moved starts with the bar's value.
                trackBarCompressor_ValueChanged(sender, e);
            }
            else
            {
                BassFx.BASS_FX_DSP_Remove(b.m_nMixerStream, BASSFXDsp.BASS_FX_DSP_COMPRESSOR);
            }
        }

        /// <summary>
        /// The compressor's threshold, from 0.01 to 1.
        /// </summary>
        public void trackBarCompressor_ValueChanged(object sender, EventArgs e)
        {
            bassplayer b = getPlayer(sender);
            if (b == null || b.m_nMixerStream == -1) return;
            // The threshold is stored in m_FXComp even while the compressor is off, so it is ready
            // when the box is next checked, but it is sent to the mixer only while checked.
            // Example: bar 25 gives 0.25.
            b.m_FXComp.fThreshold = trackBarCompressor.Value / 100.0f;
            if (checkBoxCompressor.Checked)
            {
                BassFx.BASS_FX_DSP_SetParameters(b.m_nMixerStream, b.m_FXComp);
            }
        }
    }
}
