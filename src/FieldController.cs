/*
 * Opens a field's crop menu on a short tap and closes it on a press elsewhere. OnMouseDown records
 * where the press began; OnMouseUp opens the menu with this field's id only if the pointer moved
 * under 15 pixels on each axis. Update casts a ray on each new press not over UI and hides the
 * menu, showing FieldManager's dialogLevel again, when neither this field nor a "popup"-tagged
 * object is hit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FieldController : MonoBehaviour
{
    public int idField;
    //crop menu of the field
    public GameObject popupSeed;
    private Vector3 mousePos;

    void Update()
    {
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            if (Input.GetMouseButtonDown(0))
            {
                CastRay();
            }
        }
    }

    void OnMouseDown()
    {
        mousePos = Input.mousePosition;
    }

    void OnMouseUp()
    {
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            // Tap test: press at (100, 200) and release at (110, 212) gives 10 and 12, both under
            // 15, so the menu opens; releasing at (100, 220) gives 20 and it does not.
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15)
            {
                if (Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15)
                {
                    // The menu's crop list is child 0 and its scythe child 3, as Seed and Sycther
                    // find them by idField; the scythe hides itself when dragged.
                    popupSeed.transform.GetChild(0).GetComponent<PopupCrop>().idField = idField;
                    popupSeed.transform.GetChild(3).GetComponent<PopupSycther>().idField = idField;
                    popupSeed.transform.GetChild(3).gameObject.SetActive(true);
                    popupSeed.SetActive(true);
                    FieldManager.Instance.dialogLevel.SetActive(false);
                }
            }
        }
    }

    void CastRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        // A hit on this field keeps the menu open, so pressing the same field again does not hide
        // it.
        if (popupSeed.activeSelf && (!hit || (hit.collider.gameObject != gameObject && hit.collider.gameObject.tag != "popup")))
        {
            popupSeed.SetActive(false);
            FieldManager.Instance.dialogLevel.SetActive(true);
        }
    }
}
