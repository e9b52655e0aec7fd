/*
 * Opens a machine's popup menu on a tap and closes it on a press elsewhere. OnMouseDown records
 * the press position; Update, on each press not over UI, casts a 2D ray and, when it hits this
 * machine within 15 pixels of that position, glides the main camera onto it and shows the menu.
 * BtnMove hides the menu and sets MoveController.onMove, which keeps the menu from reopening.
 */
using DG.Tweening;
using UnityEngine;
using Core.Model;
using UnityEngine.EventSystems;

public class MachineController : MonoBehaviour
{
    public int idMachine;
    public int idStatusMachine;
    public int idFood;
    public GameObject popupUi;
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

    void CastRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        if (hit && hit.collider.gameObject == gameObject)
        {
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15)
            {
                if (Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15)
                {
                    // The menu does not open while it is already showing or the machine is being moved.
                    if (!popupUi.activeSelf && !gameObject.GetComponent<MoveController>().onMove)
                    {
                        // The camera glides over 0.5 seconds to the machine's x and y, with its z
                        // fixed at -10.
                        Singleton<MachineManager>.Instance.cam.transform.DOMove(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -10), 0.5f);
                        popupUi.SetActive(true);
                        // BtnMove switches the Animator off, so each opening switches it back on.
                        popupUi.GetComponent<Animator>().enabled = true;
                    }
                }
            }
        }
        else if (!hit || hit.collider.gameObject.tag != "popup")
        {
            popupUi.SetActive(false);
        }
    }

    public void BtnMove()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        popupUi.GetComponent<Animator>().enabled = false;
        popupUi.SetActive(false);
        gameObject.GetComponent<MoveController>().onMove = true;
    }
}
