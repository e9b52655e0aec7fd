using System.Collections.Generic;
using UnityEngine;

namespace Core.View
{
    /// <summary>
    /// Dispatches UI update commands by name. Each handler is stored under its method name, and
    /// OnUpdateUI invokes the one whose name equals the command, logging an error if none matches.
    /// </summary>
    public class ViewScript : MonoBehaviour, IView
    {
        private Dictionary<string, UpdateHandler> listUpdateHandler;

        public ViewScript()
        {
            if (listUpdateHandler == null)
            {
                listUpdateHandler = new Dictionary<string, UpdateHandler>();
            }
        }

        public delegate void UpdateHandler(Dictionary<string, object> param);

        public void RegisterUpdater(UpdateHandler handler)
        {
            // The key is only the method name, so a second handler with the same name is ignored
            // even if it targets another object.
            if (!listUpdateHandler.ContainsKey(handler.Method.Name))
            {
                listUpdateHandler.Add(handler.Method.Name, handler);
            }
        }

        public void UnRegisterUpdater(UpdateHandler handler)
        {
            if (listUpdateHandler.ContainsKey(handler.Method.Name))
            {
                // This removes whichever handler holds that name, even if it was registered from a
                // different object.
                listUpdateHandler.Remove(handler.Method.Name);
            }
        }

        public void OnUpdateUI(string command, Dictionary<string, object> param)
        {
            if (listUpdateHandler.ContainsKey(command))
            {
                listUpdateHandler[command](param);
            }
            else
            {
                Debug.LogError("Not Register delegate " + command);
            }
        }
    }
}
