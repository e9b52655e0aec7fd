/*
 * Drives one seaport ship. A tap on it fills and opens its own order popup, any other click
 * outside a popup-tagged collider closes it, and the route coroutines move it along listPos while
 * an order is shipped. LoadPopupOrder writes idShip into SeaportManager.idShip so the port's Yes
 * and No buttons act on this ship, and the Yes button then starts the delayShipRun coroutine
 * matching idShip. idStatusShip is 0 while docked and 1 during a voyage, and the order popup opens
 * only at 0.
 */
using System.Collections;
using Core.Model;
using BitBenderGames;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShipController : MonoBehaviour
{
    LevelManager levelManager;
    LanguageManager languageManager;
    SeaportManager seaportManager;
    /// <summary>
    /// idShip (0 to 2) selects the texts, icons and the port-side order. idStatusShip stays 1 from
    /// the start of a route coroutine until its end.
    /// </summary>
    public int idShip, idStatusShip;
    Vector3 mousePos;
    public GameObject cam;
    public GameObject effectText;
    public GameObject popupOrder, dialogLevel;
    /// <summary>
    /// Route waypoints. Every route ends by tweening back to listPos[0]; delayShipRun0 uses indices
    /// 0 to 2, and the other routes use 0 to 3.
    /// </summary>
    public Transform[] listPos;
    public Text[] txtRequire;
    public Text txtBonus;
    public Text txtName;
    public GameObject[] listIconRequire;
    /// <summary>
    /// Requirement icons come in groups of three per ship: ship i uses entries 3i to 3i+2, so ship
    /// 2 uses 6, 7 and 8.
    /// </summary>
    public Sprite[] listSpriteIcon;

    void Start()
    {
        levelManager = Singleton<LevelManager>.Instance;
        languageManager = Singleton<LanguageManager>.Instance;
        seaportManager = Singleton<SeaportManager>.Instance;
    }

    void Update()
    {
        // Each ship casts its own ray on every left press not over UI, so a click elsewhere closes
        // this ship's order popup.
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
            // A release within 15 screen pixels of the press on both axes counts as a tap rather
            // than a drag.
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15)
            {
                if (Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15)
                {
                    Singleton<ControllerSound>.Instance.Sound1(5);
                    // Camera follow is set before the order is loaded; CastRay clears it when the
                    // popup closes.
                    MobileTouchCamera.checkCamFollow = true;
                    LoadPopupOrder();
                }
            }
        }
    }

    void CastRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        if (hit)
        {
            // A popup-tagged hit keeps the order open; any other hit, or no hit, closes it and
            // shows dialogLevel.
            if (hit.collider.gameObject.tag == "popup")
            {

            }
            else
            {
                BitBenderGames.MobileTouchCamera.checkCamFollow = false;
                // Scales to 0 instantly and then deactivates, so LoadPopupOrder's tween from 0 to
                // 1 starts from nothing.
                popupOrder.transform.DOScale(new Vector3(0, 0, 0), 0).OnComplete(() => {
                    popupOrder.SetActive(false);
                });
                dialogLevel.SetActive(true);
            }
        }
        else
        {
            BitBenderGames.MobileTouchCamera.checkCamFollow = false;
            popupOrder.transform.DOScale(new Vector3(0, 0, 0), 0).OnComplete(() => {
                popupOrder.SetActive(false);
            });
            dialogLevel.SetActive(true);
        }
    }

    void LoadPopupOrder()
    {
        // During a voyage (idStatusShip 1), a tap only plays the sound and sets camera follow; no
        // popup opens.
        if (idStatusShip == 0)
        {
            switch (idShip)
            {
                case 0:
                    // Both language branches show the same figures, which match the 10-per-good
                    // requirement and the 500-coin reward checked in
                    // SeaportManager.BtnYesPopupOrder case 0.
                    if (languageManager.checkLanguageVietNamese)
                    {
                        txtName.text = "Đơn Hàng";
                        txtRequire[0].text = "Thịt heo lạnh: 10";
                        txtRequire[1].text = "Thịt cá lạnh: 10";
                        txtRequire[2].text = "Thịt thỏ lạnh: 10";
                        txtBonus.text = "Giá tiền: 500";
                        listIconRequire[0].GetComponent<Image>().sprite = listSpriteIcon[0];
                        listIconRequire[1].GetComponent<Image>().sprite = listSpriteIcon[1];
                        listIconRequire[2].GetComponent<Image>().sprite = listSpriteIcon[2];
                    }
                    else
                    {
                        txtName.text = "Order";
                        txtRequire[0].text = "Frozen Pork: 10";
                        txtRequire[1].text = "Frozen Fish: 10";
                        txtRequire[2].text = "Frozen Rabbit: 10";
                        txtBonus.text = "Bonus: 500";
                        listIconRequire[0].GetComponent<Image>().sprite = listSpriteIcon[0];
                        listIconRequire[1].GetComponent<Image>().sprite = listSpriteIcon[1];
                        listIconRequire[2].GetComponent<Image>().sprite = listSpriteIcon[2];
                    }
                        break;
                case 1:
                    if (languageManager.checkLanguageVietNamese)
                    {
                        txtName.text = "Đơn Hàng";
                        txtRequire[0].text = "Hộp chè: 10";
                        txtRequire[1].text = "Hộp điều: 10";
                        txtRequire[2].text = "Hộp tiêu: 10";
                        txtBonus.text = "Giá tiền: 1000";
                        listIconRequire[0].GetComponent<Image>().sprite = listSpriteIcon[3];
                        listIconRequire[1].GetComponent<Image>().sprite = listSpriteIcon[4];
                        listIconRequire[2].GetComponent<Image>().sprite = listSpriteIcon[5];
                    }
                    else
                    {
                        txtName.text = "Order";
                        txtRequire[0].text = "Tea Box: 10";
                        txtRequire[1].text = "Cashew Box: 10";
                        txtRequire[2].text = "Pepper Box: 10";
                        txtBonus.text = "Bonus: 1000";
                        listIconRequire[0].GetComponent<Image>().sprite = listSpriteIcon[3];
                        listIconRequire[1].GetComponent<Image>().sprite = listSpriteIcon[4];
                        listIconRequire[2].GetComponent<Image>().sprite = listSpriteIcon[5];
                    }
                        break;
                case 2:
                    if (languageManager.checkLanguageVietNamese)
                    {
                        txtName.text = "Đơn Hàng";
                        txtRequire[0].text = "Đu đủ sấy: 10";
                        txtRequire[1].text = "Ổi sẩy: 10";
                        txtRequire[2].text = "Mít sẩy: 10";
                        txtBonus.text = "Giá tiền: 1500";
                        listIconRequire[0].GetComponent<Image>().sprite = listSpriteIcon[6];
                        listIconRequire[1].GetComponent<Image>().sprite = listSpriteIcon[7];
                        listIconRequire[2].GetComponent<Image>().sprite = listSpriteIcon[8];
                    }
                    else
                    {
                        txtName.text = "Order";
                        txtRequire[0].text = "Dry Papaya: 10";
                        txtRequire[1].text = "Dry Guava: 10";
                        txtRequire[2].text = "Dry Jacfruit: 10";
                        txtBonus.text = "Bonus: 1500";
                        listIconRequire[0].GetComponent<Image>().sprite = listSpriteIcon[6];
                        listIconRequire[1].GetComponent<Image>().sprite = listSpriteIcon[7];
                        listIconRequire[2].GetComponent<Image>().sprite = listSpriteIcon[8];
                    }
                    break;
            }
            // Must be set before the popup's buttons are pressed, because the port's Yes and No
            // handlers act on whichever ship idShip names.
            seaportManager.idShip = idShip;
            // Snaps to scale 0 first, then activates and grows to full size over 0.3 s, so the
            // popup always opens from zero.
            popupOrder.transform.DOScale(new Vector3(0, 0, 0), 0);
            popupOrder.SetActive(true);
            popupOrder.transform.DOScale(new Vector3(1, 1, 1), 0.3f);
        }
        
        
    }

    /// <summary>
    /// Route for ship 0, 80 s in all: 40 s to listPos[1], then a turn to 180° about Y, a jump to
    /// listPos[2] and 40 s back to listPos[0]. Each wait equals its tween's duration, so the next
    /// leg starts as the previous one ends.
    /// </summary>
    public IEnumerator delayShipRun0()
    {
        idStatusShip = 1;
        gameObject.GetComponent<Animator>().SetTrigger("run");
        gameObject.transform.localEulerAngles = new Vector3(0,0,0);
        gameObject.transform.DOMove(listPos[1].position, 40);
        yield return new WaitForSeconds(40);
        gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        gameObject.transform.position = listPos[2].position;
        gameObject.transform.DOMove(listPos[0].position, 40);
        yield return new WaitForSeconds(40);
        gameObject.GetComponent<Animator>().SetTrigger("idle");
        idStatusShip = 0;
    }

    /// <summary>
    /// Route for ship 1, 80 s in all: 10 s to listPos[1], then 30 s to listPos[2] facing 0°, a jump
    /// to listPos[3], and 40 s to listPos[0] facing 180°.
    /// </summary>
    public IEnumerator delayShipRun1()
    {
        idStatusShip = 1;
        gameObject.GetComponent<Animator>().SetTrigger("run");
        gameObject.transform.DOMove(listPos[1].position, 10);
        yield return new WaitForSeconds(10);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        gameObject.transform.DOMove(listPos[2].position, 30);
        yield return new WaitForSeconds(30);
        gameObject.transform.position = listPos[3].position;
        gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        gameObject.transform.DOMove(listPos[0].position, 40);
        yield return new WaitForSeconds(40);
        gameObject.GetComponent<Animator>().SetTrigger("idle");
        idStatusShip = 0;
    }

    /// <summary>
    /// Route for ship 2, 140 s in all: 60 s to listPos[1], a jump to listPos[2], 60 s to listPos[3]
    /// facing 0°, then 20 s to listPos[0] facing 180°. The idle trigger and idStatusShip 0 come
    /// only after the last leg.
    /// </summary>
    public IEnumerator delayShipRun2()
    {
        idStatusShip = 1;
        gameObject.GetComponent<Animator>().SetTrigger("run");
        gameObject.transform.DOMove(listPos[1].position, 60);
        yield return new WaitForSeconds(60);
        gameObject.transform.position = listPos[2].position;
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        gameObject.transform.DOMove(listPos[3].position, 60);
        yield return new WaitForSeconds(60);
        gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        gameObject.transform.DOMove(listPos[0].position, 20);
        yield return new WaitForSeconds(20);
        gameObject.GetComponent<Animator>().SetTrigger("idle");
        idStatusShip = 0;
    }
}
