/*
 * Hosts one playlist as a Windows Forms user control: a virtual list view draws each row on
 * request from the medias collection on listView.m_Medias, while an optional tree above it narrows
 * the rows by genre, artist or album. A background loop started in OnLoad reads information for
 * unread media and posts row repaints back to the UI thread, and the Invoke/BeginInvoke helper
 * methods carry every cross-thread list access. Editing commands (import, paste, cut, sort,
 * filter, schedule) change the collection first and then resize or repaint the list, folder
 * imports run on a worker while a shared progress dialog is shown modally, and playback goes
 * through the static player class. While the tree shows a subset, m_ShowMedias holds it and
 * m_Medias keeps the full playlist, and file imports switch the list back to m_Medias for their
 * duration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using partydj.myclass;
using partydj.forms;

namespace partydj.mycontrol
{
    /// <summary>
    /// InitializeComponent builds a split container with the media tree in Panel1, collapsed at
    /// first, and the virtual DragAndDropListView in Panel2; every row the list paints comes from
    /// the collection stored on listView.m_Medias.
    /// </summary>
    public class playlist : UserControl
    {
        /// <summary>
        /// Stop flag for the info-scanner loop: infoScanner_DoWork tests it before each pass,
        /// killProcessThread and Dispose set it, and this class never sets it back to false, so a
        /// pass already under way still finishes before the worker returns.
        /// </summary>
        public bool m_bInfoScannerShouldDie = false;
        /// <summary>
        /// Item that last received tooltip text in listView_Click; the selection and mouse-move
        /// handlers compare other items with it by their Text, so two rows whose first column reads
        /// the same count as the same item.
        /// </summary>
        ListViewItem m_LastListViewItemWithToolTip = null;
        public string m_strSortOrder = "asc";
        /// <summary>
        /// True when only the display column is wanted; rearrangeColumns then moves column 6 to the
        /// front and zeroes columns 0 to 3, and autosizeColumns stretches column 6 instead of
        /// column 3.
        /// </summary>
        public bool m_bShowOnlyDisplay = false;
        private ImageList m_ImageList = new ImageList();
        /// <summary>
        /// Collection the list shows while the tree filters it: the full playlist when the tree
        /// root is chosen, a subset from m_Medias.select otherwise, and null until a tree node is
        /// first selected.
        /// </summary>
        private partydj.myclass.medias m_ShowMedias = null;
        /// <summary>
        /// Full playlist attached through setPlayList; the tree is built from it and filtered
        /// subsets are taken from it, so while it is null the tree handlers do nothing.
        /// </summary>
        private partydj.myclass.medias m_Medias = null;

        /// <summary>
        /// Win32 entry point in uxtheme; the constructor does not check the returned HRESULT.
        /// </summary>
        [DllImport("uxtheme", CharSet = CharSet.Unicode)]
        public extern static Int32 SetWindowTheme(IntPtr hWnd,String textSubAppName,String textSubIdList);

        /// <summary>
        /// Row last scrolled into view as next to play; listView_RetrieveVirtualItem runs for the
        /// same row on every repaint, and comparing with this keeps it from scrolling the list
        /// again until the next-to-play row changes.
        /// </summary>
        int m_nLastEnsureVisibleIndex = -1;

        /// <summary>
        /// Folder handed from importFolder(string) to importWorker_DoWork, which reads it on the
        /// worker thread; it is written just before that worker starts.
        /// </summary>
        string m_strFolderToImport = "";
        /// <summary>
        /// FullPath of the tree node last selected; after the tree is rebuilt,
        /// reselectMediaWalkerSelection looks this path up to select the same node again.
        /// </summary>
        string m_strMediaWalkerFullPath = "";

        /// <summary>
        /// One progress dialog shared by folder import and watch-folder refresh: the UI thread
        /// shows it modally while a background worker runs, the worker calls End on it when done,
        /// and the recursive import polls its IsAborting flag between folders.
        /// </summary>
        forms.progress m_progress = new progress();

        public playlist()
        {
            // Creates the child controls; the lines below touch cboOrder and listView, so this has
            // to run first.
            InitializeComponent();

            // Index 2 is "Artist | Album"; setting it raises cboOrder_SelectedIndexChanged, which
            // returns at once because m_Medias is still null, so no tree is built yet.
            cboOrder.SelectedIndex = 2;

            // Gives the list an empty collection so handlers that run before setPlayList find an
            // object to read counts from rather than null.
            this.listView.m_Medias = new partydj.myclass.medias();
            // Applies the explorer visual style to the list view's native window, which needs the
            // handle already created. uxtheme exists only on Windows; elsewhere the list keeps its
            // plain style.
            try
            {
                SetWindowTheme(this.listView.Handle, "explorer", null);
            }
            catch (DllNotFoundException)
            {
            }
        }

        /// <summary>
        /// Runs once the control is loaded, after setPlayList may already have replaced the
        /// collection, so the back link below lands on whatever collection the list holds at that
        /// moment.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Back link from the collection to this control, used by code that holds only the
            // collection, such as setAsNextToBePlayed and addToLoopPlaylist reaching the looping
            // playlist's control through staticplayer.getLoopMedias().
            listView.m_Medias.m_PlaylistControl = this;
            // The worker has no completion handler; it ends only when infoScanner_DoWork leaves
            // its loop after m_bInfoScannerShouldDie is set.
            BackgroundWorker infoScanner = new BackgroundWorker();
            infoScanner.DoWork += new DoWorkEventHandler(infoScanner_DoWork);
            infoScanner.RunWorkerAsync();
            base.OnLoad(e);
        }

        /// <summary>
        /// Only raises the flag and returns; it does not wait for the scanner, which can still be
        /// inside a pass and posting redraws for a while afterwards.
        /// </summary>
        public void killProcessThread()
        {
            m_bInfoScannerShouldDie = true;
        }

        /// <summary>
        /// Hides and collapses the tree panel so the list fills the whole control.
        /// </summary>
        public void populate()
        {
            //Panels
            splitContainer1.Panel1.Hide();
            splitContainer1.Panel1Collapsed = true;
        }

        /// <summary>
        /// Rebuilds the tree under a single "All" root whose empty Tag means no filter; each field
        /// named in cboOrder becomes one tree level.
        /// </summary>
        public void populateMediaWalker()
        {
            SuspendLayout();

            treeView.Nodes.Clear();
            TreeNode n = treeView.Nodes.Add("All");
            n.Tag = "";

            // The combo text is split on '|', trimmed and lowercased into field names, e.g. "Genre
            // | Artist | Album" becomes genre, artist, album, giving three nested levels.
            string s = cboOrder.Text;
            string[] arr = s.Split(new char[] { '|' });
            ArrayList arrFilter = new ArrayList();
            foreach(string st in arr)
            {
                arrFilter.Add(st.Trim().ToLower());
            }

            // Right after Clear and one Add, the tree's first visible node is the new "All" root,
            // so the recursive populate hangs every level below it, starting with an empty filter.
            populate(arrFilter, treeView.TopNode, "");

            // Opens only the root, so the first field's values are visible and deeper levels stay
            // collapsed.
            n.Expand();
            treeView.ResumeLayout();
            ResumeLayout();
        }

        /// <summary>
        /// Stores the mode and reapplies the column layout at once, which also resizes the title
        /// column.
        /// </summary>
        public void setDisplayOnly(bool bDisplayOnly)
        {
            m_bShowOnlyDisplay = bDisplayOnly;
            rearrangeColumns();
        }

        /// <summary>
        /// Column index 6 is TitleColumn (the display string) and indices 0 to 3 are artist, album,
        /// track and title; in display-only mode the display column is shown first and the other
        /// four get zero width, while duration and quality keep theirs.
        /// </summary>
        private void rearrangeColumns()
        {
            if (m_bShowOnlyDisplay)
            {
                // Leaving display-only mode removed the display column; it is put back.
                if (!listView.Columns.Contains(TitleColumn))
                {
                    listView.Columns.Add(TitleColumn);
                }
                // DisplayIndex only changes where a column appears on screen; data indices stay
                // put, so subitem 6 from listView_RetrieveVirtualItem still fills column 6.
                listView.Columns[6].DisplayIndex = 0;
                listView.Columns[0].DisplayIndex = 6;

                listView.Columns[0].Width = 0;
                listView.Columns[1].Width = 0;
                listView.Columns[2].Width = 0;
                listView.Columns[3].Width = 0;
                listView.Columns[6].Width = 142;
            }
            else
            {
                try
                {
                    // Puts both columns back in their designer positions and the widths back to
                    // the designer values before the display column is taken out.
                    listView.Columns[6].DisplayIndex = 6;
                    listView.Columns[0].DisplayIndex = 0;
                    listView.Columns[0].Width = 134;
                    listView.Columns[1].Width = 146;
                    listView.Columns[2].Width = 30;
                    listView.Columns[3].Width = 142;
                    listView.Columns[6].Width = 0;
                    // Leaving display-only mode removes the display column (entering it again adds
                    // it back). A second call in a row finds no column 6, and the empty catch
                    // ignores that.
                    listView.Columns.RemoveAt(6);
                }
                catch { }
            }
            // Gives the title column (3, or 6 in display-only mode) whatever width is left, so it
            // has to follow the width changes above.
            autosizeColumns();
        }

        /// <summary>
        /// Recursive tree builder: takes the first field from arrFilter, asks m_Medias for the
        /// distinct values of that field under strFilter, adds one node per value with a filter
        /// expression in its Tag, and recurses with the remaining fields.
        /// </summary>
        private void populate(ArrayList arrFilter, TreeNode ParentNode, string strFilter)
        {
            // No fields left means the caller's nodes are the deepest level.
            if (arrFilter.Count == 0)
            {
                return;
            }

            // Works on a shallow copy because RemoveAt below would otherwise drop the field from
            // the caller's list, which the caller's own loop still passes to its later siblings.
            ArrayList arr = arrFilter.Clone() as ArrayList;

            string strField = arr[0].ToString();
            arr.RemoveAt(0);

            // strFilter is the expression built so far, so the distinct values come only from
            // media matching all ancestor levels; how getDistinct evaluates it is up to medias.
            ArrayList arrDistinct = m_Medias.getDistinct(strFilter, strField);
            foreach (string s in arrDistinct)
            {
                TreeNode n = null;
                // A null parent puts the value at the tree's root level; populateMediaWalker
                // always passes a node, so its values hang under "All".
                if (ParentNode == null)
                {
                    n = treeView.Nodes.Add(s.ToLower());
                }
                else
                {
                    n = ParentNode.Nodes.Add(s.ToLower());
                }

                // Chooses the node icon by field; a field other than genre, artist or album keeps
                // the tree's default image set in the designer.
                switch (strField.ToLower())
                {
                    case "genre" :
                        n.ImageIndex = 0;
                        n.SelectedImageIndex = 0;
                        break;
                    case "artist" :
                        n.ImageIndex = 1;
                        n.SelectedImageIndex = 1;
                        break;
                    case "album" :
                        n.ImageIndex = 2;
                        n.SelectedImageIndex = 2;
                        break;
                }

                // Single quotes are doubled so a value containing one stays inside the quoted
                // literal: genre Rock'n'Roll becomes genre='Rock''n''Roll'.
                string sNewFilter = strField + "='" + s.Replace("'","''") + "'";
                // The first level has an empty filter; deeper levels chain onto it with " and ",
                // e.g. genre='rock' and artist='x'.
                if (strFilter != "")
                {
                    sNewFilter = strFilter + " and " + sNewFilter;
                }

                // The Tag carries the whole expression from the root down, which
                // treeView_AfterSelect reads when the node is chosen.
                n.Tag = sNewFilter;
                populate(arr, n, sNewFilter);
            }
        }

        /// <summary>
        /// Background loop started in OnLoad: while some media are unread it walks the whole
        /// collection, reads each unread media, and between items refills whatever rows are on
        /// screen first; each row is repainted through BeginInvoke so the worker never waits for
        /// painting.
        /// </summary>
        private void infoScanner_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!m_bInfoScannerShouldDie)
            {
                try
                {
                    // Reset at the start of every pass so the first item of each pass always
                    // checks the visible rows.
                    int nOldFirstVisibleIndex = -1;
                    int nOldLastVisibleIndex = -1;

                    // Idle test: m_lProcessed counts media already read, and rescan and editTag
                    // lower it so this test fails and a new pass starts; until then the loop
                    // checks again every 2 seconds.
                    if (listView.m_Medias.m_lProcessed == listView.m_Medias.Count)
                    {
                        Thread.Sleep(2000);
                        continue;
                    }

                    bool bReadUnprocessedMedia = false;
                    // Walks the collection the list shows now; an exception anywhere in the pass,
                    // including from the collection changing during the walk, lands in the outer
                    // catch and the next pass starts again from the first item.
                    foreach (partydj.myclass.media m in listView.m_Medias)
                    {
                        // Only unread media are read, so a pass over an already read collection
                        // costs just the sleeps and redraws.
                        if (!m.m_bProcessed)
                        {
                            try
                            {
                                // Read failures are ignored; the media still counts toward the
                                // full repaint at the end of the pass.
                                m.populate(); //Don't care if it is from partydj
                            }
                            catch{ }

                            bReadUnprocessedMedia = true;
                        }

                        // 15 ms per item, read or not, so a pass over 1,000 media takes at least
                        // 15 seconds and keeps the worker from hogging the CPU.
                        Thread.Sleep(15);

                        // Both helpers run on the UI thread through Invoke and block this thread
                        // until they return.
                        ListViewItem FirstVisibleItem = getFirstVisibleItem();
                        ListViewItem LastVisibleItem = getLastVisibleItem();
                        if (FirstVisibleItem != null && LastVisibleItem != null)
                        {
                            // On the first item of a pass both old indices are -1, so this always
                            // runs; later it runs again only when scrolling changed the top or
                            // bottom row, e.g. a jump from rows 0 to 20 to rows 40 to 60 reads the
                            // unread ones among rows 40 to 60 before the walk goes on.
                            if (nOldFirstVisibleIndex != FirstVisibleItem.Index ||
                                nOldLastVisibleIndex != LastVisibleItem.Index)
                            {
                                for (int i = FirstVisibleItem.Index; i <= LastVisibleItem.Index; i++)
                                {
                                    // Row index and collection index are the same because the
                                    // virtual list is drawn straight from listView.m_Medias.
                                    partydj.myclass.media mvis = listView.m_Medias[i] as partydj.myclass.media;
                                    if (!mvis.m_bProcessed)
                                    {
                                        try
                                        {
                                            mvis.populate(); //Don't care if it is from partydj
                                        }
                                        catch { }
                                        // Repaints that row as soon as it is read, so visible rows
                                        // fill in one by one.
                                        refreshListViewItems(i, i);
                                    }
                                }
                                // Remembered only after the whole visible range is handled, so a
                                // scroll during that loop is caught on a later item.
                                nOldLastVisibleIndex = LastVisibleItem.Index;
                                nOldFirstVisibleIndex = FirstVisibleItem.Index;
                            }
                        }
                        // Repaints the current item's row; IndexOf gives -1 if the media left the
                        // collection meanwhile, and RedrawItems then throws on the UI thread,
                        // where refreshListViewItems swallows it.
                        refreshListViewItems(listView.m_Medias.IndexOf(m), listView.m_Medias.IndexOf(m));
                    }

                    // One full repaint per pass when anything new was read, which picks up rows
                    // that were not redrawn one by one.
                    if (bReadUnprocessedMedia)
                    {
                        invalidateListView();
                    }
                }
                catch
                {
                }
                // Short pause between busy passes; the 2-second wait above covers the idle case.
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Delegate used to marshal getListViewItemBounds onto the UI thread.
        /// </summary>
        private delegate Rectangle getListViewItemBoundsDelegate(int nIndex);
        /// <summary>
        /// Returns an item's bounds; called from another thread it re-enters itself through Invoke,
        /// which blocks until the UI thread answers, and unboxes the Rectangle it returns.
        /// </summary>
        private Rectangle getListViewItemBounds(int nIndex)
        {
            if (InvokeRequired)
            {
                getListViewItemBoundsDelegate d = new getListViewItemBoundsDelegate(getListViewItemBounds);
                return (Rectangle)Invoke(d, new object[] {nIndex});
            }
            return listView.Items[nIndex].Bounds;
        }

        private delegate void setVirtualListSizeDelegate(int nSize);
        /// <summary>
        /// Sets the virtual row count on the UI thread; from a worker it uses Invoke, so the worker
        /// waits until the new size is in place before it goes on.
        /// </summary>
        private void setVirtualListSize(int nSize)
        {
            if (InvokeRequired)
            {
                setVirtualListSizeDelegate d = new setVirtualListSizeDelegate(setVirtualListSize);
                Invoke(d, new object[] { nSize });
                return;
            }
            // The list asks listView_RetrieveVirtualItem only for indices below this size, so it
            // has to follow every change in the collection's count.
            listView.VirtualListSize = nSize;

            // Pumps pending messages so the list repaints with the new size before the call
            // returns.
            Application.DoEvents();
        }

        private delegate void refreshListViewItemsDelegate(int nFromIndex, int nToIndex);
        /// <summary>
        /// Repaints rows nFromIndex to nToIndex; from another thread it posts itself with
        /// BeginInvoke and returns at once, so the scanner never waits for painting.
        /// </summary>
        private void refreshListViewItems(int nFromIndex, int nToIndex)
        {
            if (InvokeRequired)
            {
                refreshListViewItemsDelegate d = new refreshListViewItemsDelegate(refreshListViewItems);
                BeginInvoke(d, new object[] { nFromIndex, nToIndex } );
                return;
            }

            try
            {
                // With invalidateOnly false the rows are repainted right away; indices outside the
                // current list make RedrawItems throw, and the empty catch drops that request.
                listView.RedrawItems(nFromIndex, nToIndex, false);
            }
            catch {}
        }

        private delegate void invalidateListViewDelegate();
        /// <summary>
        /// Posted asynchronously when called from other threads; the info scanner uses it after a
        /// pass that read new media.
        /// </summary>
        public void invalidateListView()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new invalidateListViewDelegate(invalidateListView));
                return;
            }
            // Invalidate marks the whole list dirty and Refresh paints it at once instead of
            // waiting for the next paint message.
            listView.Invalidate();
            listView.Refresh();
        }

        private delegate void invalidateListViewItemDelegate(Rectangle rect);
        /// <summary>
        /// Invalidates one rectangle of the list; from other threads it is posted with BeginInvoke.
        /// </summary>
        private void invalidateListViewItem(Rectangle rect)
        {
            if (InvokeRequired)
            {
                invalidateListViewItemDelegate d = new invalidateListViewItemDelegate(invalidateListViewItem);
                BeginInvoke(d, new object[] { rect });
                return;
            }
            listView.Invalidate(rect);
        }

        private delegate void ensureVisibleDelegate(int nIndex);
        /// <summary>
        /// Makes row nIndex the only selected row, focuses it and scrolls to it; callers on other
        /// threads get an asynchronous post, so the row is not yet selected when the call returns.
        /// </summary>
        private void ensureVisible(int nIndex)
        {
            if (InvokeRequired)
            {
                ensureVisibleDelegate d = new ensureVisibleDelegate(ensureVisible);
                BeginInvoke(d, new object[] { nIndex });
                return;
            }
          
            listView.SelectedIndices.Clear();
            listView.Items[nIndex].EnsureVisible();
            listView.Items[nIndex].Focused = true;
            listView.Items[nIndex].Selected = true;
        }

        private delegate ListViewItem getFirstVisibleItemDelegate();
        /// <summary>
        /// TopItem is the first row shown, or null when there are none; from other threads it is
        /// fetched through a blocking Invoke.
        /// </summary>
        private ListViewItem getFirstVisibleItem()
        {
            if (InvokeRequired)
            {
                getFirstVisibleItemDelegate d = new getFirstVisibleItemDelegate(getFirstVisibleItem);
                return (ListViewItem)Invoke(d);
            }
            return listView.TopItem;
        }

        private delegate ListViewItem getLastVisibleItemDelegate();
        /// <summary>
        /// Finds the lowest row fully inside the client area by walking down from TopItem; the
        /// first row cut by the bottom edge stops the walk, so if rows 0 to 16 fit and row 17 is
        /// half shown, row 16 is returned.
        /// </summary>
        private ListViewItem getLastVisibleItem()
        {
            if (InvokeRequired)
            {
                getLastVisibleItemDelegate d = new getLastVisibleItemDelegate(getLastVisibleItem);
                return (ListViewItem)Invoke(d);
            }

            ListViewItem LastVisibleItem = listView.TopItem;
            for (int i = listView.TopItem.Index+1; i < listView.Items.Count; i++)
            {
                // Each Items[i] access on a virtual list raises listView_RetrieveVirtualItem, so
                // the walk builds one item per visible row.
                if (!listView.ClientRectangle.Contains(listView.Items[i].Bounds))
                {
                    break;
                }
                LastVisibleItem = listView.Items[i];
            }
            return LastVisibleItem;
        }

        /// <summary>
        /// Same bottom-row walk as getLastVisibleItem, run on the caller's thread, then an
        /// inclusive range test: with rows 10 to 26 on screen, 10 and 26 give true and 27 gives
        /// false.
        /// </summary>
        public bool isIndexVisible(int nIndex)
        {
            ListViewItem LastVisibleItem = listView.TopItem;
            for (int i = listView.TopItem.Index + 1; i < listView.Items.Count; i++)
            {
                if (!listView.ClientRectangle.Contains(listView.Items[i].Bounds))
                {
                    break;
                }
                LastVisibleItem = listView.Items[i];
            }

            if (listView.TopItem.Index <= nIndex && nIndex <= LastVisibleItem.Index)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the row for e.ItemIndex each time the virtual list asks; the styling steps run in
        /// order and later ones can overwrite earlier back colours and icons, so loop marking beats
        /// the last-played colour, which beats the region colours. Any exception leaves e.Item
        /// unset and is swallowed.
        /// </summary>
        private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                partydj.myclass.media m = listView.m_Medias[e.ItemIndex] as partydj.myclass.media;

                ListViewItem item = null;
                // In details view the first column shows a radio station's display string and
                // otherwise the artist; other views always use the artist.
                if (listView.View == View.Details)
                {
                    if (m.m_bIsRadioStation)
                    {
                        item = new ListViewItem(m.m_strDisplay);
                    }
                    else
                    {
                        item = new ListViewItem(m.m_strArtist);
                    }
                }
                else
                {
                    item = new ListViewItem(m.m_strArtist);
                }

                // A media that has been read but still has no duration gets a reddish background;
                // unread media stay plain until the scanner reads them.
                if (m.m_bProcessed && "" == m.m_strDuration)
                {
                    item.BackColor = Color.FromArgb(255, 180, 180);
                }

                // Schedule entries: enabled ones get icon 8 and yellow text on green, disabled
                // ones yellow text on black.
                if (m.m_bIsRegion) //For scheduler
                {
                    if (m.m_bRegionEnabled)
                    {
                        item.ImageIndex = 8;
                        item.BackColor = Color.Green;
                        item.ForeColor = Color.Yellow;
                    }
                    else
                    {
                        item.BackColor = Color.Black;
                        item.ForeColor = Color.Yellow;
                    }
                }

                // The last played media gets icon 0 and a tint while playing; once stopped its
                // background returns to the window colour, which also clears any colour set above.
                if (partydj.myclass.staticplayer.getLastPlayedMedia() == m)
                {
                    if (partydj.myclass.staticplayer.isPlaying())
                    {
                        item.ImageIndex = 0;
                        item.BackColor = Color.FromArgb(180, 255, 180);
                    }
                    else
                    {
                        item.BackColor = Color.FromKnownColor(KnownColor.Window);
                    }
                }

                // Radio stations always take icon 2, and the loop marking below is skipped for
                // them.
                if (m.m_bIsRadioStation)
                {
                    item.ImageIndex = 2;
                }
                else
                if (partydj.myclass.staticplayer.getLoopMedias() == listView.m_Medias && partydj.myclass.staticplayer.isLooping())
                {
                    // Next-to-play index: the player's chosen index if set, otherwise the loop
                    // index plus one, wrapping at the end; loop index 9 in a 10-row list gives 10,
                    // which wraps to 0.
                    int possibleIndex = partydj.myclass.staticplayer.getPossibleLoopIndex();
                    if (possibleIndex == -1)
                    {
                        possibleIndex = partydj.myclass.staticplayer.getLoopIndex();
                        possibleIndex += 1;
                        if (possibleIndex >= listView.m_Medias.Count)
                        {
                            possibleIndex = 0;
                        }
                    }

                    // Only the next-to-play row is marked; every other row goes to the
                    // default-icon branch.
                    if (possibleIndex == e.ItemIndex)
                    {
                        // With the option on, scrolls the row into view once per new next-to-play
                        // index; m_nLastEnsureVisibleIndex stops the repeat on later repaints of
                        // the same row.
                        if (main.m_Options.ShowNextToPlayAutomatically && m_nLastEnsureVisibleIndex != possibleIndex)
                        {
                            item.EnsureVisible();
                            m_nLastEnsureVisibleIndex = possibleIndex;
                        }

                        // The next-to-play icon and tint appear only when the player's own playing
                        // order is in use.
                        if (main.m_Options.UsePartyDJPlay)
                        {
                            item.ImageIndex = 1;
                            item.BackColor = Color.FromArgb(255, 255, 180);
                        }
                    }
                    else
                    {
                        // Rows that got no icon above take the video or audio icon, in details
                        // view only.
                        if (item.ImageIndex == -1 && listView.View == View.Details)
                        {
                            if (m.m_bIsVideo)
                            {
                                item.ImageIndex = 4;
                            }
                            else
                            {
                                item.ImageIndex = 3;
                            }
                        }
                    }
                }
                else
                {
                    // Same default icon rule for playlists that are not the one being looped.
                    if (item.ImageIndex == -1 && listView.View == View.Details)
                    {
                        if (m.m_bIsVideo)
                        {
                            item.ImageIndex = 4;
                        }
                        else
                        {
                            item.ImageIndex = 3;
                        }
                    }
                }

                // Subitems must follow column order, since column 0 is the item text: album,
                // track, title, duration, quality and display fill columns 1 to 6; a track of "0"
                // is shown blank.
                item.SubItems.Add(m.m_strAlbum);
                if ("0" == m.m_strTrack)
                {
                    item.SubItems.Add("");
                }
                else
                {
                    item.SubItems.Add(m.m_strTrack);
                }
                item.SubItems.Add(m.m_strTitle);
                item.SubItems.Add(m.m_strDuration);
                item.SubItems.Add(m.m_strQuality);
                item.SubItems.Add(m.m_strDisplay);
                e.Item = item;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves to the collection's own path and passes back its success flag, which save reports
        /// to the user.
        /// </summary>
        public bool store()
        {
            return listView.m_Medias.store();
        }

        /// <summary>
        /// Saves to strPath; save has already checked that no other open playlist uses that file.
        /// </summary>
        public bool store(string strPath)
        {
            return listView.m_Medias.store(strPath);
        }

        /// <summary>
        /// Loads the collection from strPath; on success the virtual size is reset to the new count
        /// before the repaint, so the list neither asks for missing rows nor hides new ones; on
        /// failure nothing is touched.
        /// </summary>
        public bool restore(string strPath)
        {
            if(listView.m_Medias.restore(strPath))
            {
                if (listView.VirtualMode)
                {
                    listView.VirtualListSize = listView.m_Medias.Count;
                }
                listView.Refresh();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null while the playlist has never been saved, which save takes as the cue to ask for a
        /// file name.
        /// </summary>
        public string getPath()
        {
            return listView.m_Medias.m_strPath;
        }

        /// <summary>
        /// Points both the full-playlist field and the list at the same collection; the virtual
        /// size and m_ShowMedias are left as they were.
        /// </summary>
        public void setPlayList(partydj.myclass.medias list)
        {
            m_Medias = list;
            listView.m_Medias = list;
        }

        /// <summary>
        /// A header click sorts by the column's Tag (artist, album, track, title, duration, quality
        /// or display); clicking a new column sorts ascending, clicking the same one again flips
        /// between asc and desc.
        /// </summary>
        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Schedule playlists keep their order, so sorting is refused there.
            if (listView.m_Medias.m_bIsScheduler)
            {
                MessageBox.Show(this, "Sorting not available in the schedule playlist",
                                   "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Sorting a playlist that is being looped changes what plays next, so the user
            // confirms first.
            if(partydj.myclass.staticplayer.isLooping() && partydj.myclass.staticplayer.getLoopMedias() == listView.m_Medias)
            {
                DialogResult r = MessageBox.Show(this, "PartyDJ is looping this playlist. Are you sure you want to destroy the media order?",
                                                       "PartyDJ - Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r == DialogResult.No)
                {
                    return ;
                }
            }
            
            // Compares with the key stored on the collection, so the toggle state travels with the
            // collection rather than with this control.
            if (listView.m_Medias.m_strSortByColumnName != listView.Columns[e.Column].Tag.ToString())
            {
                listView.m_Medias.m_strSortOrder = "asc";
            }
            else if(listView.m_Medias.m_strSortOrder == "asc")
            {
                listView.m_Medias.m_strSortOrder = "desc";
            }
            else
            {
                listView.m_Medias.m_strSortOrder = "asc";
            }
            listView.m_Medias.m_strSortByColumnName = listView.Columns[e.Column].Tag.ToString();

            // With zero or one row selected the whole collection is sorted with its stored key and
            // order; with more, a span of SelectedIndices.Count rows starting at the first
            // selected index is sorted, e.g. rows 4, 5 and 6 selected sorts rows 4 to 6 only.
            if (listView.SelectedIndices.Count <= 1)
            {
                listView.m_Medias.Sort();
            }
            else
            {
                mediacomparer c = new mediacomparer(listView.m_Medias.m_strSortByColumnName, listView.m_Medias.m_strSortOrder);
                listView.m_Medias.Sort(listView.SelectedIndices[0], listView.SelectedIndices.Count, c);
            }
            // Sort only reorders the collection, so the list must be repainted to show the new
            // order.
            listView.Invalidate();
        }

        /// <summary>
        /// Adds one media and reports the outcome: OK when added or silently skipped as a
        /// duplicate, No when the user declined a duplicate, Cancel when the user wants the whole
        /// import stopped, which callers check to break their loops. Without the warn or skip flag,
        /// duplicates are added silently.
        /// </summary>
        public DialogResult add(partydj.myclass.media m, bool bWarnOfDuplicate, bool bSkipDuplicates, bool bDoItFast)
        {
            // What counts as a duplicate is decided by contains on the collection.
            if (listView.m_Medias.contains(m))
            {
                if (bSkipDuplicates)
                {
                    return DialogResult.OK;
                }

                if (bWarnOfDuplicate)
                {
                    DialogResult r = MessageBox.Show(this, "Media " + m.m_strPath + " already in the playlist.\r\n\r\nAdd it anyway?",
                                       "PartyDJ - Duplicate Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (r == DialogResult.No)
                    {
                        return DialogResult.No;
                    }
                    else if (r == DialogResult.Cancel)
                    {
                        return DialogResult.Cancel;
                    }
                }
            }

            listView.m_Medias.Add(m);
            // Bulk callers pass bDoItFast so the list is resized once at the end, as
            // importWorker_DoWork and refreshWorker_DoWork do, rather than once per file.
            if (!bDoItFast && listView.VirtualMode)
            {
                // The helper marshals to the UI thread when add is called from another thread.
                setVirtualListSize(listView.m_Medias.Count);      
            }

            return DialogResult.OK;
        }

        private void listView_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Removes every selected row from the collection and shrinks the virtual list to match.
        /// </summary>
        public void removeSelectedMedia()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Fast path when every row is selected; the Count != 0 test keeps an empty list with
            // no selection out of it.
            if (listView.SelectedIndices.Count == listView.VirtualListSize && listView.SelectedIndices.Count != 0)
            {
                // Scrolls to the top, then drops the size to 0 before Clear, so the list never
                // asks for a row the collection no longer holds.
                listView.EnsureVisible(0);
                listView.VirtualListSize = 0;
                // The collection's running totals for duration, read media and bytes are reset by
                // hand next to Clear.
                listView.m_Medias.m_lDuration = 0;
                listView.m_Medias.m_lProcessed = 0;
                listView.m_Medias.m_lBytes = 0;
                listView.m_Medias.Clear();

                Cursor.Current = Cursors.Default;
                return;
            }

                // Removes from the highest selected index down, so earlier removals do not shift
                // rows still to be removed: with rows 2 and 5 selected, row 5 goes first, then row
                // 2; going upward would remove 2 and then what had been row 6.
                for (int i = listView.SelectedIndices.Count - 1; i >= 0; i--)
                {
                    int j = listView.SelectedIndices[i];
                    listView.m_Medias.RemoveAt(j);
                }
                ResumeLayout();
                try
                {
                    // The new count is set after the removals; a failure setting it is ignored.
                    listView.VirtualListSize = listView.m_Medias.Count;
                }
                catch { }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Selects rows one by one; each Items[i] on a virtual list builds the item through
        /// listView_RetrieveVirtualItem, so the time grows with playlist length, and DoEvents first
        /// lets pending messages finish before the wait cursor shows.
        /// </summary>
        public void selectAll()
        {
            Application.DoEvents();

            Cursor.Current = Cursors.WaitCursor;
             for (int i = 0; i < listView.VirtualListSize; i++)
             {
                 listView.Items[i].Selected = true;
             }
             Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Gathers clone() results of the selected media into a new collection in SelectedIndices
        /// order; with bCut the originals are removed afterwards, so the clones must be taken
        /// first.
        /// </summary>
        public partydj.myclass.medias getSelectedMedia(bool bCut)
        {
            partydj.myclass.medias sel = new partydj.myclass.medias();
            foreach (int j in listView.SelectedIndices)
            {

                partydj.myclass.media m = listView.m_Medias[j] as partydj.myclass.media;
                sel.Add(m.clone());
            }
            if (bCut)
            {
                removeSelectedMedia();
            }
            return sel;
        }

        /// <summary>
        /// Marks selected, already read media as unread so the info scanner reads them again;
        /// entries with a non-empty m_strCuePath are left as they are, and n counts only the
        /// entries actually reset.
        /// </summary>
        public void rescan()
        {
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;
            int n = 0;
            foreach (int j in listView.SelectedIndices)
            {
                if(((partydj.myclass.media)listView.m_Medias[j]).m_strCuePath == "" && ((partydj.myclass.media)listView.m_Medias[j]).m_bProcessed)
                {
                    ((partydj.myclass.media)listView.m_Medias[j]).m_bProcessed = false;
                    n++;
                }
            }
            // Lowers the processed count by the entries reset above, so the scanner sees work to
            // do and goes idle again once it has read them.
            listView.m_Medias.m_lProcessed -= n;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Keyboard shortcuts on the list; each key is tested in its own if, so a key press
        /// triggers at most the one action it matches.
        /// </summary>
        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                play();
            }

            if (e.KeyCode == Keys.F3 && e.Shift)
            {
                // Shift+F3 repeats the search with the text still in the main form's find box.
                findNext();
            }

            if (e.KeyCode == Keys.F && e.Control)
            {
                find();
            }

            if(e.KeyCode == Keys.Add)
            {
                // The numeric keypad plus and minus keys change the player volume.
                staticplayer.upVolume();
            }

            if (e.KeyCode == Keys.Subtract)
            {
                staticplayer.downVolume();
            }

            if (e.KeyCode == Keys.Delete)
            {
                removeSelectedMedia();
            }
        }

        /// <summary>
        /// Searches for the main form's find text; Parent.TopLevelControl has to be the main form,
        /// since the cast result is used unchecked.
        /// </summary>
        public void findNext()
        {
            partydj.main c = this.Parent.TopLevelControl as partydj.main;
            find(c.txtFindText.Text);
        }

        /// <summary>
        /// The focused row's index maps straight to the collection index; null when no row has
        /// focus.
        /// </summary>
        public partydj.myclass.media getFocusedMedia()
        {
            if (listView.FocusedItem == null)
            {
                return null;
            }
            return listView.m_Medias[listView.FocusedItem.Index] as partydj.myclass.media;
        }

        /// <summary>
        /// -1 when no row has focus, which paste and addRegion treat as append and loop treats as
        /// nothing to do.
        /// </summary>
        public int getFocusedIndex()
        {
            if (listView.FocusedItem == null)
            {
                return -1;
            }
            return listView.FocusedItem.Index;
        }

        /// <summary>
        /// Adds a collection at the focused row or at the end, asking about each duplicate when the
        /// stored options say so; No skips that media and Cancel stops the rest.
        /// </summary>
        public void paste(medias ms)
        {
            if (ms == null)
            {
                return;
            }

            // Reads the options from their stored form instead of main.m_Options, so the duplicate
            // setting is whatever was last saved.
            partydj.myclass.options op = new partydj.myclass.options();
            op.restore();

            int nWantedIndex = getFocusedIndex();
            // No focused row: media are appended in their own order, and the selection later
            // starts at the old count.
            if (nWantedIndex == -1)
            {
                nWantedIndex = listView.m_Medias.Count;
                for (int i = 0; i < ms.Count; i++)
                {
                    partydj.myclass.media m = ms[i] as partydj.myclass.media;

                    if (op.WarnIfDuplicate && listView.m_Medias.contains(m))
                    {
                        DialogResult r = MessageBox.Show(this, "Media " + m.m_strPath + " already in the playlist.\r\n\r\nAdd it anyway?",
                                            "PartyDJ - Duplicate Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (r == DialogResult.No)
                        {
                            continue;
                        }
                        else if (r == DialogResult.Cancel)
                        {
                            break;
                        }
                    }

                    listView.m_Medias.Add(ms[i]);
                }
            }
            else
            {
                // Focused row: each media is inserted at the same index walking the source
                // backwards, so the block keeps its order; pasting A, B, C at row 4 inserts C,
                // then B, then A at 4, leaving A, B, C at rows 4 to 6.
                for (int i = ms.Count - 1; i >= 0; i--)
                {
                    partydj.myclass.media m = ms[i] as partydj.myclass.media;

                    if (op.WarnIfDuplicate && listView.m_Medias.contains(m))
                    {
                        DialogResult r = MessageBox.Show(this, "Media already in the playlist!\r\n\r\n" + m.m_strPath + " \r\n\r\nAdd it anyway?",
                                                              "PartyDJ - Duplicate Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (r == DialogResult.No)
                        {
                            continue;
                        }
                        else if (r == DialogResult.Cancel)
                        {
                            break;
                        }
                    }

                    listView.m_Medias.Insert(nWantedIndex, ms[i]);
                }
            }

            // Gives the list the focus and drops the old selection before the pasted rows are
            // selected.
            listView.Select();
            listView.SelectedIndices.Clear();
            // The virtual size must grow before Items[i] is touched below, or rows past the old
            // size would be out of range.
            listView.VirtualListSize = listView.m_Medias.Count;
            // Selects ms.Count rows from nWantedIndex, capped at the list length, and focuses the
            // first, so a following paste goes in just before this block.
            for (int i = nWantedIndex; i < nWantedIndex + ms.Count && i < listView.VirtualListSize; i++)
            {
                if(i == nWantedIndex)
                listView.Items[i].Focused = true;
                listView.Items[i].Selected = true;
            }
        }

        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Starts playback: remote playlists are refused; without the player's own order it loops
        /// this playlist from the focused row and calls forceNext when something was already
        /// playing; with it, the focused media is played alone, and a schedule entry opens its
        /// editor instead.
        /// </summary>
        public void play()
        {
            if (listView.m_Medias != null)
            {
                if (listView.m_Medias.m_bIsRemote)
                {
                    MessageBox.Show(this, "This is a remote playlist, use the download option",
                                          "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            if (!main.m_Options.UsePartyDJPlay)
            {
                if (partydj.myclass.staticplayer.isPlaying())
                {
                    loop();
                    partydj.myclass.staticplayer.forceNext();
                }
                else
                {
                    loop();
                }
                return;
            }

            // Without a focused row nothing plays and the cursor is left untouched.
            if (listView.FocusedItem == null)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;

            partydj.myclass.media m = getFocusedMedia();
            // A schedule entry is not playable, so Enter or a double-click on it opens the editor.
            if (m.m_bIsRegion)
            {
                editTag();
                return;
            }

            partydj.myclass.staticplayer.play(getFocusedMedia());
            try
            {
                // The main form is told which tab now plays so it can mark it; any failure there
                // is ignored and the cursor is still reset.
                partydj.main mainform = Program.m_MainForm as partydj.main;
                mainform.setTabPlayingControlIcon(this);

            }
            catch {}
            
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Starts the player looping this collection from the focused row; with no focused row it
        /// focuses row 0 first, and an empty list does nothing.
        /// </summary>
        public void loop()
        {
            if (listView.FocusedItem == null)
            {
                if(listView.Items.Count == 0)
                {
                    return;
                }
                // Row 0 is focused, not just chosen, so getFocusedIndex below finds it.
                listView.Items[0].Focused = true;
            }

            Cursor.Current = Cursors.WaitCursor;
            int nIndex = getFocusedIndex();
            if(nIndex == -1)
            {
                return ;
            }
            // The player receives the collection and a start index rather than a single media, so
            // it can continue down this playlist.
            partydj.myclass.staticplayer.play(listView.m_Medias, nIndex);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Hides the tooltip once focus moves to a row whose text differs from the one last
        /// clicked; nothing happens until some row has been clicked.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListViewItem li = listView.FocusedItem;

            if (li == null || m_LastListViewItemWithToolTip == null)
            {
                return;
            }

            if (li.Text != m_LastListViewItemWithToolTip.Text)
            {
                toolTip.Active = false;
            }
        }

        /// <summary>
        /// Case-insensitive substring search on display strings, starting just after the focused
        /// row and wrapping to the top, so the focused row is checked last; with focus on row 4 of
        /// 10 it checks rows 5 to 9, then 0 to 4. No match leaves the selection as it was.
        /// </summary>
        public void find(string strDisplay)
        {
            int nStart = getFocusedIndex();
            // With no focus, -1 becomes 0; from the last row the start wraps to 0 and the second
            // loop is empty.
            nStart++;
            if (nStart >= listView.m_Medias.Count)
            {
                nStart = 0;
            }

            for (int i = nStart; i < listView.m_Medias.Count; i++)
            {
                partydj.myclass.media m = listView.m_Medias[i] as partydj.myclass.media;
                if (m.m_strDisplay.ToLower().IndexOf(strDisplay.ToLower()) >= 0)
                {
                    // The match becomes the only selected row and gets focus, so the next search
                    // starts after it.
                    listView.SelectedIndices.Clear();
                    listView.Select();
                    listView.Items[i].Focused = true;
                    listView.Items[i].Selected = true;
                    listView.Items[i].EnsureVisible();
                    listView.Invalidate();
                    return;
                }
            }

            for (int i = 0; i < nStart; i++)
            {
                partydj.myclass.media m = listView.m_Medias[i] as partydj.myclass.media;
                if (m.m_strDisplay.ToLower().IndexOf(strDisplay.ToLower()) >= 0)
                {
                    listView.SelectedIndices.Clear();
                    listView.Select();
                    listView.Items[i].Focused = true;
                    listView.Items[i].Selected = true;
                    listView.Items[i].EnsureVisible();
                    listView.Invalidate();
                    return;
                }
            }
        }

        public void filter(string strDisplay)
        {
            // Matches against the display string.
            filter(strDisplay, false);
        }

        /// <summary>
        /// With bGenre the text is matched against each media's genre instead of its display.
        /// </summary>
        public void filter(string strDisplay, bool bGenre)
        {
            // Copies clones of matching media into a new collection and opens them as a new
            // playlist tab titled "$ " plus the search text, e.g. filtering on "live" gives a tab
            // named "$ live".
            Cursor.Current = Cursors.WaitCursor;

            partydj.myclass.medias filtered = new medias();
            for (int i = 0; i < listView.m_Medias.Count; i++)
            {
                partydj.myclass.media m = listView.m_Medias[i] as partydj.myclass.media;
                // bGenre picks the field searched; either way it is a case-insensitive substring
                // test, so "rock" also matches "Punk Rock".
                if ((bGenre ? m.m_strGenre : m.m_strDisplay).ToLower().IndexOf(strDisplay.ToLower()) >= 0)
                {
                    filtered.Add(m.clone());
                }
            }

            // No match shows a message and opens no tab.
            if (filtered.Count == 0)
            {
                MessageBox.Show(this, "No media matching the search criteria.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Cursor.Current = Cursors.Default;
                return;
            }

            // The control can sit in a window other than the main form, where the cast yields null
            // and no tab can be created.
            partydj.main mainform = this.Parent.TopLevelControl as partydj.main;
            if (mainform == null)
            {
                MessageBox.Show(this, "Option not available in MediaWalker", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The new playlist has no focused row, so paste appends the matches in their original
            // order.
            playlist newPlaylist = mainform.createNewForm("", "$ " + strDisplay);
            if (newPlaylist != null)
            {
                newPlaylist.paste(filtered);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Filters on the focused media's artist, matched as a substring of each display string;
        /// nothing happens without a focused row.
        /// </summary>
        public void filterByArtist()
        {
            partydj.myclass.media m = getFocusedMedia();
            if (m == null)
            {
                return ;
            }
            filter(m.m_strArtist);
        }

        /// <summary>
        /// Same as filterByArtist, with the album text as the search string.
        /// </summary>
        public void filterByAlbum()
        {
            partydj.myclass.media m = getFocusedMedia();
            if (m == null)
            {
                return ;
            }
            filter(m.m_strAlbum);
        }
        

        /// <summary>
        /// Filters on the focused media's genre and matches it against each media's genre rather
        /// than the display string.
        /// </summary>
        public void filterByGenre()
        {
            partydj.myclass.media m = getFocusedMedia();
            if (m == null)
            {
                return ;
            }
            filter(m.m_strGenre, true);
        }

        /// <summary>
        /// Finds the first entry with the same m_uid, not the same object, then selects and scrolls
        /// to it; no match does nothing.
        /// </summary>
        public void ensureVisible(partydj.myclass.media m)
        {
            for (int i = 0; i < listView.m_Medias.Count; i++)
            {
                partydj.myclass.media mm = listView.m_Medias[i] as partydj.myclass.media;
                if (mm.m_uid == m.m_uid)
                {
                    ensureVisible(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Selects and scrolls to the next-to-play row, derived as in listView_RetrieveVirtualItem
        /// and wrapped with this list's count.
        /// </summary>
        public void showNextToPlay()
        {

            int possibleIndex = partydj.myclass.staticplayer.getPossibleLoopIndex();
            if (possibleIndex == -1)
            {
                possibleIndex = partydj.myclass.staticplayer.getLoopIndex();
                possibleIndex += 1;
                if (possibleIndex >= listView.m_Medias.Count)
                {
                    possibleIndex = 0;
                }
            }

            listView.SelectedIndices.Clear();
            listView.Items[possibleIndex].EnsureVisible();
            listView.Items[possibleIndex].Focused = true;
            listView.Items[possibleIndex].Selected = true;
        }


        /// <summary>
        /// Inserts a clone of m as the next media to play in this list; nothing happens when m is
        /// the last played media.
        /// </summary>
        public void setNextToPlay(partydj.myclass.media m)
        {
            if (m == partydj.myclass.staticplayer.getLastPlayedMedia())
            {
                return;
            }

            int possibleIndex = partydj.myclass.staticplayer.getPossibleLoopIndex();
            if (possibleIndex == -1)
            {
                possibleIndex = partydj.myclass.staticplayer.getLoopIndex();
                possibleIndex += 1;
                if (possibleIndex >= listView.m_Medias.Count)
                {
                    possibleIndex = 0;
                }
            }
            // The clone goes in at the next-to-play index, so the player reaches it next.
            listView.m_Medias.Insert(possibleIndex, m.clone());

            // When m belongs to this collection the original is removed by reference and the clone
            // stays, so the media moves and the count is unchanged; from another collection the
            // count grows by one and the virtual size follows. E.g. next index 5 and m at row 8:
            // the clone lands at 5 and the original, now at 9, is removed.
            if (m.m_Medias == listView.m_Medias)
            {
                listView.m_Medias.Remove(m);
            }
            else
            {
                listView.VirtualListSize++;
            }
            listView.Invalidate();
        }

        /// <summary>
        /// Imports chosen files into the full playlist even while the tree shows a subset: the list
        /// is pointed at m_Medias for the import, and the finally block puts the subset back and
        /// rebuilds the tree so new files can appear in it.
        /// </summary>
        public void importByFile()
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist. Cannot import files","PartyDJ", MessageBoxButtons.OK);
                return;
            }

            bool bRestorePlaylist = false;

            try
            {
                // Switches only when a subset is showing; with the root selected both fields hold
                // the same collection.
                if (m_ShowMedias != m_Medias && m_ShowMedias != null)
                {
                    bRestorePlaylist = true;
                    listView.m_Medias = m_Medias;
                    setVirtualListSize(listView.m_Medias.Count);
                }

                Vista_Api.OpenFileDialog ofd = new Vista_Api.OpenFileDialog();
                ofd.Multiselect = true;
                // The first filter entry lists the media patterns from settings; the second allows
                // any file.
                ofd.Filter = "PartyDJ Media Files|" + partydj.myclass.settings.m_strPatterns + "|All Files (*.*)|*.*";
                ofd.InitialDirectory = settings.getLastImportedFolderPath();
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;

                    foreach (string s in ofd.FileNames)
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(s);
                        // A .cue file is expanded into one media per track by processCue instead
                        // of being added itself.
                        if (fi.Extension.ToLower() == ".cue")
                        {
                            processCue(s, false);
                            continue;
                        }


                        partydj.myclass.media m = new partydj.myclass.media();
                        m.m_strPath = s;
                        // Only the path is used here; the remaining fields come from populate,
                        // which the info scanner calls for unread media.
                        m.populateFromPath();
                        // Cancel on a duplicate question stops the remaining files; No skips only
                        // this one.
                        if (add(m, main.m_Options.WarnIfDuplicate, false, false) == DialogResult.Cancel)
                        {
                            break;
                        }
                    }

                    // One final resize also covers tracks added by processCue, which adds without
                    // resizing.
                    setVirtualListSize(listView.m_Medias.Count);
                    Cursor.Current = Cursors.Default;
                }
            }
            finally
            {
                if (bRestorePlaylist)
                {
                    listView.m_Medias = m_ShowMedias;
                    setVirtualListSize(listView.m_Medias.Count);
                    refreshMediaWalker();
                }
            }
        }

        /// <summary>
        /// Imports a folder tree in the background, using the same full-playlist switch as
        /// importByFile, and remembers the folder as a watch folder for later refreshes.
        /// </summary>
        public void importByFolder()
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist. Cannot import files", "PartyDJ", MessageBoxButtons.OK);
                return;
            }

            bool bRestorePlaylist = false;

            try
            {
                if (m_ShowMedias != m_Medias && m_ShowMedias != null)
                {
                    bRestorePlaylist = true;
                    listView.m_Medias = m_Medias;
                    setVirtualListSize(listView.m_Medias.Count);
                }

                Vista_Api.FolderBrowserDialog fd = new Vista_Api.FolderBrowserDialog();
                fd.SelectedPath = settings.getLastImportedFolderPath();
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    Application.DoEvents();
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // With ImportReplacesPlaylist on, a non-library playlist is emptied first;
                        // if the player is looping it, the user must confirm and the loop is
                        // stopped before the rows go.
                        if (main.m_Options.ImportReplacesPlaylist && !listView.m_Medias.m_bIsLibrary)
                        {
                            if (partydj.myclass.staticplayer.isLooping() && partydj.myclass.staticplayer.getLoopMedias() == listView.m_Medias)
                            {
                                DialogResult r = MessageBox.Show(this, "PartyDJ is looping this playlist. Are you sure you want to replace its contents?",
                                                                "PartyDJ - Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (r == DialogResult.No)
                                {
                                    // Returning here still runs both finally blocks, so the cursor
                                    // and the filtered view are restored.
                                    return;
                                }

                                partydj.myclass.staticplayer.stopLoop();
                            }

                            // For a non-empty list, selectAll followed by removeSelectedMedia
                            // takes the everything-selected path, which clears the collection in
                            // one step.
                            selectAll();
                            removeSelectedMedia();
                            Application.DoEvents();
                        }

                        // The chosen folder becomes the start folder for the next import dialog.
                        partydj.myclass.settings.setLastImportedFolderPath(fd.SelectedPath);
                        // Added only once, so importing the same folder twice leaves a single
                        // watch entry for refreshFromWatchFolders.
                        if (listView.m_Medias.m_arrWatchFolder.IndexOf(fd.SelectedPath) == -1)
                        {
                            listView.m_Medias.m_arrWatchFolder.Add(fd.SelectedPath);
                        }
                        // Returns once the modal progress dialog closes.
                        importFolder(fd.SelectedPath);
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
            finally
            {
                if (bRestorePlaylist)
                {
                    listView.m_Medias = m_ShowMedias;
                    setVirtualListSize(listView.m_Medias.Count);
                    refreshMediaWalker();
                }
            }
        }

        /// <summary>
        /// Worker body for importFolder: walks the folder tree adding media without duplicate
        /// skipping, then sets the virtual size once through Invoke; errors are logged, and End
        /// sits in its own try so it is still called when the import failed.
        /// </summary>
        private void importWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                importFolder(m_strFolderToImport, false);
                myclass.myutility.log("@@@@@@ setsize");
                setVirtualListSize(listView.m_Medias.Count);
            }
            catch (Exception ex)
            {
                myclass.myutility.log("@@@@@@ " + ex.Message);
            }

            try
            {
                m_progress.End();
            }
            catch (Exception ex)
            {
                myclass.myutility.log("@@@@@@ " + ex.Message);
            }
        }

        /// <summary>
        /// Saves to the current path unless it is unknown or bForceSaveAs is set; otherwise it asks
        /// for a file, refusing one that another open playlist already uses. Returns true only when
        /// the store succeeded.
        /// </summary>
        public bool save(bool bForceSaveAs)
        {
            // True when the path is known and saving is not forced, so the quiet save applies.
            if (false == (getPath() == null || bForceSaveAs))
            {
                Cursor.Current = Cursors.WaitCursor;

                if (!store())
                {
                    MessageBox.Show(this, "Failed to store the playlist",
                                          "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Cursor.Current = Cursors.Default;
                    return false;
                }

                Cursor.Current = Cursors.Default;
                return true;
            }

            Vista_Api.SaveFileDialog sfd = new Vista_Api.SaveFileDialog();
            sfd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sfd.Filter = "PartyDJ Playlist (*.pdj)|*.pdj|All Files (*.*)|*.*";
            sfd.OverwritePrompt = true;

            // A known path presets the dialog to that folder and file; a new playlist starts in
            // the documents folder with its title as the file name.
            if (getPath() != null)
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(getPath());
                sfd.InitialDirectory = fi.DirectoryName;
                sfd.FileName = fi.Name;
            }
            else
            {
                sfd.FileName = listView.m_Medias.m_strTitle;
            }
            if (sfd.ShowDialog(this) == DialogResult.OK)
            {
                string sNewPath = sfd.FileName;
                // The comparison ignores case and skips this playlist, so saving over its own file
                // is allowed.
                foreach (partydj.myclass.medias ml in Program.m_MainForm.m_arrMedias)
                {
                    if (ml.m_strPath != null)
                    {
                        if (ml.m_strPath.ToLower() == sNewPath.ToLower() && ml != listView.m_Medias)
                        {
                            MessageBox.Show(this, "You have another playlist using the same file. Please choose a different file name.",
                                                  "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }
                }

                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    if (!store(sNewPath))
                    {
                        MessageBox.Show(this, "Failed to store the playlist",
                                              "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return false;
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
                return true;
            }
            // Cancelling the dialog saves nothing and returns false.
            return false;

        }

        /// <summary>
        /// Starts the background import of strFolderPath and shows the progress dialog modally; the
        /// modal loop keeps pumping messages, which lets the worker's Invoke calls run on the UI
        /// thread. Always returns true.
        /// </summary>
        public bool importFolder(string strFolderPath)
        {
            m_strFolderToImport = strFolderPath;
            try
            {
                // The abort flag is cleared before the worker starts so an earlier abort does not
                // end this import at once.
                m_progress.IsAborting = false;
            }
            catch { }
            BackgroundWorker importWorker = new BackgroundWorker();
            importWorker.DoWork += new DoWorkEventHandler(importWorker_DoWork);
            importWorker.RunWorkerAsync();

            try
            {
                m_progress.ShowDialog();
                Application.DoEvents();
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Depth-first import: for each file pattern it adds the matching files in this folder
        /// only, then recurses into each subfolder; false from any level, whether from Cancel, an
        /// exception or an abort request, ends the whole walk.
        /// </summary>
        private bool importFolder(string strFolderPath, bool bSkipDuplicates)
        {
            myclass.myutility.log("@@@@@@ in importfolder");
            string[] arrPatterns = partydj.myclass.settings.getFilePatterns();
            foreach (string s in arrPatterns)
            {
                try
                {
                    // GetFiles without a search option looks in this folder only; subfolders are
                    // handled by the recursion below.
                    string[] arrFiles = System.IO.Directory.GetFiles(strFolderPath, s);
                    foreach (string strFile in arrFiles)
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(strFile);
                        if (fi.Extension.ToLower() == ".cue")
                        {
                            processCue(strFile, bSkipDuplicates);
                            continue;
                        }

                        partydj.myclass.media m = new partydj.myclass.media();
                        m.m_strPath = strFile;
                        m.populateFromPath();
                        // Links the collection back to this control before each add.
                        listView.m_Medias.m_PlaylistControl = this;
                        // bDoItFast is true, so the worker resizes the list once afterwards rather
                        // than per file.
                        if (add(m, main.m_Options.WarnIfDuplicate, bSkipDuplicates, true) == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in this folder, such as a directory that cannot be listed, is
                    // logged and ends the whole import.
                    myclass.myutility.log("@@@@@@ false man, false!!! " + ex.Message);
                    return false;
                }
            }

            // Abort is checked once per folder, after its files and before its subfolders, so the
            // current folder's files are finished first.
            if (m_progress.IsAborting)
            {
                myclass.myutility.log("@@@@@@ aborting, aborting!!");
                return false;
            }

            string[] arrFilesDirs = System.IO.Directory.GetDirectories(strFolderPath);
            foreach (string s in arrFilesDirs)
            {
                if (false == importFolder(s, bSkipDuplicates))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Turns a cue sheet into one media per track, all pointing at the sheet's audio file with
        /// their own start positions, and fills each track's fields from the sheet; returns false
        /// on a missing audio file, on Cancel, or on any exception.
        /// </summary>
        private bool processCue(string strPath, bool bSkipDuplicates)
        {
            try
            {
                CueSharp.CueSheet c = new CueSharp.CueSheet(strPath);
                System.IO.FileInfo fi = new System.IO.FileInfo(strPath);
                // The audio file named in the sheet is looked up beside the .cue file.
                string strAudioFile = fi.Directory.FullName + @"\" + c.DataFile.Filename;
                System.IO.FileInfo fiAudio = new System.IO.FileInfo(strAudioFile);
                // A missing audio file stops with a message during interactive imports; during a
                // watch-folder refresh (bSkipDuplicates true) no message is shown and the tracks
                // are still created.
                if (!fiAudio.Exists && !bSkipDuplicates)
                {
                    MessageBox.Show(this, "CUE file: " + strPath + "\r\n\r\nis pointing to an unexisting media file:\r\n\r\n"
                        + strAudioFile + "\r\n\r\nNo media from the CUE file imported.", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                for (int i = 0; i < c.Tracks.Length; i++)
                {
                    partydj.myclass.media m = new myclass.media();
                    m.m_strCuePath = strPath;
                    m.m_strPath = strAudioFile;

                    CueSharp.Track t = c[i];

                    // Start position in seconds from the track's first index, frames left out: an
                    // index of 03:25 gives 3*60+25 = 205.
                    double current = t.Indices[0].Minutes * 60 + c[i].Indices[0].Seconds;
                    m.m_lStartPosition = current;
                    if (add(m, main.m_Options.WarnIfDuplicate, bSkipDuplicates, true) == DialogResult.Cancel)
                    {
                        return false;
                    }

                    // The fields are filled only when the media reports an owning collection after
                    // add.
                    if (m.m_Medias != null)
                    {
                        // populate runs first so m_lDuration holds the whole file's length for the
                        // last-track case below.
                        m.populate();
                        double duration = 0;
                        // Durations are the gap to the next track's start, and for the last track
                        // the file length minus its start: starts 0, 205 and 410 in a 600-second
                        // file give 205, 205 and 190.
                        if (i == c.Tracks.Length - 1)
                        {
                            duration = m.m_lDuration - m.m_lStartPosition;
                        }
                        else
                        {
                            CueSharp.Track tnext = c[i + 1];
                            double next = tnext.Indices[0].Minutes * 60 + c[i + 1].Indices[0].Seconds;
                            duration = next - current;
                        }
                        m.m_lDuration = duration;

                        m.m_strAlbum = c.Title;
                        m.m_strArtist = c[i].Performer;
                        m.m_strTitle = c[i].Title;
                        m.m_strTrack = c[i].TrackNumber.ToString();
                        // Minutes and seconds with two digits each: 205 seconds gives "03:25".
                        m.m_strDuration = String.Format("{0:00}:{1:00}", Math.Floor(m.m_lDuration / 60), m.m_lDuration % 60);
                        m.m_strDisplay = m.getDisplayString();
                        // Marked as read so the info scanner skips it and these sheet-based values
                        // stay.
                        m.m_bProcessed = true;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the selection to the shared in-app clipboard, which paste() reads, and puts the
        /// file paths on the system clipboard as a file drop list so the shell can paste the files.
        /// </summary>
        public void copy()
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist, use the download option",
                                      "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            myclass.settings.m_ClipboardMedias = getSelectedMedia(false);
            ArrayList arrPaths = new ArrayList();
            foreach (partydj.myclass.media m in myclass.settings.m_ClipboardMedias)
            {
                arrPaths.Add(m.m_strPath);
            }

            string[] arrayPaths = (string[])arrPaths.ToArray(typeof(string));
            if (arrayPaths != null)
            {
                //Create a new Data Object to hold the file paths
                DataObject dataObject = new System.Windows.Forms.DataObject(DataFormats.FileDrop, arrayPaths);
                MemoryStream memo = new MemoryStream(4);
                byte[] bytes = new byte[] { 5, 0, 0, 0 };
                memo.Write(bytes, 0, bytes.Length);
                // A "Preferred DropEffect" stream travels with the file list on the same data
                // object.
                dataObject.SetData("Preferred DropEffect", memo);
                Clipboard.SetDataObject(dataObject);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same as copy, except the selected rows are removed from this playlist after their clones
        /// are taken.
        /// </summary>
        public void cut()
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist, use the download option",
                                      "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            myclass.settings.m_ClipboardMedias = getSelectedMedia(true);
            ArrayList arrPaths = new ArrayList();
            foreach (partydj.myclass.media m in myclass.settings.m_ClipboardMedias)
            {
                arrPaths.Add(m.m_strPath);
            }

            string[] arrayPaths = (string[])arrPaths.ToArray(typeof(string));
            if (arrayPaths != null)
            {
                //Create a new Data Object to hold the file paths
                DataObject dataObject = new System.Windows.Forms.DataObject(DataFormats.FileDrop, arrayPaths);
                MemoryStream memo = new MemoryStream(4);
                byte[] bytes = new byte[] { 5, 0, 0, 0 };
                memo.Write(bytes, 0, bytes.Length);
                dataObject.SetData("Preferred DropEffect", memo);
                Clipboard.SetDataObject(dataObject);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Pastes from the in-app clipboard only; files placed on the system clipboard by other
        /// programs are not read here.
        /// </summary>
        public void paste()
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist, can't paste", "PartyDJ", MessageBoxButtons.OK);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // A null clipboard collection makes paste(medias) return at once.
            paste(myclass.settings.m_ClipboardMedias);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Moves keyboard focus to the main form's find box; the top-level window has to be the
        /// main form.
        /// </summary>
        public void find()
        {
            partydj.main mainform = this.Parent.TopLevelControl as partydj.main;
            mainform.focusFind();
        }
        
        /// <summary>
        /// Makes the focused media play next: if a playlist is looping, its own control, possibly
        /// another tab, gets a clone at its next-to-play index; otherwise this playlist starts
        /// looping from the focused row.
        /// </summary>
        public void setAsNextToBePlayed()
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist", "PartyDJ", MessageBoxButtons.OK);
                return;
            }
            
            partydj.myclass.media m = getFocusedMedia();
            if (m == null)
            {
                return;
            }

            if (partydj.myclass.staticplayer.getLoopMedias() != null)
            {
                if (m == partydj.myclass.staticplayer.getLastPlayedMedia())
                {
                    return;
                }
                // The looping playlist's control is reached through the collection's back link set
                // in OnLoad or importFolder.
                partydj.myclass.staticplayer.getLoopMedias().m_PlaylistControl.Focus();
                partydj.myclass.staticplayer.getLoopMedias().m_PlaylistControl.setNextToPlay(m);
            }
            else
            {
                loop();
            }
        }

        /// <summary>
        /// Opens the lyrics and art window for the focused media near a status-bar rectangle:
        /// bounds is converted to screen coordinates and the window is placed 354 pixels above and
        /// 220 pixels to the left of it.
        /// </summary>
        public void showArt(System.Drawing.Rectangle bounds)
        {
            Cursor.Current = Cursors.WaitCursor;
            partydj.forms.currentsonginfo f = new partydj.forms.currentsonginfo();
            partydj.myclass.media m = getFocusedMedia();

            Rectangle rect = Program.m_MainForm.StatusBarControl.statusStrip.RectangleToScreen(bounds);

            if (m != null)
            {
                f.StartPosition = FormStartPosition.Manual;

                f.Top = rect.Top - 354;
                f.Left = rect.Left - 220;

                f.Text = "Lyrics & Art - " + m.m_strDisplay;
                f.m_Media = m;
                f.Show();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same window, centred on its parent instead of placed at a given position.
        /// </summary>
        public void showArt()
        {
            Cursor.Current = Cursors.WaitCursor;
            partydj.forms.currentsonginfo f = new partydj.forms.currentsonginfo();
            partydj.myclass.media m = getFocusedMedia();

            if (m != null)
            {
                f.StartPosition = FormStartPosition.CenterParent;
                
                f.m_Media = m;
                f.Text = "Lyrics & Art - " + m.m_strDisplay;
                f.Show();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Edits the focused media's information with the form that fits its kind: schedule
        /// entries, radio stations and files each have their own; remote playlists and CUE tracks
        /// are refused.
        /// </summary>
        public void editTag()
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist, can't edit tags", "PartyDJ", MessageBoxButtons.OK);
                return;
            }

            partydj.myclass.media m = getFocusedMedia();
            if (m == null)
            {
                return;
            }

            // CUE tracks take their fields from the sheet, so they cannot be edited here.
            if (m.m_strCuePath != "")
            {
                MessageBox.Show(this, "Media is part of the CUE file. Cannot edit media information", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (m.m_bIsRegion)
            {
                partydj.forms.region r = new forms.region();
                r.txtTitle.Text = m.m_strDisplay;
                // Schedule entries keep their date in m_strDuration and their time in m_strQuality
                // as written by addRegion; both are parsed back with the current culture.
                r.dtmDate.Value = Convert.ToDateTime(m.m_strDuration);
                r.dtmTime.Value = Convert.ToDateTime(m.m_strQuality);
                r.chkEnabled.Checked = m.m_bRegionEnabled;
                if (r.ShowDialog() == DialogResult.OK)
                {
                    m.m_strDisplay = r.txtTitle.Text;
                    m.m_strDuration = r.dtmDate.Value.ToShortDateString();
                    m.m_strQuality = r.dtmTime.Value.ToLongTimeString();
                    m.m_bRegionEnabled = r.chkEnabled.Checked;

                    // The start moment combines the date part of one picker with the time part of
                    // the other.
                    m.m_dtmRegionStart = new DateTime(r.dtmDate.Value.Year, r.dtmDate.Value.Month, r.dtmDate.Value.Day,
                                                             r.dtmTime.Value.Hour, r.dtmTime.Value.Minute, r.dtmTime.Value.Second);
                    listView.Invalidate();
                }
                return;
            }

            if (!m.m_bIsRadioStation)
            {
                forms.tag f = new forms.tag();
                f.m_Media = m;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // After a tag edit the media is marked unread and its collection's read count
                    // lowered, so the info scanner reads the changed tags on its next pass.
                    m.m_bProcessed = false;
                    m.m_Medias.m_lProcessed--;
                    listView.Invalidate();
                }
            }
            else
            {
                forms.location f = new forms.location();
                f.m_Media = m;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    listView.Invalidate();
                }
            }
        }

        /// <summary>
        /// Opens the shell on the folder holding the focused media with that file selected, through
        /// explorer.exe "/select,&lt;path&gt;"; nothing happens without a focused row.
        /// </summary>
        public void openFolder()
        {
            Cursor.Current = Cursors.WaitCursor;
            partydj.myclass.media m = getFocusedMedia();
            if (m == null)
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.EnableRaisingEvents = false;
            System.IO.FileInfo fi = new System.IO.FileInfo(m.m_strPath);
            string strArg = "/select,";
            strArg += m.m_strPath;
            p.StartInfo.WorkingDirectory = fi.Directory.FullName;
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.Arguments = strArg;
            p.StartInfo.FileName = "explorer.exe";
            p.StartInfo.Verb = "open";
            p.Start();
            Cursor.Current = Cursors.Default;
        }

        private void menuAddFiles_Click(object sender, EventArgs e)
        {
            importByFile();
        }

        private void menuAddFolder_Click(object sender, EventArgs e)
        {
            importByFolder();
        }

        private void menuSave_Click(object sender, EventArgs e)
        {
            save(false);
        }

        private void menuSaveAs_Click(object sender, EventArgs e)
        {
            save(true);
        }

        //Close menu item handler
        private void menuClose_Click(object sender, EventArgs e)
        {
        }

        //Copy menu item handler
        private void menuCopy_Click(object sender, EventArgs e)
        {
            copy();
        }

        //Cut menu item handler
        private void menuCut_Click(object sender, EventArgs e)
        {
            cut();
        }

        //Paste menu item handler
        private void menuPaste_Click(object sender, EventArgs e)
        {
            paste();
        }

        //Remove from playlist menu item handler
        private void menuRemoveFromPlaylist_Click(object sender, EventArgs e)
        {
            removeSelectedMedia();
        }

        //Select all menu item handler
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            selectAll();
        }

        //Set next to play menu item handler
        private void menuSetNextToPlay_Click(object sender, EventArgs e)
        {
            setAsNextToBePlayed();
        }

        //Show last played menu item handler
        private void menuShowLastPlayed_Click(object sender, EventArgs e)
        {
            // The player itself finds and shows the last played media.
            staticplayer.showLastPlayedMedia();
        }

        //Show next to play menu item handler
        private void menuShowNextToPlay_Click(object sender, EventArgs e)
        {
            staticplayer.showNextToPlayMedia();
        }

        //Show art menu item handler
        private void menuShowArt_Click(object sender, EventArgs e)
        {
            showArt();
        }

        //Edit tag menu item handler
        private void menuEditTag_Click(object sender, EventArgs e)
        {
            editTag();
        }

        //Rescan tag menu item handler
        private void menuRescanTag_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            rescan();
            Cursor.Current = Cursors.Default;
        }

        //Open folder menu item handler
        private void menuOpenFolder_Click(object sender, EventArgs e)
        {
            openFolder();
        }

        /// <summary>
        /// Shuffles the collection in place; refused for schedule playlists and confirmed when the
        /// player is looping this one.
        /// </summary>
        public void randomize()
        {
            if (listView.m_Medias.m_bIsScheduler)
            {
                MessageBox.Show(this, "Randomize not available in the schedule playlist",
                                   "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (partydj.myclass.staticplayer.isLooping() && partydj.myclass.staticplayer.getLoopMedias() == listView.m_Medias)
            {
                DialogResult r = MessageBox.Show(this, "PartyDJ is looping this playlist. Are you sure you want to destroy its order?",
                                                       "PartyDJ - Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r == DialogResult.No)
                {
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;
            listView.m_Medias.randomize();
            listView.Invalidate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sorts by file date with the same toggle as a header click: first choice ascending, a
        /// repeat flips the order; a multi-row selection sorts only its span.
        /// </summary>
        public void sortByFileDate()
        {
            if (listView.m_Medias.m_bIsScheduler)
            {
                MessageBox.Show(this, "Sorting not available in the schedule playlist",
                                  "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Lets pending messages finish before the wait cursor appears.
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;
                      
            if (listView.m_Medias.m_strSortByColumnName != "filedate")
            {
                listView.m_Medias.m_strSortOrder = "asc";
            }
            else if (listView.m_Medias.m_strSortOrder == "asc")
            {
                listView.m_Medias.m_strSortOrder = "desc";
            }
            else
            {
                listView.m_Medias.m_strSortOrder = "asc";
            }
            listView.m_Medias.m_strSortByColumnName = "filedate";

            if (listView.SelectedIndices.Count <= 1)
            {
                listView.m_Medias.Sort();
            }
            else
            {
                mediacomparer c = new mediacomparer(listView.m_Medias.m_strSortByColumnName, listView.m_Medias.m_strSortOrder);
                listView.m_Medias.Sort(listView.SelectedIndices[0], listView.SelectedIndices.Count, c);
            }

            listView.Invalidate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Same as sortByFileDate, with the file path as the key.
        /// </summary>
        public void sortByFilePath()
        {
            if (listView.m_Medias.m_bIsScheduler)
            {
                MessageBox.Show(this, "Sorting not available in the schedule playlist",
                                   "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            if (listView.m_Medias.m_strSortByColumnName != "filepath")
            {
                listView.m_Medias.m_strSortOrder = "asc";
            }
            else if (listView.m_Medias.m_strSortOrder == "asc")
            {
                listView.m_Medias.m_strSortOrder = "desc";
            }
            else
            {
                listView.m_Medias.m_strSortOrder = "asc";
            }
            listView.m_Medias.m_strSortByColumnName = "filepath";

            if (listView.SelectedIndices.Count <= 1)
            {
                listView.m_Medias.Sort();
            }
            else
            {
                mediacomparer c = new mediacomparer(listView.m_Medias.m_strSortByColumnName, listView.m_Medias.m_strSortOrder);
                listView.m_Medias.Sort(listView.SelectedIndices[0], listView.SelectedIndices.Count, c);
            }

            listView.Invalidate();
            Cursor.Current = Cursors.Default;
        }

        private void sortByFileDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sortByFileDate();
        }

        private void randomizeMediaOrderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            randomize();
        }

        private void listView_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Gives the title column, or the display column in display-only mode, the client width
        /// minus all other columns minus 20: with a 623-pixel list and the designer widths 134,
        /// 146, 30, 76, 86 and 0, the title gets 623-472-20 = 131.
        /// </summary>
        public void autosizeColumns()
        {
            Rectangle r = listView.ClientRectangle;

            int nTitleIndex = 3;

            int nWidthOfColumnsExceptTitle = 0;
            if (m_bShowOnlyDisplay)
            {
                nTitleIndex = 6;
            }
            // Columns.Count is 6 or 7 depending on whether rearrangeColumns has removed the
            // display column, so the sum runs over whatever is present.
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                if (i != nTitleIndex)
                {
                    nWidthOfColumnsExceptTitle += listView.Columns[i].Width;
                }
            }

            int nTitleWidth = r.Width - nWidthOfColumnsExceptTitle;

            listView.Columns[nTitleIndex].Width = nTitleWidth - 20;
        }

        /// <summary>
        /// Sorts ascending by track every time, with no toggle, after the loop confirmation;
        /// schedule playlists are refused.
        /// </summary>
        public void sortByTrack()
        {
            if (listView.m_Medias.m_bIsScheduler)
            {
                MessageBox.Show(this, "Sorting not available in the schedule playlist",
                                  "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            if (partydj.myclass.staticplayer.isLooping() && partydj.myclass.staticplayer.getLoopMedias() == listView.m_Medias)
            {
                DialogResult r = MessageBox.Show(this, "PartyDJ is looping this playlist. Are you sure you want to destroy the media order?",
                                                       "PartyDJ - Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r == DialogResult.No)
                {
                    return;
                }
            }

            listView.m_Medias.m_strSortOrder = "asc";
            listView.m_Medias.m_strSortByColumnName = "track";

            if (listView.SelectedIndices.Count <= 1)
            {
                listView.m_Medias.Sort();
            }
            else
            {
                mediacomparer c = new mediacomparer(listView.m_Medias.m_strSortByColumnName, listView.m_Medias.m_strSortOrder);
                listView.m_Medias.Sort(listView.SelectedIndices[0], listView.SelectedIndices.Count, c);
            }

            listView.Invalidate();
            Cursor.Current = Cursors.Default;
        }

        private void orderByArtistAlbumTrackToolStripMenuItem_Click(object sender, EventArgs e)
        {
             sortByTrack();
        }

        private void refreshPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            refreshFromWatchFolders();
        }

        /// <summary>
        /// Re-imports every watch folder in the background, skipping duplicates, while the progress
        /// dialog is shown modally; refreshWorker_DoWork calls its End when done.
        /// </summary>
        public void refreshFromWatchFolders()
        {
            Cursor.Current = Cursors.WaitCursor;
            BackgroundWorker refreshWorker = new BackgroundWorker();
            refreshWorker.DoWork += new DoWorkEventHandler(refreshWorker_DoWork);
            refreshWorker.RunWorkerAsync();

            Application.DoEvents();
            m_progress.ShowDialog();
            Cursor.Current = Cursors.Default;
        }

        private void refreshWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                m_progress.IsAborting = false;
            }
            catch{}

            // The count is read once, so folders added while the refresh runs wait for the next
            // refresh.
            int nWatchFolderCount = listView.m_Medias.m_arrWatchFolder.Count;
            for (int i = 0; i < nWatchFolderCount; i++)
            {
                try
                {
                    // bSkipDuplicates true passes over media already present without asking; an
                    // exception in one folder is ignored so the others still run.
                    importFolder(listView.m_Medias.m_arrWatchFolder[i].ToString(), true);
                }
                catch { }
            }
            // One resize after all folders, since the adds skipped per-item resizing.
            setVirtualListSize(listView.m_Medias.Count);

            try
            {
                m_progress.End();
            }
            catch{}
        }

        private void listWatchFoldersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            manageWatchFolders();
        }

        /// <summary>
        /// The watch-folder dialog edits the list on this collection directly.
        /// </summary>
        public void manageWatchFolders()
        {
            forms.watchfolders f = new forms.watchfolders();
            f.m_Medias = listView.m_Medias;
            f.ShowDialog();
        }

        private void listView_ClientSizeChanged(object sender, EventArgs e)
        {
        }

        private void playlist_Resize(object sender, EventArgs e)
        {
            autosizeColumns();
        }

        /// <summary>
        /// Clearing the text and deactivating keeps a tip from lingering after the pointer leaves
        /// the list.
        /// </summary>
        private void listView_MouseLeave(object sender, EventArgs e)
        {
            toolTip.SetToolTip(listView, "");
            toolTip.Active = false;
        }

        /// <summary>
        /// Shows the clicked media's details as a tooltip, plain in details view and as a balloon
        /// in the icon views; the clicked item is remembered so later mouse moves can hide the tip.
        /// </summary>
        private void listView_Click(object sender, EventArgs e)
        {
            ListViewItem li = listView.FocusedItem;
            if (li == null)
            {
                return;
            }

            m_LastListViewItemWithToolTip = li;
            partydj.myclass.media m = listView.m_Medias[li.Index] as partydj.myclass.media;
            toolTip.SetToolTip(listView, m.getToolTipInfo());

            if (listView.View == View.Details)
            {
                toolTip.IsBalloon = false;
            }
            else
            {
                toolTip.IsBalloon = true;
            }

            if (!toolTip.Active)
            {
                toolTip.Active = true;
            }
        }

        /// <summary>
        /// Hides the tooltip when the pointer is over empty space or a row with different text;
        /// only a click turns it back on.
        /// </summary>
        private void listView_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem li = listView.GetItemAt(e.X, e.Y);
            if (li != null)
            {
                if (m_LastListViewItemWithToolTip == null)
                {
                    toolTip.Active = false;
                    return;
                }

                if (li.Text != m_LastListViewItemWithToolTip.Text)
                {
                    toolTip.Active = false;
                }
            }
            else
            {
                toolTip.Active = false;
            }
        }

        private void orderByFilePathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sortByFilePath();
        }

        /// <summary>
        /// Tells the main form to mark the header group holding this control; the group is expected
        /// two parents up as a Krypton header group, and any failure is ignored.
        /// </summary>
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                partydj.main mainform = Program.m_MainForm as partydj.main;
                mainform.setPlaylistGroupIcon(this.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup);
            }
            catch { }
        }

        /// <summary>
        /// Opens a separate media walker window on this same collection; an empty playlist is
        /// refused.
        /// </summary>
        public void showMediaWalker()
        {
            if (listView.m_Medias.Count == 0)
            {
                MessageBox.Show(this, "The playlist is empty. Import some media before using Media Walker", "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            partydj.forms.mediawalker f = new forms.mediawalker();
            f.m_Medias = listView.m_Medias;
            f.m_MainForm = Program.m_MainForm;
            f.Text += " - " + listView.m_Medias.m_strTitle;
            f.Show();
        }
        
        /// <summary>
        /// A location dialog builds the radio-station media, which is then added with a duplicate
        /// warning.
        /// </summary>
        public void importByInternet()
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist. Cannot import files", "PartyDJ", MessageBoxButtons.OK);
                return;
            }

            forms.location l = new forms.location();
            if (l.ShowDialog() == DialogResult.OK)
            {
                partydj.myclass.media m = l.m_Media;
                add(m, true, false, false);
            }
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            play();
        }

        /// <summary>
        /// Reads a playlist text file line by line and adds each entry: http lines become radio
        /// stations, other lines are file paths tried as given and then relative to the list's
        /// folder, and lines naming no existing file, such as headers and comments, are skipped.
        /// Cancel stops early but still returns true; an exception returns false.
        /// </summary>
        public bool importWinAmpList(string strPath)
        {
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist. Cannot import files", "PartyDJ", MessageBoxButtons.OK);
                return false;
            }

            Cursor.Current = Cursors.WaitCursor;
            System.IO.FileStream fs = null;
            try
            {
                fs = new System.IO.FileStream(strPath, System.IO.FileMode.Open);
                System.IO.StreamReader sr = new System.IO.StreamReader(fs);
                while (!sr.EndOfStream)
                {
                    string l = sr.ReadLine();
                    partydj.myclass.media m = new partydj.myclass.media();

                    // A .pls names each media as FileN=path.
                    if (l.ToLower().StartsWith("file") && l.IndexOf("=") > 0)
                        l = l.Substring(l.IndexOf("=") + 1);

                    if (l.ToLower().IndexOf("http:") >= 0)
                    {
                        string strUrl = l.Substring(l.ToLower().IndexOf("http://"));
                        m.m_bIsRadioStation = true;
                        m.m_strRadioStation = "Internet radio station";
                        m.m_strPath = strUrl;
                        m.m_strDuration = "internet";
                        m.m_strQuality = "radio";
                    }
                    else
                    {
                        // A path that does not exist as given is tried relative to the list's
                        // folder: "music\a.mp3" in a list at D:\lists\x.m3u becomes
                        // D:\lists\music\a.mp3.
                        System.IO.FileInfo fi = new System.IO.FileInfo(l.Trim());
                        if (!fi.Exists)
                        {
                            System.IO.FileInfo fiList = new System.IO.FileInfo(strPath);
                            string strListFolder = fiList.DirectoryName;

                            l = strListFolder + "\\" + l.Trim();
                            System.IO.FileInfo fiRelative = new System.IO.FileInfo(l);
                            if (!fiRelative.Exists)
                            {
                                continue;
                            }
                        }
                        m.m_strPath = l.Trim();
                    }

                    // Duplicates always prompt here; Cancel stops reading the rest of the file.
                    if (add(m, true, false, false) == DialogResult.Cancel)
                    {
                        break;
                    }
                }
                sr.Close();
                fs.Close();
                Cursor.Current = Cursors.Default;
            }
            catch
            {
                if (fs != null)
                {
                    fs.Close();
                }
                Cursor.Current = Cursors.Default;
                return false;
            }
            return true;
        }

        private void sendByEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendByEmail();
        }

        /// <summary>
        /// Opens the e-mail dialog with the focused media attached; nothing happens without a
        /// focused row.
        /// </summary>
        public void sendByEmail()
        {
            partydj.myclass.media attachedMedia = getFocusedMedia();
            if (attachedMedia == null)
            {
                return;
            }

            partydj.forms.sendemail f = new forms.sendemail();
            f.m_attachedMedia = attachedMedia;
            f.ShowDialog();
        }

        private void internetRadioStationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            importByInternet();
        }

        private void refreshPlaylistToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            refreshFromWatchFolders();
        }

        /// <summary>
        /// Writes the playlist as a simple HTML table, one row per media with a 1-based index,
        /// display string, duration and quality, filled in by replacing placeholders in a row
        /// template.
        /// </summary>
        public void exportAsHtml()
        {
            Vista_Api.SaveFileDialog sfd = new Vista_Api.SaveFileDialog();
            sfd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            sfd.Filter = "HTML page (*.htm)|*.htm|All Files (*.*)|*.*";
            sfd.OverwritePrompt = true;

            // The default file name swaps ".pdj" for ".htm" in the title, e.g. "party.pdj" gives
            // "party.htm".
            sfd.FileName = listView.m_Medias.m_strTitle.Replace(".pdj",".htm");

            // Cancelling the dialog writes nothing.
            if (sfd.ShowDialog(this) == DialogResult.OK)
            {
                string strPath = sfd.FileName;

                string strHtml = "<html><body><font face=verdana size=x-small>";
                // The ".htm" is stripped from the title shown on the page.
                strHtml += "PartyDJ Playlist: <b>" + listView.m_Medias.m_strTitle.Replace(".htm","") + "</b><p>";
                strHtml += "<table><tr><td>Index</td><td>Title</td><td>Duration</td><td>Quality</td></tr>";

                int index = 1;
                foreach(partydj.myclass.media m in listView.m_Medias)
                {
                    string strHtmlRow = "<tr><td>[index]</td><td>[display]</td><td>[duration]</td><td>[quality]</td></tr>";
                    strHtmlRow = strHtmlRow.Replace("[index]",index.ToString());
                    strHtmlRow = strHtmlRow.Replace("[display]",m.m_strDisplay);
                    strHtmlRow = strHtmlRow.Replace("[duration]",m.m_strDuration);
                    strHtmlRow = strHtmlRow.Replace("[quality]",m.m_strQuality);

                    strHtml += strHtmlRow;
                    index++;
                }
                strHtml += "</table></font></body></html>";

                System.IO.StreamWriter sw = new System.IO.StreamWriter(strPath);
                try
                {
                    sw.Write(strHtml);
                    sw.Flush();
                    sw.Close();
                }
                catch
                {
                    MessageBox.Show(this, "Failed to store the file",
                                          "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void regionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addRegion();
        }

        /// <summary>
        /// Adds a schedule entry to a schedule playlist at the focused row, or at the end when no
        /// row has focus.
        /// </summary>
        public void addRegion()
        {
            if (!listView.m_Medias.m_bIsScheduler)
            {
                MessageBox.Show(this, "You can add schedule only to the schedule playlist", 
                                       "PartyDJ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return ;
            }
            partydj.forms.region r = new forms.region();
            if (r.ShowDialog() != DialogResult.OK)
            {
                return ;
            }

            partydj.myclass.media m = new myclass.media();
            m.m_strDisplay = r.txtTitle.Text;
            m.m_strArtist = @"Schedule";
            m.m_strAlbum = r.txtTitle.Text;
            // The title column shows date and time together, while duration and quality hold them
            // apart for editTag to parse back.
            m.m_strTitle = r.dtmDate.Value.ToShortDateString() + " " + r.dtmTime.Value.ToLongTimeString();
            m.m_strDuration = r.dtmDate.Value.ToShortDateString();
            m.m_strQuality = r.dtmTime.Value.ToLongTimeString();
            m.m_bRegionEnabled = r.chkEnabled.Checked;
            m.m_bIsRegion = true;
            // Marked as read so the info scanner never tries to read it as a file.
            m.m_bProcessed = true;
            m.m_dtmRegionStart = new DateTime(r.dtmDate.Value.Year, r.dtmDate.Value.Month, r.dtmDate.Value.Day,
                                                     r.dtmTime.Value.Hour, r.dtmTime.Value.Minute, r.dtmTime.Value.Second);
            int nWantedIndex = getFocusedIndex();
            if (nWantedIndex >= 0)
            {
                listView.m_Medias.Insert(nWantedIndex, m);
            }
            else
            {
                listView.m_Medias.Add(m);
            }
            // One row was added, so the virtual size grows by one to show it.
            listView.VirtualListSize ++;
        }

        /// <summary>
        /// Rebuilds the tree in the newly chosen order; before a playlist is attached there is
        /// nothing to build from.
        /// </summary>
        private void cboOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Medias == null)
            {
                return;
            }

            populateMediaWalker();
            treeView.Focus();
        }

        /// <summary>
        /// Shows the subset matching the chosen tree node: the root shows the full playlist, any
        /// other node shows m_Medias.select of a filter made from its Tag and its ancestors'
        /// non-empty Tags joined by " and ".
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            TreeNode n = treeView.SelectedNode;
            // Stored so refreshMediaWalker can pick the same node after a rebuild.
            m_strMediaWalkerFullPath = n.FullPath;

            // TopNode is the first node shown in the tree, which is the "All" root while the tree
            // is scrolled to the top.
            if (n == treeView.TopNode)
            {
                m_ShowMedias = m_Medias;
                listView.m_Medias = m_Medias;
                listView.VirtualListSize = m_Medias.Count;
                return;
            }

            string strFilter = n.Tag.ToString();
            TreeNode p = n.Parent;

            // An album node with Tag "artist='a' and album='b'" under an artist node "artist='a'"
            // gives "artist='a' and album='b' and artist='a'"; the root's empty Tag is skipped.
            while (p != null)
            {
                if (p.Tag.ToString() != "")
                {
                    strFilter += " and ";
                    strFilter += p.Tag.ToString();
                }
                p = p.Parent;
            }

            // Scrolls to the top and drops the size to 0 before switching collections, so the list
            // never asks for a row index that only existed in the old collection.
            if (listView.VirtualListSize > 0)
            {
                listView.EnsureVisible(0);
            }
            listView.VirtualListSize = 0;
            m_ShowMedias = m_Medias.select(strFilter);
            listView.m_Medias = m_ShowMedias;
            listView.VirtualListSize = m_ShowMedias.Count;

            Cursor.Current = Cursors.Default;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            refreshMediaWalker();
        }

        /// <summary>
        /// Rebuilds the tree and reselects the node chosen before, inside one layout suspension.
        /// </summary>
        private void refreshMediaWalker()
        {
            Cursor.Current = Cursors.WaitCursor;

            this.SuspendLayout();
            populateMediaWalker();
            reselectMediaWalkerSelection();
            this.ResumeLayout();
            Cursor.Current = Cursors.Default;
        }

        private void reselectMediaWalkerSelection()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Searches below the current top node for the saved path; when nothing matches, for
            // instance because that value is gone, the tree is left without that selection.
            TreeNode n = findTreeNodeByFullPath(treeView.TopNode);
            if(n != null)
            {
                treeView.SelectedNode = n;
                n.EnsureVisible();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Depth-first search comparing FullPath strings (node texts joined by the tree's path
        /// separator); a node's children are searched before the node itself, and the starting node
        /// is never compared.
        /// </summary>
        private TreeNode findTreeNodeByFullPath(TreeNode parent)
        {
            TreeNode nResult = null;
            foreach (TreeNode n in parent.Nodes)
            {
                if (n.Nodes.Count > 0)
                {
                    nResult = findTreeNodeByFullPath(n);
                    if (nResult != null)
                    {
                        return nResult;
                    }
                }

                if (n.FullPath == m_strMediaWalkerFullPath)
                {
                    return n;
                }
            }
            return null;
        }

        /// <summary>
        /// Type-ahead for the virtual list: finds the first row from e.StartIndex whose display
        /// string starts with the typed text, ignoring case, and wraps to the top; non-text
        /// searches and an empty list leave e.Index unset.
        /// </summary>
        private void listView_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            if (!e.IsTextSearch)
            {
                return;
            }

            if (listView.m_Medias.Count == 0)
            {
                return;
            }

            int nStart = e.StartIndex;

            // Starting at the last row jumps to row 0, so the search goes straight to the top.
            if (nStart == listView.m_Medias.Count - 1)
            {
                nStart = 0;
            }

            for (int i = nStart; i < listView.m_Medias.Count; i++)
            {
                partydj.myclass.media m = (listView.m_Medias[i] as partydj.myclass.media);
                string strText = e.Text;
                string strDisplay = m.m_strDisplay;
                // Compares only the first text-length characters: typing "ab" matches "Abba"; a
                // display shorter than the text is compared whole, so "a" never matches "ab".
                strDisplay = strDisplay.Substring(0, (strText.Length > strDisplay.Length ? strDisplay.Length : strText.Length));
                if (strDisplay.ToLower() == strText.ToLower())
                {
                    e.Index = i;
                    return;
                }
            }

            for (int i = 0; i < nStart; i++)
            {
                partydj.myclass.media m = (listView.m_Medias[i] as partydj.myclass.media);
                string strText = e.Text;
                string strDisplay = m.m_strDisplay;
                strDisplay = strDisplay.Substring(0, (strText.Length > strDisplay.Length ? strDisplay.Length : strText.Length));
                if (strDisplay.ToLower() == strText.ToLower())
                {
                    e.Index = i;
                    return;
                }
            }
        }

        private void artistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            filterByArtist();
        }

        private void albumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            filterByAlbum();
        }

        private void genreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            filterByGenre();
        }

        private void createMediaInformationFromFileNameToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void buySelectedMediaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Buying is handled by the status bar control for the focused media.
            Program.m_MainForm.StatusBarControl.buyFocusedMedia();
        }

        private void addToTheEndOfPlayedPlaylistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            addToLoopPlaylist();
        }

        /// <summary>
        /// Appends the focused media itself, not a clone, to whichever playlist the player is
        /// looping, through that playlist's control; nothing happens when nothing is looping.
        /// </summary>
        public void addToLoopPlaylist()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (listView.m_Medias.m_bIsRemote)
            {
                MessageBox.Show(this, "This is a remote playlist", "PartyDJ", MessageBoxButtons.OK);
                Cursor.Current = Cursors.Default;
                return;
            }

            partydj.myclass.media m = getFocusedMedia();
            if (m == null)
            {
                Cursor.Current = Cursors.Default;
                return ;
            }

            if (partydj.myclass.staticplayer.getLoopMedias() != null)
            {
                partydj.myclass.staticplayer.getLoopMedias().m_PlaylistControl.Focus();
                partydj.myclass.staticplayer.getLoopMedias().m_PlaylistControl.add(m, true, false, false);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Stops the info scanner before disposing the components; the scanner still finishes its
        /// current pass.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            killProcessThread();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-generated layout: builds the context menu, image lists, tooltip, tree (its
        /// starting nodes are replaced by populateMediaWalker), order combo and the virtual list
        /// with seven columns whose Tags are the sort keys and whose order matches the subitems
        /// built in listView_RetrieveVirtualItem, and wires every event handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(playlist));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Red hot chilli peppers");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Pop", new System.Windows.Forms.TreeNode[] {
            treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Guns and roses");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Rock", new System.Windows.Forms.TreeNode[] {
            treeNode3});
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Apoptygma Berzerk");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Icon of Coil");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Covenant");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("EBM", new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode6,
            treeNode7});
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Library", new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode4,
            treeNode8});
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Moj header", System.Windows.Forms.HorizontalAlignment.Center);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem34 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditTag = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRescanTag = new System.Windows.Forms.ToolStripMenuItem();
            this.createMediaInformationFromFileNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.menuShowArt = new System.Windows.Forms.ToolStripMenuItem();
            this.buySelectedMediaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.sendByEmailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetNextToPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.menuShowLastPlayed = new System.Windows.Forms.ToolStripMenuItem();
            this.menuShowNextToPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.orderByArtistAlbumTrackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByFileDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orderByFilePathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.randomizeMediaOrderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.filterByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.artistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.albumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.genreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem28 = new System.Windows.Forms.ToolStripSeparator();
            this.menuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuRemoveFromPlaylist = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.internetRadioStationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.regionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshPlaylistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView = new Vista_Api.TreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cboOrder = new System.Windows.Forms.ComboBox();
            this.listView = new DragAndDropListView();
            this.Artist = new System.Windows.Forms.ColumnHeader();
            this.Album = new System.Windows.Forms.ColumnHeader();
            this.Track = new System.Windows.Forms.ColumnHeader();
            this.Title = new System.Windows.Forms.ColumnHeader();
            this.DurationColumn = new System.Windows.Forms.ColumnHeader();
            this.QualityColumn = new System.Windows.Forms.ColumnHeader();
            this.TitleColumn = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem34,
            this.toolStripMenuItem24,
            this.toolStripMenuItem17,
            this.toolStripMenuItem9});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(153, 114);
            // 
            // toolStripMenuItem34
            // 
            this.toolStripMenuItem34.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditTag,
            this.menuRescanTag,
            this.createMediaInformationFromFileNameToolStripMenuItem,
            this.toolStripSeparator13,
            this.menuShowArt,
            this.buySelectedMediaToolStripMenuItem,
            this.toolStripSeparator14,
            this.sendByEmailToolStripMenuItem,
            this.menuOpenFolder});
            this.toolStripMenuItem34.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem34.MergeIndex = 3;
            this.toolStripMenuItem34.Name = "toolStripMenuItem34";
            this.toolStripMenuItem34.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem34.Text = "&Media";
            // 
            // menuEditTag
            // 
            this.menuEditTag.Image = ((System.Drawing.Image)(resources.GetObject("menuEditTag.Image")));
            this.menuEditTag.Name = "menuEditTag";
            this.menuEditTag.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.menuEditTag.Size = new System.Drawing.Size(297, 22);
            this.menuEditTag.Text = "Edit Media Information";
            this.menuEditTag.Click += new System.EventHandler(this.menuEditTag_Click);
            // 
            // menuRescanTag
            // 
            this.menuRescanTag.Name = "menuRescanTag";
            this.menuRescanTag.Size = new System.Drawing.Size(297, 22);
            this.menuRescanTag.Text = "&Rescan Media Information";
            this.menuRescanTag.Click += new System.EventHandler(this.menuRescanTag_Click);
            // 
            // createMediaInformationFromFileNameToolStripMenuItem
            // 
            this.createMediaInformationFromFileNameToolStripMenuItem.Name = "createMediaInformationFromFileNameToolStripMenuItem";
            this.createMediaInformationFromFileNameToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.createMediaInformationFromFileNameToolStripMenuItem.Text = "Create Media Information From File Name";
            this.createMediaInformationFromFileNameToolStripMenuItem.Visible = false;
            this.createMediaInformationFromFileNameToolStripMenuItem.Click += new System.EventHandler(this.createMediaInformationFromFileNameToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(294, 6);
            // 
            // menuShowArt
            // 
            this.menuShowArt.Image = ((System.Drawing.Image)(resources.GetObject("menuShowArt.Image")));
            this.menuShowArt.Name = "menuShowArt";
            this.menuShowArt.Size = new System.Drawing.Size(297, 22);
            this.menuShowArt.Text = "Lyrics and Album &Art for Selected Media";
            this.menuShowArt.Click += new System.EventHandler(this.menuShowArt_Click);
            // 
            // buySelectedMediaToolStripMenuItem
            // 
            this.buySelectedMediaToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("buySelectedMediaToolStripMenuItem.Image")));
            this.buySelectedMediaToolStripMenuItem.Name = "buySelectedMediaToolStripMenuItem";
            this.buySelectedMediaToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.buySelectedMediaToolStripMenuItem.Text = "Buy Selected Media";
            this.buySelectedMediaToolStripMenuItem.Click += new System.EventHandler(this.buySelectedMediaToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(294, 6);
            // 
            // sendByEmailToolStripMenuItem
            // 
            this.sendByEmailToolStripMenuItem.Name = "sendByEmailToolStripMenuItem";
            this.sendByEmailToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.sendByEmailToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.sendByEmailToolStripMenuItem.Text = "&Send by e-mail";
            this.sendByEmailToolStripMenuItem.Click += new System.EventHandler(this.sendByEmailToolStripMenuItem_Click);
            // 
            // menuOpenFolder
            // 
            this.menuOpenFolder.Name = "menuOpenFolder";
            this.menuOpenFolder.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.menuOpenFolder.Size = new System.Drawing.Size(297, 22);
            this.menuOpenFolder.Text = "Open Container Fol&der...";
            this.menuOpenFolder.Click += new System.EventHandler(this.menuOpenFolder_Click);
            // 
            // toolStripMenuItem24
            // 
            this.toolStripMenuItem24.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetNextToPlay,
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem,
            this.toolStripSeparator12,
            this.menuShowLastPlayed,
            this.menuShowNextToPlay,
            this.toolStripSeparator4,
            this.orderByArtistAlbumTrackToolStripMenuItem,
            this.sortByFileDateToolStripMenuItem,
            this.orderByFilePathToolStripMenuItem,
            this.toolStripMenuItem1,
            this.randomizeMediaOrderToolStripMenuItem});
            this.toolStripMenuItem24.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem24.MergeIndex = 2;
            this.toolStripMenuItem24.Name = "toolStripMenuItem24";
            this.toolStripMenuItem24.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem24.Text = "&Playback";
            // 
            // menuSetNextToPlay
            // 
            this.menuSetNextToPlay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.menuSetNextToPlay.Image = ((System.Drawing.Image)(resources.GetObject("menuSetNextToPlay.Image")));
            this.menuSetNextToPlay.Name = "menuSetNextToPlay";
            this.menuSetNextToPlay.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.menuSetNextToPlay.Size = new System.Drawing.Size(249, 22);
            this.menuSetNextToPlay.Text = "Se&t as Next to be Played";
            this.menuSetNextToPlay.Click += new System.EventHandler(this.menuSetNextToPlay_Click);
            // 
            // addToTheEndOfPlayedPlaylistToolStripMenuItem
            // 
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem.Name = "addToTheEndOfPlayedPlaylistToolStripMenuItem";
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F4)));
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem.Text = "Add to Looped Playlist";
            this.addToTheEndOfPlayedPlaylistToolStripMenuItem.Click += new System.EventHandler(this.addToTheEndOfPlayedPlaylistToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(246, 6);
            // 
            // menuShowLastPlayed
            // 
            this.menuShowLastPlayed.ForeColor = System.Drawing.SystemColors.ControlText;
            this.menuShowLastPlayed.Name = "menuShowLastPlayed";
            this.menuShowLastPlayed.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.menuShowLastPlayed.Size = new System.Drawing.Size(249, 22);
            this.menuShowLastPlayed.Text = "Show &Last Played Media";
            this.menuShowLastPlayed.Click += new System.EventHandler(this.menuShowLastPlayed_Click);
            // 
            // menuShowNextToPlay
            // 
            this.menuShowNextToPlay.ForeColor = System.Drawing.SystemColors.ControlText;
            this.menuShowNextToPlay.Name = "menuShowNextToPlay";
            this.menuShowNextToPlay.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.menuShowNextToPlay.Size = new System.Drawing.Size(249, 22);
            this.menuShowNextToPlay.Text = "Show &Next To Play Media";
            this.menuShowNextToPlay.Click += new System.EventHandler(this.menuShowNextToPlay_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(246, 6);
            // 
            // orderByArtistAlbumTrackToolStripMenuItem
            // 
            this.orderByArtistAlbumTrackToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.orderByArtistAlbumTrackToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("orderByArtistAlbumTrackToolStripMenuItem.Image")));
            this.orderByArtistAlbumTrackToolStripMenuItem.Name = "orderByArtistAlbumTrackToolStripMenuItem";
            this.orderByArtistAlbumTrackToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.orderByArtistAlbumTrackToolStripMenuItem.Text = "&Order by Track #";
            this.orderByArtistAlbumTrackToolStripMenuItem.Click += new System.EventHandler(this.orderByArtistAlbumTrackToolStripMenuItem_Click);
            // 
            // sortByFileDateToolStripMenuItem
            // 
            this.sortByFileDateToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sortByFileDateToolStripMenuItem.Name = "sortByFileDateToolStripMenuItem";
            this.sortByFileDateToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.sortByFileDateToolStripMenuItem.Text = "Order by File &Date";
            this.sortByFileDateToolStripMenuItem.Click += new System.EventHandler(this.sortByFileDateToolStripMenuItem_Click);
            // 
            // orderByFilePathToolStripMenuItem
            // 
            this.orderByFilePathToolStripMenuItem.Name = "orderByFilePathToolStripMenuItem";
            this.orderByFilePathToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.orderByFilePathToolStripMenuItem.Text = "Order by File &Path";
            this.orderByFilePathToolStripMenuItem.Click += new System.EventHandler(this.orderByFilePathToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(246, 6);
            // 
            // randomizeMediaOrderToolStripMenuItem
            // 
            this.randomizeMediaOrderToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.randomizeMediaOrderToolStripMenuItem.Name = "randomizeMediaOrderToolStripMenuItem";
            this.randomizeMediaOrderToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.randomizeMediaOrderToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.randomizeMediaOrderToolStripMenuItem.Text = "&Randomize Media Order";
            this.randomizeMediaOrderToolStripMenuItem.Click += new System.EventHandler(this.randomizeMediaOrderToolStripMenuItem_Click);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterByToolStripMenuItem,
            this.toolStripMenuItem28,
            this.menuCopy,
            this.menuCut,
            this.menuPaste,
            this.toolStripSeparator7,
            this.menuRemoveFromPlaylist,
            this.toolStripSeparator8,
            this.menuSelectAll});
            this.toolStripMenuItem17.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem17.MergeIndex = 1;
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem17.Text = "&Edit";
            // 
            // filterByToolStripMenuItem
            // 
            this.filterByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.artistToolStripMenuItem,
            this.albumToolStripMenuItem,
            this.genreToolStripMenuItem});
            this.filterByToolStripMenuItem.Name = "filterByToolStripMenuItem";
            this.filterByToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.filterByToolStripMenuItem.Text = "Filter by Same";
            // 
            // artistToolStripMenuItem
            // 
            this.artistToolStripMenuItem.Name = "artistToolStripMenuItem";
            this.artistToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.artistToolStripMenuItem.Text = "&Artist";
            this.artistToolStripMenuItem.Click += new System.EventHandler(this.artistToolStripMenuItem_Click);
            // 
            // albumToolStripMenuItem
            // 
            this.albumToolStripMenuItem.Name = "albumToolStripMenuItem";
            this.albumToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.albumToolStripMenuItem.Text = "A&lbum";
            this.albumToolStripMenuItem.Click += new System.EventHandler(this.albumToolStripMenuItem_Click);
            // 
            // genreToolStripMenuItem
            // 
            this.genreToolStripMenuItem.Name = "genreToolStripMenuItem";
            this.genreToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.genreToolStripMenuItem.Text = "&Genre";
            this.genreToolStripMenuItem.Click += new System.EventHandler(this.genreToolStripMenuItem_Click);
            // 
            // toolStripMenuItem28
            // 
            this.toolStripMenuItem28.Name = "toolStripMenuItem28";
            this.toolStripMenuItem28.Size = new System.Drawing.Size(185, 6);
            // 
            // menuCopy
            // 
            this.menuCopy.Image = ((System.Drawing.Image)(resources.GetObject("menuCopy.Image")));
            this.menuCopy.ImageTransparentColor = System.Drawing.Color.Black;
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuCopy.Size = new System.Drawing.Size(188, 22);
            this.menuCopy.Text = "&Copy";
            this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
            // 
            // menuCut
            // 
            this.menuCut.Image = ((System.Drawing.Image)(resources.GetObject("menuCut.Image")));
            this.menuCut.ImageTransparentColor = System.Drawing.Color.Black;
            this.menuCut.Name = "menuCut";
            this.menuCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.menuCut.Size = new System.Drawing.Size(188, 22);
            this.menuCut.Text = "Cu&t";
            this.menuCut.Click += new System.EventHandler(this.menuCut_Click);
            // 
            // menuPaste
            // 
            this.menuPaste.Image = ((System.Drawing.Image)(resources.GetObject("menuPaste.Image")));
            this.menuPaste.ImageTransparentColor = System.Drawing.Color.Black;
            this.menuPaste.Name = "menuPaste";
            this.menuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.menuPaste.Size = new System.Drawing.Size(188, 22);
            this.menuPaste.Text = "&Paste";
            this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(185, 6);
            // 
            // menuRemoveFromPlaylist
            // 
            this.menuRemoveFromPlaylist.Image = ((System.Drawing.Image)(resources.GetObject("menuRemoveFromPlaylist.Image")));
            this.menuRemoveFromPlaylist.Name = "menuRemoveFromPlaylist";
            this.menuRemoveFromPlaylist.Size = new System.Drawing.Size(188, 22);
            this.menuRemoveFromPlaylist.Text = "Remove From Playlist";
            this.menuRemoveFromPlaylist.Click += new System.EventHandler(this.menuRemoveFromPlaylist_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(185, 6);
            // 
            // menuSelectAll
            // 
            this.menuSelectAll.Name = "menuSelectAll";
            this.menuSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.menuSelectAll.Size = new System.Drawing.Size(188, 22);
            this.menuSelectAll.Text = "Select &All";
            this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem10,
            this.toolStripSeparator1,
            this.menuSave,
            this.menuSaveAs,
            this.toolStripSeparator2,
            this.menuPrint,
            this.menuPrintPreview,
            this.toolStripSeparator5,
            this.menuClose});
            this.toolStripMenuItem9.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.toolStripMenuItem9.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.toolStripMenuItem9.MergeIndex = 0;
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem9.Text = "&File";
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAddFiles,
            this.menuAddFolder,
            this.internetRadioStationToolStripMenuItem,
            this.toolStripMenuItem2,
            this.regionToolStripMenuItem,
            this.toolStripSeparator6,
            this.refreshPlaylistToolStripMenuItem});
            this.toolStripMenuItem10.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripMenuItem10.MergeIndex = 3;
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItem10.Text = "Add to Playlist";
            // 
            // menuAddFiles
            // 
            this.menuAddFiles.Image = ((System.Drawing.Image)(resources.GetObject("menuAddFiles.Image")));
            this.menuAddFiles.Name = "menuAddFiles";
            this.menuAddFiles.ShortcutKeyDisplayString = "";
            this.menuAddFiles.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.I)));
            this.menuAddFiles.Size = new System.Drawing.Size(229, 22);
            this.menuAddFiles.Text = "Files...";
            this.menuAddFiles.ToolTipText = "Import media file by file";
            this.menuAddFiles.Click += new System.EventHandler(this.menuAddFiles_Click);
            // 
            // menuAddFolder
            // 
            this.menuAddFolder.Image = ((System.Drawing.Image)(resources.GetObject("menuAddFolder.Image")));
            this.menuAddFolder.Name = "menuAddFolder";
            this.menuAddFolder.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.menuAddFolder.Size = new System.Drawing.Size(229, 22);
            this.menuAddFolder.Text = "Folder...";
            this.menuAddFolder.Click += new System.EventHandler(this.menuAddFolder_Click);
            // 
            // internetRadioStationToolStripMenuItem
            // 
            this.internetRadioStationToolStripMenuItem.Name = "internetRadioStationToolStripMenuItem";
            this.internetRadioStationToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.internetRadioStationToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.internetRadioStationToolStripMenuItem.Text = "&Internet Radio Station";
            this.internetRadioStationToolStripMenuItem.Click += new System.EventHandler(this.internetRadioStationToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(226, 6);
            // 
            // regionToolStripMenuItem
            // 
            this.regionToolStripMenuItem.Name = "regionToolStripMenuItem";
            this.regionToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.regionToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.regionToolStripMenuItem.Text = "&Schedule...";
            this.regionToolStripMenuItem.Click += new System.EventHandler(this.regionToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(226, 6);
            // 
            // refreshPlaylistToolStripMenuItem
            // 
            this.refreshPlaylistToolStripMenuItem.Name = "refreshPlaylistToolStripMenuItem";
            this.refreshPlaylistToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshPlaylistToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.refreshPlaylistToolStripMenuItem.Text = "&Used Folders";
            this.refreshPlaylistToolStripMenuItem.Click += new System.EventHandler(this.refreshPlaylistToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator1.MergeIndex = 4;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // menuSave
            // 
            this.menuSave.Image = ((System.Drawing.Image)(resources.GetObject("menuSave.Image")));
            this.menuSave.ImageTransparentColor = System.Drawing.Color.Black;
            this.menuSave.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuSave.MergeIndex = 5;
            this.menuSave.Name = "menuSave";
            this.menuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuSave.Size = new System.Drawing.Size(178, 22);
            this.menuSave.Text = "&Save Playlist";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuSaveAs
            // 
            this.menuSaveAs.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuSaveAs.MergeIndex = 6;
            this.menuSaveAs.Name = "menuSaveAs";
            this.menuSaveAs.Size = new System.Drawing.Size(178, 22);
            this.menuSaveAs.Text = "Save Playlist &As";
            this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator2.MergeIndex = 7;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(175, 6);
            this.toolStripSeparator2.Visible = false;
            // 
            // menuPrint
            // 
            this.menuPrint.Image = ((System.Drawing.Image)(resources.GetObject("menuPrint.Image")));
            this.menuPrint.ImageTransparentColor = System.Drawing.Color.Black;
            this.menuPrint.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuPrint.MergeIndex = 8;
            this.menuPrint.Name = "menuPrint";
            this.menuPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.menuPrint.Size = new System.Drawing.Size(178, 22);
            this.menuPrint.Text = "&Print";
            this.menuPrint.Visible = false;
            // 
            // menuPrintPreview
            // 
            this.menuPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("menuPrintPreview.Image")));
            this.menuPrintPreview.ImageTransparentColor = System.Drawing.Color.Black;
            this.menuPrintPreview.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuPrintPreview.MergeIndex = 9;
            this.menuPrintPreview.Name = "menuPrintPreview";
            this.menuPrintPreview.Size = new System.Drawing.Size(178, 22);
            this.menuPrintPreview.Text = "Print Pre&view";
            this.menuPrintPreview.Visible = false;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator5.MergeIndex = 10;
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(175, 6);
            this.toolStripSeparator5.Visible = false;
            // 
            // menuClose
            // 
            this.menuClose.Name = "menuClose";
            this.menuClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.menuClose.Size = new System.Drawing.Size(178, 22);
            this.menuClose.Text = "Close";
            this.menuClose.Visible = false;
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Empty;
            this.imageList1.Images.SetKeyName(0, "kmixdocked.png");
            this.imageList1.Images.SetKeyName(1, "kmixdocked_mute.png");
            this.imageList1.Images.SetKeyName(2, "browser.png");
            this.imageList1.Images.SetKeyName(3, "audio.png");
            this.imageList1.Images.SetKeyName(4, "video.png");
            this.imageList1.Images.SetKeyName(5, "cdrom_mount.png");
            this.imageList1.Images.SetKeyName(6, "artsbuilder.png");
            this.imageList1.Images.SetKeyName(7, "music_48x48.png");
            this.imageList1.Images.SetKeyName(8, "ExpirationHS.png");
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "CurrentHS.png");
            this.imageList.Images.SetKeyName(1, "skiphs.png");
            this.imageList.Images.SetKeyName(2, "AlignTableCellMiddleLeftJustHS.png");
            this.imageList.Images.SetKeyName(3, "GoLtrHS.png");
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 1000;
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = "Media Information";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView);
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1Collapsed = true;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listView);
            this.splitContainer1.Size = new System.Drawing.Size(623, 356);
            this.splitContainer1.SplitterDistance = 178;
            this.splitContainer1.TabIndex = 8;
            // 
            // treeView
            // 
            this.treeView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 3;
            this.treeView.ImageList = this.imageList2;
            this.treeView.ItemHeight = 16;
            this.treeView.Location = new System.Drawing.Point(0, 33);
            this.treeView.Name = "treeView";
            treeNode1.Name = "Node7";
            treeNode1.Text = "Red hot chilli peppers";
            treeNode2.Name = "Node3";
            treeNode2.Text = "Pop";
            treeNode3.Name = "Node8";
            treeNode3.Text = "Guns and roses";
            treeNode4.Name = "Node5";
            treeNode4.Text = "Rock";
            treeNode5.Name = "Node9";
            treeNode5.Text = "Apoptygma Berzerk";
            treeNode6.Name = "Node11";
            treeNode6.Text = "Icon of Coil";
            treeNode7.Name = "Node12";
            treeNode7.Text = "Covenant";
            treeNode8.Name = "Node6";
            treeNode8.Text = "EBM";
            treeNode9.Name = "Node0";
            treeNode9.Text = "Library";
            this.treeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode9});
            this.treeView.SelectedImageIndex = 3;
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new System.Drawing.Size(150, 145);
            this.treeView.TabIndex = 2;
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "evolution-contacts.png");
            this.imageList2.Images.SetKeyName(2, "");
            this.imageList2.Images.SetKeyName(3, "");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cboOrder);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 33);
            this.panel1.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.Location = new System.Drawing.Point(253, 7);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(66, 23);
            this.btnRefresh.TabIndex = 11;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "&Library order";
            // 
            // cboOrder
            // 
            this.cboOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOrder.FormattingEnabled = true;
            this.cboOrder.Items.AddRange(new object[] {
            "Genre | Artist | Album",
            "Genre | Artist",
            "Artist | Album",
            "Artist | Genre",
            "Genre",
            "Artist",
            "Album"});
            this.cboOrder.Location = new System.Drawing.Point(71, 7);
            this.cboOrder.Name = "cboOrder";
            this.cboOrder.Size = new System.Drawing.Size(164, 21);
            this.cboOrder.TabIndex = 9;
            this.cboOrder.SelectedIndexChanged += new System.EventHandler(this.cboOrder_SelectedIndexChanged);
            // 
            // listView
            // 
            this.listView.AllowColumnReorder = true;
            this.listView.AllowDrop = true;
            this.listView.AllowReorder = true;
            this.listView.AutoArrange = false;
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Artist,
            this.Album,
            this.Track,
            this.Title,
            this.DurationColumn,
            this.QualityColumn,
            this.TitleColumn});
            this.listView.ContextMenuStrip = this.contextMenuStrip;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            listViewGroup1.Header = "Moj header";
            listViewGroup1.HeaderAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            listViewGroup1.Name = "listViewGroup1";
            this.listView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1});
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.imageList1;
            this.listView.LineColor = System.Drawing.Color.Red;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.Margin = new System.Windows.Forms.Padding(0);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(623, 356);
            this.listView.SmallImageList = this.imageList;
            this.listView.TabIndex = 7;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.VirtualMode = true;
            // A virtual list shows no groups on Windows; Mono would lay them out and fail.
            this.listView.ShowGroups = false;
            this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            this.listView.ClientSizeChanged += new System.EventHandler(this.listView_ClientSizeChanged);
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            this.listView.Resize += new System.EventHandler(this.listView_Resize);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView_MouseMove);
            this.listView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView_RetrieveVirtualItem);
            this.listView.MouseLeave += new System.EventHandler(this.listView_MouseLeave);
            this.listView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView_KeyPress);
            this.listView.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.listView_SearchForVirtualItem);
            this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
            this.listView.Click += new System.EventHandler(this.listView_Click);
            // 
            // Artist
            // 
            this.Artist.Tag = "artist";
            this.Artist.Text = "Artist";
            this.Artist.Width = 134;
            // 
            // Album
            // 
            this.Album.Tag = "album";
            this.Album.Text = "Album";
            this.Album.Width = 146;
            // 
            // Track
            // 
            this.Track.Tag = "track";
            this.Track.Text = "#";
            this.Track.Width = 30;
            // 
            // Title
            // 
            this.Title.Tag = "title";
            this.Title.Text = "Title";
            this.Title.Width = 142;
            // 
            // DurationColumn
            // 
            this.DurationColumn.Tag = "duration";
            this.DurationColumn.Text = "Duration";
            this.DurationColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.DurationColumn.Width = 76;
            // 
            // QualityColumn
            // 
            this.QualityColumn.Tag = "quality";
            this.QualityColumn.Text = "Quality";
            this.QualityColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.QualityColumn.Width = 86;
            // 
            // TitleColumn
            // 
            this.TitleColumn.Tag = "display";
            this.TitleColumn.Text = "Title";
            this.TitleColumn.Width = 0;
            // 
            // playlist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "playlist";
            this.Size = new System.Drawing.Size(623, 356);
            this.Resize += new System.EventHandler(this.playlist_Resize);
            this.contextMenuStrip.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Holds the components that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Column 6, Tag "display": width 0 by default, shown only in display-only mode, and
        /// removed and re-added by rearrangeColumns.
        /// </summary>
        private System.Windows.Forms.ColumnHeader TitleColumn;
        private System.Windows.Forms.ColumnHeader QualityColumn;
        private System.Windows.Forms.ColumnHeader DurationColumn;
        /// <summary>
        /// Public so other code can reach the list and the m_Medias collection it carries.
        /// </summary>
        public DragAndDropListView listView;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem menuAddFiles;
        private System.Windows.Forms.ToolStripMenuItem menuAddFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuSave;
        private System.Windows.Forms.ToolStripMenuItem menuSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuPrint;
        private System.Windows.Forms.ToolStripMenuItem menuPrintPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem menuCopy;
        private System.Windows.Forms.ToolStripMenuItem menuCut;
        private System.Windows.Forms.ToolStripMenuItem menuPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem menuRemoveFromPlaylist;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem menuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private System.Windows.Forms.ToolStripMenuItem menuSetNextToPlay;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem menuShowLastPlayed;
        private System.Windows.Forms.ToolStripMenuItem menuShowNextToPlay;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem34;
        private System.Windows.Forms.ToolStripMenuItem menuShowArt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem menuEditTag;
        private System.Windows.Forms.ToolStripMenuItem menuRescanTag;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem menuOpenFolder;
        private System.Windows.Forms.ToolStripMenuItem menuClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem sortByFileDateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem randomizeMediaOrderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem orderByArtistAlbumTrackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createMediaInformationFromFileNameToolStripMenuItem;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Public tooltip shared by the click, selection and mouse handlers.
        /// </summary>
        public System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem orderByFilePathToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sendByEmailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem internetRadioStationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem refreshPlaylistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem regionToolStripMenuItem;
        /// <summary>
        /// Media walker tree in Panel1; each node's Tag holds its filter expression.
        /// </summary>
        private Vista_Api.TreeView treeView;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Each item's text is split on '|' into the field names for the tree levels.
        /// </summary>
        private System.Windows.Forms.ComboBox cboOrder;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Button btnRefresh;
        /// <summary>
        /// Public split container: Panel1 holds the tree and Panel2 the list; populate() collapses
        /// Panel1.
        /// </summary>
        public System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem filterByToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem artistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem albumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem genreToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem28;
        private System.Windows.Forms.ColumnHeader Artist;
        private System.Windows.Forms.ColumnHeader Album;
        private System.Windows.Forms.ColumnHeader Title;
        private System.Windows.Forms.ColumnHeader Track;
        private System.Windows.Forms.ToolStripMenuItem buySelectedMediaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToTheEndOfPlayedPlaylistToolStripMenuItem;
    }
}
