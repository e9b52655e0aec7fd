using UnityEngine;
using Core.Model;

/// <summary>
/// The shop panel and its entries; bought things are placed under field, stable, machine or
/// decoration.
/// </summary>
public class ShopManager : Singleton<ShopManager>
{
    public GameObject shop;
    //list of shop entries, index = item id
    public GameObject[] listItem;
    //list of item instantiate on purchase
    public GameObject[] listItemInstance;
    public GameObject field;
    public GameObject stable;
    public GameObject machine;
    public GameObject decoration;
    public Sprite[] listSpriteItem;
    public Sprite[] listSpriteItemLock;

    public void BtnShop()
    {
        if (shop.activeSelf)
        {
            shop.SetActive(false);
        }
        else
        {
            shop.SetActive(true);
        }
    }
}
