using UnityEngine;

public class MachineController : MonoBehaviour
{
    public int idMachine;
    public int idStatusMachine;
    public int idFood;
}
