/*
 * Wraps Unity's Debug logging in static methods that log nothing until IsDebug(true) is called.
 */
using UnityEngine;

namespace Core.Util
{
    public class Logger : MonoBehaviour {
        public Logger()
        {
        }
        /// <summary>
        /// The flag is static, so every caller shares one switch, and it starts off.
        /// </summary>
        private static bool isDebug = false;

        public static void IsDebug(bool isDb) {
            isDebug = isDb;
        }

        public static void Print(object msg)
        {
            if (!isDebug) {
                return;
            }
            // With logging on, msg must be non-null, since ToString is called on it; with logging
            // off, any argument is ignored.
            Debug.Log(msg.ToString());
        }

        public static void DebugError(object msg) {
            if (!isDebug) {
                return;
            }
            Debug.LogError(( msg ).ToString());
        }

        public static void DebugLog(object obj) {
            if (!isDebug) {
                return;
            }
            Debug.Log(obj.ToString());
        }

        public static void DebugWarning(object obj) {
            if (!isDebug) {
                return;
            }
            Debug.LogWarning(obj.ToString());
        }

        public static void DebugException(System.Exception exc) {
            if (!isDebug) {
                return;
            }
            // The exception is passed as is, so Unity logs its full stack trace.
            Debug.LogException(exc);
        }
    }
}
