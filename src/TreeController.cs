/*
 * Runs a removable tree. Tapping it briefly pops up an axe, and cutting it costs 50 coins, grants
 * 1 experience and removes the tree for good. The cut state is saved in PlayerPrefs under a key
 * built from idTree. Load destroys the object whenever that state is 1, both at Start and after
 * the cut animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Core.Model;
using UnityEngine.EventSystems;

public class TreeController : Singleton<TreeController>
{

    //-----------Manager------------//
    CoinManager coinManager;
    LevelManager levelManager;
    LanguageManager languageManager;

    //------------Select------------//
    [Header("Select")]
    public int idTree;
    public int idStatus;

    public GameObject axe;
    public GameObject effect;
    public GameObject effectExp;
    public GameObject effectText;

    void Start()
    {
        //Load Manager
        languageManager = LanguageManager.Instance;
        coinManager = CoinManager.Instance;
        levelManager = LevelManager.Instance;

        Load();
    }
    private void Load()
    {
        //Load status
        idStatus = PlayerPrefs.GetInt("treeController" + idTree);

        if (idStatus == 1)
        {
            Destroy(this.gameObject);
        }
    }

    void OnMouseDown()
    {
        //Check field active
        if (!EventSystem.current.IsPointerOverGameObject() && !axe.activeSelf)
        {
            // The axe only appears from level 2 upward.
            if (levelManager.numberLevel > 1)
            {
                StartCoroutine(delayShowAxe());
            }
        }
    }

    IEnumerator delayShowAxe()
    {
        axe.SetActive(true);
        axe.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(1.5f);
        // After 1.5 seconds the axe shrinks back and is deactivated only when the tween ends, so
        // OnMouseDown cannot reopen it while it is still shrinking.
        axe.transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutBounce).OnComplete(()=>
        {
            axe.SetActive(false);
        });
    }

    public void CutdownTree()
    {
        //Check click button
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            StartCoroutine(delayCutdownTree());
        }
    }

    IEnumerator delayCutdownTree()
    {
        if(coinManager.numberCoin >= 50)
        {
            idStatus = 1;

            // The status is saved before the animation so that the tree stays gone even if the
            // scene ends during the wait.
            PlayerPrefs.SetInt("treeController" + idTree, idStatus);

            //Value coin
            coinManager.MinusCoin(0, 50);

            //Value exp
            levelManager.AddExp(1);

            //Hide ui
            axe.SetActive(false);

            gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutBounce);
            Instantiate(effect, gameObject.transform.position, Quaternion.identity);
            Instantiate(effectExp, gameObject.transform.position, Quaternion.identity);

            // Waits for the 0.5 second shrink to finish before Load destroys the object.
            yield return new WaitForSeconds(0.5f);

            Load();
        }
        else
        {
            //Show effect notMoney
            GameObject clone = Instantiate(effectText, gameObject.transform.position, Quaternion.identity);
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

}
