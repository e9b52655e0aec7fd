/*
 * Declares a lookup that returns a Decoration for an integer id; subclasses supply it.
 */
using Core.DataObject;

namespace Core.ServiceLocal
{
    public abstract class DecorationLocal
    {
        public abstract Decoration getDecorationByID(int id);
    }
}
