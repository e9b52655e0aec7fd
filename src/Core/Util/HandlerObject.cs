/*
 * Returns the first direct child whose name matches exactly, or null; grandchildren and deeper
 * objects are not searched.
 */
using UnityEngine;

namespace Core.Util
{
    public class HandlerObject : MonoBehaviour
    {
        public HandlerObject()
        {
        }

        public GameObject FindChildByName(string name)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name == name)
                {
                    return transform.GetChild(i).gameObject;
                }
            }

            return null;
        }
    }
}
