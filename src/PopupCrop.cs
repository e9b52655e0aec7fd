/*
 * Seed picker popup shown over a field: dragging an entry spawns a Seed object that follows the
 * pointer, and two button handlers switch the visible bar and tab. DragX spawns at most one seed
 * until that Seed clears checkInstance on release, and it hides the field's seed popup shortly
 * after spawning. In the tab handlers, icon 1 marks the selected tab button and icon 0 marks the
 * others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.Model;
using UnityEngine.UI;
using BitBenderGames;

public class PopupCrop : Core.Model.Singleton<PopupCrop>
{
    FieldManager fieldManager;
    public GameObject itemSeed;
    public bool checkInstance;
    public int idSeed;
    public int idField;
    public Sprite[] listSpriteIcon;
    public GameObject[] barItem;
    public GameObject[] tabItem;
    public GameObject[] btnTabItem;
    float mouseTimer;
    bool checkBtnChange;

    void Start()
    {
        // The seed prefab is taken from FieldManager, so its instance must exist before Start
        // runs.
        fieldManager = FieldManager.Instance;
        itemSeed = fieldManager.objSeed;
    }

    void OnMouseDown()
    {
        mouseTimer = Time.time;
    }

    public void DragX(int id)
    {
        // A seed is spawned only after the press has been held more than 0.15 s since OnMouseDown.
        if(Time.time - mouseTimer > 0.15f)
        {
            if (!checkInstance)
            {
                MobileTouchCamera.checkCamFollow = true;
                checkInstance = true;
                idSeed = id;
                // Spawned 10 units right of the popup; Seed moves it onto the pointer on its first
                // Update.
                GameObject obj = Instantiate(itemSeed, new Vector2(this.gameObject.transform.position.x + 10, this.gameObject.transform.position.y), Quaternion.identity);
                obj.GetComponent<Seed>().idItem = idSeed;
                obj.GetComponent<Seed>().idField = idField;
                // Hiding is delayed by 0.1 s after spawning.
                StartCoroutine(delay());
            }
        }
    }

    public void BtnChange()
    {
        // Flips between the first and second bar, and each state shows one tab, so the tab and
        // button arrays need at least five entries.
        if (!checkBtnChange)
        {
            checkBtnChange = true;
            barItem[0].SetActive(false);
            barItem[1].SetActive(true);
            tabItem[0].SetActive(false);
            tabItem[1].SetActive(false);
            tabItem[2].SetActive(false);
            tabItem[3].SetActive(true);
            tabItem[4].SetActive(false);
            btnTabItem[4].GetComponent<Image>().sprite = listSpriteIcon[0];
            btnTabItem[3].GetComponent<Image>().sprite = listSpriteIcon[1];
        }
        else
        {
            checkBtnChange = false;
            barItem[0].SetActive(true);
            barItem[1].SetActive(false);
            tabItem[0].SetActive(true);
            tabItem[1].SetActive(false);
            tabItem[2].SetActive(false);
            tabItem[3].SetActive(false);
            tabItem[4].SetActive(false);
            btnTabItem[0].GetComponent<Image>().sprite = listSpriteIcon[1];
            btnTabItem[1].GetComponent<Image>().sprite = listSpriteIcon[0];
            btnTabItem[2].GetComponent<Image>().sprite = listSpriteIcon[0];
        }
    }

    public void BtnTab(int id)
    {
        // btnTabItem must be at least as long as tabItem, and id must be a valid index into both.
        for (int i = 0; i < tabItem.Length; i++)
        {
            tabItem[i].SetActive(false);
            btnTabItem[i].GetComponent<Image>().sprite = listSpriteIcon[0];
        }
        tabItem[id].SetActive(true);
        btnTabItem[id].GetComponent<Image>().sprite = listSpriteIcon[1];
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponentInParent<FieldController>().popupSeed.SetActive(false);
    }
}
