/*
 * Declares a lookup of a Stable by integer id; StableServices implements it from saved
 * preferences.
 */
using Core.DataObject;

namespace Core.ServiceLocal
{
    public abstract class StableLocal
    {
        public abstract Stable getStableByID(int id);
    }
}
