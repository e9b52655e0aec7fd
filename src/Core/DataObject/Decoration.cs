using UnityEngine;

namespace Core.DataObject
{
    /// <summary>
    /// Plain data holder on a scene object. The setters do no range checks, so any id, status or
    /// position passed in is kept exactly as given.
    /// </summary>
    public class Decoration : MonoBehaviour
    {
        /// <summary>
        /// Id of Decoration
        /// </summary>
        private int idDecoration;
        public int IdDecoration
        {
            get { return idDecoration; }
            set { idDecoration = value; }
        }

        /// <summary>
        /// Status of the Decoration
        /// </summary>
        private bool activeDecoration;
        public bool ActiveDecoration
        {
            get { return activeDecoration; }
            set { activeDecoration = value; }
        }

        /// <summary>
        /// Position x of Decoration
        /// </summary>
        private float posXDecoration;
        public float PosXDecoration
        {
            get { return posXDecoration; }
            set { posXDecoration = value; }
        }

        /// <summary>
        /// Position y of Decoration
        /// </summary>
        private float posYDecoration;
        public float PosYDecoration
        {
            get { return posYDecoration; }
            set { posYDecoration = value; }
        }
    }
}
