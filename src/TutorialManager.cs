/*
 * Steps the player through a saved tutorial, with idStep loaded from PlayerPrefs at Start and
 * saved after every change. BtnOk moves each waiting even step to the next one and hides the
 * popup. Update opens the second popup once step 3 is reached at level 2. ShowPopup fills a
 * scaling popup with a localized title and a sprite from listImgPopup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Core.Model;

public class TutorialManager : Singleton<TutorialManager>
{

    public int idStep;
    public GameObject popupTutorial;
    public GameObject imgPopup;
    public Text txtName;

    public Sprite[] listImgPopup;

    void Start()
    {
        idStep = PlayerPrefs.GetInt("tutorialManageridStep");
    }

    public GameObject hand;

    private void Update()
    {
        // This is checked every frame, but moving the step to 4 makes it fire only once.
        if (idStep == 3 && LevelManager.Instance.numberLevel == 2)
        {
            idStep = 4;
            PlayerPrefs.SetInt("tutorialManageridStep", idStep);
            ShowPopup(1);
        }
    }

    public void BtnOk()
    {
        // Steps not listed are ignored, so the button does nothing outside these waiting points.
        switch (idStep)
        {
            case 2:
                idStep = 3;
                HidePopup();
                PlayerPrefs.SetInt("tutorialManageridStep", idStep);
                break;
            case 4:
                idStep = 5;
                HidePopup();
                // Steps 4 and 6 also show the hand pointer when the popup closes.
                hand.SetActive(true);
                PlayerPrefs.SetInt("tutorialManageridStep", idStep);
                break;
            case 6:
                idStep = 7;
                HidePopup();
                hand.SetActive(true);
                PlayerPrefs.SetInt("tutorialManageridStep", idStep);
                break;
            case 8:
                idStep = 9;
                HidePopup();
                PlayerPrefs.SetInt("tutorialManageridStep", idStep);
                break;
            case 11:
                idStep = 12;
                HidePopup();
                PlayerPrefs.SetInt("tutorialManageridStep", idStep);
                break;
            case 13:
                // Step 13 is written back unchanged, so closing the last popup leaves the step at
                // 13.
                idStep = 13;
                HidePopup();
                PlayerPrefs.SetInt("tutorialManageridStep", idStep);
                break;
        }
    }

    public void ShowPopup(int idImg)
    {
        // Titles exist for images 0 to 5; any other id keeps the previous title but still indexes
        // the sprite list.
        if (LanguageManager.Instance.checkLanguageVietNamese)
        {
            switch (idImg)
            {
                case 0:
                    txtName.text = "Thu Hoạch Nông Sản";
                    break;
                case 1:
                    txtName.text = "Quá Trình Cây Lớn";
                    break;
                case 2:
                    txtName.text = "Mua Chuồng, Thú Nuôi";
                    break;
                case 3:
                    txtName.text = "Cho Thú Nuôi Ăn";
                    break;
                case 4:
                    txtName.text = "Chế Biến Sản Phẩm";
                    break;
                case 5:
                    txtName.text = "Bán Vật Phẩm";
                    break;
            }
        }
        else
        {
            switch (idImg)
            {
                case 0:
                    txtName.text = "Harvest crop";
                    break;
                case 1:
                    txtName.text = "Grow Up";
                    break;
                case 2:
                    txtName.text = "Buy Stable, Pet";
                    break;
                case 3:
                    txtName.text = "Feed to Pet";
                    break;
                case 4:
                    txtName.text = "Processing Products";
                    break;
                case 5:
                    txtName.text = "Sell Items";
                    break;
            }
        }

        popupTutorial.SetActive(true);
        // idImg must be a valid index into listImgPopup.
        imgPopup.GetComponent<Image>().sprite = listImgPopup[idImg];
        popupTutorial.transform.DOScale(new Vector3(1, 1, 1), 0.5f);
    }

    public void HidePopup()
    {
        // The popup is deactivated only after the 0.5 second shrink ends.
        popupTutorial.transform.DOScale(new Vector3(0, 0, 0), 0.5f).OnComplete(() =>
        {
            popupTutorial.SetActive(false);
        });
    }
}
