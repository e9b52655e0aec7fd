/*
 * An empty interface; implementing it requires no members.
 */
namespace Core.Adapter
{
    public interface IAdapter
    {
    }
}
