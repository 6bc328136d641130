namespace syvovio.mycontrol
{
	partial class statusbar
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(statusbar));
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.btnArt = new System.Windows.Forms.ToolStripSplitButton();
			this.showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showLyricsAndArtOfTheSelectedMediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btnBuyIt = new System.Windows.Forms.ToolStripSplitButton();
			this.selectedMediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mediaBeingPlayedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btnRadioDJ = new System.Windows.Forms.ToolStripDropDownButton();
			this.btnInfo = new System.Windows.Forms.ToolStripDropDownButton();
			this.btnVolume = new System.Windows.Forms.ToolStripSplitButton();
			this.volumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.equalizerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dSPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.statusStrip.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip
			// 
			this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
			this.statusStrip.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.toolStripStatusLabel3,
            this.toolStripStatusLabel1,
            this.btnArt,
            this.btnBuyIt,
            this.btnRadioDJ,
            this.btnInfo,
            this.btnVolume});
			this.statusStrip.Location = new System.Drawing.Point(0, 115);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
			this.statusStrip.ShowItemToolTips = true;
			this.statusStrip.Size = new System.Drawing.Size(567, 22);
			this.statusStrip.TabIndex = 3;
			this.statusStrip.Text = "StatusStrip";
			// 
			// lblStatus
			// 
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(279, 17);
			this.lblStatus.Spring = true;
			this.lblStatus.Text = "Ready.";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			this.toolStripStatusLabel3.Size = new System.Drawing.Size(10, 17);
			this.toolStripStatusLabel3.Text = " ";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(10, 17);
			this.toolStripStatusLabel1.Text = " ";
			// 
			// btnArt
			// 
			this.btnArt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem,
            this.showLyricsAndArtOfTheSelectedMediaToolStripMenuItem});
			this.btnArt.Image = ((System.Drawing.Image)(resources.GetObject("btnArt.Image")));
			this.btnArt.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnArt.Name = "btnArt";
			this.btnArt.Size = new System.Drawing.Size(69, 20);
			this.btnArt.Text = "Lyrics";
			this.btnArt.ToolTipText = "Lyrics and album art";
			this.btnArt.ButtonClick += new System.EventHandler(this.btnArt_ButtonClick);
			// 
			// showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem
			// 
			this.showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem.Name = "showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem";
			this.showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem.Size = new System.Drawing.Size(317, 22);
			this.showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem.Text = "Lyrics and Album Art of Media Being Played";
			this.showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem.Click += new System.EventHandler(this.showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem_Click_1);
			// 
			// showLyricsAndArtOfTheSelectedMediaToolStripMenuItem
			// 
			this.showLyricsAndArtOfTheSelectedMediaToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.showLyricsAndArtOfTheSelectedMediaToolStripMenuItem.Name = "showLyricsAndArtOfTheSelectedMediaToolStripMenuItem";
			this.showLyricsAndArtOfTheSelectedMediaToolStripMenuItem.Size = new System.Drawing.Size(317, 22);
			this.showLyricsAndArtOfTheSelectedMediaToolStripMenuItem.Text = "Lyrics and Album Art of Selected Media";
			this.showLyricsAndArtOfTheSelectedMediaToolStripMenuItem.Click += new System.EventHandler(this.showLyricsAndArtOfTheSelectedMediaToolStripMenuItem_Click_1);
			// 
			// btnBuyIt
			// 
			this.btnBuyIt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectedMediaToolStripMenuItem,
            this.mediaBeingPlayedToolStripMenuItem});
			this.btnBuyIt.Image = ((System.Drawing.Image)(resources.GetObject("btnBuyIt.Image")));
			this.btnBuyIt.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnBuyIt.Name = "btnBuyIt";
			this.btnBuyIt.Size = new System.Drawing.Size(59, 20);
			this.btnBuyIt.Text = "Buy";
			this.btnBuyIt.ToolTipText = "Buy it on Amazon.com";
			this.btnBuyIt.Visible = false;
			this.btnBuyIt.ButtonClick += new System.EventHandler(this.btnBuyIt_ButtonClick);
			// 
			// selectedMediaToolStripMenuItem
			// 
			this.selectedMediaToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.selectedMediaToolStripMenuItem.Name = "selectedMediaToolStripMenuItem";
			this.selectedMediaToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
			this.selectedMediaToolStripMenuItem.Text = "Buy Selected Media";
			this.selectedMediaToolStripMenuItem.Click += new System.EventHandler(this.selectedMediaToolStripMenuItem_Click);
			// 
			// mediaBeingPlayedToolStripMenuItem
			// 
			this.mediaBeingPlayedToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.mediaBeingPlayedToolStripMenuItem.Name = "mediaBeingPlayedToolStripMenuItem";
			this.mediaBeingPlayedToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
			this.mediaBeingPlayedToolStripMenuItem.Text = "Buy Media Being Played";
			this.mediaBeingPlayedToolStripMenuItem.Click += new System.EventHandler(this.mediaBeingPlayedToolStripMenuItem_Click);
			// 
			// btnRadioDJ
			// 
			this.btnRadioDJ.Image = ((System.Drawing.Image)(resources.GetObject("btnRadioDJ.Image")));
			this.btnRadioDJ.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRadioDJ.Name = "btnRadioDJ";
			this.btnRadioDJ.ShowDropDownArrow = false;
			this.btnRadioDJ.Size = new System.Drawing.Size(69, 20);
			this.btnRadioDJ.Text = "RadioDJ";
			this.btnRadioDJ.Click += new System.EventHandler(this.toolStripDropDownButton1_Click);
			// 
			// btnInfo
			// 
			this.btnInfo.Image = ((System.Drawing.Image)(resources.GetObject("btnInfo.Image")));
			this.btnInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnInfo.Name = "btnInfo";
			this.btnInfo.ShowDropDownArrow = false;
			this.btnInfo.Size = new System.Drawing.Size(48, 20);
			this.btnInfo.Text = "Info";
			this.btnInfo.ToolTipText = "Playlist statistics";
			this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
			// 
			// btnVolume
			// 
			this.btnVolume.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.volumeToolStripMenuItem,
            this.toolStripMenuItem4,
            this.equalizerToolStripMenuItem,
            this.dSPToolStripMenuItem});
			this.btnVolume.Image = ((System.Drawing.Image)(resources.GetObject("btnVolume.Image")));
			this.btnVolume.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnVolume.Name = "btnVolume";
			this.btnVolume.Size = new System.Drawing.Size(67, 20);
			this.btnVolume.Text = "100%";
			this.btnVolume.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
			// 
			// volumeToolStripMenuItem
			// 
			this.volumeToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.volumeToolStripMenuItem.Name = "volumeToolStripMenuItem";
			this.volumeToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.volumeToolStripMenuItem.Text = "&Volume";
			this.volumeToolStripMenuItem.Click += new System.EventHandler(this.volumeToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(127, 6);
			// 
			// equalizerToolStripMenuItem
			// 
			this.equalizerToolStripMenuItem.Name = "equalizerToolStripMenuItem";
			this.equalizerToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.equalizerToolStripMenuItem.Text = "&Equalizer...";
			this.equalizerToolStripMenuItem.Click += new System.EventHandler(this.equalizerToolStripMenuItem_Click);
			// 
			// dSPToolStripMenuItem
			// 
			this.dSPToolStripMenuItem.Name = "dSPToolStripMenuItem";
			this.dSPToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.dSPToolStripMenuItem.Text = "&DSP...";
			this.dSPToolStripMenuItem.Click += new System.EventHandler(this.dSPToolStripMenuItem_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.statusStrip);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.panel1.Size = new System.Drawing.Size(567, 139);
			this.panel1.TabIndex = 4;
			// 
			// toolTip1
			// 
			this.toolTip1.AutomaticDelay = 1000;
			this.toolTip1.AutoPopDelay = 10000;
			this.toolTip1.InitialDelay = 1000;
			this.toolTip1.IsBalloon = true;
			this.toolTip1.ReshowDelay = 1000;
			this.toolTip1.ShowAlways = true;
			this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTip1.ToolTipTitle = "Media Information";
			// 
			// statusbar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "statusbar";
			this.Size = new System.Drawing.Size(567, 139);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		public System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
		private System.Windows.Forms.ToolStripDropDownButton btnInfo;
		private System.Windows.Forms.ToolStripMenuItem showLyicsAndArtOfTheLastPlayedMediaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showLyricsAndArtOfTheSelectedMediaToolStripMenuItem;
		private System.Windows.Forms.ToolStripSplitButton btnBuyIt;
		private System.Windows.Forms.ToolStripMenuItem selectedMediaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mediaBeingPlayedToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		public System.Windows.Forms.ToolStripSplitButton btnArt;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolStripSplitButton btnVolume;
		private System.Windows.Forms.ToolStripMenuItem volumeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem equalizerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dSPToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripDropDownButton btnRadioDJ;
		public System.Windows.Forms.ToolTip toolTip1;

	}
}
