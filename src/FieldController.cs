using UnityEngine;

public class FieldController : MonoBehaviour
{
    public int idField;
    //crop menu of the field
    public GameObject popupSeed;
}
