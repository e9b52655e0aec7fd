/*
 * A dragged Sycther sprite that follows the pointer every frame with camera input off. On release
 * it restores camera input and follow, resets its field's PopupSycther and destroys itself.
 */
using UnityEngine;
using Core.Model;

public class Sycther : MonoBehaviour
{
    FieldManager fieldManager;
    public int idField;

    void Start()
    {
        fieldManager = Core.Model.Singleton<FieldManager>.Instance;
    }

    void Update()
    {
        Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = false;
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        this.gameObject.transform.position = new Vector2(pos.x, pos.y);
        if (Input.GetMouseButtonUp(0))
        {
            Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = true;
            // The popup is found at child idField of FieldManager's transform, then child 0 and
            // child 3 below it, so this path must match the scene hierarchy.
            fieldManager.GetComponentInParent<Transform>().GetChild(idField).GetChild(0).GetChild(3).GetComponent<PopupSycther>().checkInstance = false;
            BitBenderGames.MobileTouchCamera.checkCamFollow = false;
            Destroy(this.gameObject);
        }
    }
}
