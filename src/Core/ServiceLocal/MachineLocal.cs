/*
 * Declares a lookup that returns a Machine for an integer id; subclasses supply it.
 */
using Core.DataObject;

namespace Core.ServiceLocal
{
    public abstract class MachineLocal
    {
        public abstract Machine getMachineByID(int id);
    }
}
