using UnityEngine;

namespace Core.Model
{
    public class DataManager
    {
        /// <summary>
        /// The saved sound setting, 1 for on; a player who never changed it has sound on.
        /// </summary>
        public static bool IsSound()
        {
            return PlayerPrefs.GetInt("DataManagerisSound", 1) == 1;
        }
    }
}
