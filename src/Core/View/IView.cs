/*
 * Declares IView, an interface with no members, usable only as a type marker.
 */
namespace Core.View
{
    public interface IView
    {
    }
}
