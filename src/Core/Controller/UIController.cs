/*
 * Dispatches named UI events to handler delegates. Subclasses register handlers keyed by the name
 * of the method each delegate targets, and OnHandlerEvent then calls the handler matching a given
 * name. StartController stores the view for subclasses to use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Core.Controller
{
    public class UIController : IController
    {
        protected Core.View.IView View;
        public delegate void HandlerEvent(Dictionary<string, object> param);

        private Dictionary<string, HandlerEvent> listHandlerEvent;


        public UIController()
        {
        	if(listHandlerEvent == null)
            {
                listHandlerEvent = new Dictionary<string, HandlerEvent>();
            }
        }

        public void StartController(Core.View.IView view)
        {
            this.View = view;
        }

        /// <summary>
        /// Names with no registered handler are ignored silently, and the name lookup is
        /// case-sensitive.
        /// </summary>
        public void OnHandlerEvent(string function, Dictionary<string, object> param)
        {
            if (listHandlerEvent.ContainsKey(function))
            {
                listHandlerEvent[function](param);
            }
        }


        protected void RegisterHandlerEvent(HandlerEvent evt)
        {
            // Dictionary.Add throws if a handler whose method has the same name is already
            // registered.
            listHandlerEvent.Add(evt.Method.Name, evt);
        }

        protected void UnRegisterHandlerEvent(HandlerEvent function)
        {
            // Removal goes by method name alone, so it drops whichever handler holds that name.
            listHandlerEvent.Remove(function.Method.Name);
        }
    }
}
