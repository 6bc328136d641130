/*
 * Hosts a Windows Media Player ActiveX control in a window that plays one media file at a time,
 * and exposes playback, volume, position, size and title calls that other threads may make. Each
 * such call checks InvokeRequired and re-posts itself to the UI thread, with BeginInvoke for
 * commands and Invoke for the getters that return a value. Full screen is tracked by
 * m_bFullScreen, which toggleFullScreen and the SizeChanged handler both write, so double-click,
 * F12, the menu item and maximizing from the caption all share that one flag. Menu items, function
 * keys and the keypad plus and minus keys pass their actions to staticplayer, and a close request
 * only hides the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using partydj.mycontrol;

namespace partydj.forms
{
    public class video : partydj.mycontrol.shadowform
    {

        public video()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps m_bFullScreen in step with the window. Maximizing from the caption enters full
        /// screen. Any other state while the flag is set gets the sizable border back and leaves
        /// full screen.
        /// </summary>
        private void video_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    if (!m_bFullScreen)
                        toggleFullScreen();
                }
                else if (m_bFullScreen == true)
                {
                    this.WindowState = FormWindowState.Normal;
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    m_bFullScreen = false;
                }

            }
            catch { }
        }

        private delegate void ShowDelegate();
        /// <summary>
        /// Off the UI thread the call is posted with BeginInvoke and returns at once, so the form
        /// may not be visible yet when Show returns; exceptions are discarded.
        /// </summary>
        public void Show()
        {
            try {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new ShowDelegate(this.Show));
                    return;
                }
                base.Show();
            }
            catch { }
        }
        private delegate void HideDelegate();
        /// <summary>
        /// Follows the same posting pattern as Show; the FormClosing handler calls this method, so
        /// every close request ends here.
        /// </summary>
        public new void Hide()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new HideDelegate(this.Hide));
                    return;
                }
                base.Hide();
            }
            catch { }
        }
        private delegate void resizeDelegate();
        public void resize()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new resizeDelegate(this.resize));
            }
        }


        private delegate void RefreshDelegate();
        public override void Refresh()
        {
            try
            {
                if (this.InvokeRequired)
                {

                    this.BeginInvoke(new RefreshDelegate(this.Refresh));
                    return;
                }
            }
            catch
            { }
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, so the menu is disposed with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(video));
            this.TrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.restoreOriginalVideoSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.videoAlwaysOnTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopLoopingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.axWindowsMediaPlayer2 = new AxWMPLib.AxWindowsMediaPlayer();
            this.TrayMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer2)).BeginInit();
            this.SuspendLayout();
            // 
            // TrayMenu
            // 
            this.TrayMenu.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.TrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.restoreToolStripMenuItem,
            this.toolStripMenuItem2,
            this.restoreOriginalVideoSizeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.videoAlwaysOnTopToolStripMenuItem,
            this.toolStripMenuItem4,
            this.toolStripMenuItem3,
            this.pauseToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.stopLoopingToolStripMenuItem,
            this.toolStripMenuItem5,
            this.exitToolStripMenuItem1});
            this.TrayMenu.Name = "TabPageContextMenuStrip";
            this.TrayMenu.Size = new System.Drawing.Size(204, 226);
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.restoreToolStripMenuItem.Text = "&Toggle Full Screen";
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(200, 6);
            // 
            // restoreOriginalVideoSizeToolStripMenuItem
            // 
            this.restoreOriginalVideoSizeToolStripMenuItem.Name = "restoreOriginalVideoSizeToolStripMenuItem";
            this.restoreOriginalVideoSizeToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.restoreOriginalVideoSizeToolStripMenuItem.Text = "Restore Original Size";
            this.restoreOriginalVideoSizeToolStripMenuItem.Click += new System.EventHandler(this.restoreOriginalVideoSizeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(200, 6);
            // 
            // videoAlwaysOnTopToolStripMenuItem
            // 
            this.videoAlwaysOnTopToolStripMenuItem.CheckOnClick = true;
            this.videoAlwaysOnTopToolStripMenuItem.Name = "videoAlwaysOnTopToolStripMenuItem";
            this.videoAlwaysOnTopToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.videoAlwaysOnTopToolStripMenuItem.Text = "&Always On Top";
            this.videoAlwaysOnTopToolStripMenuItem.Click += new System.EventHandler(this.videoAlwaysOnTopToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(200, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem3.Image")));
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.toolStripMenuItem3.Size = new System.Drawing.Size(203, 22);
            this.toolStripMenuItem3.Text = "&Next";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pauseToolStripMenuItem.Image")));
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
            this.pauseToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.pauseToolStripMenuItem.Text = "&Pause";
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("stopToolStripMenuItem.Image")));
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.stopToolStripMenuItem.Text = "&Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // stopLoopingToolStripMenuItem
            // 
            this.stopLoopingToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("stopLoopingToolStripMenuItem.Image")));
            this.stopLoopingToolStripMenuItem.Name = "stopLoopingToolStripMenuItem";
            this.stopLoopingToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.stopLoopingToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.stopLoopingToolStripMenuItem.Text = "St&op Looping";
            this.stopLoopingToolStripMenuItem.Click += new System.EventHandler(this.stopLoopingToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(200, 6);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(203, 22);
            this.exitToolStripMenuItem1.Text = "Close Menu";
            // 
            // axWindowsMediaPlayer2
            // 
            this.axWindowsMediaPlayer2.CausesValidation = false;
            this.axWindowsMediaPlayer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWindowsMediaPlayer2.Enabled = true;
            this.axWindowsMediaPlayer2.Location = new System.Drawing.Point(0, 0);
            this.axWindowsMediaPlayer2.Name = "axWindowsMediaPlayer2";
            this.axWindowsMediaPlayer2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer2.OcxState")));
            this.axWindowsMediaPlayer2.Size = new System.Drawing.Size(368, 228);
            this.axWindowsMediaPlayer2.TabIndex = 3;
            this.axWindowsMediaPlayer2.MouseUpEvent += new AxWMPLib._WMPOCXEvents_MouseUpEventHandler(this.axWindowsMediaPlayer2_MouseUpEvent);
            this.axWindowsMediaPlayer2.KeyDownEvent += new AxWMPLib._WMPOCXEvents_KeyDownEventHandler(this.axWindowsMediaPlayer2_KeyDownEvent);
            this.axWindowsMediaPlayer2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.axWindowsMediaPlayer2_PreviewKeyDown);
            this.axWindowsMediaPlayer2.ClickEvent += new AxWMPLib._WMPOCXEvents_ClickEventHandler(this.axWindowsMediaPlayer2_ClickEvent);
            // 
            // video
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 228);
            this.ContextMenuStrip = this.TrayMenu;
            this.Controls.Add(this.axWindowsMediaPlayer2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "video";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PartyDJ Video";
            this.SizeChanged += new System.EventHandler(this.video_SizeChanged);
            this.DoubleClick += new System.EventHandler(this.video_DoubleClick);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.video_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.video_KeyDown);
            this.Load += new System.EventHandler(this.video_Load);
            this.TrayMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private IContainer components;
        /// <summary>
        /// Assigned as the form's ContextMenuStrip, and also shown by hand on a right mouse-up over
        /// the player, because the docked player covers the whole client area.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip TrayMenu;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem stopLoopingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem restoreOriginalVideoSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem videoAlwaysOnTopToolStripMenuItem;
        /// <summary>
        /// Docked to fill the client area at (0,0), so its mouse coordinates are also form client
        /// coordinates.
        /// </summary>
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer2;

        /// <summary>
        /// The loaded file is stopped and closed before the new URL is set, so nothing from the
        /// previous file stays loaded; the volume is applied after the URL and before play starts.
        /// </summary>
        public void play(partydj.myclass.media m, int nVolume)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new playDelegate(this.play), new object[] { m, nVolume });
                return;
            }
            axWindowsMediaPlayer2.Ctlcontrols.stop();
            axWindowsMediaPlayer2.close();
            axWindowsMediaPlayer2.settings.enableErrorDialogs=false;
            // The test is a case-sensitive substring search anywhere in the path: "clip.wmv" and
            // "a.wmv.mp4" both give true, while "CLIP.WMV" gives false.
            if (m.m_strPath.IndexOf(".wmv")>=0)
                axWindowsMediaPlayer2.windowlessVideo = true; 
            else
                axWindowsMediaPlayer2.windowlessVideo = false;
            axWindowsMediaPlayer2.URL = m.m_strPath;
            axWindowsMediaPlayer2.settings.volume = nVolume;
            axWindowsMediaPlayer2.Ctlcontrols.play();
        }
        public void executeCommand(string strCommand)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new executeCommandDelegate(this.executeCommand), new object[] { strCommand });
                return;
            }
            // Matching is exact and case-sensitive; any other string, "Play" among them, is
            // ignored without error.
            switch (strCommand)
            {
                case "play":
                    axWindowsMediaPlayer2.Ctlcontrols.play();
                    break;
                case "stop":
                    axWindowsMediaPlayer2.Ctlcontrols.stop();
                    break;
                case "pause":
                    axWindowsMediaPlayer2.Ctlcontrols.pause();
                    break;
            }
        }
        private delegate void restoreOriginalSizeDelegate();
        public void restoreOriginalSize()
        {

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new restoreOriginalSizeDelegate(this.restoreOriginalSize), new object[]{});
                return;
            }
            // The width is the media's source width plus 32 and the height its source height, so a
            // 640x360 clip gives 672x360; setWidthHeight applies both, limited by the MaximumSize
            // set in video_Load.
            setWidthHeight(axWindowsMediaPlayer2.currentMedia.imageSourceWidth + 32 , axWindowsMediaPlayer2.currentMedia.imageSourceHeight);
            this.Refresh();
        }
        private delegate void setVolumeDelegate(int nVolume);
        /// <summary>
        /// This setter and setPosition post with BeginInvoke, so each returns before the value
        /// reaches the control.
        /// </summary>
        public void setVolume(int nVolume)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new setVolumeDelegate(this.setVolume), new object[] { nVolume });
                return;
            }            
            axWindowsMediaPlayer2.settings.volume = nVolume;
        }
        private delegate void setPositionDelegate(double fPosition);
        public void setPosition(double fPosition)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new setPositionDelegate(this.setPosition), new object[] { fPosition });
                return;
            }            
            // The position is in seconds from the start of the media.
            axWindowsMediaPlayer2.Ctlcontrols.currentPosition = fPosition;
        }

        private delegate WMPLib.WMPPlayState getPlayStateDelegate();
        /// <summary>
        /// The getters use Invoke instead of BeginInvoke because they need the result: the calling
        /// thread blocks until the UI thread has read the value, so calling one while the UI thread
        /// waits on that caller hangs both threads.
        /// </summary>
        public WMPLib.WMPPlayState getPlayState()
        {
            if (this.InvokeRequired)
            {
                return (WMPLib.WMPPlayState)this.Invoke(new getPlayStateDelegate(this.getPlayState), new object[] { });
            }
            else
                return axWindowsMediaPlayer2.playState;
        }

        private delegate double getDurationDelegate();
        /// <summary>
        /// The duration of currentMedia, in seconds.
        /// </summary>
        public double getDuration()
        {
            if (this.InvokeRequired)
            {
                return (double)this.Invoke(new getDurationDelegate(this.getDuration), new object[] { });
            }
            else
                return axWindowsMediaPlayer2.currentMedia.duration;
        }

        private delegate double getPositionDelegate();
        public double getPosition()
        {
            if (this.InvokeRequired)
            {
                return (double)this.Invoke(new getPositionDelegate(this.getPosition), new object[] { });
            }
            else
                return axWindowsMediaPlayer2.Ctlcontrols.currentPosition;
        }
        private delegate void setWidthHeightDelegate(int nWidth, int nHeight);
        /// <summary>
        /// Height is set before Width, and each is clamped to the MaximumSize from video_Load;
        /// exceptions from either assignment are discarded.
        /// </summary>
        public void setWidthHeight(int nWidth, int nHeight)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new setWidthHeightDelegate(this.setWidthHeight), new object[] { nWidth, nHeight });
                    return;
                }
                this.Height = nHeight;
                this.Width = nWidth;
            }
            catch { }
        }

        private delegate void setTextDelegate(string strTitle);
        public void setText(string strTitle)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new setTextDelegate(this.setText), new object[] { strTitle });
                    return;
                }
                this.Text = strTitle;
            }
            catch { }
        }

        /// <summary>
        /// Every close request, whatever its reason, is cancelled and turned into a hide, so this
        /// form instance stays alive and can be shown again.
        /// </summary>
        private void video_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Measures the window frame once, at load time while the sizable border is in place, and
        /// widens the maximized bounds past the screen by that frame so that the client area fills
        /// the screen.
        /// </summary>
        private void video_Load(object sender, EventArgs e)
        {
            try
            {
                Point pt = this.PointToScreen(new Point(ClientRectangle.X,
                    ClientRectangle.Y));

                Point pt2 = this.PointToScreen(new Point(ClientRectangle.X +
                      ClientRectangle.Width,  ClientRectangle.Y + ClientRectangle.Height));

                Point pt3 = this.Location;
                Point pt4 = new Point( this.Location.X  + Width, this.Location.Y +this.Height);

                // x1 is the left frame and y1 is the caption plus the top frame, taken between the
                // window corner and the client corner; x2 and y2 are the right and bottom frames,
                // taken the same way from the opposite corners.
                int x1 = pt.X - pt3.X;
                int y1 = pt.Y - pt3.Y;
                int x2 = pt4.X - pt2.X;
                int y2 = pt4.Y - pt2.Y;

                // These bounds belong to the screen holding the form at load time. With a
                // 1920x1080 screen and x1=8, x2=8, y1=31, y2=8, Inflate(16, 23) gives 1952x1126,
                // and the location becomes (-8, -31).
                Rectangle size = Screen.GetBounds(this);


                //the gaps / paddings around the client,
                // left + right, top + bottom
                size.Inflate(x1 + x2, y1 - y2);

                // the client position we need to
                // counter the inflated border is negative ..
                size.Location = new Point(-x1, -y1);

                // MaximumSize caps ordinary resizing and setWidthHeight too, not only the
                // maximized state.
                this.MaximumSize = size.Size;
                this.MaximizedBounds = size;
            }
            catch
            { }

        }
	    /// <summary>
	    /// Written by toggleFullScreen, and cleared by video_SizeChanged when the window leaves the
	    /// maximized state.
	    /// </summary>
	    public bool m_bFullScreen = false;

        /// <summary>
        /// Setting WindowState can raise SizeChanged before m_bFullScreen changes. On entry,
        /// video_SizeChanged then calls this method once more, and that inner call runs the same
        /// entry steps. On exit, its other branch restores the border and clears the flag. Either
        /// way the end state matches one clean pass. The border is removed before maximizing so the
        /// maximized window shows no frame; exceptions are discarded.
        /// </summary>
        public void toggleFullScreen()
        {
            try
            {
                if (!m_bFullScreen)
                {
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.WindowState = FormWindowState.Maximized;
                    this.TopMost = true;
                    m_bFullScreen = true;
                }
                else
                {
                    this.WindowState = FormWindowState.Normal;
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    m_bFullScreen = false;
                }
            }
            catch
            { }
        }

        private void video_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toggleFullScreen();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            partydj.myclass.staticplayer.next();
        }

        private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            partydj.myclass.staticplayer.pause();
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            partydj.myclass.staticplayer.stop();
        }

        private void stopLoopingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            partydj.myclass.staticplayer.stopLoop();
        }

        private void video_DoubleClick(object sender, EventArgs e)
        {
            toggleFullScreen();
        }

        /// <summary>
        /// Only the bare numeric-keypad plus and minus keys match, since keyData includes
        /// modifiers; Shift+Add falls through. Returning true marks the key as handled, so the
        /// keypress goes no further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Add)) // Add
            {
                partydj.myclass.staticplayer.upVolume();

                return true;
            }

            if (keyData == (Keys.Subtract)) // Subtract
            {
                partydj.myclass.staticplayer.downVolume();

                return true;
            }

            // If not mapped, process normally
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private delegate void setImageDelegate(Bitmap b);
        public void setImage(Bitmap b)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new setImageDelegate(this.setImage), new object[] { b });
            }
        }

        


        private void restoreOriginalVideoSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes this form to staticplayer.restoreVideoSize.
            partydj.myclass.staticplayer.restoreVideoSize(this);
        }

        private void videoAlwaysOnTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked before Click fires, so the new state goes
            // to the main form's matching menu item and then to TopMost.
            Program.m_MainForm.videoAlwaysOnTopToolStripMenuItem.Checked = videoAlwaysOnTopToolStripMenuItem.Checked;
            this.TopMost = videoAlwaysOnTopToolStripMenuItem.Checked;
        }

        private void axWindowsMediaPlayer2_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {


        }

        private void axWindowsMediaPlayer2_ClickEvent(object sender, AxWMPLib._WMPOCXEvents_ClickEvent e)
        {

        }

        private void axWindowsMediaPlayer2_MouseUpEvent(object sender, AxWMPLib._WMPOCXEvents_MouseUpEvent e)
        {
            // Button value 2 is the right button in the player's mouse events; other buttons do
            // nothing here.
            if (e.nButton == 2)
            {
                // fX and fY are relative to the player, which sits at the client origin, so
                // PointToScreen on the form gives the correct screen point for the menu.
                System.Drawing.Point pnt = new Point(e.fX, e.fY);
                TrayMenu.Show(this.PointToScreen(pnt));
            }
        }

        /// <summary>
        /// The keys are the menu shortcuts (F12, F7, F8, F9, F11), as the player hands on their
        /// virtual-key codes. Exceptions from the player actions are discarded.
        /// </summary>
        private void axWindowsMediaPlayer2_KeyDownEvent(object sender, AxWMPLib._WMPOCXEvents_KeyDownEvent e)
        {
            try
            {
                if (e.nKeyCode == (int)Keys.F12)
                    toggleFullScreen();
                if (e.nKeyCode == (int)Keys.F7)
                    partydj.myclass.staticplayer.next();
                if (e.nKeyCode == (int)Keys.F8)
                    partydj.myclass.staticplayer.pause();
                if (e.nKeyCode == (int)Keys.F9)
                    partydj.myclass.staticplayer.stop();
                if (e.nKeyCode == (int)Keys.F11)
                    partydj.myclass.staticplayer.stopLoop();
            }
            catch
            { }
        }

        /// <summary>
        /// The background is never erased, because the docked player covers the entire client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }



        private delegate void executeCommandDelegate(string strCommand);
        private delegate void playDelegate(partydj.myclass.media m, int nVolume);
    }
}
