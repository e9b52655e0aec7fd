/*
 * Keeps a stock count per goods id in a 54-slot array: Start loads every slot from PlayerPrefs,
 * and each add or subtract changes one slot and saves it at once.
 */
using UnityEngine;
using Core.Model;

/// <summary>
/// Holds the stock of each good; every change is saved at once.
/// </summary>
public class GoodsStoreManager : Singleton<GoodsStoreManager>
{
    /// <summary>
    /// Valid ids are 0 to 53; any other id throws IndexOutOfRangeException before anything is
    /// saved.
    /// </summary>
    public int[] numberGoods = new int[54];

    void Start()
    {
        LoadStoreGoods();
    }

    public void AddStoreGoods(int id, int value)
    {
        numberGoods[id] += value;
        SaveStoreGoods(id);
    }

    public void MinusStoreGoods(int id, int value)
    {
        numberGoods[id] -= value;
        SaveStoreGoods(id);
    }

    private void SaveStoreGoods(int id)
    {
        // Id 5 is saved under the key GoodsStoreManagernumberGoods5; slots never saved load as 0.
        PlayerPrefs.SetInt("GoodsStoreManagernumberGoods" + id, numberGoods[id]);
    }

    private void LoadStoreGoods()
    {
        for (int i = 0; i < numberGoods.Length; i++)
        {
            numberGoods[i] = PlayerPrefs.GetInt("GoodsStoreManagernumberGoods" + i, 0);
        }
    }
}
