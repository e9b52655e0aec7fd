/*
 * Drives the quest board building. A short tap on the building plays a sound and pans the camera
 * to it. From level 7 the tap also shows popupUI; below that, a floating hint appears instead.
 * popupUI's buttons open either an info popup or a board of quests unlocked by level. Picking a
 * quest rolls a random requirement and bonus into shared fields, which BtnYesDialogQuest reads to
 * check stock, deduct it, pay coins and experience and run the car, with a 300-second lockout held
 * in checkCar. Update raycasts each tap that is not over UI and closes every popup unless a
 * building or popup was hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BitBenderGames;
using Core.Model;
using Core.DataObject;
using DG.Tweening;
using UnityEngine.EventSystems;

public class NoteBroadManager : MonoBehaviour
{
    private LanguageManager languageManager;
    private CropStoreManager cropStoreManager;
    private GoodsStoreManager goodsStoreManager;
    private LevelManager levelManager;
    private CarController carController;
    public GameObject cam, popupUI;
    public GameObject popupInfor, popupNoteBroad, popupNoteQuest, DialogLevel, effectText;
    public GameObject[] listBtnQuest;
    public Sprite[] listSpriteQuest;
    /// <summary>
    /// Screen position at press time, compared against the position on release to tell a tap from a
    /// drag.
    /// </summary>
    private Vector3 mousePos;
    /// <summary>
    /// checkAnim stops the click animation from restarting while it plays; checkCar stays true
    /// during the delivery cooldown.
    /// </summary>
    private bool checkAnim, checkCar;
    /// <summary>
    /// Level needed for each quest button. LoadDialogBroad stops at the first entry above the
    /// player's level.
    /// </summary>
    private int[] listUnlockLevel = new int[15] {
        7, 8, 12, 14, 17,
        21, 22, 24, 27, 29,
        31, 34, 37, 41, 44};

    /// <summary>
    /// Base reward per quest. The bonus is base × requirement × 2, so quest 5 with requirement 10
    /// pays 48 × 10 × 2 = 960.
    /// </summary>
    private int[] listBonus = new int[15]{
        4, 8, 13, 15, 18,
        48, 26, 88, 118, 208,
        300, 350, 400, 450, 500     
    };

    /// <summary>
    /// Item id per quest. Quests 0–4 index cropStoreManager.numberSeed; quests 5–14 index
    /// goodsStoreManager.numberGoods.
    /// </summary>
    private int[] listIdItemQuest = new int[15]{
        4, 7, 11, 5, 16,

        13, 21, 10, 11, 13,
        24, 30, 38, 48, 53 };

    /// <summary>
    /// Set by BtnDialogBroad and read by LoadDialogQuest, LoadDialogBroad and BtnYesDialogQuest.
    /// Before any quest is picked, numberRequire is 0.
    /// </summary>
    private int idQuest, numberRequire, numberBonus;

    void Start()
    {
        languageManager = Singleton<LanguageManager>.Instance;
        cropStoreManager = Singleton<CropStoreManager>.Instance;
        goodsStoreManager = Singleton<GoodsStoreManager>.Instance;
        levelManager = Singleton<LevelManager>.Instance;
        carController = Singleton<CarController>.Instance;
    }

    private void Update() 
    {
        // Taps that land over UI for pointer id 0 are skipped, so pressing a popup button does not
        // trigger the close logic in CastRay.
        if(!EventSystem.current.IsPointerOverGameObject(0))
        {
            if (Input.GetMouseButtonDown(0)) //OnTouchDown
            {
                CastRay();
            }
        }
    }

    private void OnMouseDown()
    {
        // OnMouseDown and OnMouseUp are Unity callbacks fired through this object's collider.
        mousePos = Input.mousePosition;
    }

    private void OnMouseUp()
    {
        if(!EventSystem.current.IsPointerOverGameObject(0))
        {
            // A release counts as a tap only if the pointer moved under 15 pixels on both axes, so
            // dragging the camera across the building does nothing.
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15 )
            {
                if(Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15)
                {
                    Singleton<ControllerSound>.Instance.Sound1(5);                   
                    StartCoroutine(delayAnim());
                    // The camera is moved to one unit above the building and kept at z = -10.
                    cam.transform.DOMove(new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1, -10), .5f);
                    if(levelManager.numberLevel >= 7)
                    {
                        // popupUI is shown only while the first grandchild of this object is
                        // inactive.
                        if(!this.gameObject.transform.GetChild(0).GetChild(0).gameObject.activeSelf)
                        {
                            popupUI.SetActive(true);
                            popupUI.GetComponent<Animator>().enabled = true;
                        }
                    }
                    else
                    {
                        // Below level 7 the popup stays closed and a floating text names the
                        // unlock level.
                        GameObject effect = Instantiate(effectText, this.gameObject.transform.position, Quaternion.identity);
                        if(languageManager.checkLanguageVietNamese)
                        {
                            effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Mở khóa cấp độ 7";
                        }
                        else
                        {
                            effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Unlock level 7";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides DialogLevel and popupUI, fills the info text for the current language, then scales the
    /// info popup up to full size and recenters the camera faster than a tap does.
    /// </summary>
    public void BtnInformations()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        DialogLevel.SetActive(false);
        LoadDialogInfor();
        popupInfor.SetActive(true);
        popupInfor.transform.DOScale(new Vector3(1,1,1), .5f);
        cam.transform.DOMove(new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 1, -10), .2f); 
        popupUI.SetActive(false);
        popupUI.GetComponent<Animator>().enabled = false;
    }

    public void BtnBroadNote()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        // The close paths in BtnNoDialogQuest, BtnYesDialogQuest and CastRay reset this static
        // flag to false.
        MobileTouchCamera.checkCamFollow = true;
        LoadDialogBroad();
        DialogLevel.SetActive(false);
        popupNoteBroad.SetActive(true);
        popupNoteBroad.transform.DOScale(new Vector3(1,1,1), .5f).SetEase(Ease.OutBack);
        popupUI.SetActive(false);
        popupUI.GetComponent<Animator>().enabled = false;
    }

    public void BtnDialogBroad(int idBtn)
    {
        Singleton<ControllerSound>.Instance.Sound1(1);   
        idQuest = idBtn;    
        // The int overload of Random.Range excludes the upper bound, so the requirement is 1 to
        // 20. Example: idBtn 2 with a roll of 5 gives a bonus of 13 × 5 × 2 = 130.
        numberRequire = UnityEngine.Random.Range(1, 21);
        numberBonus = listBonus[idQuest] * numberRequire * 2;
        LoadDialogQuest();
        popupNoteQuest.SetActive(true);
        popupNoteQuest.transform.DOScale(new Vector3(1,1,1), .5f).SetEase(Ease.OutBack);
        // The board shrinks while the quest popup grows. The board is deactivated only once its
        // tween completes.
        popupNoteBroad.transform.DOScale(new Vector3(0,0,0), .5f).SetEase(Ease.OutBack).OnComplete(() => {
            popupNoteBroad.SetActive(false);
       });
    }

    public void LoadDialogInfor()
    {
        if(languageManager.checkLanguageVietNamese)
        {
            popupInfor.transform.GetChild(0).GetComponent<Text>().text = "Bảng Nhiệm Vụ";
            popupInfor.transform.GetChild(1).GetComponent<Text>().text = "Bạn sẽ thu về 1 số tiền lớn khi hoàn thành nhiệm vụ.";
        }
        else
        {
            popupInfor.transform.GetChild(0).GetComponent<Text>().text = "Questions Board";
            popupInfor.transform.GetChild(1).GetComponent<Text>().text = "You will earn a lot of money when completing these missions."; 
        }
    }

    /// <summary>
    /// The first loop enables buttons in order until it meets the first unmet level. It hides that
    /// button and breaks, so buttons after it keep whatever state they had. At level 13, buttons
    /// 0–2 show and button 3 (level 14) is hidden. The second loop assumes listBtnQuest and
    /// listSpriteQuest each have at least 15 entries.
    /// </summary>
    public void LoadDialogBroad()
    {
        for(int i = 0; i < listUnlockLevel.Length; i++)
        {
            if(levelManager.numberLevel >= listUnlockLevel[i])
            {
                listBtnQuest[i].SetActive(true);
            }
            else
            {
                listBtnQuest[i].SetActive(false);
                break;
            }
        }
       
        for(int j = 0; j < listBtnQuest.Length; j ++)
        {
            listBtnQuest[j].transform.GetChild(0).GetComponent<Image>().sprite = listSpriteQuest[j];

            if(j <= 4)
            {
                // Child 1 is turned on when stock covers numberRequire. That value is the one left
                // from the last quest opened, so at 0 any non-negative stock passes.
                if(cropStoreManager.numberSeed[listIdItemQuest[j]] >= numberRequire)
                {
                    listBtnQuest[j].transform.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    listBtnQuest[j].transform.GetChild(1).gameObject.SetActive(false);
                }
            }
            else if(j > 4)
            {
                 if(goodsStoreManager.numberGoods[listIdItemQuest[j]] >= numberRequire)
                {
                    listBtnQuest[j].transform.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    listBtnQuest[j].transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Expects the quest popup's children in a fixed order: title text, requirement text, bonus
    /// text, then an icon image.
    /// </summary>
    public void LoadDialogQuest()
    {
        if(languageManager.checkLanguageVietNamese)
        {
            popupNoteQuest.transform.GetChild(0).GetComponent<Text>().text = "Bảng Nhiệm Vụ";
            popupNoteQuest.transform.GetChild(1).GetComponent<Text>().text = "Yêu Cầu: -" + numberRequire;
            popupNoteQuest.transform.GetChild(2).GetComponent<Text>().text = "Thưởng: +" + numberBonus;
        }
        else
        {
            popupNoteQuest.transform.GetChild(0).GetComponent<Text>().text = "Questions Board";
            popupNoteQuest.transform.GetChild(1).GetComponent<Text>().text = "Require: -" + numberRequire;
            popupNoteQuest.transform.GetChild(2).GetComponent<Text>().text = "Bonus: +" + numberBonus;
        }
        popupNoteQuest.transform.GetChild(3).GetComponent<Image>().sprite = listSpriteQuest[idQuest];
    }

    /// <summary>
    /// The items are checked; only when the truck is free are they removed, the coins paid and the
    /// truck run.
    /// </summary>
    public void BtnYesDialogQuest()
    {
        // Stock is checked again here against the current requirement, instead of relying on the
        // board's child-1 marker.
        bool check = false;
        if(idQuest <= 4)
        {
            if(cropStoreManager.numberSeed[listIdItemQuest[idQuest]] >= numberRequire)
            {
                check = true;
            }
            else
            {
                check = false;
            }
        }
        else if(idQuest > 4)
        {
            if(goodsStoreManager.numberGoods[listIdItemQuest[idQuest]] >= numberRequire)
            {
                check = true;
            }
            else
            {
                check = false;
            }
        }
        if(check == true)
        {
            // The order is: deduct stock, add coins, start the cooldown, add 5 experience, then
            // run the car. StartCoroutine runs delayCarRun up to its first yield at once, so
            // checkCar is already true when RunCar is called.
            if(checkCar == false)
            {
                if(idQuest <= 4)
                {
                    cropStoreManager.MinusStoreCrop(listIdItemQuest[idQuest], numberRequire);
                }
                else
                {
                    goodsStoreManager.MinusStoreGoods(listIdItemQuest[idQuest], numberRequire);
                }
                Singleton<CoinManager>.Instance.AddCoin(0, numberBonus);
                StartCoroutine(delayCarRun());
                levelManager.AddExp(5); 
                carController.RunCar(numberBonus);
                popupNoteQuest.transform.DOScale(new Vector3(0,0,0), .3f).OnComplete(() => {
                    popupNoteQuest.SetActive(false);
                });
                MobileTouchCamera.checkCamFollow = false;
            }
            else
            {
                // Shown when the car is still inside its 300-second cooldown; nothing is deducted
                // or paid.
                GameObject effect = Instantiate(effectText, this.gameObject.transform.position, Quaternion.identity);
                if(languageManager.checkLanguageVietNamese)
                {
                    effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Xe đang di chuyển!";
                }
                else
                {
                    effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Not Car!";
                }
            }
        }
        else
        {
            // Shown when stock is below numberRequire.
            GameObject effect = Instantiate(effectText, this.gameObject.transform.position, Quaternion.identity);
            if(languageManager.checkLanguageVietNamese)
            {
                effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Không đủ điều kiện..";
            }
            else
            {
                effect.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "No enough condition..";
            }
        }
    }

    /// <summary>
    /// Closes the quest popup without touching stock, coins or the cooldown.
    /// </summary>
    public void BtnNoDialogQuest()
    {
        MobileTouchCamera.checkCamFollow = false;
        popupNoteQuest.transform.DOScale(new Vector3(0,0,0), .3f).OnComplete(() => {
            popupNoteQuest.SetActive(false);
        });
    }

    /// <summary>
    /// Casts a 2D ray from the main camera through the pointer with unlimited distance. A hit on a
    /// "building" or "popup" tag leaves everything open. Any other hit, or no hit, closes popupUI
    /// and shrinks the three popups, then shows DialogLevel again.
    /// </summary>
    private void CastRay () {
        Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
        RaycastHit2D hit2D = Physics2D.Raycast (ray.origin, ray.direction, Mathf.Infinity);
        if (hit2D) 
        {
            if(hit2D.collider.gameObject.tag == "building")
            {

            }
            else if(hit2D.collider.gameObject.tag != "popup") 
            {   
                MobileTouchCamera.checkCamFollow = false;
                popupUI.SetActive(false);
                popupUI.GetComponent<Animator>().enabled = false;

                popupInfor.transform.DOScale(new Vector3(0,0,0), .2f).OnComplete(() => {
                        popupInfor.SetActive(false);
                });
                popupNoteBroad.transform.DOScale(new Vector3(0,0,0), .2f).OnComplete(() => {
                        popupNoteBroad.SetActive(false);
                });
                popupNoteQuest.transform.DOScale(new Vector3(0,0,0), .2f).OnComplete(() => {
                        popupNoteQuest.SetActive(false);
                });

                DialogLevel.SetActive(true);
            }
            
        } 
        else 
        {
            MobileTouchCamera.checkCamFollow = false;
            popupUI.SetActive(false);
            popupUI.GetComponent<Animator>().enabled = false;
            popupInfor.transform.DOScale(new Vector3(0,0,0), .2f).OnComplete(() => {
                popupInfor.SetActive(false);
            });
            popupNoteBroad.transform.DOScale(new Vector3(0,0,0), .2f).OnComplete(() => {
                        popupNoteBroad.SetActive(false);
                });
            popupNoteQuest.transform.DOScale(new Vector3(0,0,0), .2f).OnComplete(() => {
                        popupNoteQuest.SetActive(false);
                });
            DialogLevel.SetActive(true);
        }
    }

    /// <summary>
    /// A second call made while checkAnim is true does nothing. Otherwise it fires the "click"
    /// trigger, waits 0.7 s and resets the scale to 1.
    /// </summary>
    IEnumerator delayAnim()
    {
        if(checkAnim == false)
        {
            checkAnim = true;
            this.gameObject.GetComponent<Animator>().SetTrigger("click");
            yield return new WaitForSeconds(0.7f);
            checkAnim = false;
            this.gameObject.transform.localScale = new Vector3(1,1,1);
        }
    }

    /// <summary>
    /// Blocks new deliveries for 300 seconds of scaled game time, measured from when the quest was
    /// accepted.
    /// </summary>
    IEnumerator delayCarRun()
    {
        checkCar = true;
        yield return new WaitForSeconds(300);
        checkCar = false;
    }
}
