/*
 * Declares two lookups, a Field by integer id and the list of active field ids.
 */
using System.Collections.Generic;
using Core.DataObject;

namespace Core.ServiceLocal
{
    public abstract class FieldLocal
    {
        public abstract Field getFieldById(int id);
        public abstract List<int> getIdFieldActive();
    }
}
