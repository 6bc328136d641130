// Stand-in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): KryptonManager, the
// component that sets the look of every Krypton control of a form. The plain Windows Forms look
// is kept, so it holds nothing.
using System.ComponentModel;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Component placed on a form to manage the Krypton look; here it only joins the container.
    /// </summary>
    public class KryptonManager : Component
    {
        public KryptonManager()
        {
        }

        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }
    }
}
