/*
 * Declares a lookup that returns an ItemShop for an integer id; subclasses supply it.
 */
using Core.DataObject;

namespace Core.ServiceLocal
{
    public abstract class ItemShopLocal
    {
        public abstract ItemShop getItemShopById(int id);
    }
}
