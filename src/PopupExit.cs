/*
 * Shows a quit-confirmation popup when an Android Home, Escape or Menu key is pressed; BtnYes
 * quits the app and BtnNo hides the popup again.
 */
using UnityEngine;
using DG.Tweening;
using Core.Model;
using UnityEngine.UI;

public class PopupExit : MonoBehaviour
{
    public GameObject popupExit;
    public Text txtChat;

    /// <summary>
    /// GetKeyDown is true only on the frame the key goes down, so a held key shows the popup once.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Home) ||
                Input.GetKeyDown(KeyCode.Escape) ||
                Input.GetKeyDown(KeyCode.Menu))
            {
                ShowPopup();
            }
        }
    }

    public void BtnYes()
    {
        Application.Quit();
    }

    public void BtnNo()
    {
        HidePopup();
    }

    void ShowPopup()
    {
        popupExit.SetActive(true);
        // Grows to half scale with a bounce; after HidePopup the scale is zero, so the next
        // showing grows from nothing.
        popupExit.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(Ease.OutBounce);
        // The prompt is Vietnamese or English depending on the language flag on LanguageManager.
        if (LanguageManager.Instance.checkLanguageVietNamese)
        {
            txtChat.text = "Bạn Có Muốn Thoát không?";
        }
        else
        {
            txtChat.text = "Do you want exit?";
        }
    }

    void HidePopup()
    {
        // Deactivation waits for the shrink tween to finish, so the animation stays visible.
        popupExit.transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.OutBounce).OnComplete(()=> {
            popupExit.SetActive(false);
        });
    }
}
