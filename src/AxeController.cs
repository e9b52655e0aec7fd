/*
 * Releasing the mouse on this object cuts down its parent tree.
 */
using UnityEngine;

public class AxeController : MonoBehaviour
{
    void OnMouseUp()
    {
        gameObject.GetComponentInParent<TreeController>().CutdownTree();
    }
}
