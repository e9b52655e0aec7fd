using UnityEngine;
using Core.Model;

public class SettingManager : Singleton<SettingManager>
{
    //settings buttons, [2] is the language button
    public GameObject[] listBtn;
    public Sprite[] listSprite;
}
