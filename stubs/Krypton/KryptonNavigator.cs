// Stand-in for the Krypton navigator (ComponentFactory.Krypton.Navigator). The program imports the
// namespace but uses nothing from it; this internal type only makes the namespace exist.
namespace ComponentFactory.Krypton.Navigator
{
    internal class KryptonNavigator
    {
    }
}
