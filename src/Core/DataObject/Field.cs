using UnityEngine;

namespace Core.DataObject
{
    /// <summary>
    /// Plain data holder for a field on a scene object. Every setter stores its value as given,
    /// with no checks.
    /// </summary>
    public class Field : MonoBehaviour
    {
        /// <summary>
        /// Id of field
        /// </summary>
        private int idField;
        public int IdField
        {
            get { return idField; }
            set { idField = value; }
        }

        /// <summary>
        /// Status of Field
        /// </summary>
        private int idStatusField;
        public int IdStatusField
        {
            get { return idStatusField; }
            set { idStatusField = value; }
        }

        /// <summary>
        /// Plant in Field
        /// </summary>
        private int idPlant;
        /// <summary>
        /// IdPlant and ActivePlant are separate values. Nothing here keeps them in step, so a field
        /// can hold a plant id while ActivePlant is false.
        /// </summary>
        public int IdPlant
        {
            get { return idPlant; }
            set { idPlant = value; }
        }

        /// <summary>
        /// Status of Plant
        /// </summary>
        private bool activePlant;
        public bool ActivePlant
        {
            get { return activePlant; }
            set { activePlant = value; }
        }

        /// <summary>
        /// Position x of Field
        /// </summary>
        private float posXField;
        public float PosXField
        {
            get { return posXField; }
            set { posXField = value; }
        }

        /// <summary>
        /// Position y of the Field
        /// </summary>
        private float posYField;
        public float PosYField
        {
            get { return posYField; }
            set { posYField = value; }
        }
    }
}
