/*
 * Holds the Vietnamese-or-English flag, which Start sets from the device's system language and
 * ChangeLanguage flips. This class rewrites only the level caption itself; other scripts, such as
 * the shop entries, read the flag when they rebuild their text.
 */
using Core.Model;
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : Singleton<LanguageManager>
{
    public bool checkLanguageVietNamese;
    public Text txtLevel;
    void Start()
    {
        if (Application.systemLanguage.ToString() == "Vietnamese")
        {
            checkLanguageVietNamese = true;
        }
        else
        {
            checkLanguageVietNamese = false;
        }
        LanguageController();
    }
    /// <summary>
    /// Toggles the flag, relabels the caption and sets the language button's sprite: index 5 after
    /// switching to English, 4 after switching to Vietnamese.
    /// </summary>
    public void ChangeLanguage()
    {
        if (checkLanguageVietNamese == true)
        {
            checkLanguageVietNamese = false;
            LanguageController();
            SettingManager.Instance.listBtn[2].GetComponent<Image>().sprite = SettingManager.Instance.listSprite[5];
        }
        else
        {
            checkLanguageVietNamese = true;
            LanguageController();
            SettingManager.Instance.listBtn[2].GetComponent<Image>().sprite = SettingManager.Instance.listSprite[4];
        }
    }
    public void LanguageController()
    {
        if (checkLanguageVietNamese == true)
        {
            txtLevel.text = "Cấp độ";
        }
        else
        {
            txtLevel.text = "Level";
        }
    }
}
