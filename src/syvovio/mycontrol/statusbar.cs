/*
 * A status-strip user control that polls the static player and the main form's active playlist to
 * show volume, status text, playlist count, broadcast listener count and a playback progress bar.
 * The constructor builds the progress bar, inserts it into the strip and wires both a timer and
 * the application idle event to processIdle. processIdle compares each freshly read value with a
 * cached copy in the m_ fields and touches a control only when that value changed. The remaining
 * handlers open small popup forms (seek, volume, lyrics and art, playlist info, equalizer, DSP,
 * broadcasting) placed at fixed offsets from the screen rectangle of the strip item that was
 * clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using partydj.forms;
using System.Timers;
using System.Diagnostics;

using syvovio.myclass;
using partydj.myclass;
using partydj.mycontrol;
using partydj;

namespace syvovio.mycontrol
{
	public partial class statusbar : UserControl
	{
		/// <summary>
		/// Set from outside this class; when non-null, the playlist count and the info popup use
		/// this control's media list instead of the main form's active playlist.
		/// </summary>
		public playlist m_PlaylistControl;
		private MyToolStripProgressBar m_MyProgressBar;
		/// <summary>
		/// Static, so a single DSP window is shared by every status bar instance; showDsp recreates
		/// it once it is null or disposed.
		/// </summary>
		public static dsp m_dsp;
		private bool m_bLastPlaying;
		/// <summary>
		/// Reference to the media last set up on the progress bar; a different reference means a
		/// new track, so the bar's range is reset.
		/// </summary>
		private media m_LastPaintedMedia;
		private bool m_bLastRadioDJRunning;
		private int m_nLastRadioDJCount;

		/// <summary>
		/// Both start as "" so the first non-empty value read from the player is always painted.
		/// </summary>
		private string m_strLastVolume = "";
		private string m_strLastStatus = "";
		/// <summary>
		/// -1 means nothing has been painted yet; the seek check in processIdle stays off until a
		/// real position has been drawn once.
		/// </summary>
		private double m_nLastPosition = -1;

		public statusbar()
		{
			InitializeComponent();
			btnVolume.ToolTipText = "Click to change volume";

			m_MyProgressBar = new MyToolStripProgressBar();
			m_MyProgressBar.Width = 70;
			m_MyProgressBar.ProgressBar.Height = 12;
			m_MyProgressBar.ProgressBar.BackColor = Color.FromKnownColor(KnownColor.Control);
			m_MyProgressBar.ProgressBar.TextShadow = false;

			m_MyProgressBar.ProgressBar.ColorBarBorder = Color.FromKnownColor(KnownColor.PaleGreen);
			m_MyProgressBar.ProgressBar.ColorBarCenter = Color.FromKnownColor(KnownColor.PaleGreen);
			m_MyProgressBar.ProgressBar.GradientStyle = Framework.Controls.GradientMode.Horizontal;

			m_MyProgressBar.ProgressBar.SteepWidth = 1;
			m_MyProgressBar.ProgressBar.SteepDistance = 0;
			m_MyProgressBar.ProgressBar.Position = 0;

			m_MyProgressBar.ToolTipText = "Click to seek";
			m_MyProgressBar.MouseHover += new EventHandler(m_MyProgressBar_MouseHover);
			m_MyProgressBar.MouseLeave += new EventHandler(m_MyProgressBar_MouseLeave);
			m_MyProgressBar.MouseUp += new MouseEventHandler(m_MyProgressBar_MouseUp);
			// Index 2 puts the bar after lblStatus and toolStripStatusLabel3 and before
			// toolStripStatusLabel1, following the item order set in InitializeComponent.
			this.statusStrip.Items.Insert(2, m_MyProgressBar);

			// Application.Idle fires only when the message queue empties. This UI-thread timer
			// keeps the strip updating every 450 ms even when no messages arrive, and both run
			// processIdle on the UI thread. Both are released when the status bar is disposed.
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer(this.components);
			t.Interval = 450;
			t.Tick += new EventHandler(t_Tick);
			t.Start();

			Application.Idle += new EventHandler(Application_Idle);
			// The handler is static, so without this removal the application would keep calling
			// processIdle on a disposed control.
			this.Disposed += delegate { Application.Idle -= new EventHandler(Application_Idle); };
		}

		private void m_MyProgressBar_MouseUp(object sender, MouseEventArgs e)
		{
			showProgressDialog();
		}

		private void m_MyProgressBar_MouseLeave(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Default;
		}

		private void m_MyProgressBar_MouseHover(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Hand;
		}

		private void m_MyProgressBar_Click(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// The seek form is always created and placed 39 px above and 50 px left of the progress
		/// bar's screen rectangle, but it is only shown when the player has a last played media.
		/// </summary>
		private void showProgressDialog()
		{
			seek f = new seek();
			int w = f.Bounds.Width;
			int h = f.Bounds.Height;
			Rectangle s = statusStrip.RectangleToScreen(m_MyProgressBar.Bounds);
			f.Top = s.Top - 39;
			f.Left = s.Left - 50;
			if (staticplayer.getLastPlayedMedia() != null)
			{
				f.Show();
			}
		}

		void Application_Idle(object sender, EventArgs e)
		{
			processIdle();
		}

		void t_Tick(object sender, EventArgs e)
		{
			processIdle();
		}

		private void btnCurrentSongInfo_Click(object sender, EventArgs e)
		{
			showArtAndLyrics();
		}

		/// <summary>
		/// Runs on every timer tick and every idle event, so each section reads the player and
		/// writes a control only when the value differs from the cached one. Any exception is
		/// swallowed by the outer catch, which ends the rest of that pass but leaves later passes
		/// running.
		/// </summary>
		public void processIdle()
		{
			try
			{
				// Volume
				string strVolume = staticplayer.getVolumePercentString();
				if (m_strLastVolume != strVolume)
				{
					btnVolume.Text = strVolume;
					m_strLastVolume = strVolume;
				}

				// Status
				string sStatus = staticplayer.getStatus();
				if (m_strLastStatus != sStatus)
				{
					lblStatus.Text = sStatus;
					m_strLastStatus = sStatus;
				}

				// Count
				if (Program.m_MainForm.getActivePlaylist() != null)
				{
					// The count is refreshed on every pass, not just on change, and
					// m_PlaylistControl is only consulted when the main form also has an active
					// playlist.
					if (this.m_PlaylistControl != null)
					{
						btnInfo.Text = "Count: " + this.m_PlaylistControl.listView.m_Medias.Count;
					}
					else
					{
						btnInfo.Text = "Count: " + Program.m_MainForm.getActivePlaylist().listView.m_Medias.Count;
					}
					btnInfo.ToolTipText = "Click for playlist summary";
				}
				else
				{
					btnInfo.Text = "No info";
					btnInfo.ToolTipText = "No information";
				}

				// RadioDJ
				try
				{
					// The as cast yields null for any player that is not a bassplayer, so the
					// whole broadcasting section is skipped for other players. Its own catch keeps
					// a broadcasting failure from stopping the progress update below.
					player p = staticplayer.getCurrentPlayer() as bassplayer;
					if (p is bassplayer)
					{
						bassplayer b = p as bassplayer;
						if (b.isBroadcasting() != m_bLastRadioDJRunning)
						{
							m_bLastRadioDJRunning = b.isBroadcasting();
							if (m_bLastRadioDJRunning)
							{
								m_nLastRadioDJCount = b._broadCast.Server.GetListeners(null);
								btnRadioDJ.Text = m_nLastRadioDJCount + " listeners";
							}
							else
							{
								btnRadioDJ.Text = "RadioDJ";
							}
						}

						// did listeners changed?
						if (m_nLastRadioDJCount != b._broadCast.GetListeners(null))
						{
							// When the count changes, the label is rewritten and a non-balloon
							// tooltip is shown near the button for 4000 ms; hiding it first
							// replaces any tooltip still on screen.
							m_nLastRadioDJCount = b._broadCast.Server.GetListeners(null);

							btnRadioDJ.Text = b._broadCast.Server.GetListeners(null) + " listeners";

							toolTip1.Hide(this);
							toolTip1.IsBalloon = false;
							toolTip1.ShowAlways = true;
							toolTip1.ToolTipTitle = "RadioDJ";
							toolTip1.UseAnimation = true;
							toolTip1.UseFading = true;
							toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;

							toolTip1.SetToolTip(Program.m_MainForm.StatusBarControl, "");
							toolTip1.Show("Has " + b._broadCast.Server.GetListeners(null) + " connection(s)", this, btnRadioDJ.Bounds.Left + 28, btnRadioDJ.Bounds.Top + 9, 4000);
						}
					}
				}
				catch { }

				// Progress
				if (staticplayer.isPlaying())
				{
					media m = staticplayer.getLastPlayedMedia();
					// Only on a track change are the range reset and the art and buy buttons made
					// visible. Because m_LastPaintedMedia is not cleared on stop, replaying the
					// same media skips this block.
					if (m != m_LastPaintedMedia)
					{
						m_MyProgressBar.Visible = true;
						m_MyProgressBar.ProgressBar.PositionMin = 0;
						m_MyProgressBar.ProgressBar.PositionMax = staticplayer.getDuration();
						btnArt.Visible = true;
						btnBuyIt.Visible = true;
						m_LastPaintedMedia = staticplayer.getLastPlayedMedia();
					}

					double nPos = staticplayer.getPosition();

					// seeking?
					if (m_MyProgressBar.ProgressBar.mShouldUse &&
						!m_MyProgressBar.ProgressBar.mMouseDown &&
						m_nLastPosition != m_MyProgressBar.ProgressBar.Position &&
						m_nLastPosition != -1 &&
						m_LastPaintedMedia == staticplayer.getLastPlayedMedia())
					{
						// Reached when the user has dragged the bar: it is in use, the mouse is
						// released, and its Position differs from the last painted one for the
						// same media. The bar position is scaled to the stream length; with
						// PositionMax 240 and duration 240, a Position of 60 seeks to 60.
						// Recording it in m_nLastPosition keeps the next pass from seeking again.
						nPos = m_MyProgressBar.ProgressBar.Position;
						double posmax = m_MyProgressBar.ProgressBar.PositionMax;
						double seek = 0;
						double StreamLength = staticplayer.getDuration();
						seek = nPos / posmax * StreamLength;

						staticplayer.setPosition(seek);
						m_nLastPosition = nPos;
					}

					// did it change?
					if (m_nLastPosition != nPos)
					{
						// PositionMax is refreshed here as well, so a duration that becomes known
						// after the track starts still updates the range.
						m_MyProgressBar.ProgressBar.Position = nPos;
						m_MyProgressBar.ProgressBar.PositionMax = staticplayer.getDuration();
						m_MyProgressBar.ProgressBar.Text = staticplayer.getPositionString() + "-" + staticplayer.getDurationString();
						m_MyProgressBar.ProgressBar.Show();
						m_nLastPosition = nPos;
					}

					m_bLastPlaying = true;

					// Radio stations still run the update above but then hide the bar, leaving no
					// seek target.
					if (staticplayer.getLastPlayedMedia().m_bIsRadioStation)
					{
						m_MyProgressBar.Visible = false;
					}
				}
				else
				{
					// When nothing is playing, the art and buy buttons stay visible and only the
					// progress bar is hidden.
					btnArt.Visible = true;
					btnBuyIt.Visible = true;
					m_MyProgressBar.Visible = false;
					m_bLastPlaying = false;
				}
			}
			catch { }
		}

		public void showArtAndLyrics()
		{
			showArtsAndLyrics(false);
		}

		/// <summary>
		/// The info form is created and placed 354 px above and 220 px left of the art button even
		/// when there is no media; it is only shown when the player has a last played media, with
		/// its title built from that media.
		/// </summary>
		public void showArtsAndLyrics(bool bJumpToAlbumArt)
		{
			Cursor.Current = Cursors.WaitCursor;
			currentsonginfo c = new currentsonginfo();
			c.m_bJumpToAlbumArt = bJumpToAlbumArt;
			int w = c.Bounds.Width;
			int h = c.Bounds.Height;
			Rectangle s = statusStrip.RectangleToScreen(btnArt.Bounds);
			c.Top = s.Top - 354;
			c.Left = s.Left - 220;
			media m = staticplayer.getLastPlayedMedia();
			if (m != null)
			{
				c.Text = "Lyrics & Art - " + m.m_strDisplay;
				c.Show();
			}
			Cursor.Current = Cursors.Default;
		}

		private void PlayPopupMenu_Click(object sender, EventArgs e)
		{
			showVolume();
		}

		private void showVolume()
		{
			// The volume popup is forced to 46 by 118 px and placed so its bottom edge meets the
			// top of the volume button.
			status s = new status();
			int w = s.Bounds.Width;
			int h = s.Bounds.Height;
			Rectangle c = statusStrip.RectangleToScreen(btnVolume.Bounds);
			s.Top = c.Top - 118;
			s.Left = c.Left + 6;
			s.Width = 46;
			s.Height = 118;
			s.Show();
		}

		private void btnInfo_Click(object sender, EventArgs e)
		{
			if (this.m_PlaylistControl != null)
			{
				// A remote media list opens the info form through m_PlaylistControl and returns
				// early, without needing an active playlist in the main form.
				if (this.m_PlaylistControl.listView.m_Medias.m_bIsRemote)
				{
					info frmInfo = new info();
					int w = frmInfo.Bounds.Width;
					int h = frmInfo.Bounds.Height;
					Rectangle r = statusStrip.RectangleToScreen(btnInfo.Bounds);
					frmInfo.Top = r.Top - 160;
					frmInfo.Left = r.Left - 120;
					frmInfo.m_Medias = m_PlaylistControl.listView.m_Medias;
					frmInfo.Show();

					return;
				}
			}

			if (Program.m_MainForm.getActivePlaylist() == null)
			{
				return;
			}
			info c = new info();
			int w1 = c.Bounds.Width;
			int h1 = c.Bounds.Height;
			Rectangle r1 = statusStrip.RectangleToScreen(btnInfo.Bounds);
			c.Top = r1.Top - 160;
			c.Left = r1.Left - 120;
			c.m_Medias = Program.m_MainForm.getActivePlaylist().listView.m_Medias;
			c.Show();
		}

		private void showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showArtAndLyrics();
		}

		private void showLyricsAndArtOfTheSelectedMediaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showFocusedArts();
		}

		/// <summary>
		/// Unlike showArtsAndLyrics, this passes the focused media to the form through m_Media and
		/// returns before creating a form when there is no active playlist or no focused item.
		/// </summary>
		private void showFocusedArts()
		{
			if (Program.m_MainForm.getActivePlaylist() == null)
			{
				return;
			}
			media m = Program.m_MainForm.getActivePlaylist().getFocusedMedia();
			if (m == null)
			{
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			currentsonginfo c = new currentsonginfo();

			int w = c.Bounds.Width;
			int h = c.Bounds.Height;
			Rectangle s = statusStrip.RectangleToScreen(btnArt.Bounds);
			c.Top = s.Top - 354;
			c.Left = s.Left - 220;
			c.m_Media = m;
			c.Text = "Lyrics & Art - " + m.m_strDisplay;
			c.Show();
			Cursor.Current = Cursors.Default;
		}

		private void btnArt_ButtonClick(object sender, EventArgs e)
		{
			showArtAndLyrics();
		}

		private void showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			showArtAndLyrics();
		}

		/// <summary>
		/// The designer wires this handler, not the one above, so the selected-media menu item
		/// delegates to the playlist's own showArt, placed by the art button bounds.
		/// </summary>
		private void showLyricsAndArtOfTheSelectedMediaToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			if (Program.m_MainForm.getActivePlaylist() != null)
			{
				Program.m_MainForm.getActivePlaylist().showArt(btnArt.Bounds);
			}
		}

		private void btnBuyIt_ButtonClick(object sender, EventArgs e)
		{
			buyFocusedMedia();
		}

		private void buy()
		{
            media m = staticplayer.getLastPlayedMedia();
            if (m == null)
            {
                return;
            }
            buyFromAmazon(m);
        }

        private void buyFromAmazon(media m)
        {
            Cursor.Current = Cursors.WaitCursor;
            Process proc = new Process();
            proc.EnableRaisingEvents = false;
            string url = "http://www.amazon.com/s/?ie=UTF8&tag=ASSOCIATE_TAG&index=full&link%5Fcode=qs&field-keywords=[keywords]&sourceid=syvovio-search";
            // Artist and album are joined by a space and escaped before substitution; artist "A B"
            // and album "C" become A%20B%20C in the query.
            string keyWords = m.m_strArtist + " " + m.m_strAlbum;
            url = url.Replace("[keywords]", Uri.EscapeDataString(keyWords));
            // Shell execution with the open verb hands the URL to the system's default handler;
            // disposing the Process object afterwards only releases this program's handle to it.
            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.Arguments = "";
            proc.StartInfo.FileName = url;
            proc.StartInfo.Verb = "open";
            proc.Start();
            proc.Dispose();
            Application.DoEvents();
            Cursor.Current = Cursors.Default;
        }

		private void mediaBeingPlayedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			buy();
		}

		private void selectedMediaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			buyFocusedMedia();
		}

		public void buyFocusedMedia()
		{
			if (Program.m_MainForm.getActivePlaylist() == null)
			{
				return;
			}
            media m = Program.m_MainForm.getActivePlaylist().getFocusedMedia();
            if (m == null)
            {
                return;
            }
            buyFromAmazon(m);
        }

		private void volumeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showVolume();
		}

		private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
		{
			showVolume();
		}

		private void equalizerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showEqualizer();
		}

		public void showEqualizer()
		{
			// The check matches the exact type name, so a subclass of bassplayer or a null player
			// (read as "") fails it.
			if (Convert.ToString(staticplayer.getCurrentPlayer()) != "syvovio.myclass.bassplayer")
			{
				MessageBox.Show(this, "Equalizer is not available for the kind of media being played", "SyvoVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			eq e = new eq();
			Rectangle s = statusStrip.RectangleToScreen(btnVolume.Bounds);
			e.Top = s.Top - 169;
			e.Left = s.Left - 500;
			e.Show();
		}

		private void soundEffecToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showDsp();
		}

		public void showDsp()
		{
			if (Convert.ToString(staticplayer.getCurrentPlayer()) != "syvovio.myclass.bassplayer")
			{
				MessageBox.Show(this, "Equalizer is not available for the kind of media being played", "SyvoVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// A window kept from an earlier call is reused; it is rebuilt only when missing or
			// already disposed, which happens once it has been closed.
			if (m_dsp == null)
			{
				m_dsp = new dsp();
			}
			if (m_dsp.IsDisposed)
			{
				m_dsp = new dsp();
			}
			Rectangle s = statusStrip.RectangleToScreen(btnVolume.Bounds);
			m_dsp.Top = s.Top - 170;
			m_dsp.Left = s.Left - 530;
			m_dsp.Show();
		}

		private void dSPToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showDsp();            
		}

		private void radioDJToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showRadioDJ();
		}

		private void btnRadioDJ_ButtonClick(object sender, EventArgs e)
		{
			showRadioDJ();
		}

		private void showRadioDJ()
		{
			// Pending messages are processed before the player check, and the broadcasting dialog
			// is modal, so this handler blocks until it closes.
			Application.DoEvents();
			player p = staticplayer.getCurrentPlayer() as bassplayer;
			if (p is bassplayer)
			{
				main.m_Broadcasting.ShowDialog();
			}
			else
			{
				MessageBox.Show(this, "Broadcasting is available only when playing music!", "SyvoVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
        
        private void startTheMicrophoneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			startStopRecording();
		}

		/// <summary>
		/// Reads the main form's microphone menu check to decide whether to start or stop. When
		/// starting fails, or the player is not a bassplayer, the check is cleared so the menu
		/// matches the real recording state.
		/// </summary>
		public void startStopRecording()
		{
			player p = staticplayer.getCurrentPlayer() as bassplayer;
			if (p is bassplayer)
			{
				bassplayer b = p as bassplayer;
				if (Program.m_MainForm.useMicrophoneToolStripMenuItem.Checked)
				{
					if (!b.startRecording())
					{
						MessageBox.Show(this, "Using microphone is available only when playing music!", "SyvoVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						Program.m_MainForm.useMicrophoneToolStripMenuItem.Checked = false;
						return;
					}
				}
				else
				{
					b.stopRecording();
				}
			}
			else
			{
				MessageBox.Show(this, "Using microphone is available only when playing music!", "SyvoVio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				Program.m_MainForm.useMicrophoneToolStripMenuItem.Checked = false;
			}
		}

		private void btnRadioDJ_Click(object sender, EventArgs e)
		{
			showRadioDJ();
		}

		private void toolStripDropDownButton1_Click(object sender, EventArgs e)
		{
			showRadioDJ();
		}
	}
}
