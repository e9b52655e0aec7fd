/*
 * Machine data kept on a GameObject: id, active flag, 2D position, status id and the id of its
 * food. Each value sits behind a plain get/set property with no validation or defaults beyond the
 * language's zero and false.
 */
using UnityEngine;

namespace Core.DataObject
{
    public class Machine : MonoBehaviour
    {
        private int idMachine;
        public int IdMachine
        {
            get { return idMachine; }
            set { idMachine = value; }
        }

        private bool activeMachine;
        public bool ActiveMachine
        {
            get { return activeMachine; }
            set { activeMachine = value; }
        }

        /// <summary>
        /// Setting this or PosYMachine only stores the float; nothing here moves the object's
        /// transform.
        /// </summary>
        private float posXMachine;
        public float PosXMachine
        {
            get { return posXMachine; }
            set { posXMachine = value; }
        }

        private float posYMachine;
        public float PosYMachine
        {
            get { return posYMachine; }
            set { posYMachine = value; }
        }

        private int idStatusMachine;
        public int IdStatusMachine
        {
            get { return idStatusMachine; }
            set { idStatusMachine = value; }
        }

        private int idFood;
        public int IdFood
        {
            get { return idFood; }
            set { idFood = value; }
        }
    }
}
