/*
 * An empty interface; implementing it requires no members.
 */
namespace Core.Controller
{
    public interface IController
    {
    }
}
