// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): ButtonSpec and
// ButtonSpecHeaderGroup, the buttons shown in a KryptonHeaderGroup's heading, and the ButtonSpecs
// collection holding them.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// A button shown in a header; Click is raised when the user presses it.
    /// </summary>
    public class ButtonSpec : Component
    {
        private bool m_bVisible = true;
        private string m_strText = "";
        private Image m_Image;

        /// <summary>
        /// Raised when the button is clicked.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Raised when Visible, Text or Image change, so the owning header lays its buttons out again.
        /// </summary>
        internal event EventHandler Changed;

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; onChanged(); }
        }

        public string Text
        {
            get { return m_strText; }
            set { m_strText = value; onChanged(); }
        }

        public Image Image
        {
            get { return m_Image; }
            set { m_Image = value; onChanged(); }
        }

        /// <summary>
        /// Raises Click, as a press of the button does.
        /// </summary>
        public void PerformClick()
        {
            EventHandler handler = Click;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void onChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A button of a KryptonHeaderGroup's heading.
    /// </summary>
    public class ButtonSpecHeaderGroup : ButtonSpec
    {
    }

    /// <summary>
    /// The buttons of a header group, in the order they are shown from the right edge.
    /// </summary>
    public class ButtonSpecHeaderGroupCollection : IEnumerable
    {
        private ArrayList m_arrSpecs = new ArrayList();

        /// <summary>
        /// Raised when a button is added or removed.
        /// </summary>
        internal event EventHandler Changed;

        public ButtonSpecHeaderGroup this[int index]
        {
            get { return (ButtonSpecHeaderGroup)m_arrSpecs[index]; }
        }

        public int Count
        {
            get { return m_arrSpecs.Count; }
        }

        public void Add(ButtonSpecHeaderGroup spec)
        {
            m_arrSpecs.Add(spec);
            onChanged();
        }

        public void AddRange(ButtonSpecHeaderGroup[] specs)
        {
            m_arrSpecs.AddRange(specs);
            onChanged();
        }

        public void Remove(ButtonSpecHeaderGroup spec)
        {
            m_arrSpecs.Remove(spec);
            onChanged();
        }

        public IEnumerator GetEnumerator()
        {
            return m_arrSpecs.GetEnumerator();
        }

        private void onChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
