/*
 * Stable data kept on a GameObject: id, active flag, 2D position, status id and a pet count. Every
 * property stores its value unchecked, so any range limit on NumberPet must be enforced by
 * callers.
 */
using UnityEngine;

namespace Core.DataObject
{
    public class Stable : MonoBehaviour
    {
        private int idStable;
        public int IdStable
        {
            get { return idStable; }
            set { idStable = value; }
        }

        private bool activeStable;
        public bool ActiveStable
        {
            get { return activeStable; }
            set { activeStable = value; }
        }

        /// <summary>
        /// Storing a position here does not move the object's transform.
        /// </summary>
        private float posXStable;
        public float PosXStable
        {
            get { return posXStable; }
            set { posXStable = value; }
        }

        private float posYStable;
        public float PosYStable
        {
            get { return posYStable; }
            set { posYStable = value; }
        }

        private int idStatusStable;
        public int IdStatusStable
        {
            get { return idStatusStable; }
            set { idStatusStable = value; }
        }

        private int numberPet;
        public int NumberPet
        {
            get { return numberPet; }
            set { numberPet = value; }
        }

    }
}
