/*
 * Runs the seaport building and its three-ship trade. A tap on the port, from level 38 on, centres
 * the camera and opens its popup; any other click outside a popup-tagged collider closes the
 * port's popups and shows DialogLevel again. From the popup, BtnShipShop opens a shop whose Buy
 * buttons spend coins to activate a ship, with ownership saved in PlayerPrefs and restored by
 * LoadShip at Start. Each ShipController writes its index into idShip before showing its order
 * popup, and BtnYesPopupOrder and BtnNoPopupOrder then act on that ship, trading stored goods for
 * coins and starting the ship's voyage coroutine.
 */
using System.Collections;
using Core.Model;
using Core.Services;
using Core.Util;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SeaportManager : Singleton<SeaportManager>
{
    LanguageManager languageManager;
    LevelManager levelManager;
    CoinManager coinManager;
    GoodsStoreManager goodsStoreManager;
    /// <summary>
    /// Index into listShip of the ship whose order popup is open. ShipController.LoadPopupOrder
    /// sets it, and the order buttons read it.
    /// </summary>
    public int idShip;
    public GameObject cam;
    public GameObject popupUI, popupShopShip, DialogLevel, effectText;
    private Vector3 mousePos;
    /// <summary>
    /// True while delayAnim's 0.7 s click animation runs, so repeated taps don't retrigger it.
    /// </summary>
    bool checkAnim;
    /// <summary>
    /// Ship objects indexed 0 to 2. A ship's active state is its ownership, which the shop reads,
    /// and LoadShip and BtnYesPopupOrder address indices 0, 1 and 2 directly.
    /// </summary>
    public GameObject[] listShip;
    public Text popupShipShop_txtName;
    /// <summary>
    /// Parallel to listShip: entry i labels and enables the buy button for ship i, so both arrays
    /// need at least listShip.Length entries.
    /// </summary>
    public Text[] popupShipShop_txtBtnBuy;
    public GameObject[] popupShipShop_BtnBuy;

    void Start()
    {
        languageManager = Singleton<LanguageManager>.Instance;
        levelManager = Singleton<LevelManager>.Instance;
        coinManager = Singleton<CoinManager>.Instance;
        goodsStoreManager = Singleton<GoodsStoreManager>.Instance;
        // Restores bought ships after the managers are fetched; LoadShip itself uses only
        // PlayerPrefs and listShip.
        LoadShip();
    }

    void Update()
    {
        // Every left press not over a UI element casts a ray, so clicking empty space closes the
        // port's popups. OnMouseUp can then reopen them on release when the tap was on the port.
        if(!EventSystem.current.IsPointerOverGameObject(0))
        {
            if (Input.GetMouseButtonDown(0))
            {
                CastRay();
            }
        }
    }

    void OnMouseDown()
    {
        // Press position, compared in OnMouseUp so that a drag is not taken as a tap.
        mousePos = Input.mousePosition;
    }
    void OnMouseUp()
    {
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            // The click animation plays on any release not over UI, even after a drag; only the
            // tap check below gates the popup.
            StartCoroutine(delayAnim());
            // A tap means the release is less than 15 screen pixels from the press on each axis.
            // For example, press (100,200) and release (110,190) passes, while release (120,200)
            // fails.
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15)
            {
                if (Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15)
                {
                    Singleton<ControllerSound>.Instance.Sound1(5);
                    // The port opens from level 38. Below that, a floating message is spawned 3
                    // units above the port instead.
                    if (levelManager.numberLevel >= 38)
                    {
                        // The popup opens only while the port's first grandchild is inactive.
                        if (!transform.GetChild(0).GetChild(0).gameObject.activeSelf)
                        {
                            // Centres the camera 2.5 units above the port at z -10 over 0.5 s.
                            // CastRay clears checkCamFollow again when the popup closes.
                            cam.transform.DOMove(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 2.5f, -10), 0.5f);
                            popupUI.SetActive(true);
                            popupUI.GetComponent<Animator>().enabled = true;
                            BitBenderGames.MobileTouchCamera.checkCamFollow = true;
                        }
                    }
                    else
                    {
                        // The spawned message keeps its Text on its first grandchild, and
                        // checkLanguageVietNamese picks which of the two strings it shows.
                        GameObject clone = Instantiate(effectText, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 3, gameObject.transform.position.z), Quaternion.identity);
                        if(languageManager.checkLanguageVietNamese)
                        {
                            clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Cấp độ 38 mở khóa!";
                        }
                        else
                        {
                            clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Unlock level 38!";
                        }
                    }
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
            // Clicks on a collider tagged popup leave everything open. Any other hit, or no hit at
            // all, runs the same closing steps.
            if (hit.collider.gameObject.tag == "popup")
            {

            }
            else
            {
                BitBenderGames.MobileTouchCamera.checkCamFollow = false;
                popupUI.SetActive(false);
                popupUI.GetComponent<Animator>().enabled = false;
                // A zero-duration scale tween collapses the shop at once and deactivates it in
                // OnComplete. This leaves its scale at 0, so BtnShipShop grows it from there.
                popupShopShip.transform.DOScale(new Vector3(0, 0, 0), 0).OnComplete(() => {
                    popupShopShip.SetActive(false);
                });
                DialogLevel.SetActive(true);
            }
        }
        else
        {
            BitBenderGames.MobileTouchCamera.checkCamFollow = false;
            popupUI.SetActive(false); 
            popupUI.GetComponent<Animator>().enabled = false;
            popupShopShip.transform.DOScale(new Vector3(0, 0, 0), 0).OnComplete(() => {
                popupShopShip.SetActive(false);
            });
            DialogLevel.SetActive(true);
        }
    }

    /// <summary>
    /// Fires the click trigger once, then after 0.7 s clears checkAnim and resets the scale to 1.
    /// Calls made while it runs finish at once without doing anything.
    /// </summary>
    IEnumerator delayAnim()
    {
        if(!checkAnim)
        {
            checkAnim = true;
            gameObject.GetComponent<Animator>().SetTrigger("click");
            yield return new WaitForSeconds(0.7f);
            checkAnim = false;
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void BtnShipShop()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        // Labels are refreshed before showing so they match current ownership. The shop then
        // replaces the port popup and DialogLevel, scaling up to 1 over 0.5 s.
        LoadPopupShipShop();
        DialogLevel.SetActive(false);
        popupShopShip.SetActive(true);
        popupShopShip.transform.DOScale(new Vector3(1,1,1), 0.5f);
        popupUI.SetActive(false);
        popupUI.GetComponent<Animator>().enabled = false;
    }

    public void LoadPopupShipShop()
    {
        if(languageManager.checkLanguageVietNamese)
        {
            popupShipShop_txtName.text = "Cửa Hàng";
            for (int i = 0; i < listShip.Length; i++)
            {
                // An active ship counts as owned, so its button shows the owned label and its
                // Button component is disabled; otherwise the buy label is shown and the button
                // enabled.
                if (listShip[i].activeSelf)
                {
                    popupShipShop_txtBtnBuy[i].text = "Đã sở hữu";
                    popupShipShop_BtnBuy[i].GetComponent<Button>().enabled = false;
                }
                else
                {
                    popupShipShop_txtBtnBuy[i].text = "Mua";
                    popupShipShop_BtnBuy[i].GetComponent<Button>().enabled = true;
                }
            }
        }
        else
        {
            popupShipShop_txtName.text = "Shop";
            for (int i = 0; i < listShip.Length; i++)
            {
                if (listShip[i].activeSelf)
                {
                    popupShipShop_txtBtnBuy[i].text = "Owned";
                    popupShipShop_BtnBuy[i].GetComponent<Button>().enabled = false;
                }
                else
                {
                    popupShipShop_txtBtnBuy[i].text = "Buy";
                    popupShipShop_BtnBuy[i].GetComponent<Button>().enabled = true;
                }
            }
        }
        
    }

    public void BtnBuy(int id)
    {
        // Price rises by 5000 per index: ship 0 costs 5000, ship 1 costs 10000 and ship 2 costs
        // 15000.
        int price = id * 5000 + 5000;
        // Buys only with enough coins and only if the ship is not yet owned. With enough coins and
        // an owned ship nothing happens, because the else branch checks only the coin count.
        if (coinManager.numberCoin >= price && !listShip[id].activeSelf)
        {
            coinManager.MinusCoin(0, price);
            listShip[id].SetActive(true);
            // Stores ownership under the key LoadShip reads, such as activeseftship1 for id 1.
            PlayerPrefs.SetString("activeseftship" + id, "true");
            popupShopShip.transform.DOScale(new Vector3(0, 0, 0), 0).OnComplete(() => {
                popupShopShip.SetActive(false);
            });
        }
        else if (coinManager.numberCoin < price)
        {
            // The shortage message floats 3 units above the port.
            GameObject clone = Instantiate(effectText, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 3, gameObject.transform.position.z), Quaternion.identity);
            if (languageManager.checkLanguageVietNamese)
            {
                clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Không đủ tiền!";
            }
            else
            {
                clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Not enough money!";
            }
        }
    }

    public void LoadShip()
    {
        // BtnBuy writes "true" under each key. A ship whose stored string Utils.IsBool accepts is
        // activated, and the others keep their scene state.
        if (Utils.IsBool(PlayerPrefs.GetString("activeseftship0")))
        {
            listShip[0].SetActive(true);
        }
        if (Utils.IsBool(PlayerPrefs.GetString("activeseftship1")))
        {
            listShip[1].SetActive(true);
        }
        if (Utils.IsBool(PlayerPrefs.GetString("activeseftship2")))
        {
            listShip[2].SetActive(true);
        }
    }

    public void BtnYesPopupOrder()
    {
        // Each case needs 10 of three goods-store entries (ship 0: 39–41, ship 1: 42–44, ship 2:
        // 46–48). All three are checked before any is deducted, so a failed order removes nothing.
        // Success pays 500, 1000 or 1500 coins, matching the figures ShipController shows.
        switch (idShip)
        {
            case 0:
                if (goodsStoreManager.numberGoods[39] >= 10 && goodsStoreManager.numberGoods[40] >= 10 && goodsStoreManager.numberGoods[41] >= 10)
                {
                    goodsStoreManager.MinusStoreGoods(39, 10);
                    goodsStoreManager.MinusStoreGoods(40, 10);
                    goodsStoreManager.MinusStoreGoods(41, 10);
                    coinManager.AddCoin(0, 500);
                    // The voyage coroutine runs on this manager, not on the ship. It sets the
                    // ship's idStatusShip to 1, so that ship's order popup can't reopen until it
                    // returns.
                    StartCoroutine(listShip[0].GetComponent<ShipController>().delayShipRun0());
                    listShip[0].GetComponent<ShipController>().popupOrder.SetActive(false);
                }
                else
                {
                    // The shortage message appears at the ship's position rather than above the
                    // port.
                    GameObject clone = Instantiate(effectText, listShip[idShip].transform.position, Quaternion.identity);
                    if (languageManager.checkLanguageVietNamese)
                    {
                        clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Không đủ tài nguyên!";
                    }
                    else
                    {
                        clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Not enough raw!";
                    }
                }
                break;
            case 1:
                if (goodsStoreManager.numberGoods[42] >= 10 && goodsStoreManager.numberGoods[43] >= 10 && goodsStoreManager.numberGoods[44] >= 10)
                {
                    goodsStoreManager.MinusStoreGoods(42, 10);
                    goodsStoreManager.MinusStoreGoods(43, 10);
                    goodsStoreManager.MinusStoreGoods(44, 10);
                    coinManager.AddCoin(0, 1000);
                    StartCoroutine(listShip[1].GetComponent<ShipController>().delayShipRun1());
                    listShip[1].GetComponent<ShipController>().popupOrder.SetActive(false);
                }
                else
                {
                    GameObject clone = Instantiate(effectText, listShip[idShip].transform.position, Quaternion.identity);
                    if (languageManager.checkLanguageVietNamese)
                    {
                        clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Không đủ tài nguyên!";
                    }
                    else
                    {
                        clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Not enough raw!";
                    }
                }
                    break;
            case 2:
                if (goodsStoreManager.numberGoods[46] >= 10 && goodsStoreManager.numberGoods[47] >= 10 && goodsStoreManager.numberGoods[48] >= 10)
                {
                    goodsStoreManager.MinusStoreGoods(46, 10);
                    goodsStoreManager.MinusStoreGoods(47, 10);
                    goodsStoreManager.MinusStoreGoods(48, 10);
                    coinManager.AddCoin(0, 1500);
                    StartCoroutine(listShip[2].GetComponent<ShipController>().delayShipRun2());
                    listShip[2].GetComponent<ShipController>().popupOrder.SetActive(false);
                }
                else
                {
                    GameObject clone = Instantiate(effectText, listShip[idShip].transform.position, Quaternion.identity);
                    if (languageManager.checkLanguageVietNamese)
                    {
                        clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Không đủ tài nguyên!";
                    }
                    else
                    {
                        clone.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Not enough raw!";
                    }
                }
                    break;
        }
    }

    public void BtnNoPopupOrder()
    {
        // Closes only the order popup of the ship named by idShip; other values do nothing.
        switch (idShip)
        {
            case 0:
                listShip[0].GetComponent<ShipController>().popupOrder.SetActive(false);
                break;
            case 1:
                listShip[1].GetComponent<ShipController>().popupOrder.SetActive(false);
                break;
            case 2:
                listShip[2].GetComponent<ShipController>().popupOrder.SetActive(false);
                break;
        }
    }
}
