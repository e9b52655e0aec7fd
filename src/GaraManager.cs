/*
 * Runs a tappable garage building on a 2D map. It restores the building's saved position, opens
 * its action popup when the building is tapped without dragging, and closes every popup when the
 * player taps elsewhere. The popup's buttons call the Click methods, which fill the info or
 * car-shop panels in Vietnamese or English and scale them in with DOTween. Buying a car spends
 * coins, passes the type to the car controller and saves it under "carcontrolleridType", which the
 * shop reads back to mark the owned car. Start caches the shared singletons, so the handlers
 * depend on it having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.Model;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GaraManager : MonoBehaviour
{
    private LanguageManager languageManager;
    private LevelManager levelManager;
    private CarController carController;
    private CoinManager coinManager;
    /// <summary>
    /// Screen position captured on press, so OnMouseUp can tell a tap from a drag.
    /// </summary>
    Vector3 mousePos;
    /// <summary>
    /// True while delayAnim's click animation runs, so repeated releases within 0.7 s do not
    /// retrigger it.
    /// </summary>
    bool checkAnim;
    /// <summary>
    /// Holds the "not enough money" effect. A new one is spawned only when this is null, including
    /// after Unity destroys the previous one, so at most one shows at a time.
    /// </summary>
    GameObject objEffect;
    public GameObject popupUI, popupInfor, popupShopCar;
    public Text popupShopCar_TxtName;
    /// <summary>
    /// Indexed by car type 0 to 2, matching popupShopCar_BtnBuy and the idType passed to
    /// ClickBtnBuy.
    /// </summary>
    public Text[] popupShopCar_txtBtnBuy;
    public GameObject[] popupShopCar_BtnBuy;
    public GameObject DialogLevel, effectText;
    public GameObject cam;
    /// <summary>
    /// Sprite 0 marks a usable buy button. Sprite 1 marks the third button while it is locked below
    /// level 28.
    /// </summary>
    public Sprite[] listSpriteBtn;
    // Start is called before the first frame update
    void Start()
    {
        languageManager = Singleton<LanguageManager>.Instance;
        levelManager = Singleton<LevelManager>.Instance;
        carController = Singleton<CarController>.Instance;
        coinManager = Singleton<CoinManager>.Instance;
        // Without a saved position the garage starts at (6.21, 7.5). The zero-duration DOMove
        // places it immediately.
        float x = PlayerPrefs.GetFloat("GaraposX", 6.21f);
        float y = PlayerPrefs.GetFloat("GaraposY", 7.5f);
        gameObject.transform.DOMove(new Vector2(x, y), 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Presses over UI are ignored, so tapping a popup button does not also run CastRay and
        // close the popups.
        if(!EventSystem.current.IsPointerOverGameObject(0))
        {
            if(Input.GetMouseButtonDown(0))
            {
                // This also runs when the press lands on the garage itself, closing the popup on
                // press before OnMouseUp reopens it on release.
                CastRay();
            }
        }
    }
    private void OnMouseDown() {
        // Unity calls this only for presses on this object's collider.
        mousePos = Input.mousePosition;
    }
    private void OnMouseUp() {
        if(!EventSystem.current.IsPointerOverGameObject(0))
        {
            // Runs on every release over the garage, drag or tap, before the tap check.
            StartCoroutine(delayAnim());
            // Both axes must move under 15 pixels to count as a tap. Example: press at (100,200)
            // and release at (110,212) opens the popup; release at (120,200) is a 20-pixel drag
            // and only plays the animation.
            if(Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15)
            {
                if(Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15) 
                {
                    Singleton<ControllerSound>.Instance.Sound1(5);
                    // The camera move and popup happen only while the first child's first child is
                    // inactive.
                    if(gameObject.transform.GetChild(0).GetChild(0).gameObject.activeSelf == false)
                    {
                        // Centres the camera one unit above the garage; z = -10 keeps the camera
                        // in front of the 2D scene.
                        cam.transform.DOMove(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1, -10), 0.5f);
                        // The action popup is gated at level 18. Below that, floating text names
                        // the required level instead.
                        if(levelManager.numberLevel >= 18)
                        {
                            popupUI.SetActive(true);
                            popupUI.GetComponent<Animator>().enabled = true;
                        }
                        else
                        {
                            GameObject effect = Instantiate(effectText, gameObject.transform.position, Quaternion.identity);
                            if(languageManager.checkLanguageVietNamese)
                            {
                                effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Mở khóa cấp độ 18";
                            }
                            else
                            {
                                effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Unlock level 18";
                            }
                        }
                    }
                }
            }                
        }
    }
    /// <summary>
    /// Any hit not tagged "popup", tree hits included, and any miss closes all popups and reshows
    /// DialogLevel. Only a "tree" hit also spawns floating text at the tree.
    /// </summary>
    void CastRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        if(hit)
        {
            if(hit.collider.gameObject.tag == "tree")
            {
                GameObject effect = Instantiate(effectText, hit.collider.gameObject.transform.position, Quaternion.identity);
                if(languageManager.checkLanguageVietNamese)
                {
                    effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Cây rừng!";
                }
                else
                {
                    effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Can't Cutdown";
                }
            }
            if(hit.collider.gameObject.tag == "popup")
            {
                
            }
            else
            {
                popupUI.SetActive(false);
                popupUI.GetComponent<Animator>().enabled = false;
                // The zero-duration scale to 0 happens before deactivation, so the next open's
                // tween to scale 1 grows from zero.
                popupInfor.transform.DOScale(new Vector3(0,0,0), 0).OnComplete(()=>
                {
                    popupInfor.SetActive(false);
                });
                popupShopCar.transform.DOScale(new Vector3(0,0,0), 0).OnComplete(()=>
                {
                    popupShopCar.SetActive(false);
                });
                DialogLevel.SetActive(true);
            }
        }
        else
        {
            popupUI.SetActive(false);
            popupUI.GetComponent<Animator>().enabled = false;
            popupInfor.transform.DOScale(new Vector3(0,0,0), 0).OnComplete(()=>
            {
                popupInfor.SetActive(false);
            });
                popupShopCar.transform.DOScale(new Vector3(0,0,0), 0).OnComplete(()=>
            {
                popupShopCar.SetActive(false);
            });
            DialogLevel.SetActive(true);
        }
    }
    /// <summary>
    /// Child 0 of the info panel receives the title and child 1 the description.
    /// </summary>
    public void LoadDialogInfor()
    {
        if(languageManager.checkLanguageVietNamese)
        {
            popupInfor.transform.GetChild(0).GetComponent<Text>().text = "Xưởng Máy Móc";
            popupInfor.transform.GetChild(1).GetComponent<Text>().text = "Nơi mua bán, nâng cấp các công cụ máy móc.";
        }
        else
        {
            popupInfor.transform.GetChild(0).GetComponent<Text>().text = "Gara";
            popupInfor.transform.GetChild(1).GetComponent<Text>().text = "Where to purchase, upgrade the machine tools.";
        }
    }
    /// <summary>
    /// Below level 28 the third button stays locked: it gets sprite 1, its Button is disabled, its
    /// first child is hidden and its label is left unchanged. From level 28 all three buttons are
    /// usable. An idtype the switch does not match, such as 2 below level 28, leaves the labels as
    /// they were last set.
    /// </summary>
    public void LoadPopupShopCar()
    {
        int idtype = PlayerPrefs.GetInt("carcontrolleridType", 0);
        if(levelManager.numberLevel < 28)
        {
            popupShopCar_BtnBuy[0].GetComponent<Image>().sprite = listSpriteBtn[0];
            popupShopCar_BtnBuy[1].GetComponent<Image>().sprite = listSpriteBtn[0];
            popupShopCar_BtnBuy[2].GetComponent<Image>().sprite = listSpriteBtn[1];
            popupShopCar_BtnBuy[0].GetComponent<Button>().enabled = true;
            popupShopCar_BtnBuy[1].GetComponent<Button>().enabled = true;
            popupShopCar_BtnBuy[2].GetComponent<Button>().enabled = false;
            popupShopCar_BtnBuy[2].transform.GetChild(0).gameObject.SetActive(false);
            if(languageManager.checkLanguageVietNamese)
            {
                popupShopCar_TxtName.text = "Cửa Hàng Ô tô";
                switch (idtype)
                {
                    case 0:
                        popupShopCar_txtBtnBuy[0].text = "Đã Sở Hữu";
                        popupShopCar_txtBtnBuy[1].text = "Mua";
                    break;
                    case 1:
                        popupShopCar_txtBtnBuy[0].text = "Mua";
                        popupShopCar_txtBtnBuy[1].text = "Đã Sở Hữu";
                    break;
                }
            }
            else
            {
                popupShopCar_TxtName.text = "Car Shop";
                switch (idtype)
                {
                    case 0:
                        popupShopCar_txtBtnBuy[0].text = "Owned";
                        popupShopCar_txtBtnBuy[1].text = "Buy";
                    break;
                    case 1:
                        popupShopCar_txtBtnBuy[0].text = "Buy";
                        popupShopCar_txtBtnBuy[1].text = "Owned";
                    break;
                }
            }
            
        }
        else if(levelManager.numberLevel >= 28)
        {
            popupShopCar_BtnBuy[0].GetComponent<Image>().sprite = listSpriteBtn[0];
            popupShopCar_BtnBuy[1].GetComponent<Image>().sprite = listSpriteBtn[0];
            popupShopCar_BtnBuy[2].GetComponent<Image>().sprite = listSpriteBtn[0];
            popupShopCar_BtnBuy[0].GetComponent<Button>().enabled = true;
            popupShopCar_BtnBuy[1].GetComponent<Button>().enabled = true;
            popupShopCar_BtnBuy[2].GetComponent<Button>().enabled = true;
            popupShopCar_BtnBuy[2].transform.GetChild(0).gameObject.SetActive(true);
            if(languageManager.checkLanguageVietNamese)
            {
                popupShopCar_TxtName.text = "Cửa Hàng Ô tô";
                switch (idtype)
                {
                    case 0:
                        popupShopCar_txtBtnBuy[0].text = "Đã Sở Hữu";
                        popupShopCar_txtBtnBuy[1].text = "Mua";
                        popupShopCar_txtBtnBuy[2].text = "Mua";
                    break;
                    case 1:
                        popupShopCar_txtBtnBuy[0].text = "Mua";
                        popupShopCar_txtBtnBuy[1].text = "Đã Sở Hữu";
                        popupShopCar_txtBtnBuy[2].text = "Mua";
                    break;
                    case 2:
                        popupShopCar_txtBtnBuy[0].text = "Mua";
                        popupShopCar_txtBtnBuy[1].text = "Mua";
                        popupShopCar_txtBtnBuy[2].text = "Đã Sở Hữu";
                    break;
                }
            }
            else
            {
                popupShopCar_TxtName.text = "Car Shop";
                switch (idtype)
                {
                    case 0:
                        popupShopCar_txtBtnBuy[0].text = "Owned";
                        popupShopCar_txtBtnBuy[1].text = "Buy";
                        popupShopCar_txtBtnBuy[2].text = "Buy";
                    break;
                    case 1:
                        popupShopCar_txtBtnBuy[0].text = "Buy";
                        popupShopCar_txtBtnBuy[1].text = "Owned";
                        popupShopCar_txtBtnBuy[2].text = "Buy";
                    break;
                    case 2:
                        popupShopCar_txtBtnBuy[0].text = "Buy";
                        popupShopCar_txtBtnBuy[1].text = "Buy";
                        popupShopCar_txtBtnBuy[2].text = "Owned";
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Movement itself is left to the MoveController on this object; this only hides the popup and
    /// raises its onMove flag.
    /// </summary>
    public void ClickBtnMove()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        popupUI.GetComponent<Animator>().enabled = false;
        popupUI.SetActive(false);
        gameObject.GetComponent<MoveController>().onMove = true;
    }
    public void ClickBtnInformations()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        // DialogLevel stays hidden while the info panel is open. CastRay shows it again when the
        // panel is closed by tapping elsewhere.
        DialogLevel.SetActive(false);
        LoadDialogInfor();
        popupInfor.SetActive(true);
        popupInfor.transform.DOScale(new Vector3(1,1,1), 0.5f);
        popupUI.SetActive(false);
        popupUI.GetComponent<Animator>().enabled = false;
    }
    public void ClickBtnShopCar()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        DialogLevel.SetActive(false);
        popupUI.SetActive(false);
        popupUI.GetComponent<Animator>().enabled = false;
        // Labels and button states are filled before the panel becomes visible, so it never shows
        // stale text.
        LoadPopupShopCar();
        popupShopCar.SetActive(true);
        popupShopCar.transform.DOScale(new Vector3(1,1,1), 0.5f);
    }
    public void ClickBtnBuy(int idType)
    {
        // Prices by index: 0 costs 1000, 1 costs 5000, 2 costs 10000; any other index keeps the
        // price at 0, so the check below always passes for it.
        int price = 0;
        switch (idType)
        {
            case 0:
                price = 1000;
            break;
            case 1:
                price = 5000;
            break;
            case 2:
                price = 10000;
            break;
        }
        // An exact balance is enough. Example: 1000 coins buys type 0 and leaves 0.
        if(coinManager.numberCoin >= price)
        {
            coinManager.MinusCoin(0, price);
            carController.idType = idType;
            carController.LoadDataCar();
            // Saving the type lets LoadPopupShopCar and later sessions read back which car is
            // owned.
            PlayerPrefs.SetInt("carcontrolleridType", idType);
            // The shop closes only on a successful purchase. A failed one leaves it open behind
            // the warning effect.
            popupShopCar.transform.DOScale(new Vector3(0,0,0), 0).OnComplete(()=>
            {
                popupShopCar.SetActive(false);
            });
        }
        else
        {
            if(objEffect == null)
            {
                objEffect = Instantiate(Singleton<FieldManager>.Instance.effectFullStore, gameObject.transform.position, Quaternion.identity);
                if(Singleton<LanguageManager>.Instance.checkLanguageVietNamese)
                {
                    objEffect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Không Đủ Tiền!!!";
                }
                else
                {
                    objEffect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Not Enough Money!!!";
                }
            }
        }
    }
    /// <summary>
    /// Fires the "click" trigger, waits 0.7 s, then forces the scale back to 1 so the object does
    /// not keep any scale the animation left behind. The checkAnim flag makes calls during the wait
    /// do nothing.
    /// </summary>
    IEnumerator delayAnim()
    {
        if(!checkAnim)
        {
            checkAnim = true;
            this.gameObject.GetComponent<Animator>().SetTrigger("click");
            yield return new WaitForSeconds(0.7f);
            checkAnim = false;
            this.gameObject.transform.localScale = new Vector3(1,1,1);
        }
    }
}
