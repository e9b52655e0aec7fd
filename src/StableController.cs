/*
 * Handles one stable on the map. A tap on it centres the camera and opens its popup, clicks
 * elsewhere outside a popup-tagged collider close it, and popup actions either start moving the
 * stable or spawn an item. Every StableController casts its own ray per click and reacts only to
 * hits whose idStable equals its own, so several stables can share the scene.
 */
using System.Collections;
using Core.DataObject;
using DG.Tweening;
using Core.Services;
using UnityEngine;
using Core.Util;
using Core.Model;
using BitBenderGames;
using UnityEngine.EventSystems;

public class StableController : Singleton<StableController>
{
    Stable stable;
    StableServices stableServices;
    StableManager stableManager;
    ItemShop itemShop;
    ItemShopServices itemShopServices;
    ControllerSound controllerSound;
    private Vector3 mousePos;
    public int idStable;
    public bool activeStable;
    public int idStatusStable;
    public int numberPet;
    public GameObject popupUi;
    public GameObject popupExclamationPoint, popupQuestionMarks;
    /// <summary>
    /// DragX or DragY sets this so a press spawns at most one item. Update clears it only on a
    /// release that is not over UI.
    /// </summary>
    bool checkInstance;

    void Start()
    {
        stableManager = Singleton<StableManager>.Instance;
        controllerSound = Singleton<ControllerSound>.Instance;
    }

    void Update()
    {
        if(!EventSystem.current.IsPointerOverGameObject(0))
        {
            if (Input.GetMouseButtonDown(0))
            {
                CastRay();
            }
            if (Input.GetMouseButtonUp(0))
            {
                checkInstance = false;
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
        if (hit)
        {
            GameObject objHit = hit.collider.gameObject;
            StableController stableHit = objHit.GetComponent<StableController>();
            // The hit object must be tagged stable and carry a StableController with the same
            // idStable; without that check, every stable would react to one tap.
            if (objHit.tag == "stable" && stableHit.idStable == idStable)
            {
                // The tap test compares against the last position this instance recorded in
                // OnMouseDown, with a limit of 15 pixels per axis.
                if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15)
                {
                    if (Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15)
                    {
                        stableHit.controllerSound.Sound1(5);
                        // The Sound2 index is idStable + 5, so stable 2 plays index 7.
                        stableHit.controllerSound.Sound2(idStable + 5);
                        {
                            // Opens only if the popup is closed and MoveController.onMove is
                            // false; BtnMove sets that flag.
                            if (!stableHit.popupUi.activeSelf && !gameObject.GetComponent<MoveController>().onMove)
                            {
                                stableManager.cam.transform.DOMove(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -10), 0.5f);
                                stableHit.popupUi.SetActive(true);
                                stableHit.popupUi.GetComponent<Animator>().enabled = true;
                            }
                        }
                    }
                }
            }
            else if (objHit.tag != "popup")
            {
                popupUi.SetActive(false);
            }
        }
        else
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

    /// <summary>
    /// Activates children 5 through 5+value-1, so value 3 turns on children 5, 6 and 7. Lower
    /// children are untouched and none are deactivated.
    /// </summary>
    public void LoadPet(int value)
    {
        for (int i = 0; i < value; i++)
        {
            gameObject.transform.GetChild(i + 5).gameObject.SetActive(true);
        }
    }

    public void StatusStable()
    {

    }

    /// <summary>
    /// Spawns listItemInstance[0] 10 units right of the stable, with its sprite and idItem taken
    /// from idItem. DragY does the same with listItemInstance[1].
    /// </summary>
    public void DragX(int idItem)
    {
        if (!checkInstance)
        {
            BitBenderGames.MobileTouchCamera.checkCamFollow = true;       
            checkInstance = true;
            GameObject clone = Instantiate(stableManager.listItemInstance[0], new Vector2(gameObject.transform.position.x + 10, gameObject.transform.position.y), Quaternion.identity);
            clone.GetComponent<SpriteRenderer>().sprite = stableManager.listSpriteItem[idItem];
            clone.GetComponent<ItemInstanceStable>().idItem = idItem;
            StartCoroutine(delayHidePopup());
        }
    }

    public void DragY(int idItem)
    {
        if (!checkInstance)
        {
            BitBenderGames.MobileTouchCamera.checkCamFollow = true;
            checkInstance = true;
            GameObject clone = Instantiate(stableManager.listItemInstance[1], new Vector2(gameObject.transform.position.x + 10, gameObject.transform.position.y), Quaternion.identity);
            clone.GetComponent<SpriteRenderer>().sprite = stableManager.listSpriteItem[idItem];
            clone.GetComponent<ItemInstanceStable>().idItem = idItem;
            StartCoroutine(delayHidePopup());
        }
    }

    IEnumerator delayHidePopup()
    {
        yield return new WaitForSeconds(0.1f);
        // GetComponentInParent checks this object first, so this stable's own popup is hidden 0.1
        // s after the spawn.
        gameObject.GetComponentInParent<StableController>().popupUi.SetActive(false);
    }
}
