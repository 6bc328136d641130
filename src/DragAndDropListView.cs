/*
 * Turns a virtual-mode playlist list view into a drag-and-drop target and source whose rows are
 * backed by the m_Medias collection, with VirtualListSize kept in step by hand. Dragging rows out
 * packs the selected indices and clones into a DragItemData, a file drop list of their paths and a
 * comma-separated path string on the clipboard. Dropping accepts those rows (from this list or
 * another one), Explorer files and folders, playlist files, or text and HTML links treated as
 * radio stations. During a drag, OnDragOver tracks the hovered row and draws an insertion line
 * that clearClearMarker-style invalidation later erases, and m_nLastHoverIndex links hover to
 * drop. After a successful drop the enclosing header group's icon is refreshed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;

using Vista_Api;


namespace partydj
{
    public class DragAndDropListView : Vista_Api.ListView
    {
        private void InitializeComponent()
        {
			this.SuspendLayout();
			this.ResumeLayout(false);

		}

	/// <summary>
	/// Index of the row last hovered during a drag; -1 means none, and every drop path resets it to
	/// -1 so the next drag starts fresh.
	/// </summary>
	private int m_nLastHoverIndex = -1;
	/// <summary>
	/// Backing data for the virtual rows: row n shows m_Medias[n], so every insert or removal here
	/// must be matched by a change to VirtualListSize.
	/// </summary>
	public myclass.medias m_Medias = new myclass.medias();
	public myclass.medias m_ShowMedias = new myclass.medias();

        public DragAndDropListView()
        {
            // Reordering is on by default; with it off, every drag handler just defers to the base
            // list view.
            m_allowReorder = true;
            m_lineColor = Color.Red;
            // Double buffering reduces flicker from the repeated invalidations made while a drag
            // moves over rows.
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Payload stored in the DataObject under its own type name string; it records the source
        /// list, the dragged row indices, clones of their medias and the source window handle.
        /// </summary>
        private class DragItemData
        {
            private DragAndDropListView m_listView = null;
            private ArrayList m_dragItems = null;
            private int m_nHandle = 0;
            public myclass.medias m_Medias = null;
			public DragAndDropListView ListView
            {
                get
                {
                    return m_listView;
                }
            }

            public ArrayList DragItems
            {
                get
                {
                    return m_dragItems;
                }
            }

            public int Handle
            {
                get
                {
                    return m_nHandle;
                }
                set
                {
                    m_nHandle = value;
                }
            }

            /// <summary>
            /// The drag list starts empty and is filled with row indices by GetDataForDragDrop.
            /// </summary>
            public DragItemData(DragAndDropListView listView)
            {
                m_listView = listView;
                m_dragItems = new ArrayList();
            }
        }

		//override method
        protected override void OnDragDrop(System.Windows.Forms.DragEventArgs drgevent)
        {
            // Both bail-outs still call the base handler so DragDrop events fire, but nothing is
            // added to the list.
            if (m_allowReorder == false)
            {
                base.OnDragDrop(drgevent);
                m_nLastHoverIndex = -1;
                return;
            }
            if (m_Medias.m_bIsRemote)
            {
                base.OnDragDrop(drgevent);
                m_nLastHoverIndex = -1;
                return;
            }
            // The row under the drop point is the insertion target; a null item means the drop
            // landed past the rows and the media is appended.
            Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
            ListViewItem item = this.GetItemAt(p.X, p.Y);

            DragItemData itemData = null;
            try
            {
                // A failed lookup or cast is swallowed and leaves itemData null, which routes the
                // drop to the external-source branches below.
                itemData = (DragItemData)drgevent.Data.GetData(typeof(DragItemData).ToString());
            }
            catch
            {
            }

            //important check if cast failed
            if (itemData == null)
            {
                //copy from windows explorer 
                if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Each dropped path is handled on its own: folders and .m3u or .pls files go
                    // to the playlist control's importers, and anything else becomes one new
                    // media.
                    foreach (string strPath in (string[])drgevent.Data.GetData(DataFormats.FileDrop))
                    {
                        myclass.media m = new myclass.media();

                        try
                        {
                            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(strPath);
                            // The playlist control is taken as the third ancestor; folders are
                            // handed to it whole, and the continue skips the file handling.
                            if (di.Exists)
                            {
                                ((mycontrol.playlist)this.Parent.Parent.Parent).importFolder(strPath);
                                continue;
                            }
                        }
                        catch
                        {
                        }
                        System.IO.FileInfo fi = new System.IO.FileInfo(strPath);
                        // The extension check is lower-cased, so ".M3U" and ".m3u" both import as
                        // playlists.
                        if ((fi.Extension.ToLower() == ".m3u") || (fi.Extension.ToLower() == ".pls"))
                        {
                            ((mycontrol.playlist)this.Parent.Parent.Parent).importWinAmpList(strPath);

                        }
                        else
                        {
                            m.m_strPath = strPath;
                            m.populateFromPath();
                            if (item != null)
                                m_Medias.Insert(item.Index, m);
                            else
                                m_Medias.Add(m);
                            // One row is added per inserted media to keep the virtual size equal
                            // to m_Medias.Count.
                            this.VirtualListSize++;
                        }
                    }
                    this.m_nLastHoverIndex = -1;
                    base.OnDragDrop(drgevent);
                    // The header group five parents up is passed to the main form to refresh its
                    // icon; the as-cast yields null if that ancestor is some other type.
                    ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1 = this.Parent.Parent.Parent.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup;
                    Program.m_MainForm.setPlaylistGroupIcon(kryptonHeaderGroup1);
                    return;
                }
                else if (drgevent.Data.GetDataPresent(DataFormats.Text))
                {
                    //may be its an url
                    //Drag from internet explorer, take url
                    string strData = (string)drgevent.Data.GetData(DataFormats.Text);
                    myclass.media m = new myclass.media();
                    // Empty text has nothing to look up, so the drop ends without adding anything.
                    if (strData == "")
                    {
                        base.OnDragDrop(drgevent);
                        this.Invalidate();
                        this.m_nLastHoverIndex = -1;
                        return;
                    }
                    m.m_strPath = strData;
                    // The wait cursor spans populateFromUrl, which resolves the dropped text as a
                    // radio station URL.
                    Cursor.Current = Cursors.WaitCursor;
                    m.m_bIsRadioStation = true;
                    m.populateFromUrl();
                    Cursor.Current = Cursors.Default;
                    // An empty station name means the URL was not recognised as a station, so
                    // nothing is added.
                    if (m.m_strRadioStation == "")
                    {
                        base.OnDragDrop(drgevent);
                        this.Invalidate();
                        this.m_nLastHoverIndex = -1;
                        return;
                    }
                    // Station entries show the station name and carry fixed duration and quality
                    // labels instead of file metadata.
                    m.m_strDisplay = m.m_strRadioStation;
                    m.m_bProcessed = true;
                    m.m_strDuration = "internet";
                    m.m_strQuality = "radio";
                    if (item != null)
                        m_Medias.Insert(item.Index, m);
                    else
                        m_Medias.Add(m);
                    this.VirtualListSize++;
                    base.OnDragDrop(drgevent);
                    this.Invalidate();
                    this.m_nLastHoverIndex = -1;
                    ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1 = this.Parent.Parent.Parent.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup;
                    Program.m_MainForm.setPlaylistGroupIcon(kryptonHeaderGroup1);
                    return;

                }
		else if (drgevent.Data.GetDataPresent(DataFormats.Html))
                {
                    //may be its an url
                    //Drag from internet explorer, take url
                    string strData = (string)drgevent.Data.GetData(DataFormats.Html);
                    myclass.media m = new myclass.media();
                    // The HTML fragment is scanned line by line for the first anchor whose link
                    // can be extracted.
                    string[] htmlSections = strData.Split('\n');
                    string url = "";
                    foreach (string section in htmlSections)
                    {
                        string strStart = "<a href=\"";
                        // getValue is given each line with the anchor prefix; a non-empty result
                        // is cut at its first double quote to yield the link.
                        string strLinkHttp = myclass.myutility.getValue(section, strStart);
                        if (strLinkHttp != "")
                        {
                            try
                            {
                                // With no closing quote, IndexOf returns -1 and Substring(0, -1)
                                // throws, so the catch moves on to the next line; the first line
                                // that succeeds ends the loop.
                                strLinkHttp = strLinkHttp.Substring(0, strLinkHttp.IndexOf("\""));
                                url = strLinkHttp;
                            }
                            catch
                            {
                                continue;
                            }
                            break;
                        }
                    }
                    // No usable link means nothing to add; unlike the text branch, the hover index
                    // is not reset here.
                    if (url == "")
                    {
                        base.OnDragDrop(drgevent);
                        this.Invalidate();
                        return;
                    }
                    m.m_strPath = url;
                    Cursor.Current = Cursors.WaitCursor;
                    m.m_bIsRadioStation = true;
                    m.populateFromUrl();
                    Cursor.Current = Cursors.Default;
                    // As in the text branch, an unresolved station aborts the drop.
                    if (m.m_strRadioStation == "")
                    {
                        base.OnDragDrop(drgevent);
                        this.Invalidate();
                        return;
                    }
                    m.m_strDisplay = m.m_strRadioStation;
                    m.m_bProcessed = true;
                    m.m_strDuration = "internet";
                    m.m_strQuality = "radio";
                    if (item != null)
                        m_Medias.Insert(item.Index, m);
                    else
                        m_Medias.Add(m);
                    this.VirtualListSize++;
                    base.OnDragDrop(drgevent);
                    this.Invalidate();
                    this.m_nLastHoverIndex = -1;
                    ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1 = this.Parent.Parent.Parent.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup;
                    Program.m_MainForm.setPlaylistGroupIcon(kryptonHeaderGroup1);
                    return;
                }
            }

            try
            {
                // The DragItemData lookup is repeated; if it throws, the catch rebuilds the
                // dragged items from the comma-separated paths GetDataForDragDrop left on the
                // clipboard.
                itemData = (DragItemData)drgevent.Data.GetData(typeof(DragItemData).ToString());
            }
            catch
            {
                //srv copy from internal srv playlist
                myclass.medias PreloadItems = new myclass.medias();
                string files = System.Windows.Forms.Clipboard.GetDataObject().GetData(DataFormats.CommaSeparatedValue).ToString();
                // Each comma-separated piece becomes a plain, non-radio media holding only its
                // path; for "a.mp3,b.mp3" two medias are created.
                string[] seperatedFiles = files.Split(',');
                foreach (string vpath in seperatedFiles)
                {
                    myclass.media m = new myclass.media();
                    m.m_strPath = vpath;
                    m.m_bIsRadioStation = false;
                    PreloadItems.Add(m);
                }
                if (item == null)
                    m_Medias.AddRange(PreloadItems);
                else
                {
                    int dropIndex = item.Index;
                    m_Medias.InsertRange(dropIndex, PreloadItems);
                }
                // Here the virtual size is set straight from the collection count rather than
                // adjusted by the number added.
                this.VirtualListSize = m_Medias.Count;
                this.Invalidate();
                base.OnDragDrop(drgevent);
                this.m_nLastHoverIndex = -1;
                ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup1 = this.Parent.Parent.Parent.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup;
                Program.m_MainForm.setPlaylistGroupIcon(kryptonHeaderGroup1);
                return;
            }
            // These guards end the drop when the payload is missing, has no source list, or
            // carries no row indices.
            if (drgevent.Data.GetDataPresent(typeof(DragItemData).ToString()) == false)
            {
                this.m_nLastHoverIndex = -1;
                return;
            }
            if (((DragItemData)drgevent.Data.GetData(typeof(DragItemData).ToString())).ListView == null)
            {
                this.m_nLastHoverIndex = -1;
                return;
            }

            if (((DragItemData)drgevent.Data.GetData(typeof(DragItemData).ToString())).DragItems.Count == 0)
            {
                this.m_nLastHoverIndex = -1;
                return;
            }

            itemData = (DragItemData)drgevent.Data.GetData(typeof(DragItemData).ToString());

            //remember which items are selected

            ArrayList oldSelectedItems = new ArrayList();
            foreach (int selectedItem in itemData.ListView.SelectedIndices)
            {
                oldSelectedItems.Add(selectedItem);
            }

            // draggedObjects holds clones that will be inserted, while draggedOldPositions holds
            // the source objects themselves so they can be removed afterwards without touching the
            // clones.
            ArrayList draggedObjects = new ArrayList();
            ArrayList draggedOldPositions = new ArrayList();

            for (int i = 0; i < itemData.DragItems.Count; i++)
            {
                int nIndex = (int)itemData.DragItems[i];
                draggedObjects.Add(((myclass.media)(itemData.ListView.m_Medias[nIndex])).clone());
                draggedOldPositions.Add(itemData.ListView.m_Medias[nIndex]);
            }

            if (item == null)
            {
                foreach (myclass.media o in draggedObjects)
                {
		m_Medias.Add(o);
                }
                
            }
            else
            {
                int dropIndex = item.Index;
                // Inserting from the last clone backwards at one fixed index keeps their order:
                // clones A, B, C dropped at 2 go C to 2, then B to 2, then A to 2, ending as A, B,
                // C in rows 2, 3 and 4.
                for (int cnt = draggedObjects.Count - 1; cnt >= 0; cnt--)
                {
                    myclass.media m = draggedObjects[cnt] as myclass.media;
                    // Each inserted clone gets a fresh m_uid.
                    m.m_uid = Guid.NewGuid();
                    m_Medias.Insert(dropIndex, m);
                }
            }


            if (itemData.ListView != null)
            {
                // When the source is this same collection, the originals are removed after the
                // clones are inserted, so the count is unchanged and VirtualListSize needs no
                // update; a drop from another list only grows this one.
                if (itemData.ListView.m_Medias == m_Medias)
                {
                    foreach (myclass.media o in draggedOldPositions)
                    {
                        // remove them from volatile list
                        m_Medias.removeMedia(o);
                    }
                }
                else
                {
                    this.VirtualListSize += draggedObjects.Count;
                }
            }
            else
            {
                this.VirtualListSize += draggedObjects.Count;
            }
            // The dropped clones become the new selection, found by their positions after the
            // removals.
            selectMedias(draggedObjects);
            if (m_previousItem != null)
                m_previousItem = null;

            base.OnDragDrop(drgevent);
            this.Invalidate();
            this.Refresh();
            ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup kryptonHeaderGroup = this.Parent.Parent.Parent.Parent.Parent as ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup;
            Program.m_MainForm.setPlaylistGroupIcon(kryptonHeaderGroup);
            // Pending window messages are processed before the hover index is reset.
            Application.DoEvents();
            this.m_nLastHoverIndex = -1;

        }

        /// <summary>
        /// Clears selection and focus on every row, so selectMedias can start from nothing.
        /// </summary>
        public void removeSelection()
        {
            for (int cnt = 0; cnt < this.Items.Count; cnt++)
            {
                this.Items[cnt].Selected = false;
                this.Items[cnt].Focused = false;
            }
        }

        public void selectMedias(ArrayList arrMedias)
        {
            removeSelection();
            int idx;
            foreach (myclass.media m in arrMedias)
            {
                // IndexOf locates each media in the current collection, so rows are selected where
                // the media ended up; medias not in the list are skipped.
                idx = m_Medias.IndexOf(m);
                if (idx >= 0)
                {
                    this.Items[idx].Selected = true;
                    this.Items[idx].Focused = true;
                }
            }
        }
        
       

        /// <summary>
        /// The base window style is kept and the vertical scroll bit is OR-ed in at window
        /// creation.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Turn on WS_VSCROLL
                cp.Style |= 0x00200000;
                return cp;
            }
        }



        /// <summary>
        /// Sets the drag effect and computes the insertion line; the line is drawn only when the
        /// same row is hovered again on a later DragOver event.
        /// </summary>
        protected override void OnDragOver(System.Windows.Forms.DragEventArgs drgevent)
        {
            if (m_allowReorder == false)
            {
                base.OnDragOver(drgevent);
                return;
            }
            // Data in none of the four accepted formats gets the None effect, so the cursor shows
            // the drop as refused.
            if (((drgevent.Data.GetDataPresent(typeof(DragItemData).ToString()) == false))
                && ((drgevent.Data.GetDataPresent(DataFormats.FileDrop) == false))
                && ((drgevent.Data.GetDataPresent(DataFormats.Html) == false))
                && ((drgevent.Data.GetDataPresent(DataFormats.Text) == false)))
            {

                drgevent.Effect = DragDropEffects.None;
                return;
            }

            // An empty list accepts the drop with no marker, since there is no row to draw
            // against.
            if (!(this.Items.Count > 0))
            {
                drgevent.Effect = drgevent.AllowedEffect;
                base.OnDragOver(drgevent);
                return;
            }

            Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
            ListViewItem item = this.GetItemAt(p.X, p.Y);

            // Below or beside the rows, the line is placed on the last row's bottom edge in
            // Details or List view, or its right edge in other views; a last row at X=0, Y=100,
            // width 200, height 17 gives a line from (0,116) to (199,116).
            if (item == null)
            {

                drgevent.Effect = drgevent.AllowedEffect;

                // Leaving a row for empty space erases the old marker and forgets that row.
                if (m_previousItem != null)
                {
                    m_previousItem = null;
                    clearMarker();
                }

                //last item if there is one
                item = this.Items[this.Items.Count - 1];
                if (this.View == View.Details || this.View == View.List)
                {
                    FromPoint = new Point(item.Bounds.X, item.Bounds.Y + item.Bounds.Height - 1);
                    ToPoint = new Point(item.Bounds.X + item.Bounds.Width - 1, item.Bounds.Y + item.Bounds.Height - 1);
                }
                else
                {
                    FromPoint = new Point(item.Bounds.X + item.Bounds.Width - 1, item.Bounds.Y - 1);
                    ToPoint = new Point(item.Bounds.X + item.Bounds.Width - 1, item.Bounds.Y + item.Bounds.Height - 1);
                }
                base.OnDragOver(drgevent);
                return;
            }

            // bail out if the hover item is the same as last one
            if (item.Index == m_nLastHoverIndex)
            {
                base.OnDragOver(drgevent);
                // The line is drawn with CreateGraphics outside painting, so it lasts only until
                // the next repaint of those pixels, which is why clearMarker invalidates the rows
                // around it.
                using (Graphics g = this.CreateGraphics())
                using (Pen pen = new Pen(this.LineColor, 1))
                {
                    if (this.View == View.Details || this.View == View.List)
                    {
                        FromPoint = new Point(item.Bounds.X, item.Bounds.Y);
                        ToPoint = new Point(item.Bounds.X + item.Bounds.Width - 1, item.Bounds.Y);
                        g.DrawLine(pen, FromPoint, ToPoint);
                    }
                    else
                    {
                        FromPoint = new Point(item.Bounds.X, item.Bounds.Y);
                        ToPoint = new Point(item.Bounds.X, item.Bounds.Y + item.Bounds.Height);
                        g.DrawLine(pen, FromPoint, ToPoint);
                    }
                }
                return;
            }

            // A new row has been reached: its index is recorded so the next DragOver over it draws
            // the line.
            m_nLastHoverIndex = item.Index;
            // if we're dealing with another previous item, clear 
            // the marker and reference this new one

            if ((m_previousItem != null && m_previousItem != item) || m_previousItem == null)
                clearMarker();
            m_previousItem = item;

            // computes the line
            if (this.View == View.Details || this.View == View.List)
            {
                FromPoint = new Point(item.Bounds.X, item.Bounds.Y);
                ToPoint = new Point(item.Bounds.X + item.Bounds.Width - 1, item.Bounds.Y);
            }
            else
            {
                FromPoint = new Point(item.Bounds.X, item.Bounds.Y);
                ToPoint = new Point(item.Bounds.X, item.Bounds.Y + item.Bounds.Height);
            }

            // Scrolls the hovered row into view so dragging near an edge can reach hidden rows.
            item.EnsureVisible();

            drgevent.Effect = drgevent.AllowedEffect;
            base.OnDragOver(drgevent);

        }

        protected override void OnDragEnter(System.Windows.Forms.DragEventArgs drgevent)
        {
            if (m_allowReorder == false)
            {
                base.OnDragEnter(drgevent);
                return;
            }
            // For a remote collection the effect is left unset, so this control does not itself
            // enable the drop.
            if (m_Medias.m_bIsRemote)
            {
                base.OnDragEnter(drgevent);
                return;
            }
            drgevent.Effect = drgevent.AllowedEffect;
            base.OnDragEnter(drgevent);
        }

        /// <summary>
        /// Starts an outgoing drag of the selected rows unless reordering is off or the collection
        /// is remote.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (m_allowReorder == false)
            {
                base.OnItemDrag(e);
                return;
            }
            if (m_Medias.m_bIsRemote)
            {
                base.OnItemDrag(e);
                return;
            }
            DataObject dataObject = new DataObject();
            StringCollection filesToMove = new StringCollection();
            // The selected paths form the file drop list, so targets such as a file manager see
            // the rows as files.
            foreach (int item in SelectedIndices)
            {
                filesToMove.Add(((myclass.media)m_Medias[item]).m_strPath);
            }
            dataObject.SetFileDropList(filesToMove);
            dataObject.SetData(GetDataForDragDrop());
            // Copy only: a file manager given the file drop must not move the media files away.
            DoDragDrop(dataObject, DragDropEffects.Copy | DragDropEffects.Scroll);
            base.OnItemDrag(e);
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            // Losing focus mid-drag forgets the hovered row and erases any drawn marker.
            ResetOutOfRange();
            clearMarker();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Invalidates the last hovered row and its two neighbours, since the line sits on a shared
        /// row edge; out-of-range indices throw and are swallowed, so with an index of -1 only row
        /// 0 is repainted.
        /// </summary>
        private void clearMarker()
        {
            
            try
            {
                
                if (m_nLastHoverIndex > -1)
                    this.Invalidate(this.Items[m_nLastHoverIndex].Bounds);
                try
                {
                    this.Invalidate(this.Items[m_nLastHoverIndex - 1].Bounds);
                }
                catch
                {
                }
                try
                {
                    this.Invalidate(this.Items[m_nLastHoverIndex + 1].Bounds);
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Leaving the control forgets the hovered row and erases the marker, as losing focus does.
        /// </summary>
        protected override void OnDragLeave(System.EventArgs e)
        {
            ResetOutOfRange();
            clearMarker();
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Builds the outgoing payload from the current selection and, as a side effect, puts the
        /// selected paths on the clipboard as comma-separated text for the drop fallback.
        /// </summary>
        private DragItemData GetDataForDragDrop()
        {

            DragItemData itemData = new DragItemData(this);
            myclass.medias SelectedObjects = new myclass.medias();
            foreach (int selectedItem in this.SelectedIndices)
            {
                itemData.DragItems.Add(selectedItem);
                SelectedObjects.Add(((myclass.media)m_Medias[selectedItem]).clone());
            }
            itemData.m_Medias = SelectedObjects;
            // The window handle is narrowed to int when it is stored in the payload.
            itemData.Handle = (int)this.Handle;


            // Paths are joined with commas and no trailing separator: "a.mp3" and "b.mp3" give
            // "a.mp3,b.mp3".
            string strPaths = "";
            foreach (myclass.media m in SelectedObjects)
            {
                if (strPaths != "")
                    strPaths += ",";
                strPaths += m.m_strPath;
            }
            System.Windows.Forms.Clipboard.SetData(DataFormats.CommaSeparatedValue, strPaths);

            return itemData;
        }
        
        #region " Miscellaneous Method / Routine "

        /// <summary>
        /// Forgets the remembered hovered row so the next DragOver treats any row as new.
        /// </summary>
        private void ResetOutOfRange()
        {
            if (m_previousItem != null)
            {
                m_previousItem = null;
            }
        }
        /// <summary>
        /// Lets outside code switch double buffering, since the property itself is protected.
        /// </summary>
        public void setDoubleBuffered(bool bDoubleBuffered)
        {
            this.DoubleBuffered = bDoubleBuffered;
        }
        #endregion

        #region " Properties "

        protected override bool DoubleBuffered
        {
            get
            {
                return base.DoubleBuffered;
            }
            set
            {
                base.DoubleBuffered = value;
            }
        }

        
        /// <summary>
        /// When false, every drag handler defers straight to the base list view.
        /// </summary>
        [Category("Behavior")]
        public bool AllowReorder
        {
            get
            {
                return m_allowReorder;
            }
            set
            {
                m_allowReorder = value;
            }
        }

        /// <summary>
        /// Colour of the one-pixel insertion line drawn during drags.
        /// </summary>
        [Category("Appearance")]
        public Color LineColor
        {
            get
            {
                return m_lineColor;
            }
            set
            {
                m_lineColor = value;
            }
        }
        #endregion

        #region " Fields "
        /// <summary>
        /// Row hovered on the previous DragOver, used to decide when the marker must be erased.
        /// </summary>
        private ListViewItem m_previousItem;

        private bool m_allowReorder;
            
        private Color m_lineColor;

        /// <summary>
        /// End points of the insertion line, recomputed on each DragOver for the current view mode.
        /// </summary>
        private Point FromPoint;
        private Point ToPoint;
        #endregion
    }
}
